using System;
using System.IO;
using Evraro.Tools;
using Xunit;

// Config is one static settings file: tests that use it run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evraro.Tests
{
    /// <summary>
    /// 测试用临时目录：Config 指向其中的配置文件，SysLog 的 Path 指向该目录
    /// </summary>
    internal static class TempConfig
    {
        public static string Use()
        {
            string dir = Path.Combine(Path.GetTempPath(), "evraro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Config.XmlPath = Path.Combine(dir, "Config.xml");
            Config.LoadXml(null);
            Config.GetNode("/Evraro/SysLog").Attributes["Path"].Value = dir;
            return dir;
        }

        public static string LogText(string dir)
        {
            string file = Path.Combine(dir, "SysLog.log");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }
    }
}
