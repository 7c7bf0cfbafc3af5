/*
 * Answers an agent's config poll. It checks that the GUID belongs to an authorized agent and
 * records the poll time. It then returns that agent's active configuration if its hash differs
 * from the hash the agent last reported.
 */
using System;
using System.Linq;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;

namespace RalteVex.FAS.SatelliteAgents.Services;

public class LatestConfigForAgentService : ILatestConfigForAgentService
{
    private readonly IReadOnlyRepository<AgentConfig> _agentConfigRoRepo;
    private readonly IWriteOnlyRepository<AuthorizedAgent> _authorizedAgentRwRepo;
    private readonly IReadOnlyRepository<AuthorizedAgent> _authorizedAgentRoRepo;

    public LatestConfigForAgentService(
        IReadOnlyRepository<AgentConfig> agentConfigRoRepo,
        IWriteOnlyRepository<AuthorizedAgent> authorizedAgentRwRepo,
        IReadOnlyRepository<AuthorizedAgent> authorizedAgentRoRepo)
    {
        _agentConfigRoRepo = agentConfigRoRepo;
        _authorizedAgentRwRepo = authorizedAgentRwRepo;
        _authorizedAgentRoRepo = authorizedAgentRoRepo;
    }

    public LatestConfigResultVm Get(Guid agentGuid, string lastConfigHash, string key)
    {
        // An unknown agent gets only a message: UpdateNeeded stays false, ConfigContent stays null
        // and LastConnectedDate is not touched.
        if (_authorizedAgentRoRepo.GetFirst(x => x.Guid == agentGuid) == null)
        {
            return new LatestConfigResultVm()
            {
                Message = "Agent unauthorized"
            };
        }


        // Example: an agent reporting hash h1 while its active config also has h1 matches nothing;
        // once an active config with h2 exists, that config is returned. No ordering is applied,
        // so among several matches the repository's first wins.
        var newConfig = _agentConfigRoRepo.GetData( x => x.IsActive &&  x.AuthorizedAgentGuid == agentGuid && x.ConfigHash != lastConfigHash).FirstOrDefault();
        // The poll time is written before the result is known, so it changes whether or not a
        // config is sent.
        _authorizedAgentRwRepo.UpdateData(x => x.Guid == agentGuid, x => x.LastConnectedDate = DateTime.Now);

        if (newConfig == null)
        {
            return new LatestConfigResultVm()
            {
                ConfigContent = string.Empty,
                Message = "No new config",
                UpdateNeeded = false
            };
        }

        return new LatestConfigResultVm()
        {
            ConfigContent = newConfig.SerializedContent,
            Message = "Grab new config!",
            UpdateNeeded = true
        };
    }
}
