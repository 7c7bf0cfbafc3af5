/*
 * Maps five service interfaces to their implementations in a dependency injection container, all
 * with scoped lifetime.
 */
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.FAS.SatelliteAgents.Services.Devices;
using RalteVex.FAS.Setup;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace RalteVex.FAS.SatelliteAgents.Services;

public class FasDependencyRegistration: IFasDependencyRegistration
{
    public void Register(IServiceCollection services, IConfigurationRoot configurationRoot)
    {
        // Scoped means one shared instance per scope; if the same interface is registered again
        // later, resolving a single service returns the last registration.
        services.AddScoped<IAgentAcceptanceService, AgentAcceptanceService>();
        services.AddScoped<IAgentsService, AgentsService>();
        
        services.AddScoped<IDeviceDeleteService, DeviceDeleteService>();
        services.AddScoped<IDeviceAddingService, DeviceAddingService>();
        services.AddScoped<IHelloService, HelloService>();
    }
}
