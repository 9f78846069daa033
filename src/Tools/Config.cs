/*
 * Exposes one shared Evraro.XmlDocument through static methods, so every caller in the process
 * reads and writes the same Config.dll in the executable's folder. Each call is forwarded
 * unchanged. The file is loaded lazily on the first node access, so SetEncrypt must run before
 * that point if the file is encrypted. Changes reach disk only through Save.
 */
using System.Windows.Forms;
using System.Xml;

namespace Evraro.Tools
{
    /// <summary>
    /// 配置文件管理类
    /// </summary>
    public class Config
    {
        /// <summary>
        /// A single process-wide instance; reassigning XmlPath or calling ReLoad drops its
        /// in-memory tree for every caller.
        /// </summary>
        private static XmlDocument XmlDocument;
        static Config()
        {
            XmlDocument = new XmlDocument();
            // The file takes the name Config.dll even though it holds XML text, which may be
            // DES-encrypted.
            XmlDocument.XmlPath = Application.StartupPath + "\\Config.dll";
        }
        public static void SetEncrypt(string oldKey, string key)
        {
            // The key changes only when oldKey matches the current key. That key starts as null,
            // so the first call passes null.
            XmlDocument.SetEncrypt(oldKey, key);
        }
        public static string XmlPath
        {
            get { return XmlDocument.XmlPath; }
            set { XmlDocument.XmlPath = value; }
        }
        public static void ReLoad()
        {
            XmlDocument.ReLoad();
        }
        public static bool LoadXml(string xml)
        {
            return XmlDocument.LoadXml(xml);
        }
        /// <summary>
        ///     获取节点,
        /// </summary>
        /// <param name="xPath">/Root/Node${i}/...</param>
        /// <returns>节点对象</returns>
        public static XmlNode GetNode(string xPath)
        {
            // Missing nodes along the path are created in memory, unlike ContainsNode, which only
            // checks.
            return XmlDocument.GetNode(xPath);
        }
        /// <summary>
        ///  是否存在属性
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool ContainsAttrib(XmlNode node, string name)
        {
            return XmlDocument.ContainsAttrib(node, name);
        }
        /// <summary>
        ///  是否存在节点
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static bool ContainsNode(string xPath)
        {
            return XmlDocument.ContainsNode(xPath);
        }
        /// <summary>
        ///     增加新节点
        /// </summary>
        /// <returns></returns>
        public static XmlNode AddNode(XmlNode parentNode, string name)
        {
            return XmlDocument.AddNode(parentNode, name);
        }
        /// <summary>
        ///     增加属性
        /// </summary>
        public static XmlAttribute AddAttribute(XmlNode xmlNode, string name)
        {
            return XmlDocument.AddAttribute(xmlNode, name);
        }
        /// <summary>
        /// 获取属性值
        /// </summary>
        public static string GetAttributeValue(XmlNode xmlNode, string attribute, string defauleValue)
        {
            return XmlDocument.GetAttributeValue(xmlNode, attribute, defauleValue);
        }
        /// <summary>
        ///     保存数据
        /// </summary>
        public static bool Save()
        {
            return XmlDocument.Save();
        }
    }
}
