/*
 * Input that carries config text to assign to the authorized agent identified by the Guid.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class ConfigForAgentIm
{
    public ConfigForAgentIm()
    {
    }

    public string ConfigContent { get; set; }

    public Guid AuthorizedAgentGuid { get; set; }
}
