/*
 * Record of an agent that has connected but is not yet accepted. It holds its MAC, its device type
 * as free text, system information, a secret, and its latest connection and software details.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Database;

public class AwaitingAgent
{
    public Guid Guid { get; set; }
    public DateTime LastConnectedDate { get; set; }
    public string SystemInformation { get; set; }
    public bool IsAuthorized { get; set; }
    public string Mac { get; set; }
    public string DeviceType { get; set; }
    public string Secret { get; set; }
    public bool Online { get; set; }
    public string LastSessionWebsocketId { get; set; }
    public string SoftwareVersion { get; set; }
}
