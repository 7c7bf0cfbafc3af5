/*
 * Returns the device types as a list of DeviceTypeVm to any authenticated caller, reading them
 * through the injected device types service.
 */
using System.Collections.Generic;
using RalteVex.FAS.SatelliteAgents.Services.Devices;
using RalteVex.RestfulApiControllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Controllers;

[Authorize]
public class DeviceTypesController : RestfulControllerBase<DeviceTypesController>
{
    private readonly ILogger<DeviceTypesController> _logger;
    private readonly IDeviceTypesService _deviceTypesService;

    public DeviceTypesController(ILogger<DeviceTypesController> logger, IDeviceTypesService deviceTypesService) : base(logger)
    {
        _logger = logger;
        _deviceTypesService = deviceTypesService;
    }

    #region Explorer

    [HttpGet]
    [Produces(typeof(List<DeviceTypeVm>))]
    public IActionResult Get()
    {
        // The service's filter accepts every row, so device types marked unavailable are included
        // too.
        return ReturnOkResult(() =>
        {
            return _deviceTypesService.GetAll();
        });
    }
    #endregion
}
