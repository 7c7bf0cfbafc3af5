/*
 * Generic form of the hello contract, limited to agent types derived from AuthorizedAgentBase.
 */
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.FAS.SatelliteAgents.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services;

public interface IHelloService<T> where T : AuthorizedAgentBase
{
    HelloResultVm WelcomeAgent(HelloIm helloIm);
}
