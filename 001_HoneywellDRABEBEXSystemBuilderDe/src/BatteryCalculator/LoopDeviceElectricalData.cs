using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Electrical figures for a loop device under both protocols, OPAL and CLIP, with signal on and
    /// signal off; the currents apply per device.
    /// </summary>
    public class LoopDeviceElectricalData
    {
        public string TypeCode { get; set; }
        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNameTranslationKey { get; set; }
        /// <summary>
        /// Category of the Device. Can be InputDevice, OutputDevice, InterfaceDevice
        /// </summary>
        public string Category { get; set; } = string.Empty;

        /// <summary>
        /// Volume specifies the required Base and the Loop Interface Module Type
        /// </summary>
        public string Volume { get; set; } = string.Empty;

        /// <summary>
        /// Quiescent Current in the OPAL Mode.
        /// </summary>
        public float QuiescentCurrentOpal { get; set; }

        /// <summary>
        /// Alarm Current in the OPAL Mode.
        /// </summary>
        public float AlarmCurrentOpalSignalOn { get; set; }

        /// <summary>
        /// Alarm Current in the OPAL Mode.
        /// </summary>
        public float AlarmCurrentOpalSignalOff { get; set; }

        /// <summary>
        /// Quiescent Current in the CLIP Mode.
        /// </summary>
        public float QuiescentCurrentClip { get; set; }

        /// <summary>
        /// Alarm Current in the CLIP Mode.
        /// </summary>
        public float AlarmCurrentClipSignalOn { get; set; }

        /// <summary>
        /// Alarm Current in the CLIP Mode.
        /// </summary>
        public float AlarmCurrentClipSignalOff { get; set; }

        /// <summary>
        /// Resistance of the device.
        /// </summary>
        public float LoopResistance { get; set; }

        /// <summary>
        /// Variants of the OPAL signal-off alarm current; their use is not visible here.
        /// </summary>
        public float AlarmCurrentOpalSignalOffHigh { get; set; }

        public float AlarmCurrentOpalSignalOffMedium { get; set; }

    }
}
