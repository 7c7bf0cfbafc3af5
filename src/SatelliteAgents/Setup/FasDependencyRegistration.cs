/*
 * Registers the satellite agent services as scoped, so one instance serves a request. The hello
 * service is left to the host because its agent type is generic; this method only warns on the
 * console when it finds no such registration.
 */
using System;
using System.Linq;
using RalteVex.FAS.SatelliteAgents.Controllers.Models;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.FAS.SatelliteAgents.Services;
using RalteVex.FAS.SatelliteAgents.Services.Devices;
using RalteVex.FAS.Setup;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace RalteVex.FAS.SatelliteAgents.Setup
{
	public class FasDependencyRegistration : IFasDependencyRegistration
	{
		public void Register(IServiceCollection services, IConfigurationRoot configurationRoot)
		{
			services.AddScoped<IAgentAcceptanceService, AgentAcceptanceService>();
			services.AddScoped<IAgentsService, AgentsService>();
			services.AddScoped<IDeviceDeleteService, DeviceDeleteService>();
			services.AddScoped<IDeviceAddingService, DeviceAddingService>();
			services.AddScoped<IDeviceTypesService, DeviceTypesService>();
			services.AddScoped<IDeviceService, DeviceService>();
			services.AddScoped<IDeviceUpdatingService, DeviceUpdatingService>();
			services.AddScoped<IAssignConfigForAgentService, AssignConfigForAgentService>();
			services.AddScoped<ILatestConfigForAgentService, LatestConfigForAgentService>();


			// The check compares each descriptor's service type with the open generic
			// IHelloService<>, and it only sees registrations added before this call.
			if (!services.Any(descriptor => descriptor.ServiceType == typeof(IHelloService<>)))
			{
				Console.WriteLine(
					"You must create implementation for HelloService<T> for example : services.AddScoped<IHelloService<AuthorizedAgent>, HelloService<AuthorizedAgent>>();");
			}
		}
	}
}
