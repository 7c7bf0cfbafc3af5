/*
 * Assign-config result that carries only a text message.
 */
namespace RalteVex.FAS.SatelliteAgents.Controllers.Models;

public class AssignConfigForAgentResultVm
{
    public AssignConfigForAgentResultVm()
    {
        
    }

    public string Message { get; set; }
}
