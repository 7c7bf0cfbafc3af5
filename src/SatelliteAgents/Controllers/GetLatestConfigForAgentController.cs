/*
 * Lets an agent ask by GET whether an active configuration exists that differs from the one whose
 * hash it already holds. The query values go unchanged to the latest-config service, and its view
 * model is returned with 200 OK.
 */
using System;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.FAS.SatelliteAgents.Services;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

public class GetLatestConfigForAgentController : RestfulControllerBase<GetLatestConfigForAgentController>
{
    private readonly ILatestConfigForAgentService _latestConfigForAgentService;

    public GetLatestConfigForAgentController(ILogger<GetLatestConfigForAgentController> logger, ILatestConfigForAgentService latestConfigForAgentService) : base(logger)
    {
        _latestConfigForAgentService = latestConfigForAgentService;
    }

    [HttpGet]
    [Produces(typeof(LatestConfigResultVm))]
    public IActionResult Get(Guid agentGuid, string lastConfigHash, string key)
    {
        // There is no try/catch here, so an exception from the service is not turned into the base
        // error response.
        var result = _latestConfigForAgentService.Get(agentGuid, lastConfigHash, key);
        return Ok(result);
    }
}
