/*
 * Device creation input; DeviceAddingService adds the creator, date and availability.
 */
namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public class DeviceIm
{
    public string Name { get; set; }
    public string Description { get; set; }
}
