/*
 * Contract for deleting a device, identified by its Guid.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public interface IDeviceDeleteService
{
    void Delete(Guid guid);
}
