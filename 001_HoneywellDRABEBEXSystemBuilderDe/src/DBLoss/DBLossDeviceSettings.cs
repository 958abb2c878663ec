using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss
{
    /// <summary>
    /// Model to hold the individual DB Loss speaker device information
    /// </summary>
    [XmlType("DeviceSettings")]
    public class DBLossDeviceSettings
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Device sequence
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// Device type
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// Wire length
        /// </summary>
        public float Wirelength { get; set; }

        /// <summary>
        /// Device watts
        /// </summary>
        public float Watts { get; set; }

        /// <summary>
        /// Device and db rating
        /// </summary>
        public double DevicedBRating { get; set; }

        /// <summary>
        /// Device hard db loss value
        /// </summary>
        public double dBLoss { get; set; }

        /// <summary>
        /// Device at hard db loss value
        /// </summary>
        public double dBAtDevice { get; set; }

        /// <summary>
        /// Is custom device
        /// </summary>
        public bool isCustom { get; set; }
        
    }
}
