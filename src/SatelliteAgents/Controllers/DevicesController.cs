/*
 * Exposes an authorized GET endpoint that returns the devices the device service reports as
 * available, as a list of DeviceVm.
 */
using System;
using System.Collections.Generic;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Services.Devices;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

[Authorize]
public class DevicesController : RestfulControllerBase<DevicesController>
{
    private readonly IDeviceService _deviceService;

    public DevicesController(ILogger<DevicesController> logger, IDeviceService deviceService) : base(logger)
    {
        _deviceService = deviceService;
    }

    [HttpGet]
    [Produces(typeof(List<DeviceVm>))]
    public IActionResult Get()
    {
        try
        {
            var devices = _deviceService.GetAllAvailable();
            return Ok(devices);
        }
        catch (Exception exception)
        {
            // Every exception is caught here, so the client gets the base controller's error
            // response with the exception text instead of an unhandled failure.
            return CreateBaseErrorResponse(exception, exception.Message);
        }
    }
}
