namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Result of the battery calculation for a panel: required capacity, the battery and box
    /// suggested for it, and the loads and backup times behind them.
    /// </summary>
    public class BatteryRequirement
    {
        /// <summary>
        /// Battery Capacity Requirement in system in Ah
        /// </summary>
        public float RequiredCapacity { get; set; }

        /// <summary>
        /// Number of Chargers Required in system
        /// </summary>
        public int RequiredNumberOfChargers { get; set; }

        /// <summary>
        /// Validation Status based on values calculated
        /// </summary>
        public string ValidationStatus { get; set; }

        /// <summary>
        /// Validation Message based on values calculated
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        ///Battery name based on the  requirement
        /// </summary>
        public string SuggestedBatteryName { get; set; }

        /// <summary>
        /// Battery Capacity based on the requirement
        /// </summary>
        public float SuggestedBatteryCapacity { get; set; }

        /// <summary>
        /// Selected Battery Size from the options picklist.
        /// </summary>
        public float SelectedBatterySize { get; set; }

        /// <summary>
        /// Battery Box for Respective brand
        /// </summary>
        public string  SuggestedBatteryBox  { get; set; }

        /// <summary>
        /// Stand By Load Current In Ah
        /// </summary>
        public float StandByLoadCurrentInAh { get; set; }

        /// <summary>
        /// Alarm Load Current In Ah
        /// </summary>
        public float AlarmLoadCurrentInAh { get; set; }

        /// <summary>
        /// Backup Time Normal Operation In Hours
        /// </summary>
        public int BackupTimeNormalOperationInHours { get; set; }

        /// <summary>
        /// Backup Time Alarm Operation In Hours
        /// </summary>
        public float BackupTimeAlarmOperationInHours { get; set; }

        /// <summary>
        /// Backup Time Alarm Operation In mins
        /// </summary>
        public int BackupTimeAlarmOperationInMins { get; set; }

        /// <summary>
        /// Battery Capacity Required In Stand By
        /// </summary>
        public float BatteryCapacityRequiredInStandBy { get; set; }

        /// <summary>
        /// Battery Capacity Required In Alarm
        /// </summary>
        public float BatteryCapacityRequiredInAlarm { get; set; }

        /// <summary>
        /// Battery Capacity Required For Loops
        /// </summary>
        public float BatteryCapacityRequiredForLoops { get; set; }

        /// <summary>
        /// Battery Capacity Required For ModulesIn Alarm
        /// </summary>
        public float BatteryCapacityRequiredForModules { get; set; }

        /// <summary>
        /// Battery Percentage For Loops In Ah
        /// </summary>
        public float BatteryPercentageForLoops { get; set; }

        /// <summary>
        /// Battery Percentage For Modules In Ah
        /// </summary>
        public float BatteryPercentageForModules { get; set; }

        /// <summary>
        /// Total Current Load In Ah
        /// </summary>
        public float TotalCurrentLoad { get; set; }

        /// <summary>
        /// DeratingFactor applied to calculate module capacity
        /// </summary>
        public float DeratingFactor { get; set; }

        /// <summary>
        /// SpareCapacity applied to calculate module capacity
        /// </summary>
        public float SpareCapacity { get; set; }
    }
}
