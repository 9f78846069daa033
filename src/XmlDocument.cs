/*
 * Keeps one System.Xml document, loaded lazily from a file path that may be DES-encrypted, and
 * writes it back on Save. A null xmlDoc means nothing is loaded: the first access through
 * UsingXml(true) reads and parses the file. Setting XmlPath or calling ReLoad drops the tree and
 * discards unsaved edits. GetNode fills in missing elements along its path through FixNode, so
 * reads can change the document. Save goes through UsingXml(false) and encrypts with the current
 * key when one is set.
 */
using System;
namespace Evraro
{
    public class XmlDocument
    {
        private string xmlpath = "";
        /// <summary>
        /// Null means the file is stored as plain XML.
        /// </summary>
        private string desKey;

        private System.Xml.XmlDocument xmlDoc;

        public void SetEncrypt(string oldKey, string key)
        {
            // The key changes only when oldKey matches the current one, which starts as null.
            // Nothing is reloaded or re-encrypted, so the new key applies at the next load or
            // Save. After SetEncrypt(null, "k1"), a call to SetEncrypt("k2", "k3") is ignored.
            if (desKey != oldKey) return;
            desKey = key;
        }
        public string XmlPath
        {
            get { return xmlpath; }
            set
            {
                xmlDoc = null;
                xmlpath = value;
            }
        }
        /// <summary>
        ///     重新从文件读取数据
        /// </summary>
        public void ReLoad()
        {
            xmlDoc = null;
        }
        /// <summary>
        ///     从字符串读取数据
        /// </summary>
        public bool LoadXml(string xml)
        {
            if (xml == null)
            {
                // Null input loads a minimal skeleton with Declare and SysLog elements under an
                // Evraro root.
                xml = @"<Evraro>
    <Declare Info='' Contact='' />
    <SysLog Path='' />
</Evraro>";
            }
            // The parsed text replaces the tree in memory only; the file changes only on Save.
            if (xmlDoc == null)
            {
                xmlDoc = new System.Xml.XmlDocument();

            }
            try
            {
                xmlDoc.LoadXml(xml);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        ///     获取节点,
        /// </summary>
        /// <param name="xPath">/Root/Node${i}/...</param>
        /// <returns>节点对象</returns>
        public System.Xml.XmlNode GetNode( string xPath)
        {
            if (!UsingXml(true)) return null;
            System.Xml.XmlNode xmlNode = xmlDoc.SelectSingleNode(xPath);
            if (xmlNode == null)
            {
                // Created elements stay in memory and are written to the file at the next Save.
                xmlNode = FixNode(xPath);
            }
            return xmlNode;
        }
        /// <summary>
        ///  是否存在节点
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public bool ContainsNode(string xPath)
        {
            if (!UsingXml(true)) return false;
            // Unlike GetNode, this only looks and never creates nodes.
            return (xmlDoc.SelectSingleNode(xPath) != null);
        }
        /// <summary>
        ///  是否存在属性
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ContainsAttrib(System.Xml.XmlNode node, string name)
        {
            try
            {
                // A missing attribute makes the indexer return null, and the
                // NullReferenceException that follows gives false, as a null node does; the
                // document does not need to be loaded.
                string value = node.Attributes[name].Value;
            }
            catch
            {
                return false;
            }
            return true;
        }
        private System.Xml.XmlNode FixNode(string xPath)
        {
            // Splits off the last step of the path. For "/Evraro/A/B" with only /Evraro present,
            // it recurses to create A under Evraro and then B under A. A path with no '/' returns
            // null.
            int last = xPath.LastIndexOf('/');
            if (last < 0) return null;
            string name = xPath.Substring(last + 1);
            xPath = xPath.Substring(0, last);

            System.Xml.XmlNode parent = xmlDoc.SelectSingleNode(xPath);
            if (parent == null)
            {
                parent = FixNode(xPath);
            }
            if (parent == null) return null;
            return AddNode(parent, name);
        }
        /// <summary>
        ///     增加新节点
        /// </summary>
        /// <returns></returns>
        public System.Xml.XmlNode AddNode(System.Xml.XmlNode parentNode, string name)
        {
            if (!UsingXml(true)) return null;
            // Always appends a new element, even when one with the same name exists; parentNode
            // must belong to this document.
            System.Xml.XmlNode xmlNode = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, name, null);
            parentNode.AppendChild(xmlNode);
            return xmlNode;
        }
        /// <summary>
        ///     增加属性
        /// </summary>
        public System.Xml.XmlAttribute AddAttribute(System.Xml.XmlNode xmlNode, string name)
        {
            if (!UsingXml(true)) return null;
            // An existing attribute is returned as it is, keeping its value.
            System.Xml.XmlAttribute xmlAttr = xmlNode.Attributes[name];
            if (xmlAttr == null)
            {
                xmlAttr = xmlDoc.CreateAttribute(name);
                xmlNode.Attributes.Append(xmlAttr);
            }
            return xmlAttr;
        }
        /// <summary>
        /// 获取属性值
        /// </summary>
        public string GetAttributeValue(System.Xml.XmlNode xmlNode, string attribute, string defauleValue)
        {
            // A null node gives null, not the default.
            if (xmlNode == null) return null;
            try
            {
                return xmlNode.Attributes[attribute].Value;
            }
            catch
            {
                // A missing attribute is created with the default value in memory, so it is
                // written out at the next Save.
                AddAttribute(xmlNode, attribute).Value = defauleValue;
                return defauleValue;
            }
        }
        /// <summary>
        ///     保存数据
        /// </summary>
        public bool Save()
        {
            return UsingXml(false);
        }

        private bool UsingXml(bool isLoad)
        {
            // The lock is taken on the path string read at entry and released on that same object,
            // even if XmlPath is reassigned in the meantime.
            var obj = xmlpath;
            System.Threading.Monitor.Enter(obj);
            try
            {
                if (isLoad)
                {
                    // An already loaded document returns at once, and a missing file returns
                    // false.
                    if (xmlDoc != null) return true;
                    if (!System.IO.File.Exists(XmlPath))
                    {
                        return false;
                    }

                    System.IO.Stream stream;

                    if (desKey == null)
                    {
                        stream = System.IO.File.OpenRead(XmlPath);
                    }
                    else
                    {
                        byte[] xmlBytes = Tools.Encryption.DESDecrypt(System.IO.File.ReadAllBytes(XmlPath), desKey);
                        // A wrong key or a damaged file makes DESDecrypt return null. The null is
                        // replaced by an empty stream whose parse fails, so loading reports false
                        // and xmlDoc stays null.
                        stream = new System.IO.MemoryStream(xmlBytes ?? new byte[0]);
                    }

                    xmlDoc = new System.Xml.XmlDocument();
                    var result = true;

                    try
                    {
                        xmlDoc.Load(stream);
                    }
                    catch
                    {
                        xmlDoc = null;
                        result = false;
                    }
                    stream.Close();
                    stream.Dispose();
                    return result;
                }
                else
                {
                    // Saving before any successful load or LoadXml returns false.
                    if (xmlDoc == null) return false;
                    if (desKey != null)
                    {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        // The tree is serialized to memory first, encrypted as a whole, and then
                        // written over the file.
                        xmlDoc.Save(ms);
                        var cipherBytes = Tools.Encryption.DESEncrypt(ms.ToArray(), desKey);
                        if (cipherBytes == null) return false;
                        try
                        {
                            System.IO.File.WriteAllBytes(XmlPath, cipherBytes);
                        }
                        catch
                        {
                            return false;
                        }
                        ms.Dispose();
                    }
                    else
                    {
                        try
                        {
                            xmlDoc.Save(XmlPath);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            finally
            {
                System.Threading.Monitor.Exit(obj);
            }
        }
    }
}
