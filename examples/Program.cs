/*
 * Takes the first command-line argument, stores it as the Text attribute of /Evraro/Example in the
 * DES-encrypted settings file, saves and reloads that file, then prints the value read back with
 * the text's initials and MD5 hash.
 */
using System;
using System.Text;
using Evraro.Tools;

namespace Evraro.Example
{
    /// <summary>
    /// 示例：把参数写入加密的配置文件，重新读取后输出，并输出它的汉字首字母和 MD5
    /// </summary>
    internal class Program
    {
        private static int Main(string[] args)
        {
            // No byte-order mark, so the output starts directly with the text.
            Console.OutputEncoding = new UTF8Encoding(false);
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Example <text>");
                return 1;
            }
            string text = args[0];

            // The key is set before LoadXml so that the document is read and later saved with it.
            Config.SetEncrypt(null, "example");
            Config.LoadXml(null);
            Config.AddAttribute(Config.GetNode("/Evraro/Example"), "Text").Value = text;
            if (!Config.Save())
            {
                Console.WriteLine("cannot save " + Config.XmlPath);
                return 1;
            }
            Config.ReLoad();

            Console.WriteLine("settings file: " + Config.XmlPath + " (DES-encrypted)");
            Console.WriteLine("read back:     " + Config.GetAttributeValue(Config.GetNode("/Evraro/Example"), "Text", null));
            Console.WriteLine("initials:      " + Helper.GetChineseSpell(text));
            Console.WriteLine("MD5:           " + Encryption.GetMd5Hash(text));
            return 0;
        }
    }
}
