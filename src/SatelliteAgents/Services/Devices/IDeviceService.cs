/*
 * Contract for reading one device by Guid and for listing the devices that are available.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using System;
using System.Collections.Generic;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public interface IDeviceService
{
    DeviceVm Get(Guid guid);
    List<DeviceVm> GetAllAvailable();
}
