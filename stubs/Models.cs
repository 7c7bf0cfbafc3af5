// Stand-in for the maker's platform entities (RalteVex.Models.*), which are not here:
// only the members that src/ reads, plus the keys that EF Core needs.
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using RalteVex.Models.Buildings;
using RalteVex.Models.Companies;
using RalteVex.Models.Users;

namespace RalteVex.Models.Users
{
    public class UserAccount
    {
        [Key]
        public Guid Guid { get; set; }
        public string DisplayName { get; set; }
        public Language Language { get; set; }
    }

    public class Language
    {
        public int Id { get; set; }
    }

    public class CurrentUser
    {
        public Guid Guid { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace RalteVex.Models.Hardware
{
    public class Device
    {
        [Key]
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsAvailable { get; set; }
        public DateTime CreatedDate { get; set; }
        public UserAccount CreatedBy { get; set; }
        public Guid CreatedByGuid { get; set; }
    }

    public class DeviceType
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
        public string Description { get; set; }
        public bool IsAvailable { get; set; }
    }
}

namespace RalteVex.Models.Hardware.Infrastructure
{
    public class IpAddress
    {
        public int Id { get; set; }
        public string Ip { get; set; }
    }
}

namespace RalteVex.Models.Companies
{
    public class Company
    {
        [Key]
        public Guid Guid { get; set; }
        public string CompanyName { get; set; }
    }
}

namespace RalteVex.Models.Buildings
{
    public class Building
    {
        [Key]
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public GpsLocation GpsLocation { get; set; }
        public UserAccount CreatedBy { get; set; }
        public DateTime Created { get; set; }
        public bool IsActive { get; set; }
        public Company Company { get; set; }
        public Guid? CompanyGuid { get; set; }
    }

    [Owned]
    public class GpsLocation
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace RalteVex.Models.Interfaces
{
    public class GpsLocationVm
    {
        public GpsLocationVm()
        {
        }

        public GpsLocationVm(GpsLocation x)
        {
            Latitude = x?.Latitude ?? 0;
            Longitude = x?.Longitude ?? 0;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace RalteVex.FAS.ApiInterfaces.Companies
{
    public class CompanyVm
    {
        public CompanyVm()
        {
        }

        public CompanyVm(Company x)
        {
            Guid = x?.Guid;
            CompanyName = x?.CompanyName;
        }

        public Guid? Guid { get; set; }
        public string CompanyName { get; set; }
    }
}
