/*
 * Overwrites the name, description and availability of the device chosen by the update model's
 * GUID and returns it as a DeviceVm.
 */
using System;
using System.Linq;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;
using RalteVex.Models.Hardware;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public class DeviceUpdatingService : IDeviceUpdatingService
{
    private readonly IWriteOnlyRepository<Device> _writeOnlyRepository;

    public DeviceUpdatingService(IWriteOnlyRepository<Device> writeOnlyRepository)
    {
        _writeOnlyRepository = writeOnlyRepository;
    }

    public DeviceVm Update(DeviceUm deviceUm)
    {
        // UpdateData applies the lambda to matching devices, and FirstOrDefault takes one result,
        // so an unknown GUID gives the DeviceVm constructor null.
        return new DeviceVm(_writeOnlyRepository.UpdateData(x => x.Guid == deviceUm.Guid, x =>
            {
                x.Description = deviceUm.Description;
                x.IsAvailable = deviceUm.IsAvailable;
                x.Name = deviceUm.Name;
            }
        ).FirstOrDefault());
    }
}
