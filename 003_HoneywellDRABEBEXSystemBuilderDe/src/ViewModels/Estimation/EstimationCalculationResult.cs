using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation
{
    /// <summary>
    /// Estimation Calculator ResultView Model
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationCalculationResult : CalculationResult
    {
        /// <summary>
        /// Total Sensors
        /// </summary>
        public int totalSensors { get; set; } = 0;

        /// <summary>
        /// Gets or sets the suggested panel.
        /// </summary>
        public List<string> suggestedPanel { get; set; }

        /// <summary>
        /// Gets or sets the total modules.
        /// </summary>
        public int totalModules { get; set; } = 0;

        /// <summary>
        /// Gets or sets the slc.
        /// </summary>
        public float SLC { get; set; } = 0;

        /// <summary>
        /// Gets or sets the il i_ mb.
        /// </summary>
        public float ILI_MB { get; set; } = 0;

        /// <summary>
        /// Gets or sets the pmb.
        /// </summary>
        public double PMB { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total amplifier.
        /// </summary>
        public double totalAmplifier { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total speakers.
        /// </summary>
        public int totalSpeakers { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total strobes.
        /// </summary>
        public int totalStrobes { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total horns.
        /// </summary>
        public int totalHorns { get; set; } = 0;

        /// <summary>
        /// Gets or sets the speaker circuits.
        /// </summary>
        public float speakerCircuits { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total chimes.
        /// </summary>
        public int totalChimes { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total sounders.
        /// </summary>
        public int totalSounders { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total chimes strobe.
        /// </summary>
        public int totalChimesStrobe { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total speaker strobe.
        /// </summary>
        public int totalSpeakerStrobe { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total horn strobe.
        /// </summary>
        public int totalHornStrobe { get; set; } = 0;

        /// <summary>
        /// Gets or sets the nac circuits.
        /// </summary>
        public float nacCircuits { get; set; } = 0;

        /// <summary>
        /// Gets or sets the boosters.
        /// </summary>
        public float boosters { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total annunciators.
        /// </summary>
        public int totalAnnunciators { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total peripherals.
        /// </summary>
        public int totalPeripherals { get; set; } = 0;

        /// <summary>
        /// Gets or sets the total microphones.
        /// </summary>
        public int totalMicrophones { get; set; } = 0;

        /// <summary>
        /// Gets or sets the voice controllers.
        /// </summary>
        public double voiceControllers { get; set; } = 0;
    }
}
