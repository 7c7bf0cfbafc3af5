/*
 * Sets Entity Framework keys for the agent and device entities, adds a unique index on the
 * awaiting agent's Mac, and maps the device config hierarchy to one table.
 */
using RalteVex.FAS.SatelliteAgents.Database;
using RalteVex.Models.Hardware;
using Microsoft.EntityFrameworkCore;

namespace RalteVex.FAS.SatelliteAgents.Setup
{
	public class DbModelBuilder
	{
		public static void Register(ModelBuilder modelBuilder)
		{
			modelBuilder.Entity<DeviceType>().HasKey(x => x.Id);
			modelBuilder.Entity<AgentConfig>().HasKey(x => x.Guid);
			modelBuilder.Entity<AwaitingAgent>().HasKey(x => x.Guid);
			modelBuilder.Entity<AwaitingAgent>().HasIndex(x => x.Mac).IsUnique();
			modelBuilder.Entity<AuthorizedAgent>().HasKey(x => x.Guid);
			modelBuilder.Entity<DeviceConfigBase>().HasKey(x => x.Guid);

			modelBuilder.Entity<DeviceConfigBase>(entity =>
			{
				entity.HasKey(x => x.Guid);
				entity.ToTable("DeviceConfig");
				// DeviceConfig rows store "Standard" in the DeviceConfigType column, which EF
				// reads to choose the type on load.
				entity.HasDiscriminator<string>("DeviceConfigType")
					.HasValue<DeviceConfig>("Standard");
			});
		}
	}
}
