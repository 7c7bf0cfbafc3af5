/*
 * Wraps a list of awaiting-agent view models. The constructor stores the given list reference as
 * it is.
 */
using System.Collections.Generic;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class AwaitingAgentsVm
{
    public AwaitingAgentsVm()
    {
    }

    public AwaitingAgentsVm(List<AwaitingAgentVm> result)
    {
        AwaitingAgents = result;
    }

    public List<AwaitingAgentVm> AwaitingAgents { get; set; }
}
