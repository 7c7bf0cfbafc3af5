/*
 * Turns an authorized agent entity into a flat view model. It copies the agent's identity, type,
 * IP and online state, and wraps its device, company and building in their own view models. The
 * two constructors differ in two ways. The one-argument constructor converts the last connection
 * time from UTC to Central European time. The two-argument constructor keeps the stored time as it
 * is and adds the serialized content of a given config.
 */
using RalteVex.FAS.ApiInterfaces.Companies;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.Models.Interfaces;
using System;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class AuthorizedAgentVm
{
    public AuthorizedAgentVm()
    {
    }

    public AuthorizedAgentVm(AuthorizedAgent x)
    {
        Guid = x.Guid;
        // The stored value is treated as UTC and shifted into the zone with the Windows id
        // "Central European Standard Time". FindSystemTimeZoneById throws if the host does not
        // know that id.
        LastConnectionDate = TimeZoneInfo.ConvertTimeFromUtc(x.LastConnectedDate, TimeZoneInfo.FindSystemTimeZoneById("Central European Standard Time"));
        Device = new DeviceVm(x.Device);
        DisplayName = x.DisplayName;
        Description = x.Description;
        // AcceptedBy is dereferenced without a check, so it must be loaded on the entity.
        // Building, DeviceType and IpAddress are the only related objects guarded against null.
        CreatedBy = x.AcceptedBy.DisplayName;
        Company = new CompanyVm(x.Company);
        Building = x.Building == null ? null : new BuildingSatelliteVm(x.Building);
        DeviceTypeId = x.DeviceTypeId;
        DeviceType = x.DeviceType?.TypeName;
        IpAddress = x.IpAddress?.Ip;
        IpAddressId = x.IpAddressId;
        Online = x.Online;
    }

    public bool Online { get; set; }

    public AuthorizedAgentVm(AuthorizedAgent x, AgentConfig latestConfig)
    {
        Guid = x.Guid;
        // Unlike the one-argument constructor, this copies LastConnectedDate with no time zone
        // conversion.
        LastConnectionDate = x.LastConnectedDate;
        Device = new DeviceVm(x.Device);
        DisplayName = x.DisplayName;
        Description = x.Description;
        CreatedBy = x.AcceptedBy.DisplayName;
        // A null config leaves LatestConfig null, not an empty string.
        LatestConfig = latestConfig?.SerializedContent;
        Company = new CompanyVm(x.Company);
        Building = x.Building == null ? null : new BuildingSatelliteVm(x.Building);
        DeviceTypeId = x.DeviceTypeId;
        DeviceType = x.DeviceType?.TypeName;
        IpAddress = x.IpAddress?.Ip;
        IpAddressId = x.IpAddressId;
        Online = x.Online;
    }


    public string LatestConfig { get; set; }

    public string CreatedBy { get; set; }

    public Guid Guid { get; set; }
    public Guid CustomerGuid { get; set; }
    public string CustomerName { get; set; }
    public DateTime LastConnectionDate { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public DeviceVm Device { get; set; }
    public Guid DeviceGuid { get; set; }
    public CompanyVm Company { get; set; }
    public BuildingSatelliteVm Building { get; set; }
    public string DeviceType { get; set; }
    public int? DeviceTypeId { get; set; }
    public string IpAddress { get; set; }
    public int? IpAddressId { get; set; }
}
