/*
 * Pairs a device type with its selectable candela, pattern, volume and tone options, held as
 * strings, plus two capability flags, with no logic of its own.
 */
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels
{
    public class DeviceSettingViewModel
    {
        public DeviceType DeviceType { get; set; }
        public List<string> Candela { get; set; }
        public List<string> Pattern { get; set; }
        public List<string> Volume { get; set; }
        public List<string> Tone { get; set; }
        public bool IsLed1Cap { get; set; }
        public bool IsXenon { get; set; }
    }
}
