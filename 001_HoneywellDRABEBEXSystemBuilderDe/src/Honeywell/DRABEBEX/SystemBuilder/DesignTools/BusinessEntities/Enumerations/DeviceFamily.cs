/*
 * Both enums are written to JSON as member names through StringEnumConverter, and LoopProtocol
 * starts at 0, unlike LoopProtocolForCalculator.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DeviceFamily
    {
        Notifier,
        HBS
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum LoopProtocol
    {
        OPAL,
        CLIP
    }
}
