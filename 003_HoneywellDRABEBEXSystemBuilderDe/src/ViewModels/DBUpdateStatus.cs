namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    /// <summary>
    /// DBUpdateStatus.cs.
    /// </summary> 
    public class DBUpdateStatus
    {
        /// <summary>
        /// Gets or sets the brand.
        /// </summary>
        /// <value>
        /// The brand.
        /// </value>
        public string Brand { get; set; }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>
        /// The type of the file.
        /// </value>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the type of the calculator.
        /// </summary>
        /// <value>
        /// The type of the calculator.
        /// </value>
        public string CalculatorType { get; set; }

        /// <summary>
        /// Gets or sets the update status.
        /// </summary>
        /// <value>
        /// The update status.
        /// </value>
        public int UpdateStatus { get; set; }
    }
}
