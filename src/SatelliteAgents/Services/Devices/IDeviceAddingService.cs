/*
 * Contract for creating a device from input data and returning its view model.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public interface IDeviceAddingService
{
    DeviceVm CreateNew(DeviceIm deviceIm);
}
