/*
 * Sets up the one web application that the test classes in the app collection share. The
 * constructor points the connection string at a test database, recreates it and seeds the rows
 * tests refer to by OperatorGuid and DeviceGuid. Client then hands out HTTP clients, either
 * anonymous or carrying identity headers.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using RalteVex.Models.Hardware;
using RalteVex.Models.Users;
using Xunit;

namespace SatelliteAgents.Tests;

// Runs the program against a MariaDB database of its own, made fresh for the run,
// holding the platform's rows that the jobs need: an operator, a device and a device type.
public class AppFixture : IDisposable
{
    public readonly Guid OperatorGuid = Guid.NewGuid();
    public readonly Guid DeviceGuid = Guid.NewGuid();
    public WebApplicationFactory<Program> Factory { get; }

    public AppFixture()
    {
        // Set before the factory is built so the app's configuration picks it up. The double
        // underscore maps to the key ConnectionStrings:SatelliteAgents.
        Environment.SetEnvironmentVariable("ConnectionStrings__SatelliteAgents",
            "Server=localhost;Port=3306;Database=satellite_agents_test;User=fas;Password=fas");
        Factory = new WebApplicationFactory<Program>();
        using var scope = Factory.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<DbContext>();
        // Dropping and recreating removes rows left by an earlier run, so every run starts from
        // only the seeded rows.
        db.Database.EnsureDeleted();
        db.Database.EnsureCreated();
        // The display name Operator is what the tests expect back in the Authorized by message and
        // in CreatedBy.
        db.Add(new UserAccount { Guid = OperatorGuid, DisplayName = "Operator" });
        db.Add(new Device { Guid = DeviceGuid, Name = "Gate", Description = "Gate controller", IsAvailable = true, CreatedByGuid = OperatorGuid });
        db.Add(new DeviceType { TypeName = "RPi", Description = "Raspberry Pi", IsAvailable = true });
        db.SaveChanges();
    }

    public HttpClient Client(string roles = null)
    {
        var client = Factory.CreateClient();
        // Without roles no headers are sent and the request is anonymous. With roles, the client
        // always signs in as the seeded operator, whatever roles string is passed.
        if (roles != null)
        {
            client.DefaultRequestHeaders.Add("X-User-Guid", OperatorGuid.ToString());
            client.DefaultRequestHeaders.Add("X-User-Name", "Operator");
            client.DefaultRequestHeaders.Add("X-User-Roles", roles);
        }
        return client;
    }

    public void Dispose() => Factory.Dispose();
}

/// <summary>
/// xUnit builds AppFixture once for this collection and hands it to AgentTests and DeviceTests.
/// Tests in one collection also do not run in parallel.
/// </summary>
[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture>
{
}
