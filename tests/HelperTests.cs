/*
 * Checks time conversions, Chinese initials, enum descriptions, setting the clock and a few Win32
 * calls on windows and messages.
 */
using System;
using System.ComponentModel;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Low has a Description and High has none, so both kinds of dictionary entry are covered.
        /// </summary>
        public enum Level
        {
            [Description("低")]
            Low = 1,
            High = 2,
        }

        [Fact]
        public void Timestamps_BothWays()
        {
            var time = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Local);
            Assert.Equal(time, TimeHelper.GetNormalTime(TimeHelper.GetUTCTime(time).ToString()));
            Assert.Equal(time, Helper.TimestampToDateTime(Helper.GetTimestamp(time)));
            // Half a second is dropped both ways, so timestamps hold whole seconds; the Unix epoch
            // in UTC maps to 0.
            Assert.Equal(time, TimeHelper.GetNormalTime(TimeHelper.GetUTCTime(time.AddMilliseconds(500)).ToString()));
            Assert.Equal(time, Helper.TimestampToDateTime(Helper.GetTimestamp(time.AddMilliseconds(500))));
            Assert.Equal(0, TimeHelper.GetUTCTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
        }

        [Fact]
        public void ChineseInitials()
        {
            Assert.Equal("ZG", Helper.GetChineseSpell("中国"));
            // GetChineseSpell keeps the case of Latin letters and GetSpellCode upper-cases them; a
            // full-width space becomes "?" in GetSpellCode and "_" in GetChineseSpell.
            Assert.Equal("aZ1", Helper.GetChineseSpell("a中1"));
            Assert.Equal("AZ1", Helper.GetSpellCode("a中1"));
            Assert.Equal("?", Helper.GetSpellCode("　"));
            Assert.Equal("_", Helper.GetChineseSpell("　"));
        }

        [Fact]
        public void EnumDescriptions()
        {
            var desc = Helper.GetEnumDesc<Level>();
            // Keys follow declaration order, and a member without a Description maps to an empty
            // string.
            Assert.Equal(new[] { Level.Low, Level.High }, desc.Keys);
            Assert.Equal("低", desc[Level.Low]);
            Assert.Equal("", desc[Level.High]);
        }

        [Fact]
        public void SetSystemTime_ThroughSetLocalTime()
        {
            // Sets the machine's clock; the call is expected to report success.
            Assert.True(Helper.SetSystemTime(new DateTime(2030, 1, 2, 3, 4, 5)));
        }

        [Fact]
        public void Win32Calls_MessagesAndWindows()
        {
            int id = API.RegisterWindowMessage("Evraro.Test");
            // Registered ids fall in 0xC000–0xFFFF; the same name gives the same id again, and
            // another name gives a different one.
            Assert.InRange(id, 0xC000, 0xFFFF);
            Assert.Equal(id, API.RegisterWindowMessage("Evraro.Test"));
            Assert.NotEqual(id, API.RegisterWindowMessage("Evraro.Other"));

            // Lookups for a window that isn't there give zero handles, and a message sent to
            // handle 0 returns 0.
            Assert.Equal(0, API.FindWindow(null, "no such window"));
            Assert.Equal(IntPtr.Zero, API.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, "no such window"));
            Assert.NotEqual(IntPtr.Zero, API.GetDesktopWindow());
            Assert.Equal(0, API.GetWindowText(IntPtr.Zero, IntPtr.Zero, 0));
            var data = new API.CopyDataStruct { lpData = "hi", cbData = 2 };
            Assert.Equal(0, API.SendMessage(0, 0x004A, 0, ref data));
        }
    }
}
