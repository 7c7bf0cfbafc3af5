/*
 * Loads device types through the read-only repository and maps each one to DeviceTypeVm. That flat
 * view renames TypeName to Name and copies the id, description and availability.
 */
using System.Collections.Generic;
using System.Linq;
using RalteVex.Interfaces.Repository;
using RalteVex.Models.Hardware;

namespace RalteVex.FAS.SatelliteAgents.Services.Devices;

public class DeviceTypesService : IDeviceTypesService
    {
        private readonly IReadOnlyRepository<DeviceType> _deviceTypeRoRepo;

        public DeviceTypesService(IReadOnlyRepository<DeviceType> deviceTypeRoRepo)
        {
            _deviceTypeRoRepo = deviceTypeRoRepo;
        }

        public List<DeviceTypeVm> GetAll()
        {
            // The always-true predicate returns all rows, so unavailable types are included and
            // marked only through IsAvailable.
            return _deviceTypeRoRepo.GetData(x => true).Select(x =>
                {
                    return new DeviceTypeVm(x);
                }
            ).ToList();
        }
    }

    public class DeviceTypeVm
    {
        /// <summary>
        /// The parameterless constructor lets serializers create the view model.
        /// </summary>
        public DeviceTypeVm()
        {
        }

        public DeviceTypeVm(DeviceType x)
        {
            Id = x.Id;
            Name = x.TypeName;
            Description = x.Description;
            IsAvailable = x.IsAvailable;
        }


        public bool IsAvailable { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
