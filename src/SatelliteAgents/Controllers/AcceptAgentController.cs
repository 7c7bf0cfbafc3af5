/*
 * Exposes a POST endpoint that hands a waiting agent's acceptance request to the injected
 * acceptance service and returns its result with 200 OK. ASP.NET Core authorization admits only
 * users in the PlatformOperator role.
 */
using System;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

[Authorize(Roles = "PlatformOperator")]
public class AcceptAgentController : RestfulControllerBase<AcceptAgentController>
{
    private readonly IAgentAcceptanceService _agentAcceptanceService;

    public AcceptAgentController(ILogger<AcceptAgentController> logger, IAgentAcceptanceService agentAcceptanceService) : base(logger)
    {
        _agentAcceptanceService = agentAcceptanceService;
    }
    
    [HttpPost]
    [Produces(typeof(AcceptResultVm))]
    public IActionResult Post([FromBody] AcceptAgentIm acceptAgentIm)
    {
        try
        {
            var result = _agentAcceptanceService.Accept(acceptAgentIm);
            return Ok(result);
        }
        catch (Exception e)
        {
            // Any exception from the service becomes the base error response, built from the
            // exception and the original request model.
            return CreateBaseErrorResponse(e, acceptAgentIm);
        }
    }
}
