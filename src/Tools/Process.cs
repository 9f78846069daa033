/*
 * Static helpers over System.Diagnostics.Process: they read the current process name, test whether
 * processes with a given name are running, kill every process with a name, and start a file with
 * arguments. A failed start is written to SysLog instead of being thrown.
 */
using System;
using System.Diagnostics;

namespace Evraro.Tools
{
    public class Process
    {
        const int WM_COPYDATA = 0x004A;

        public static string GetProcessName()
        {
            return System.Diagnostics.Process.GetCurrentProcess().ProcessName;
        }

        /// <summary>
        /// 指示指定名称的进程是否正在运行。
        /// 参数：进程名
        /// 返回：是否正在运行
        /// </summary>
        public static bool ProcessExists()
        {
            // The current process is always among the results, so the count must be above 1. True
            // therefore means another process runs under the same name as this one.
            return System.Diagnostics.Process.GetProcessesByName(GetProcessName()).Length > 1;
        }

        public static bool ProcessExists(string processName)
        {
            return System.Diagnostics.Process.GetProcessesByName(processName).Length > 0;
        }

        /// <summary>
        /// 根据指定进程组的名称，结果掉此进程组
        /// </summary>
        /// <param name="processName"></param>
        public static void KillProcess(string processName)
        {
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName(processName);
            if (ps == null) return;
            foreach (System.Diagnostics.Process p in ps)
            {
                // An exception from Kill propagates and skips the remaining processes in the
                // array.
                p.Kill();
            }
        }

        /// <summary>
        /// 调用指定的文件
        /// </summary>
        /// <param name="fileName">程序</param>
        /// <param name="args">参数</param>
        public static void CallProcess(string fileName, string args)
        {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
            psi.FileName = fileName;
            psi.Arguments = args;
            try
            {
                // On failure the exception is only logged, so the caller gets no signal that the
                // start did not happen.
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception e)
            {
                SysLog.WriteLog("调用 '" + fileName + "' 时发生异常", e.Message);

            }
        }


    }
}
