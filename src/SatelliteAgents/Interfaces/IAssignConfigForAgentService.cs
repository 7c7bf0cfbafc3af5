/*
 * Contract for assigning config content to an authorized agent and reporting the outcome.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;

namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public interface IAssignConfigForAgentService
{
    AssignConfigForAgentResultVm AssignConfig(ConfigForAgentIm configForAgentIm);
}
