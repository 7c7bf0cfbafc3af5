/*
 * Takes a POST body describing a configuration for an agent and hands it to the injected
 * assign-config service. It returns that service's result with 200 OK, and only PlatformOperator
 * role members pass the authorization filter.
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
    public class AssignConfigForAgentController : RestfulControllerBase<AssignConfigForAgentController>
    {
        private readonly IAssignConfigForAgentService _assignConfigForAgentService;

        public AssignConfigForAgentController(ILogger<AssignConfigForAgentController> logger, IAssignConfigForAgentService assignConfigForAgentService) : base(logger)
        {
            _assignConfigForAgentService = assignConfigForAgentService;
        }

        [HttpPost]
        [Produces(typeof(AssignConfigForAgentResultVm))]
        public IActionResult Post([FromBody] ConfigForAgentIm configForAgentIm)
        {
            try
            {
                // The action does no checks of its own before calling the service.
                var result = _assignConfigForAgentService.AssignConfig(configForAgentIm);
                return Ok(result);
            }
            catch (Exception e)
            {
                // Exceptions are not rethrown; the exception and the request model go to the base
                // error response instead.
                return CreateBaseErrorResponse(e, configForAgentIm);
            }
        }
    }
