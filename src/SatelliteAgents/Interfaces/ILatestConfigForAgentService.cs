/*
 * Contract for fetching an agent's latest config, given the hash it last held and a key.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public interface ILatestConfigForAgentService
{
    LatestConfigResultVm Get(Guid agentGuid, string lastConfigHash, string key);
}
