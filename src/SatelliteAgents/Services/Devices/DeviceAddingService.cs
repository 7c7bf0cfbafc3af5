/*
 * Creates a hardware device record from name and description input and stamps it with the current
 * ASP.NET user's GUID, the local creation time and an available flag. It then inserts the record
 * through the write-only repository and wraps the returned entity in a DeviceVm.
 */
using System;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;
using RalteVex.Models.Hardware;
using RalteVex.UserManager.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public class DeviceAddingService : IDeviceAddingService
    {
        private readonly IWriteOnlyRepository<Device> _writeOnlyRepository;
        private readonly IAspCurrentUserService _aspCurrentUserService;

        public DeviceAddingService(IWriteOnlyRepository<Device> writeOnlyRepository,
            IAspCurrentUserService aspCurrentUserService)
        {
            _writeOnlyRepository = writeOnlyRepository;
            _aspCurrentUserService = aspCurrentUserService;
        }

        public DeviceVm CreateNew(DeviceIm deviceIm)
        {
            var newDevice = new Device()
            {
                Description = deviceIm.Description,
                CreatedByGuid = _aspCurrentUserService.GetCurrentUserGuid().Value,
                CreatedDate = DateTime.Now,
                IsAvailable = true,
                Name = deviceIm.Name,
            };

            // The view model is built from what InsertData returns, not from newDevice, so values
            // the repository sets on insert show up in the result.
            return new DeviceVm(_writeOnlyRepository.InsertData(newDevice));
        }
    }
