/*
 * Serves reading and removal of authorized agents by GUID through the injected agents service. The
 * class-level Authorize requires an authenticated user, and the delete action adds a
 * PlatformOperator role check on top, so both must pass. Reading needs only authentication.
 */
using System;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Services;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

[Authorize]
public class AuthorizedAgentController : RestfulControllerBase<AuthorizedAgentController>
{
    private readonly IAgentsService _agentsService;

    public AuthorizedAgentController(ILogger<AuthorizedAgentController> logger, IAgentsService agentsService) : base(logger)
    {
        _agentsService = agentsService;
    }

    
    [HttpDelete]
    [Authorize(Roles = "PlatformOperator")]
    public IActionResult Del(Guid guid)
    {
        try
        {
            _agentsService.Unauthorize(guid);
            return Ok();
        }
        catch (Exception e)
        {
            // Only the exception message, not the exception object, goes to the error response
            // together with the requested GUID. The accept and assign controllers pass the
            // exception itself.
            return CreateBaseErrorResponse(e.Message, guid);
        }
    }
    
    [HttpGet]
    [Produces(typeof(AuthorizedAgentVm))]
    public IActionResult Get(Guid guid)
    {
        try
        {
            var agent = _agentsService.Get(guid);
            return Ok(agent);
        }
        catch (Exception e)
        {
            return CreateBaseErrorResponse(e.Message, guid);
        }
    }
}
