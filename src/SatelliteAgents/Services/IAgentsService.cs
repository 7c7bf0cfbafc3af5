/*
 * Contract for listing authorized agents, reading one by Guid, and revoking an agent's
 * authorization.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using System;
using System.Collections.Generic;

namespace RalteVex.FAS.SatelliteAgents.Services;

public interface IAgentsService
{
    List<AuthorizedAgentVm> GetAll();
    void Unauthorize(Guid guid);
    AuthorizedAgentVm Get(Guid guid);
}
