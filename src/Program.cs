/*
 * Configures and runs a web API that stores data in MySQL through Entity Framework Core. Services
 * are registered first, then the app is built, the database schema is created if missing, and
 * authentication and authorization run before controllers handle requests.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RalteVex.FAS.SatelliteAgents.Services;
using RalteVex.FAS.SatelliteAgents.Setup;
using RalteVex.Interfaces.Repository;
using RalteVex.UserManager;
using RalteVex.UserManager.Interfaces;

var builder = WebApplication.CreateBuilder(args);

var connectionString = builder.Configuration.GetConnectionString("SatelliteAgents");
// AutoDetect connects to the server at startup to read its version, so the database must be
// reachable before the host builds.
var serverVersion = ServerVersion.AutoDetect(connectionString);
// Registering under the base DbContext type lets consumers of DbContext, such as the startup code
// below, receive this context.
builder.Services.AddDbContext<DbContext, SatelliteAgentsDbContext>(options => options.UseMySql(connectionString, serverVersion));
builder.Services.AddScoped(typeof(IReadOnlyRepository<>), typeof(Repository<>));
builder.Services.AddScoped(typeof(IWriteOnlyRepository<>), typeof(Repository<>));
builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<IAspCurrentUserService, AspCurrentUserService>();
builder.Services.AddAuthentication(HeaderAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, HeaderAuthenticationHandler>(HeaderAuthenticationHandler.SchemeName, null);
builder.Services.AddAuthorization();
builder.Services.AddControllers();

builder.Services.AddScoped(typeof(IHelloService<>), typeof(HelloService<>));
new RalteVex.FAS.SatelliteAgents.Setup.FasDependencyRegistration().Register(builder.Services, builder.Configuration);

var app = builder.Build();

// The context is scoped, so it is resolved inside a scope that disposes it.
using (var scope = app.Services.CreateScope())
{
    // EnsureCreated only creates a missing database and does not update an existing schema.
    scope.ServiceProvider.GetRequiredService<DbContext>().Database.EnsureCreated();
}

// Authentication must come first so authorization sees the signed-in user.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();

public class SatelliteAgentsDbContext : DbContext
{
    public SatelliteAgentsDbContext(DbContextOptions<SatelliteAgentsDbContext> options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Entity configuration is delegated entirely to DbModelBuilder.Register.
        DbModelBuilder.Register(modelBuilder);
    }
}
