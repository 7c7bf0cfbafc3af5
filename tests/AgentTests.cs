/*
 * End-to-end tests of the agent life cycle over HTTP, against the one app shared through
 * AppFixture. An agent says hello with its MAC and shows up as awaiting. An operator accepts it
 * and gets a secret key, configs are assigned and fetched by hash, and unauthorizing sends the
 * agent back to awaiting. The helpers depend on that order: Hello must run before Awaiting can
 * find the MAC, and Accept needs the awaiting guid. Each test makes fresh random MACs, so tests
 * sharing the one database do not see each other's agents.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.FAS.SatelliteAgents.Services;
using Xunit;

namespace SatelliteAgents.Tests;

[Collection("app")]
public class AgentTests
{
    private readonly AppFixture _app;
    /// <summary>
    /// Sends the PlatformOperator role headers. Calls through _app.Client() with no roles are
    /// anonymous, as agents are.
    /// </summary>
    private readonly HttpClient _operator;

    public AgentTests(AppFixture app)
    {
        _app = app;
        _operator = app.Client("PlatformOperator");
    }

    /// <summary>
    /// The first 12 of the 32 hex digits of a new guid, so each call gives an unused MAC.
    /// </summary>
    private static string NewMac() => Guid.NewGuid().ToString("N")[..12];

    /// <summary>
    /// Anonymous, as an agent calls. Secret stays null for an agent not yet accepted.
    /// </summary>
    private async Task<HttpResponseMessage> Hello(string mac, string secret = null, string systemInformation = "gate-01|Debian")
    {
        return await _app.Client().PostAsJsonAsync("api/Hello", new HelloIm { Mac = mac, SystemInformation = systemInformation, Secret = secret });
    }

    /// <summary>
    /// Returns null when the MAC is not awaiting, for example once it has been accepted.
    /// SingleOrDefault throws if the MAC is listed twice.
    /// </summary>
    private async Task<AwaitingAgentVm> Awaiting(string mac)
    {
        var awaiting = await _operator.GetFromJsonAsync<AwaitingAgentsVm>("api/AwaitingAgents");
        return awaiting.AwaitingAgents.SingleOrDefault(x => x.Mac == mac);
    }

    private async Task<HttpResponseMessage> Accept(Guid awaitingAgentGuid)
    {
        // Binds the agent to the fixture's seeded device under the name Gate 1, which later tests
        // check.
        return await _operator.PostAsJsonAsync("api/AcceptAgent", new AcceptAgentIm { AwaitingAgentGuid = awaitingAgentGuid, DeviceGuid = _app.DeviceGuid, DisplayName = "Gate 1" });
    }

    private async Task<AcceptResultVm> AcceptNewAgent(string mac = null)
    {
        mac ??= NewMac();
        await Hello(mac);
        // Runs hello, then the awaiting lookup, then accept. The awaiting guid becomes
        // AcceptedAgentGuid, the accepted agent's guid.
        return await (await Accept((await Awaiting(mac)).Guid)).Content.ReadFromJsonAsync<AcceptResultVm>();
    }

    private Task<HttpResponseMessage> AssignConfig(Guid agentGuid, string content)
    {
        return _operator.PostAsJsonAsync("api/AssignConfigForAgent", new ConfigForAgentIm { AuthorizedAgentGuid = agentGuid, ConfigContent = content });
    }

    private Task<LatestConfigResultVm> LatestConfig(Guid agentGuid, string hash)
    {
        return _app.Client().GetFromJsonAsync<LatestConfigResultVm>($"api/GetLatestConfigForAgent?agentGuid={agentGuid}&lastConfigHash={hash}&key=k");
    }

    [Fact]
    public async Task HelloCreatesThenRefreshesAuthorizationRequest()
    {
        var mac = NewMac();
        // The first hello for a MAC creates the request. A second one only refreshes it and still
        // reports not authorized.
        Assert.Equal("Created authorization request", (await (await Hello(mac)).Content.ReadFromJsonAsync<HelloResultVm>()).Message);
        var again = await (await Hello(mac)).Content.ReadFromJsonAsync<HelloResultVm>();
        Assert.Equal("Awaiting for authorization", again.Message);
        Assert.False(again.IsAuthorized);
    }

    [Fact]
    public async Task AwaitingAgentsListsNewAgentWithSuggestedName()
    {
        var mac = NewMac();
        await Hello(mac);
        // The suggested name comes from the system information: gate-01|Debian gives gate-01,
        // MachineName: box-7; OS: Linux gives box-7, and empty text falls back to the awaiting
        // guid.
        Assert.Equal("gate-01", (await Awaiting(mac)).SuggestedDisplayName);

        var named = NewMac();
        await Hello(named, systemInformation: "MachineName: box-7; OS: Linux");
        Assert.Equal("box-7", (await Awaiting(named)).SuggestedDisplayName);
        var blank = NewMac();
        await Hello(blank, systemInformation: "");
        var blankAgent = await Awaiting(blank);
        Assert.Equal(blankAgent.Guid.ToString(), blankAgent.SuggestedDisplayName);
    }

    [Fact]
    public async Task AcceptedAgentSaysHelloOnlyWithItsKey()
    {
        var mac = NewMac();
        await Hello(mac);
        var awaitingGuid = (await Awaiting(mac)).Guid;
        var accepted = await (await Accept(awaitingGuid)).Content.ReadFromJsonAsync<AcceptResultVm>();
        Assert.Equal("Authorized by : Operator", accepted.Message);
        // The issued key is 200 characters long, and the MAC leaves the awaiting list once
        // accepted.
        Assert.Equal(200, accepted.SecretKey.Length);
        Assert.Null(await Awaiting(mac));

        // A hello with the issued key reports authorized and echoes the key and the agent guid,
        // which equals the former awaiting guid.
        var hello = await (await Hello(mac, accepted.SecretKey)).Content.ReadFromJsonAsync<HelloResultVm>();
        Assert.True(hello.IsAuthorized);
        Assert.Equal(accepted.SecretKey, hello.Key);
        Assert.Equal(awaitingGuid, hello.AgentGuid);

        // A wrong secret for an accepted MAC is answered with 400 and a plain-text message.
        // Accepting the same awaiting guid a second time is refused.
        var wrong = await Hello(mac, "wrong");
        Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
        Assert.Equal("Unauthorized, incorrect secret key", await wrong.Content.ReadAsStringAsync());
        Assert.Equal("Agent already authorized!", await (await Accept(awaitingGuid)).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task OperatorEndpointsNeedSignedInOperator()
    {
        // No role headers gives 401 as anonymous. A signed-in Viewer gets 403, so this endpoint
        // needs an operator role and not just sign-in.
        Assert.Equal(HttpStatusCode.Unauthorized, (await _app.Client().GetAsync("api/AwaitingAgents")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await _app.Client("Viewer").GetAsync("api/AwaitingAgents")).StatusCode);
    }

    [Fact]
    public async Task NewConfigReplacesEarlierOneAndIsServedUntilAgentHasIt()
    {
        var agentGuid = (await AcceptNewAgent()).AcceptedAgentGuid;
        // Two configs for one agent: the second must deactivate the first rather than overwrite
        // its row, hence two rows with one active.
        await AssignConfig(agentGuid, "{\"port\":1}");
        Assert.True((await AssignConfig(agentGuid, "{\"port\":2}")).IsSuccessStatusCode);

        // Reads the database through a scope of the app's own services, to see the inactive row as
        // well.
        using var scope = _app.Factory.Services.CreateScope();
        var configs = scope.ServiceProvider.GetRequiredService<DbContext>().Set<AgentConfig>().Where(x => x.AuthorizedAgentGuid == agentGuid).ToList();
        var active = Assert.Single(configs, x => x.IsActive);
        // ConfigHash is the lowercase hex SHA-256 of the config's UTF-8 bytes, rebuilt here the
        // same way to compare.
        var hash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes("{\"port\":2}")));
        Assert.Equal(hash, active.ConfigHash);
        Assert.Equal(2, configs.Count);

        // An empty last hash differs from the active one, so the content is sent. The active hash
        // gives No new config. An unknown agent guid still gets a success status, since
        // GetFromJsonAsync would throw otherwise, with a message in the body.
        var latest = await LatestConfig(agentGuid, "");
        Assert.True(latest.UpdateNeeded);
        Assert.Equal("{\"port\":2}", latest.ConfigContent);
        Assert.Equal("No new config", (await LatestConfig(agentGuid, hash)).Message);
        Assert.Equal("Agent unauthorized", (await LatestConfig(Guid.NewGuid(), "")).Message);
    }

    [Fact]
    public async Task AuthorizedAgentShowsDeviceOperatorAndActiveConfig()
    {
        var agentGuid = (await AcceptNewAgent()).AcceptedAgentGuid;
        await AssignConfig(agentGuid, "{\"port\":3}");
        var viewer = _app.Client("Viewer");
        // A Viewer may read an agent. The result carries the seeded device, the accepting user's
        // display name and the active config text.
        var agent = await viewer.GetFromJsonAsync<AuthorizedAgentVm>($"api/AuthorizedAgent?guid={agentGuid}");
        Assert.Equal("Gate", agent.Device.Name);
        Assert.Equal("Operator", agent.CreatedBy);
        Assert.Equal("{\"port\":3}", agent.LatestConfig);
        // An unknown guid gives the Record not exists text from AgentsService.Get as the body.
        Assert.Equal("Record not exists", await (await viewer.GetAsync($"api/AuthorizedAgent?guid={Guid.NewGuid()}")).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task UnauthorizedAgentIsAwaitingAgain()
    {
        var mac = NewMac();
        var agentGuid = (await AcceptNewAgent(mac)).AcceptedAgentGuid;
        // Deleting needs more than Viewer. The operator's delete puts the MAC back on the awaiting
        // list under the same guid, and a second delete finds no authorized row.
        Assert.Equal(HttpStatusCode.Forbidden, (await _app.Client("Viewer").DeleteAsync($"api/AuthorizedAgent?guid={agentGuid}")).StatusCode);
        Assert.True((await _operator.DeleteAsync($"api/AuthorizedAgent?guid={agentGuid}")).IsSuccessStatusCode);
        Assert.Equal(agentGuid, (await Awaiting(mac)).Guid);
        Assert.Equal("Record not exists", await (await _operator.DeleteAsync($"api/AuthorizedAgent?guid={agentGuid}")).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task AgentsServiceGetAllReturnsAuthorizedAgents()
    {
        // Calls the service from the app's container rather than over HTTP. The database is
        // shared, so GetAll may include other tests' agents and only this guid is checked.
        var agentGuid = (await AcceptNewAgent()).AcceptedAgentGuid;
        using var scope = _app.Factory.Services.CreateScope();
        var agents = scope.ServiceProvider.GetRequiredService<IAgentsService>().GetAll();
        Assert.Equal("Gate 1", Assert.Single(agents, x => x.Guid == agentGuid).DisplayName);
    }
}
