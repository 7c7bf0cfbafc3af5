using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using Xunit;

namespace SatelliteAgents.Tests;

[Collection("app")]
public class AgentTests
{
    private readonly AppFixture _app;

    public AgentTests(AppFixture app)
    {
        _app = app;
    }

    private async Task<HelloResultVm> Hello(string mac, string secret = null)
    {
        var response = await _app.Client().PostAsJsonAsync("api/Hello", new HelloIm { Mac = mac, SystemInformation = "agent|Debian", Secret = secret });
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<HelloResultVm>();
    }

    [Fact]
    public async Task HelloCreatesThenRefreshesAuthorizationRequest()
    {
        var mac = Guid.NewGuid().ToString("N");
        Assert.Equal("Created authorization request", (await Hello(mac)).Message);
        var again = await Hello(mac);
        Assert.Equal("Awaiting for authorization", again.Message);
        Assert.False(again.IsAuthorized);
    }
}
