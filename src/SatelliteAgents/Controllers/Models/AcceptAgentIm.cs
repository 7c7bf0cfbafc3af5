/*
 * Request body for accepting a waiting agent: it names the awaiting agent by GUID and supplies
 * customer, parking and device GUIDs, a display name and a description.
 */
using System;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.Models.Buildings;
using RalteVex.Models.Companies;
using RalteVex.Models.Hardware;

namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class AcceptAgentIm
{
    public AcceptAgentIm()
    {
    }

    public Guid AwaitingAgentGuid { get; set; }
    public Guid CustomerGuid { get; set; }
    public Guid CustomerParkingGuid { get; set; }
    public Guid DeviceGuid { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
}
