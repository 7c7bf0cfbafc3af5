/*
 * Deletes a device by GUID through the write-only repository and throws when nothing was removed.
 */
using System;
using RalteVex.Interfaces.Repository;
using RalteVex.Models.Hardware;
using RalteVex.UserManager.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public class DeviceDeleteService : IDeviceDeleteService
    {
        private readonly IWriteOnlyRepository<Device> _writeOnlyRepository;
        private readonly IAspCurrentUserService _aspCurrentUserService;

        public DeviceDeleteService(IWriteOnlyRepository<Device> writeOnlyRepository,
            IAspCurrentUserService aspCurrentUserService)
        {
            _writeOnlyRepository = writeOnlyRepository;
            _aspCurrentUserService = aspCurrentUserService;
        }

        public void Delete(Guid guid)
        {
            // DeleteData returns a count. Zero means no row matched the GUID and becomes a plain
            // Exception, so the caller can tell a missing device from a successful delete.
            if (_writeOnlyRepository.DeleteData(x => x.Guid == guid) == 0)
            {
                throw new Exception("Record not exists");
            }
        }
    }
