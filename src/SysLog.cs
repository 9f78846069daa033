/*
 * Appends one tab-separated line (local time, title, message) to SysLog.log in the folder named by
 * the settings file, or in the program folder when none is set, and swallows every failure.
 */
using System;
using System.Windows.Forms;

namespace Evraro
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class SysLog
    {
        /// <summary>
        /// Serializes appends from threads of this process so that lines don't interleave.
        /// </summary>
        private static readonly object logLock = new object();

        /// <summary>
        ///     写入一行日志到配置文件 /Evraro/SysLog 节点 Path 属性所指的目录，为空时写入程序目录；写入失败不抛出异常
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="message">内容</param>
        public static void WriteLog(string title, string message)
        {
            // A missing folder makes AppendAllText throw; the empty catch hides that, so callers
            // never see logging errors.
            try
            {
                string path = Tools.Config.GetAttributeValue(Tools.Config.GetNode("/Evraro/SysLog"), "Path", "");
                if (string.IsNullOrEmpty(path))
                {
                    path = Application.StartupPath;
                }
                lock (logLock)
                {
                    System.IO.File.AppendAllText(System.IO.Path.Combine(path, "SysLog.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + title + "\t" + message + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
