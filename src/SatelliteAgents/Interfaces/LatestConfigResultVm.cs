/*
 * Config poll reply; ConfigContent holds the configuration only when UpdateNeeded is true.
 */
namespace RalteVex.FAS.SatelliteAgents.Interfaces;

public class LatestConfigResultVm
{
    public string Message { get; set; }
    public bool UpdateNeeded { get; set; }
    public string ConfigContent { get; set; }
}
