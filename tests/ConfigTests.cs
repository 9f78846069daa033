/*
 * Checks the static Config settings file against a fresh temporary folder in each test: default
 * nodes, creating missing nodes and attributes, save and reload, failures on a missing or
 * malformed file, DES-encrypted files, and where SysLog writes.
 */
using System.IO;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SettingsFile_SaveAndReload()
        {
            string dir = TempConfig.Use();
            // LoadXml(null) is expected to build a default document whose Declare node already has
            // an empty Info attribute, so the "x" default is not returned.
            Assert.True(Config.ContainsNode("/Evraro/Declare"));
            Assert.Equal("", Config.GetAttributeValue(Config.GetNode("/Evraro/Declare"), "Info", "x"));

            var server = Config.AddNode(Config.GetNode("/Evraro"), "Server");
            Config.AddAttribute(server, "Host").Value = "localhost";
            Assert.True(Config.Save());

            // With XmlPath set to the same file the value stays readable, and after ReLoad the
            // Server node is still there, so Save wrote it.
            Config.XmlPath = Path.Combine(dir, "Config.xml");
            Assert.Equal("localhost", Config.GetAttributeValue(Config.GetNode("/Evraro/Server"), "Host", null));
            Config.ReLoad();
            Assert.True(Config.ContainsAttrib(Config.GetNode("/Evraro/Server"), "Host"));
        }

        [Fact]
        public void MissingPathsAndAttributesAreCreated()
        {
            TempConfig.Use();
            Assert.False(Config.ContainsNode("/Evraro/A/B"));
            // GetNode creates each missing step of the path and returns the last one.
            Assert.Equal("B", Config.GetNode("/Evraro/A/B").Name);
            Assert.True(Config.ContainsNode("/Evraro/A/B"));

            var node = Config.GetNode("/Evraro/A");
            Assert.False(Config.ContainsAttrib(node, "Size"));
            // A missing attribute is given the default value and added, as the next check shows.
            Assert.Equal("5", Config.GetAttributeValue(node, "Size", "5"));
            Assert.True(Config.ContainsAttrib(node, "Size"));
            Assert.Null(Config.GetNode("NoRoot"));
        }

        [Fact]
        public void MissingFileOrBadXmlGivesNothing()
        {
            string dir = TempConfig.Use();
            // With no file at the path, reads give null or false and Save fails; an unclosed root
            // makes LoadXml return false rather than throw.
            Config.XmlPath = Path.Combine(dir, "none.xml");
            Assert.Null(Config.GetNode("/Evraro"));
            Assert.False(Config.ContainsNode("/Evraro"));
            Assert.False(Config.Save());
            Assert.False(Config.LoadXml("<Evraro>"));
        }

        [Fact]
        public void EncryptedFile_ReadBackWithTheSameKey()
        {
            string file = Path.Combine(TempConfig.Use(), "secret.dll");
            var writer = new XmlDocument { XmlPath = file };
            writer.SetEncrypt(null, "k3y");
            writer.LoadXml(null);
            writer.GetAttributeValue(writer.GetNode("/Evraro/Declare"), "Mail", "me");
            Assert.True(writer.Save());
            // With a key set, the saved file holds no plain XML text.
            Assert.DoesNotContain("Evraro", File.ReadAllText(file));
            writer.XmlPath = Path.Combine(file, "missing", "secret.dll");
            writer.LoadXml(null);
            Assert.False(writer.Save());

            var reader = new XmlDocument { XmlPath = file };
            // Without the key, or with the wrong one, the file yields no root node.
            Assert.Null(reader.GetNode("/Evraro"));
            reader.SetEncrypt(null, "wrong");
            Assert.Null(reader.GetNode("/Evraro"));
            // After switching to the right key, ReLoad is needed to read the file again.
            reader.SetEncrypt("wrong", "k3y");
            reader.ReLoad();
            Assert.Equal("me", reader.GetNode("/Evraro/Declare").Attributes["Mail"].Value);

            Config.XmlPath = file;
            Config.SetEncrypt(null, "k3y");
            try
            {
                Assert.True(Config.ContainsAttrib(Config.GetNode("/Evraro/Declare"), "Mail"));
            }
            finally
            {
                // Removes the key again so that later tests, which share the static Config, work
                // with plain files.
                Config.SetEncrypt("k3y", null);
            }
        }

        [Fact]
        public void SysLog_AppendsToTheFolderTheSettingsName()
        {
            string dir = TempConfig.Use();
            SysLog.WriteLog("标题", "first");
            SysLog.WriteLog("标题", "second");
            string[] lines = File.ReadAllLines(Path.Combine(dir, "SysLog.log"));
            Assert.Equal(2, lines.Length);
            Assert.Contains("标题\tsecond", lines[1]);

            // Pointing the log at a folder that doesn't exist must not throw.
            Config.GetNode("/Evraro/SysLog").Attributes["Path"].Value = Path.Combine(dir, "missing");
            SysLog.WriteLog("t", "m");
        }
    }
}
