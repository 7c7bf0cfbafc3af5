/*
 * Lists agents waiting for acceptance, for PlatformOperator role members only, by wrapping the
 * acceptance service's awaiting list in an AwaitingAgentsVm.
 */
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

[Authorize(Roles = "PlatformOperator")]
public class AwaitingAgentsController: RestfulControllerBase<AwaitingAgentsController>
{
    private readonly IAgentAcceptanceService _agentAcceptanceService;

    public AwaitingAgentsController(ILogger<AwaitingAgentsController> logger, IAgentAcceptanceService agentAcceptanceService) : base(logger)
    {
        _agentAcceptanceService = agentAcceptanceService;
    }

    [HttpGet]
    [Produces(typeof(AwaitingAgentsVm))]
    public IActionResult Get()
    {
        // Building the response and handling errors are left to the base class's ReturnOkResult,
        // which receives this lambda, instead of a local try/catch.
        return ReturnOkResult(() =>
        {
            return new AwaitingAgentsVm(_agentAcceptanceService.GetAwaitingAgents());
        });
    }
}
