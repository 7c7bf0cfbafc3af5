/*
 * Acceptance result carrying a message, the accepted agent's GUID and its issued secret key.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class AcceptResultVm
{
    public AcceptResultVm()
    {
        
    }

    public string Message { get; set; }
    public Guid AcceptedAgentGuid { get; set; }
    public string SecretKey { get; set; }
}
