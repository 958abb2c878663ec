/*
 * Checks that CommonHelper.GetCalculatorType maps display names to CalculatorType values, that
 * GetString turns each value back into a name, and that unrecognised names throw.
 */
namespace DRABEBEX.Tests.DesignTools
{
    using System.IO;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
    using Xunit;

    public class CommonHelperTests
    {
        /// <summary>
        /// The input casing varies (DB Loss, VAD, sbus), yet each one maps. GetString gives lower
        /// case in every case shown, so the round trip does not always return the input.
        /// </summary>
        [Theory]
        [InlineData("Battery", CalculatorType.Battery, "battery")]
        [InlineData("voltage drop", CalculatorType.VoltageDrop, "voltage drop")]
        [InlineData("DB Loss", CalculatorType.dBLoss, "db loss")]
        [InlineData("estimation", CalculatorType.Estimation, "estimation")]
        [InlineData("Configurator", CalculatorType.Configurator, "configurator")]
        [InlineData("sbus", CalculatorType.SBUS, "sbus")]
        [InlineData("VAD", CalculatorType.VAD, "vad")]
        public void DisplayNameMapsToCalculatorTypeAndBack(string displayName, CalculatorType expected, string back)
        {
            CalculatorType type = CommonHelper.GetCalculatorType(displayName);

            Assert.Equal(expected, type);
            Assert.Equal(back, type.GetString());
        }

        /// <summary>
        /// A leading space is not trimmed away, and null gives InvalidDataException rather than a
        /// null-argument exception.
        /// </summary>
        [Theory]
        [InlineData(" battery")]
        [InlineData(null)]
        public void UnknownDisplayNameThrows(string displayName)
        {
            Assert.Throws<InvalidDataException>(() => CommonHelper.GetCalculatorType(displayName));
        }
    }
}
