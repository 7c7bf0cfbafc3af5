/*
 * Replaces an authorized agent's active configuration. Every existing config row for the agent is
 * marked inactive, then the new content is stored as the active row, together with its SHA-256
 * hash and the Guid of the current user who assigned it.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;
using RalteVex.UserManager.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services;

public class AssignConfigForAgentService : IAssignConfigForAgentService
{
	private readonly IWriteOnlyRepository<AgentConfig> _agentConfigWoRepository;
	private readonly IAspCurrentUserService _aspCurrentUserService;

	public AssignConfigForAgentService(IWriteOnlyRepository<AgentConfig> agentConfigWoRepository, 
		IAspCurrentUserService aspCurrentUserService)
	{
		_agentConfigWoRepository = agentConfigWoRepository;
		_aspCurrentUserService = aspCurrentUserService;
	}

	public AssignConfigForAgentResultVm AssignConfig(ConfigForAgentIm configForAgentIm)
	{
		// Deactivating must come first: done after the insert, the same filter would also
		// deactivate the new row.
		_agentConfigWoRepository.UpdateData(x => x.AuthorizedAgentGuid == configForAgentIm.AuthorizedAgentGuid, x=>x.IsActive = false);

		_agentConfigWoRepository.InsertData(new AgentConfig()
		{
			IsActive = true,
			AuthorizedAgentGuid = configForAgentIm.AuthorizedAgentGuid,
			ConfigHash = ConfigHashGenerator.GetHash(configForAgentIm.ConfigContent),
			SerializedContent = configForAgentIm.ConfigContent,
			CreatedByGuid = _aspCurrentUserService.GetCurrentUser().Guid,
		});

		return new AssignConfigForAgentResultVm()
		{
			Message="Ok",
		};
	}
}
