/*
 * Tallies notification items for a summary. Device counts are integers, but speaker circuits, NAC
 * circuits and boosters are floats, and amplifier, voice controller and PMB totals are doubles, so
 * those may hold fractional values. Code coverage tools skip this class.
 */
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    [ExcludeFromCodeCoverage]
    public class NotificationSummary
    {
        public int TotalStrobes { get; set; }
        public int TotalSpeakers { get; set; }
        public int TotalHorns { get; set; }
        public int TotalSounders { get; set; }
        public int TotalChimes { get; set; }
        public float TotalSpeakerCircuits { get; set; }
        public float TotalNacCircuits { get; set; }
        public float TotalBoosters { get; set; }
        public int TotalChimesStrobe { get; set; }
        public int TotalSpeakerStrobe { get; set; }
        public int TotalHornStrobe { get; set; }
        public double TotalAmplifier { get; set; }
        public double VoiceControllers { get; set; }
        public double PMB { get; set; }
    }
}
