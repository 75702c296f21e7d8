/*
 * Keeps simple name-value pairs as child elements of a Root element in a local XML file. CreateXml
 * must run first, because every other method loads the file and reads Root. Each write loads,
 * changes and saves the whole file.
 */
using System.IO;
using System.Xml.Linq;

namespace Torvavan.Common
{
    /// <summary>
    /// 本地XML缓存（登录信息）
    /// </summary>
    public static class XmlHelper
    {
        public static void CreateXml(string path)
        {
            if (!File.Exists(path))
            {
                new XDocument(new XElement("Root")).Save(path);
            }
        }

        public static bool IsExitXmlNode(string path, string node)
        {
            return XDocument.Load(path).Root.Element(node) != null;
        }

        public static void AddXmlNode(string path, string node, string value)
        {
            var doc = XDocument.Load(path);
            // Add does not look for an existing node, so a second call gives a duplicate element,
            // and reads then see only the first one.
            doc.Root.Add(new XElement(node, value));
            doc.Save(path);
        }

        public static string ReadXmlNodeValue(string path, string node)
        {
            var element = XDocument.Load(path).Root.Element(node);
            // A missing node gives null, while a node that was emptied gives an empty string.
            return element == null ? null : element.Value;
        }

        /// <summary>
        /// Writes value into node; when clear is true the node is emptied instead.
        /// </summary>
        public static void ChangedXml(string path, string node, string value, bool clear)
        {
            var doc = XDocument.Load(path);
            // SetElementValue creates the node when it is missing. A null value would remove it,
            // but clear passes an empty string, so the node stays.
            doc.Root.SetElementValue(node, clear ? string.Empty : value);
            doc.Save(path);
        }
    }
}
