/*
 * Moves satellite agents from the waiting list to the authorized list. Accept copies a waiting
 * agent's stored data, plus the operator's display name, description and device, into a new
 * authorized record. That record reuses the waiting agent's Guid and gets a 200-character secret
 * key, and then the waiting record is flagged as authorized. GetAwaitingAgents lists only
 * unflagged records, so an accepted agent drops out of that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;
using RalteVex.Models.Users;
using RalteVex.UserManager.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services
{
	public class AgentAcceptanceService : IAgentAcceptanceService
	{
		private readonly IAspCurrentUserService _aspCurrentUserService;
		private readonly IWriteOnlyRepository<AuthorizedAgent> _authorizedAgentWoRepository;
		private readonly IReadOnlyRepository<AwaitingAgent> _awaitingAgentsRoRepository;
		private readonly IWriteOnlyRepository<AwaitingAgent> _awaitingAgentsRwRepository;

		public AgentAcceptanceService(IAspCurrentUserService aspCurrentUserService, 
			IWriteOnlyRepository<AuthorizedAgent> authorizedAgentWoRepository, 
			IReadOnlyRepository<AwaitingAgent> awaitingAgentsRoRepository,
			IWriteOnlyRepository<AwaitingAgent> awaitingAgentsRwRepository)
		{
			_aspCurrentUserService = aspCurrentUserService;
			_authorizedAgentWoRepository = authorizedAgentWoRepository;
			_awaitingAgentsRoRepository = awaitingAgentsRoRepository;
			_awaitingAgentsRwRepository = awaitingAgentsRwRepository;
		}

		public AcceptResultVm Accept(AcceptAgentIm acceptAgentIm)
		{
			CurrentUser currentUser = _aspCurrentUserService.GetCurrentUser();
			// Looked up by Guid; the Mac, last connection date and system information below are
			// copied from this record.
			AwaitingAgent awaitingAgent= _awaitingAgentsRoRepository.GetData(x=>x.Guid==acceptAgentIm.AwaitingAgentGuid).FirstOrDefault();
			if (currentUser == null)
			{
				throw new InvalidOperationException("Check if agent was already accepted!");
			}

			AuthorizedAgent authorizedAgent = null;
			try
			{
				// The insert runs before the waiting record is flagged, so a failed insert leaves
				// the agent still listed as awaiting.
				authorizedAgent = _authorizedAgentWoRepository.InsertData(
					new AuthorizedAgent()
					{
						Guid = acceptAgentIm.AwaitingAgentGuid,
						Mac = awaitingAgent.Mac,
						AcceptedByGuid = currentUser.Guid,
						AcceptedDate = DateTime.Now,
						LastConnectedDate = awaitingAgent.LastConnectedDate,
						SystemInformation = awaitingAgent.SystemInformation,
						DisplayName = acceptAgentIm.DisplayName,
						Description = acceptAgentIm.Description,
						DeviceGuid = acceptAgentIm.DeviceGuid,
						SecretKey = SecretKeyGenerator.GenerateRandomString(200)
					});
			}
			catch (Exception exception)
			{
				// Accepting the same waiting agent twice reuses its Guid, which is the authorized
				// table's key, so a repeat acceptance shows up as a failed insert. Only an inner
				// message containing "Duplicate" is reworded; everything else is rethrown
				// unchanged.
				if (exception.InnerException?.Message?.Contains("Duplicate") == true)
				{
					throw new Exception("Agent already authorized!");
				}

				throw;
			}

			_awaitingAgentsRwRepository.UpdateData(x=>x.Guid == acceptAgentIm.AwaitingAgentGuid, x=>x.IsAuthorized = true);

			// The generated secret key is handed back to the caller in this result.
			return new AcceptResultVm()
			{
				AcceptedAgentGuid = authorizedAgent.Guid,
				SecretKey = authorizedAgent.SecretKey,
				Message = $"Authorized by : {currentUser.DisplayName}"
			};
		}

		public List<AwaitingAgentVm> GetAwaitingAgents()
		{
			return _awaitingAgentsRoRepository.GetData(x => x.IsAuthorized == false).Select(x=>
				new AwaitingAgentVm(x)).ToList();
		}
	}
}
