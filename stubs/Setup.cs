// Stand-in for the maker's platform setup and code-generation types, which are not here:
// only what src/ names.
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace RalteVex.FAS.Setup
{
    public interface IFasDependencyRegistration
    {
        void Register(IServiceCollection services, IConfigurationRoot configurationRoot);
    }
}

namespace RalteVex.Interfaces.CodeGeneration
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NullableStringPropertyAttribute : Attribute
    {
    }
}
