/*
 * Reads devices through the read-only repository and maps them to DeviceVm, either one device by
 * GUID or all devices marked available.
 */
using System.Linq;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.Interfaces.Repository;
using RalteVex.Models.Hardware;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public class DeviceService : IDeviceService
    {
        private readonly IReadOnlyRepository<Device> _roDeviceRepo;

        public DeviceService(IReadOnlyRepository<Device> roDeviceRepo)
        {
            _roDeviceRepo = roDeviceRepo;
        }

        public DeviceVm Get(System.Guid guid)
        {
            // The extra expressions ask the repository to include the creator and the creator's
            // language. Because of FirstOrDefault, an unknown GUID reaches the DeviceVm
            // constructor as null.
            return new DeviceVm(_roDeviceRepo.GetData(x => x.Guid == guid, x => x.CreatedBy, x => x.CreatedBy.Language ).FirstOrDefault());
        }

        public System.Collections.Generic.List<DeviceVm> GetAllAvailable()
        {
            return _roDeviceRepo.GetData(x => x.IsAvailable).Select(x =>
            {
                return new DeviceVm(x);
            }).ToList();
        }
    }
