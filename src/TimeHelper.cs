/*
 * Converts between DateTime values and whole-second Unix timestamps. GetUTCTime counts seconds
 * since the 1970 epoch in UTC, and GetNormalTime turns a seconds string back into local time.
 */
using System;
namespace Evraro
{
    public class TimeHelper
    {
        /// <summary> 
        ///     获取UTC时间
        /// </summary> 
        public static double GetUTCTime(DateTime time)
        {
            // Dividing ticks as integers drops the fraction, so 1.9 seconds after the epoch gives
            // 1.
            return (time.ToUniversalTime() - new DateTime(1970, 1, 1)).Ticks / TimeSpan.TicksPerSecond;
        }
        /// <summary>
        ///     解析 UTC时间 
        /// </summary> 10位
        public static DateTime GetNormalTime(string timeStamp)
        {
            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros turns seconds into ticks: "60" becomes 600000000 ticks, which
            // is one minute after the local epoch.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return time.Add(toNow);
        }
    }
}
