/*
 * Starts two copies of a uniquely named program, checks that it is found by name and that
 * KillProcess ends every copy, and checks that a failed start is written to the log.
 */
using System;
using System.IO;
using Xunit;
using Process = Evraro.Tools.Process;

namespace Evraro.Tests
{
    public class ProcessTests
    {
        [Fact]
        public void StartFindAndKillOwnProcesses()
        {
            string dir = TempConfig.Use();
            // a copy of sleep under a name of its own, so that no other process is touched
            string name = "evr" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string file = Path.Combine(dir, name);
            File.Copy("/bin/sleep", file);
            Assert.NotEqual("", Process.GetProcessName());

            Assert.False(Process.ProcessExists(name));
            Process.CallProcess(file, "60");
            Assert.True(Process.ProcessExists(name));
            Process.CallProcess(file, "60");

            // Both copies should end; each gets up to five seconds before the final check that
            // none is left.
            Process.KillProcess(name);
            foreach (var p in System.Diagnostics.Process.GetProcessesByName(name))
            {
                Assert.True(p.WaitForExit(5000));
            }
            Assert.Empty(System.Diagnostics.Process.GetProcessesByName(name));
        }

        [Fact]
        public void FailedStartIsLogged()
        {
            string dir = TempConfig.Use();
            // A path that doesn't exist must not throw, and the log line should name it.
            Process.CallProcess(Path.Combine(dir, "no-such-program"), "");
            Assert.Contains("no-such-program", TempConfig.LogText(dir));
        }
    }
}
