/*
 * Flattens a building into a view model with its identity, name, GPS location, creator, creation
 * time, active flag and owning company.
 */
using RalteVex.Models.Buildings;
using RalteVex.Models.Interfaces;
using System;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class BuildingSatelliteVm
{
    public BuildingSatelliteVm()
    {
    }

    public BuildingSatelliteVm(Building x)
    {
        Guid = x.Guid;
        // GpsLocation, CreatedBy and Company may be absent. Each gives null here instead of
        // throwing, and CompanyGuid may itself be null.
        GpsLocation = x.GpsLocation == null ? null : new GpsLocationVm(x.GpsLocation);
        Name = x.Name;
        CreatedBy = x.CreatedBy?.DisplayName;
        Created = x.Created;
        IsActive = x.IsActive;
        CompanyGuid = x.CompanyGuid;
        CompanyName = x.Company?.CompanyName;
    }

    public Guid Guid { get; set; }
    public string Name { get; set; }
    public GpsLocationVm GpsLocation { get; set; }
    public string CreatedBy { get; set; }
    public DateTime Created { get; set; }
    public bool IsActive { get; set; }
    public Guid? CompanyGuid { get; set; }
    public string CompanyName { get; set; }
}
