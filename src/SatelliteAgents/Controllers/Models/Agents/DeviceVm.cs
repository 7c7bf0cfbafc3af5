/*
 * Copies a device's Guid, name and description into a view model.
 */
using RalteVex.Models.Hardware;
using System;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class DeviceVm
{
    public DeviceVm()
    {
    }

    public DeviceVm(Device result)
    {
        // A null device gives an empty instance, with Guid.Empty and null strings.
        // AuthorizedAgentVm depends on this when the agent has no device.
        if (result == null)
        {
            return;
        }
        Guid = result.Guid;
        Name = result.Name;
        Description = result.Description;
    }

    public Guid Guid { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
