/*
 * Contract for handling an agent's hello message and producing the reply.
 */
using RalteVex.FAS.SatelliteAgents.Interfaces;

namespace RalteVex.FAS.SatelliteAgents.Services
{
    public interface IHelloService
    {
        HelloResultVm WelcomeAgent(HelloIm helloIm);
    }
}
