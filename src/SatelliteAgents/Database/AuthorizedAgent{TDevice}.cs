/*
 * Adds a type parameter constrained to Device and declares no members.
 */
using RalteVex.Models.Hardware;

namespace RalteVex.FAS.SatelliteAgents.Database;

public abstract class AuthorizedAgent<TDevice> : AuthorizedAgentBase where TDevice : Device
{

}
