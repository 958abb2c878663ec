/*
 * Carries one auxiliary device entry whose alarm and quiescent values are held as strings rather
 * than numbers, plus an optional LdmConfigDetail of integer LED settings.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class AuxiliaryDeviceData
    {
        public int id { get; set; }
        public int quantity { get; set;}
        public string displayName { get; set; }
        public string alarm { get; set; }
        public string quiescent { get; set; }
        public bool isExpanded { get; set; }
        public LdmConfigDetail configData { get; set; }
}

    public class LdmConfigDetail
    {
        /// <summary>
        /// All six settings are plain ints, and no range check or link to the parent quantity is
        /// made here.
        /// </summary>
        public int methodType { get; set; }
        public int ledVoltageType { get; set; }
        public int currentPerLED { get; set; }
        public int noOfLedsInAlarm { get; set; }
        public int noOfLedsInQuiescent { get; set; }
        public int ldmQty { get; set; }

    }

}
