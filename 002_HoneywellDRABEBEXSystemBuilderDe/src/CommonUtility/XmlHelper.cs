/*
 * Serializes any class instance to an XML string through an extension method. The XmlSerializer is
 * built on the object's runtime type and is given the tool configuration entity types as extra
 * types, so members declared as a base or object type can hold one of those and still be written.
 * The output passes through an XmlDocument before its InnerXml is returned.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    public static class XmlHelper
    {
        /// <summary>
        /// Exports an Object to XML
        /// </summary>
        public static string SerializeObject<T>(this T oObject) where T : class
        {
            var xdoc = new XmlDocument();
            // GetType on a null object throws NullReferenceException before any XML is written.
            var serializer = new XmlSerializer(oObject.GetType(), new Type[]
            {
                typeof(DesignToolDBConfig),
                typeof(BatteryCalculatorDBConfig),
                typeof(ConfiguratorDBConfig),
                typeof(DBLossCalculatorDBConfig),
                typeof(VoltageDropCalculatorDBConfig),
                typeof(SbusCalculatorDbConfig),
                typeof(VADSelectionDBConfig),
                typeof(EstimationCalculatorDBConfig)
            });

            using (MemoryStream stream = new())
            {
                serializer.Serialize(stream, oObject);
                // Serialize leaves the position at the end, so without rewinding, Load would find
                // no root element and throw.
                stream.Position = 0;
                xdoc.Load(stream);
                // Loading without PreserveWhitespace drops the whitespace-only nodes from the
                // serializer's indented output, so the string comes back unindented.
                return xdoc.InnerXml;
            }
        }
    }
}
