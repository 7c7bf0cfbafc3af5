/*
 * Contract for listing all device types as view models.
 */
using System.Collections.Generic;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public interface IDeviceTypesService
{
    List<DeviceTypeVm> GetAll();
}
