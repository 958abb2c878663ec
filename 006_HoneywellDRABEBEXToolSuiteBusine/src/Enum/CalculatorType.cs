/*
 * Enumerates eight calculator kinds; with no explicit values each member's integer is its
 * position, Battery being 0 and VAD 7.
 */
using Newtonsoft.Json.Converters;
using System.Text.Json.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum {
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CalculatorType
    {
        Battery,

        VoltageDrop,

        dBLoss,

        Estimation,
        Configurator,
        SBUS,
        Strobe,
        VAD
    }
}
