/*
 * Fields shared by device configurations: serialized content, active flag, owning agent GUID,
 * content hash and creator. Unlike AgentConfig, it holds no agent object.
 */
using System;
using RalteVex.Models.Users;

namespace RalteVex.FAS.SatelliteAgents.Database
{
    public abstract class DeviceConfigBase
    {
        public Guid Guid { get; set; }
        public string SerializedContent { get; set; }
        public bool IsActive { get; set; }
        public Guid AuthorizedAgentGuid { get; set; }
        public string ConfigHash { get; set; }
        public UserAccount CreatedBy { get; set; }
        public Guid CreatedByGuid { get; set; }
    }
}
