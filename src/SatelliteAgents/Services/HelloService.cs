/*
 * Handles an agent's greeting by looking it up by MAC address. Unknown agents are stored as new
 * authorization requests, and agents already awaiting authorization get their connection details
 * refreshed. Authorized agents must present a matching secret before their record is refreshed and
 * their key and Guid are returned. The authorized store is checked first, so an agent present in
 * both stores is treated as authorized. Any exception is logged with the request's fields, except
 * the secret, and then rethrown.
 */
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;
using RalteVex.Interfaces.Repository;
using RalteVex.RestfulApiControllers.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace RalteVex.FAS.SatelliteAgents.Services
{
    public class HelloService : IHelloService
    {
        /// <summary>
        /// Each agent store has separate read and write repositories, so every lookup goes through
        /// a read-only repository and every change through a write-only one.
        /// </summary>
        private readonly IWriteOnlyRepository<AwaitingAgent> _awaitingAgentRwRepository;
        private readonly IReadOnlyRepository<AwaitingAgent> _awaitingAgentRoRepository;
        private readonly IReadOnlyRepository<AuthorizedAgent> _authorizedRoRepository;
        private readonly IWriteOnlyRepository<AuthorizedAgent> _authorizedRwRepository;
        private readonly ILogger<HelloService> _logger;

        public HelloService(IWriteOnlyRepository<AwaitingAgent> awaitingAgentRwRepository, IReadOnlyRepository<AwaitingAgent> awaitingAgentRoRepository, IReadOnlyRepository<AuthorizedAgent> authorizedRoRepository, IWriteOnlyRepository<AuthorizedAgent> authorizedRwRepository, ILogger<HelloService> logger)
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
                // Only the first match is used if several authorized records share the MAC; null
                // sends the agent down the awaiting path.
                var authorized = _authorizedRoRepository.GetData(x => x.Mac == helloIm.Mac).FirstOrDefault();

                if (authorized == null)
                {
                    // An existing request is refreshed rather than inserted again, so a repeated
                    // greeting does not add a second request for the same MAC.
                    if (_awaitingAgentRoRepository.GetData(x => x.Mac == helloIm.Mac).ToList().Any())
                    {
                        // Only the session fields change here; SystemInformation and DeviceType
                        // keep the values stored when the request was created.
                        _awaitingAgentRwRepository.UpdateData(x => x.Mac == helloIm.Mac, x =>
                        {
                            x.LastConnectedDate = DateTime.Now;
                            x.Online = true;
                            x.LastSessionWebsocketId = helloIm.LastSessionWebsocketId;
                        });
                        return new HelloResultVm()
                        {
                            IsAuthorized = false,
                            Message = "Awaiting for authorization",
                            RedirectToServer =  string.Empty
                        };
                    }

                    // First contact from this MAC creates the request, marked online and
                    // unauthorized.
                    _awaitingAgentRwRepository.InsertData(new AwaitingAgent()
                    {
                        Mac = helloIm.Mac,
                        IsAuthorized = false,
                        LastConnectedDate = DateTime.Now,
                        SystemInformation = helloIm.SystemInformation,
                        DeviceType = helloIm.DeviceType,
                        Online = true,
                    });
                    return new HelloResultVm()
                    {
                        IsAuthorized = false,
                        Message = "Created authorization request",
                        RedirectToServer = string.Empty
                    };
                }

                // A plain string comparison; a mismatch raises a 401 error, which the catch below
                // also logs before rethrowing.
                if (authorized.SecretKey != helloIm.Secret)
                {
                    throw new FasApiErrorException("Unauthorized", StatusCodes.Status401Unauthorized);
                }

                _authorizedRwRepository.UpdateData(x => x.Mac == helloIm.Mac, x =>
                {
                    x.LastConnectedDate = DateTime.Now;
                    x.Online = true;
                    x.LastSessionWebsocketId = helloIm.LastSessionWebsocketId;
                });

                // The stored secret is returned as Key, not the value the agent sent, although the
                // two are equal at this point.
                return new HelloResultVm()
                {
                    IsAuthorized = true,
                    Message = "Ok",
                    RedirectToServer = string.Empty,
                    Key = authorized.SecretKey,
                    AgentGuid = authorized.Guid
                };
            }
            catch (Exception e)
            {
                // The null-conditional accesses let this still log when helloIm itself is null,
                // and the secret is left out of the log.
                var loggedRequest = new
                {
                    Mac = helloIm?.Mac,
                    DeviceType = helloIm?.DeviceType,
                    SystemInformation = helloIm?.SystemInformation,
                    LastSessionWebsocketId = helloIm?.LastSessionWebsocketId
                };
                _logger.LogError(e, $"Error during authorization, {JsonSerializer.Serialize(loggedRequest)}");
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers still see the 401 status.
                throw;
            }
        }
    }
}
