namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Per-loop result row for output; several fields correspond to the E.logic m440 fields named
    /// in their summaries.
    /// </summary>
    public class LoopAndDeviceDetails
    {
        /// <summary>
        /// Name of the Loop
        /// </summary>
        public string LoopName { get; set; }

        /// <summary>
        /// Percentage Loop current consumed for specific loop
        /// </summary>
        public float PercentageLoopCurrentConsumed { get; set; }

        /// <summary>
        /// Validation Status of the loop.
        /// </summary>
        public string ValidationStatus { get; set; }

        /// <summary>
        /// Total current in alarm mode from devices connected in loop
        /// </summary>
        public float TotalCurrentInAlarmMode { get; set; }

        /// <summary>
        /// Total current in normal operation from devices connected in loop
        /// </summary>
        public float TotalCurrentInNormalOperation { get; set; }

        /// <summary>
        /// Loop Number
        /// </summary>
        public int LoopNumber { get; set; }

        /// <summary>
        /// Total current consumption in loop. Similar to as m440:I4 in E.logic interface format.
        /// </summary>
        public float TotalCurrentConsumption { get; set; }

        /// <summary>
        /// Total number of devices connected in loop. Similar to as m440:D0 in E.logic interface format.
        /// </summary>
        public float NumberOfDevices { get; set; }


        /// <summary>
        /// Worst Case Analaysis of loop?
        /// </summary>
        public bool IsWorstCase { get; set; }

        /// <summary>
        /// Type of the cable used in loop
        /// </summary>
        public string CableTypeName { get; set; }

        /// <summary>
        /// Maximum additional loop resistance. Similar to as m440:R0 in E.logic interface format.
        /// </summary>
        public float MaxAdditionalLoopResistance { get; set; }

        /// <summary>
        /// Cable length used in system
        /// </summary>
        public float CableLength { get; set; }

        /// <summary>
        /// Quantity of Isolators
        /// </summary>
        public int QuantityOfIsolators { get; set; }

        /// <summary>
        /// Quantity of Remote LEDs
        /// </summary>
        public int QuantityOfRemoteLEDs { get; set; }

        /// <summary>
        /// Protocol of the loop
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// Maximum Communication distance to load from spurwire 
        /// </summary>
        public float MaxCommsDistanceToLoadForSpurWire { get; set; }

        /// <summary>
        /// Held separately from QuantityOfIsolators; the code shown does not set either one from
        /// the other.
        /// </summary>
        public int NoOfIsolators { get; set; }
    }
}
