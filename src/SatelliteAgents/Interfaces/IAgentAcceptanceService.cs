/*
 * Contract for accepting a pending agent and for listing the agents still awaiting acceptance.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using System.Collections.Generic;

namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public interface IAgentAcceptanceService
{
    AcceptResultVm Accept(AcceptAgentIm acceptAgentIm);
    List<AwaitingAgentVm> GetAwaitingAgents();
}
