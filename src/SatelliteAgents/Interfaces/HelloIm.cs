/*
 * Greeting sent to the hello endpoint. Secret, websocket session id and software version are
 * marked NullableStringProperty, unlike MAC, system information, device type and OS.
 */
using RalteVex.Interfaces.CodeGeneration;

namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public class HelloIm
{
    public string Mac { get; set; }
    public string SystemInformation { get; set; }
    public string DeviceType { get; set; }
    public string Os { get; set; }
    [NullableStringProperty]
    public string Secret { get; set; }
    [NullableStringProperty]
    public string LastSessionWebsocketId { get; set; }
    [NullableStringProperty]
    public string SoftwareVersion { get; set; }
}
