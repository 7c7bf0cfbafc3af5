/*
 * Update input: Guid selects the device, and the other fields overwrite it.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public class DeviceUm
{
    public Guid Guid { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public bool IsAvailable { get; set; }
}
