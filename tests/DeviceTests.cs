/*
 * Tests the device catalogue. Two tests list device types and devices over HTTP as a Viewer. A
 * third calls the add, update, get and delete services straight from the app's container. All rely
 * on the rows AppFixture seeds.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.FAS.SatelliteAgents.Services.Devices;
using Xunit;

namespace SatelliteAgents.Tests;

[Collection("app")]
public class DeviceTests
{
    private readonly AppFixture _app;

    public DeviceTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task DeviceTypesAreListed()
    {
        var types = await _app.Client("Viewer").GetFromJsonAsync<List<DeviceTypeVm>>("api/DeviceTypes");
        // Matches the seeded device type, whose TypeName comes back as Name.
        Assert.Contains(types, x => x.Name == "RPi" && x.Description == "Raspberry Pi");
    }

    [Fact]
    public async Task AvailableDevicesAreListed()
    {
        var devices = await _app.Client("Viewer").GetFromJsonAsync<List<DeviceVm>>("api/Devices");
        // Finds the seeded Gate device by the fixture's guid.
        Assert.Contains(devices, x => x.Guid == _app.DeviceGuid && x.Name == "Gate");
    }

    [Fact]
    public void DeviceCatalogueAddsUpdatesGetsAndDeletes()
    {
        using var scope = _app.Factory.Services.CreateScope();
        var services = scope.ServiceProvider;
        // Outside a request there is no HttpContext, so one is set by hand. It carries the
        // operator's guid as the NameIdentifier claim, which AspCurrentUserService reads.
        services.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, _app.OperatorGuid.ToString()) }, "test"))
        };

        var created = services.GetRequiredService<IDeviceAddingService>().CreateNew(new DeviceIm { Name = "Barrier", Description = "Exit" });
        services.GetRequiredService<IDeviceUpdatingService>().Update(new DeviceUm { Guid = created.Guid, Name = "Barrier 2", Description = "Exit", IsAvailable = true });
        Assert.Equal("Barrier 2", services.GetRequiredService<IDeviceService>().Get(created.Guid).Name);

        var deleteService = services.GetRequiredService<IDeviceDeleteService>();
        deleteService.Delete(created.Guid);
        // After the delete, Get still returns an object but with a null Name. A second delete
        // throws the Record not exists exception.
        Assert.Null(services.GetRequiredService<IDeviceService>().Get(created.Guid).Name);
        Assert.Equal("Record not exists", Assert.Throws<Exception>(() => deleteService.Delete(created.Guid)).Message);
    }
}
