/*
 * Looks up a fixed resistance figure for a wire from its gauge size, WireType and WireGaugeType.
 * GetWireGuageResistance switches on the size, then picks between Coated and any other wire type,
 * then between Solid and any other gauge type. Sizes other than 10, 12, 14, 16 and 18 give 0.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class WireGauge
    {
        public int WireGaugeSize { get; set; }

        public WireType Wiretype { get; set; }

        public WireGaugeType GaugeType { get; set; }

        /// <summary>
        /// To get the Resistance value of the given wire type and guage.
        /// </summary>
        /// <returns></returns>
        public double GetWireGuageResistance()
        {
            double WireGaugeResistance = 0;

            // Only the even sizes 10 to 18 have entries, and a larger size number gives a larger
            // figure: size 10 gives 1.21 to 1.29, and size 18 gives 7.77 to 8.45.
            switch (this.WireGaugeSize)
            {
                case 10:
                    // Any WireType other than Coated takes the else branch, and any GaugeType
                    // other than Solid takes the second figure of each pair.
                    if (this.Wiretype == WireType.Coated)
                    {
                        // For size 10, Coated and Solid, the result is 1.26; Coated with any other
                        // gauge type gives 1.29.
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 1.26 : 1.29);
                    }
                    else
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 1.21 : 1.24);
                    }
                    break;
                case 12:
                    if (this.Wiretype == WireType.Coated)
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 2.01 : 2.05);
                    }
                    else
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 1.93 : 1.98);
                    }
                    break;
                case 14:
                    if (this.Wiretype == WireType.Coated)
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 3.19 : 3.26);
                    }
                    else
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 3.07 : 3.14);
                    }
                    break;
                case 16:
                    if (this.Wiretype == WireType.Coated)
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 5.08 : 5.29);
                    }
                    else
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 4.89 : 4.99);
                    }
                    break;
                case 18:
                    if (this.Wiretype == WireType.Coated)
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 8.08 : 8.45);
                    }
                    else
                    {
                        WireGaugeResistance = (this.GaugeType == WireGaugeType.Solid ? 7.77 : 7.95);
                    }
                    break;
                // An unlisted size returns 0 instead of throwing, so callers get zero resistance
                // for it.
                default:
                    WireGaugeResistance = 0;
                    break;
            }


            return WireGaugeResistance;
        }
    }
}
