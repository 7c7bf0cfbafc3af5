/*
 * Concrete authorized agent entity bound to the hardware Device model.
 */
namespace RalteVex.FAS.SatelliteAgents.Database;

public class AuthorizedAgent : AuthorizedAgent<RalteVex.Models.Hardware.Device>
{
}
