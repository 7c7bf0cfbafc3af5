/*
 * Serves reads and deletes of authorized agents. Both reads go through GetAgents, which loads each
 * agent with its device, accepting user, company, building, device type and IP address, so the
 * view-model constructors can read those records. Get also looks up the agent's active config.
 * Unauthorize deletes the authorized-agent rows first. Only then does it flag the awaiting-agent
 * rows with the same guid as not authorized, so an unknown guid throws before any awaiting row
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.Interfaces.Repository;

namespace RalteVex.FAS.SatelliteAgents.Services
{
	public class AgentsService : IAgentsService
	{
		private readonly IReadOnlyRepository<AuthorizedAgent> _authorizedAgentRoRepository;
		private readonly IWriteOnlyRepository<AuthorizedAgent> _authorizedAgentWoRepository;
		private readonly IReadOnlyRepository<AgentConfig> _agentConfigRoRepository;
		private readonly IWriteOnlyRepository<AwaitingAgent> _awaitingAgentsRwRepository;

		public AgentsService(IReadOnlyRepository<AuthorizedAgent> authorizedAgentRoRepository,
			IWriteOnlyRepository<AuthorizedAgent> authorizedAgentWoRepository,
			IReadOnlyRepository<AgentConfig> agentConfigRoRepository,
			IWriteOnlyRepository<AwaitingAgent> awaitingAgentsRwRepository)
		{
			_authorizedAgentRoRepository = authorizedAgentRoRepository;
			_authorizedAgentWoRepository = authorizedAgentWoRepository;
			_agentConfigRoRepository = agentConfigRoRepository;
			_awaitingAgentsRwRepository = awaitingAgentsRwRepository;
		}

		public List<AuthorizedAgentVm> GetAll()
		{
			return GetAgents(x => true).Select(x => new AuthorizedAgentVm(x)).ToList();
		}

		public AuthorizedAgentVm Get(Guid guid)
		{
			// The predicate runs in the repository query and FirstOrDefault picks from the
			// returned list. A guid that matches no agent gives null and the exception below.
			AuthorizedAgent agent = GetAgents(x => x.Guid == guid).FirstOrDefault();
			if (agent == null)
			{
				// The tests read this exact text back as the response body of the AuthorizedAgent
				// endpoints, so its wording is part of the API.
				throw new Exception("Record not exists");
			}

			// Only a config with IsActive set counts. If several were active, whichever the query
			// returns first is used. With none, null is passed to the view model.
			AgentConfig config = _agentConfigRoRepository.GetData(x => x.IsActive && x.AuthorizedAgentGuid == guid).FirstOrDefault();
			return new AuthorizedAgentVm(agent, config);
		}

		public void Unauthorize(Guid guid)
		{
			// DeleteData returns how many rows it removed. Zero means no authorized agent had this
			// guid, and throwing stops the awaiting-agent update below.
			if (_authorizedAgentWoRepository.DeleteData(x => x.Guid == guid) == 0)
			{
				throw new Exception("Record not exists");
			}

			// The awaiting-agent row shares the authorized agent's guid. Clearing IsAuthorized is
			// what makes it listed as awaiting again, under the same guid.
			_awaitingAgentsRwRepository.UpdateData(x => x.Guid == guid, x => x.IsAuthorized = false);
		}

		private List<AuthorizedAgent> GetAgents(Expression<Func<AuthorizedAgent, bool>> predicate)
		{
			// Eager-loads the related records the view models read. Dropping an include leaves
			// that navigation unloaded.
			return _authorizedAgentRoRepository.GetData(predicate, x => x.Device, x => x.AcceptedBy, x => x.Company,
				x => x.Building, x => x.DeviceType, x => x.IpAddress);
		}
	}
}
