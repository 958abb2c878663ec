/*
 * Converts between objects, XML strings and the two XML object models, XmlDocument and LINQ's
 * XDocument/XElement, using XmlSerializer and XML readers. Callers can serialize an object to a
 * string, read an element back into a typed object, and move a document between the two models
 * with the extension methods.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.Core.XMLGenerator
{
    public static class XMLHelper
    {
        /// <summary>
        /// Serializing the object into XML strings.
        /// </summary>
        /// <param name="obj">Any class</param>
        public static string SerializeObject<T>(T obj) where T : class
        {
            XmlDocument xmlSerializedData = new XmlDocument();
            string xmlInnerText = string.Empty;
            // A null object yields an empty string instead of an exception.
            if (obj is not null)
            {
                // The runtime type is used, so members of a derived class are written, not just
                // those declared on T.
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                using MemoryStream stream = new MemoryStream();
                xmlSerializer.Serialize(stream, obj);
                // The stream is rewound after writing; without this Load would start reading at
                // the end and fail.
                stream.Position = 0;
                xmlSerializedData.Load(stream);
                // Loading with default settings drops indentation whitespace, so the markup comes
                // back as one compact string.
                xmlInnerText = xmlSerializedData.InnerXml;
            }
            return xmlInnerText;
        }

        /// <summary>
        /// XElement to object
        /// </summary>
        public static T Deserialize<T>(XElement xElement) where T : class
        {
            T returnValue = default(T);
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (new MemoryStream())
            {
                // The element must match the root XmlSerializer expects for T, else Deserialize
                // throws; the as cast yields null if the result is not a T.
                returnValue = xmlSerializer.Deserialize(xElement?.CreateReader()) as T;
            }
            return returnValue;
        }

        /// <summary>
        /// XDocument to XmlDocument convertor
        /// </summary>
        /// <param name="xDocument">XDocument</param>
        /// <returns>XmlDocument</returns>
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            XmlDocument xmlDocument = new XmlDocument();
            using (XmlReader xmlReader = xDocument?.CreateReader())
            {

                // The document holds its own copy of the nodes, so it stays valid after the reader
                // is disposed.
                xmlDocument.Load(xmlReader);
            }
            return xmlDocument;
        }
        /// <summary>
        /// Conversion of Xelement to XmlDOcument.
        /// </summary>
        public static XmlDocument ToXmlDocument(this XElement xElement)
        {
            XmlDocument xmlDocument = new XmlDocument();
            using (XmlReader xmlReader = xElement?.CreateReader())
            {

                // The element becomes the root of the new document.
                xmlDocument.Load(xmlReader);
            }
            return xmlDocument;
        }

        /// <summary>
        /// Convert XmlDocument to XDocument
        /// </summary>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // Positions the reader on the root element, skipping any leading declaration,
                // comment or whitespace nodes before the load.
                nodeReader.MoveToContent();
                // The document is fully loaded before returning, so disposing the reader on
                // leaving the using block is harmless.
                return XDocument.Load(nodeReader);
            }
        }
    }
}
