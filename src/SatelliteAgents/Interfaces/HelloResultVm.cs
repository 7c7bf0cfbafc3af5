/*
 * Hello reply: an authorization flag, a message, a redirect server, a key and a nullable agent
 * GUID.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public class HelloResultVm
{
    public bool IsAuthorized { get; set; }
    public string Message { get; set; }
    public string RedirectToServer{ get; set; }
    public string Key { get; set; }
    public Guid? AgentGuid { get; set; }
}
