/*
 * Handles an agent's hello by MAC address. An unknown MAC becomes a new awaiting agent, and a MAC
 * already awaiting just has its connection details refreshed; both get an unauthorized reply. A
 * MAC found among authorized agents of type T must present the matching secret key. Its connection
 * details are then refreshed, and the reply carries its key and Guid. Any failure is logged with
 * the MAC and software version and rethrown.
 */
using System;
using System.Linq;
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;
using RalteVex.RestfulApiControllers.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace RalteVex.FAS.SatelliteAgents.Services;

public class HelloService<T> : IHelloService<T> where T : AuthorizedAgentBase
{
	private readonly IWriteOnlyRepository<AwaitingAgent> _awaitingAgentRwRepository;
	private readonly IReadOnlyRepository<AwaitingAgent> _awaitingAgentRoRepository;
	private readonly IReadOnlyRepository<T> _authorizedRoRepository;
	private readonly IWriteOnlyRepository<T> _authorizedRwRepository;
	private readonly ILogger<HelloService<T>> _logger;

	public HelloService(IWriteOnlyRepository<AwaitingAgent> awaitingAgentRwRepository, 
		IReadOnlyRepository<AwaitingAgent> awaitingAgentRoRepository,
		IReadOnlyRepository<T> authorizedRoRepository,
		IWriteOnlyRepository<T> authorizedRwRepository, 
		ILogger<HelloService<T>> logger)
	{
		_awaitingAgentRwRepository = awaitingAgentRwRepository;
		_awaitingAgentRoRepository = awaitingAgentRoRepository;
		_authorizedRoRepository = authorizedRoRepository;
		_authorizedRwRepository = authorizedRwRepository;
		_logger = logger;
	}

	public HelloResultVm WelcomeAgent(HelloIm helloIm)
	{
		try
		{
			// The authorized list is checked first, so a MAC present in both lists is treated as
			// authorized.
			var agent = _authorizedRoRepository.GetData(x => x.Mac == helloIm.Mac).FirstOrDefault();
			if (agent == null)
			{
				if (_awaitingAgentRoRepository.GetData(x => x.Mac == helloIm.Mac).ToList().Any())
				{
					_awaitingAgentRwRepository.UpdateData(x => x.Mac == helloIm.Mac,
						x =>
						{
							x.LastConnectedDate = DateTime.Now;
							x.Online = true;
							x.LastSessionWebsocketId = helloIm.LastSessionWebsocketId;
							x.SoftwareVersion = helloIm.SoftwareVersion;
						});

					return new HelloResultVm()
					{
						IsAuthorized = false,
						Message = "Awaiting for authorization",
						RedirectToServer = string.Empty
					};
				}

				// Reached only when no waiting row has this MAC; the unique Mac index in the model
				// also enforces that at the database level.
				_awaitingAgentRwRepository.InsertData(
					new AwaitingAgent()
					{
						Mac = helloIm.Mac,
						IsAuthorized = false,
						LastConnectedDate = DateTime.Now,
						SystemInformation = helloIm.SystemInformation,
						DeviceType = helloIm.DeviceType,
						Online = true,
						LastSessionWebsocketId = helloIm.LastSessionWebsocketId,
						SoftwareVersion = helloIm.SoftwareVersion,
					});

				return new HelloResultVm()
				{
					IsAuthorized = false,
					Message = "Created authorization request",
					RedirectToServer = string.Empty
				};
			}

			var secret = helloIm.Secret;
			// A missing secret is normalized so that null and empty are handled alike in the
			// comparison below.
			if (string.IsNullOrEmpty(secret))
			{
				secret = "";
			}

			if (agent.SecretKey != secret)
			{
				// The 401 status travels with the exception, and the catch below logs it before
				// rethrowing.
				throw new FasApiErrorException("Unauthorized, incorrect secret key", StatusCodes.Status401Unauthorized);
			}

			_authorizedRwRepository.UpdateData(x => x.Mac == helloIm.Mac,
				x =>
				{
					x.LastConnectedDate = DateTime.Now;
					x.Online = true;
					x.LastSessionWebsocketId = helloIm.LastSessionWebsocketId;
					x.SoftwareVersion = helloIm.SoftwareVersion;
					// A successful hello clears any pending software update request.
					x.UpdateSoftwareRequested = false;
				});


			return new HelloResultVm()
			{
				IsAuthorized = true,
				Message = "Ok",
				RedirectToServer = string.Empty,
				Key = agent.SecretKey,
				AgentGuid = agent.Guid,
			};
		}
		catch (Exception exception)
		{
			_logger.LogError(exception, $"Error during authorization, mac : {helloIm?.Mac}, software version : {helloIm?.SoftwareVersion}");
			// A bare throw keeps the original stack trace for the caller.
			throw;
		}
	}
}
