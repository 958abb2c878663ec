using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model to hold Industries project and calculation details
    /// </summary>
    [Serializable]
    public class ProjectInfo
    {
        /// <summary>
        /// Customer Name for which the power supply, amplifier or init cirucit will be configured/created
        /// </summary>
        [DisplayName("Customer")]
        public string CustomerName { get; set; }

        /// <summary>
        /// Project Id
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Calcualtion Id
        /// </summary>
        public string CalculationId { get; set; }

        /// <summary>
        /// Name for the calculatio/project
        /// </summary>
        [Required]
        [DisplayName("Project Name")]
        public string ProjectName { get; set; }

        /// <summary>
        /// Project Localtion - Country
        /// </summary>
        [DisplayName("Country")]
        public string ProjectCountry { get; set; }

        /// <summary>
        /// Project Localtion - State
        /// </summary>
        [DisplayName("State")]
        public string ProjectState { get; set; }

        /// <summary>
        /// Project Address with Line1
        /// </summary>
        [DisplayName("Address Line 1")]
        public string ProjectAddressLine1 { get; set; }

        /// <summary>
        /// Project Address with Line2
        /// </summary>
        [DisplayName("Address Line 2")]
        public string ProjectAddressLine2 { get; set; }

        /// <summary>
        /// Project location city
        /// </summary>
        [DisplayName("City")]
        public string ProjectCity { get; set; }

        /// <summary>
        /// Project location zip code
        /// </summary>
        [DisplayName("Zip Code")]
        public string ProjectZipCode { get; set; }
    }
}
