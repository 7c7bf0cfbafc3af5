/*
 * Receives an agent's POST greeting (MAC, system information, device type, optional secret) and
 * passes it to the hello service typed for AuthorizedAgent. The service's result is returned with
 * 200 OK.
 */
using System;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.FAS.SatelliteAgents.Services;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

public class HelloController : RestfulControllerBase<HelloController>
{
    private readonly ILogger<HelloController> _logger;
    private readonly IHelloService<AuthorizedAgent> _helloService;

    public HelloController(ILogger<HelloController> logger, IHelloService<AuthorizedAgent> helloService) : base(logger)
    {
        _logger = logger;
        _helloService = helloService;
    }
    
    [HttpPost]
    [Produces(typeof(HelloResultVm))]
    public IActionResult Post([FromBody] HelloIm helloIm)
    {
        try
        {
            var result = _helloService.WelcomeAgent(helloIm);
            return Ok(result);
        }
        catch (Exception e)
        {
            // A failure is first logged at error level with the exception message, then returned
            // through the base error response built from the message and the request.
            _logger.LogError(e.Message, helloIm);
            return CreateBaseErrorResponse(e.Message, helloIm);
        }
    }
}
