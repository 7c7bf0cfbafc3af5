/*
 * Shared persisted shape of an accepted agent: the device it runs on, who accepted it and when,
 * and its MAC and secret key. It also holds optional links to a company, building, device type and
 * IP address, plus connection and software update state.
 */
using System;
using RalteVex.Models.Buildings;
using RalteVex.Models.Companies;
using RalteVex.Models.Hardware;
using RalteVex.Models.Hardware.Infrastructure;
using RalteVex.Models.Users;

namespace RalteVex.FAS.SatelliteAgents.Database;

public abstract class AuthorizedAgentBase
{
    public Guid DeviceGuid { get; set; }
    public virtual Device Device { get; set; }
    public Guid Guid { get; set; }
    /// <summary>
    /// LatestConfigForAgentService sets this to local DateTime.Now on each config poll from a known
    /// agent.
    /// </summary>
    public DateTime LastConnectedDate { get; set; }
    public string SystemInformation { get; set; }
    public UserAccount AcceptedBy { get; set; }
    public Guid AcceptedByGuid { get; set; }
    public DateTime AcceptedDate { get; set; }
    public string Mac { get; set; }
    public string SecretKey { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public Company Company { get; set; }
    /// <summary>
    /// The company, building, device type and IP address keys are nullable, so an agent can exist
    /// without those links.
    /// </summary>
    public Guid? CompanyGuid { get; set; }
    public Building Building { get; set; }
    public Guid? BuildingGuid { get; set; }
    public DeviceType DeviceType { get; set; }
    public int? DeviceTypeId { get; set; }
    public int? IpAddressId { get; set; }
    public IpAddress IpAddress { get; set; }
    public bool Online { get; set; }
    public string LastSessionWebsocketId { get; set; }
    public string SoftwareVersion { get; set; }
    public bool AutomaticSoftwareUpdate { get; set; }
    public bool UpdateSoftwareRequested { get; set; }
}
