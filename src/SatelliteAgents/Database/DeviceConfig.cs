/*
 * Device configuration entities: the generic class adds a typed device link to DeviceConfigBase,
 * and the non-generic one fixes that link to the hardware Device.
 */
using System;

namespace RalteVex.FAS.SatelliteAgents.Database
{
    public class DeviceConfig<TDevice> : DeviceConfigBase where TDevice: RalteVex.Models.Hardware.Device
    {
        public TDevice Device { get; set; }
        public Guid DeviceGuid { get; set; }
    }

    public class DeviceConfig : DeviceConfig<RalteVex.Models.Hardware.Device>
    {
        
    }
}
