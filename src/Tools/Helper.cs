/*
 * Collects unrelated static helpers: enum description lookup, first-letter abbreviations of
 * Chinese text, setting the clock through API.SetLocalTime, reading the time from an HTTP Date
 * header, Unix timestamp conversion, and rounded-rectangle drawing. The two abbreviation routes,
 * GetChineseSpell and GetSpellCode, both encode each character with Encoding.Default and compare
 * its two-byte value against fixed range tables. They differ for single-byte characters and for
 * codes outside the tables.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Evraro.Tools
{
    /// <summary>
    /// 辅助方法
    /// </summary>
    /// 
    public class Helper
    {
        /// <summary>
        /// Results are keyed and sorted by enum value, and members without a description map to an
        /// empty string.
        /// </summary>
        public static SortedList<T, string> GetEnumDesc<T>()
        {
            SortedList<T, string> desList = new SortedList<T, string>();
            Type type = typeof(T);

            foreach (var field in type.GetFields())
            {
                // Enum members are public static fields of the enum type itself, while the
                // underlying value field has the integer type, so this check keeps only the
                // members.
                if (field.FieldType.Equals(type) == false)
                    continue;

                string value = "";

                // When several matching attributes are present, the last one read wins.
                foreach (var attributes in field.GetCustomAttributes(true))
                {
                    if ((attributes.GetType().Equals(typeof(DescriptionAttribute)) ||
                        attributes.GetType().FullName == "System.Windows.Forms.SRDescriptionAttribute"))
                    {
                        var d = (DescriptionAttribute)attributes;
                        value = d.Description;
                    }
                }
                T key = (T)Enum.Parse(type, field.Name);
                // Indexer assignment overwrites, so when aliases share one value, the later
                // field's description replaces the earlier one.
                desList[key] = value;
            }
            return desList;
        }

        //-- 得到汉字首拼音大写，如:"中国",得到字符串"ZG"
        public static string GetChineseSpell(string strText)
        {
            string myResult = "";
            for (int i = 0; i < strText.Length; i++)
            {
                char myChar = strText[i];
                myResult += getSpell(myChar.ToString());//逐字获取返回的字符串首字母，并拼接到一起
            }
            return myResult;
        }

        private static string getSpell(string myChar)
        {
            // Only the first two bytes count, combined as first * 256 + second. Single-byte
            // characters such as ASCII letters and digits come back unchanged, not upper-cased.
            byte[] arrCN = Encoding.Default.GetBytes(myChar);
            if (arrCN.Length > 1)
            {
                int area = arrCN[0];
                int pos = arrCN[1];
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;//55290是最后一个汉字"座"的区位码
                    if (i != 25) max = areacode[i + 1];//i+1边界为汉字"座"的区位码55290
                    if (areacode[i] <= code && code < max)
                    {
                        return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });//area为0-25，对应A-Z的值，故直接加65转换成ASCII码再转换为字母
                    }

                }
                // Two-byte codes outside every range, including those below the first entry, give
                // "_".
                return "_";
            }
            return myChar;
        }

        #region 设置系统时间
        /// <summary>
        /// 设置系统时间
        /// </summary>
        /// <param name="newTime">新的时间</param>
        /// <returns></returns>
        public static bool SetSystemTime(DateTime newTime)
        { 
            // wMilliseconds and wDayOfWeek stay 0, so the clock is set to the whole second of
            // newTime.
            API.SystemTime sysTime=new API.SystemTime();
            sysTime.wYear = Convert.ToUInt16(newTime.Year);
            sysTime.wMonth =Convert.ToUInt16(newTime.Month);
            sysTime.wDay = Convert.ToUInt16(newTime.Day);
            sysTime.wHour = Convert.ToUInt16(newTime.Hour);
            sysTime.wMinute = Convert.ToUInt16(newTime.Minute);
            sysTime.wSecond = Convert.ToUInt16(newTime.Second);
            try
            {
                // newTime is passed as local time. Exceptions from the native call, such as a
                // missing DLL, are also reported as false.
                return API.SetLocalTime(ref sysTime);
            }
            catch
            {
                return false;
            }
        }
        #endregion


        //-- 获得来自网络的系统时间
        #region 获得来自网络的系统时间
        /// <summary>
        /// 获取网络时间
        /// </summary>
        internal static bool GetNetDateTime(string url, out DateTime netDateTime)
        {
            // netDateTime holds the current local time whenever the method returns false.
            netDateTime = DateTime.Now;
            IXMLHttpRequest oHttp;

            try
            {
                Type type = Type.GetTypeFromProgID("Microsoft.XMLHTTP");
                object oInstance = Activator.CreateInstance(type);

                oHttp = (IXMLHttpRequest)oInstance;
                oHttp.open("Get", "Http://" + url, false, "", ""); oHttp.setRequestHeader("If-Modified-Since", "0"); oHttp.setRequestHeader("Cache-Control", "no-cache");//不试用缓存方式  
                oHttp.setRequestHeader("Connection", "close");// '关闭Connect，否则请求头无Date.  
                oHttp.send(null);
            }
            catch
            {
                return false;
            }

            // readyState 4 means the response is complete; any other state counts as failure.
            if (oHttp.readyState != 4)
                return false;

            string h = oHttp.getAllResponseHeaders();

            // Finds the Date header case-insensitively, moves past its first comma (after the
            // weekday), and stops at "GMT". The text in between splits on spaces into day, month
            // abbreviation, year and hh:mm:ss.
            int i0 = h.IndexOf("date:", 0, StringComparison.OrdinalIgnoreCase);
            if (i0 < 0) return false;
            i0 = h.IndexOf(",", i0, StringComparison.OrdinalIgnoreCase) + 1;
            int i1 = h.IndexOf("GMT", i0, StringComparison.OrdinalIgnoreCase);
            if (i1 < 0) return false;

            string[] strTemp = h.Substring(i0, i1 - i0).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int m = 0;
            // An unrecognised month leaves m at 0, and the DateTime constructor below then throws
            // ArgumentOutOfRangeException, which is not caught.
            switch (strTemp[1].ToLower())
            {
                case "jan":
                    m = 1;
                    break;
                case "feb":
                    m = 2;
                    break;
                case "mar":
                    m = 3;
                    break;
                case "apr":
                    m = 4;
                    break;
                case "may":
                    m = 5;
                    break;
                case "jun":
                    m = 6;
                    break;
                case "jul":
                    m = 7;
                    break;
                case "aug":
                    m = 8;
                    break;
                case "sep":
                    m = 9;
                    break;
                case "oct":
                    m = 10;
                    break;
                case "nov":
                    m = 11;
                    break;
                case "dec":
                    m = 12;
                    break;
            }

            // Year, month, day and time are assembled as UTC and then converted to the machine's
            // local time.
            netDateTime = new DateTime(int.Parse(strTemp[2]), m, int.Parse(strTemp[0]), 0, 0, 0, DateTimeKind.Utc).Add(TimeSpan.Parse(strTemp[3])).ToLocalTime();
            return true;
        }
        #endregion


        //-- 获取Js中的时间和转换时间戳
        #region 获取Js中的时间和转换时间戳

        /// <summary>
        /// DateTime时间格式转换为Unix时间戳格式
        /// </summary>
        /// <param name="time"> DateTime时间格式</param>
        /// <returns>Unix时间戳格式</returns>
        public static string GetTimestamp(DateTime time)
        {
            // The epoch is converted to local time, so subtracting it from a local DateTime gives
            // seconds since the Unix epoch; the cast to long drops any fraction.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return ((long)(time - startTime).TotalSeconds).ToString();
        }

        /// <summary>
        /// 时间戳转为C#格式时间
        /// </summary>
        /// <returns></returns>
        public static DateTime TimestampToDateTime(string timeStamp)
        {
            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // This is the same computation as TimeHelper.GetNormalTime: seven appended zeros turn
            // seconds into ticks from the local epoch.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return time.Add(toNow);
        }
        #endregion


        #region 获取汉字简拼
        /// <summary>
        /// 获取汉字简拼（通用代码）
        /// </summary>
        /// <param name="CnStr"></param>
        /// <returns></returns>
        public static string GetSpellCode(string CnStr)
        {
            string strTemp = "";
            int iLen = CnStr.Length;
            int i = 0;
            for (i = 0; i <= iLen - 1; i++)
            {
                // Substring(i, 1) takes one UTF-16 unit at a time, so each character is encoded on
                // its own.
                strTemp += GetCharSpellCode(CnStr.Substring(i, 1));
            }

            return strTemp;
        }

        /// <summary>
        /// 获取单字拼音简码
        /// </summary>
        /// <param name="CnChar"></param>
        /// <returns></returns>
        private static string GetCharSpellCode(string CnChar)
        {
            long iCnChar;
            byte[] ZW = System.Text.Encoding.Default.GetBytes(CnChar);

            //如果是字母，则直接返回
            if (ZW.Length == 1)
            {
                // Single-byte characters are returned upper-cased, unlike in getSpell.
                return CnChar.ToUpper();
            }
            else
            {
                // get the array of byte from the single char
                int i1 = ZW[0];
                int i2 = ZW[1];
                iCnChar = i1 * 256 + i2;
            }

            var returnStr = "?";

            // Each range is inclusive at both ends. There is no range for I, U or V, and any code
            // outside all ranges leaves "?".
            if ((iCnChar >= 45217) && (iCnChar <= 45252))
            {
                returnStr = "A";
            }
            else if ((iCnChar >= 45253) && (iCnChar <= 45760))
            {
                returnStr = "B";
            }
            else if ((iCnChar >= 45761) && (iCnChar <= 46317))
            {
                returnStr = "C";
            }
            else if ((iCnChar >= 46318) && (iCnChar <= 46825))
            {
                returnStr = "D";
            }
            else if ((iCnChar >= 46826) && (iCnChar <= 47009))
            {
                returnStr = "E";
            }
            else if ((iCnChar >= 47010) && (iCnChar <= 47296))
            {
                returnStr = "F";
            }
            else if ((iCnChar >= 47297) && (iCnChar <= 47613))
            {
                returnStr = "G";
            }
            else if ((iCnChar >= 47614) && (iCnChar <= 48118))
            {
                returnStr = "H";
            }
            else if ((iCnChar >= 48119) && (iCnChar <= 49061))
            {
                returnStr = "J";
            }
            else if ((iCnChar >= 49062) && (iCnChar <= 49323))
            {
                returnStr = "K";
            }
            else if ((iCnChar >= 49324) && (iCnChar <= 49895))
            {
                returnStr = "L";
            }

            else if ((iCnChar >= 49896) && (iCnChar <= 50370))
            {
                returnStr = "M";
            }
            else if ((iCnChar >= 50371) && (iCnChar <= 50613))
            {
                returnStr = "N";
            }
            else if ((iCnChar >= 50614) && (iCnChar <= 50621))
            {
                returnStr = "O";
            }
            else if ((iCnChar >= 50622) && (iCnChar <= 50905))
            {
                returnStr = "P";
            }
            else if ((iCnChar >= 50906) && (iCnChar <= 51386))
            {
                returnStr = "Q";
            }
            else if ((iCnChar >= 51387) && (iCnChar <= 51445))
            {
                returnStr = "R";
            }
            else if ((iCnChar >= 51446) && (iCnChar <= 52217))
            {
                returnStr = "S";
            }
            else if ((iCnChar >= 52218) && (iCnChar <= 52697))
            {
                returnStr = "T";
            }
            else if ((iCnChar >= 52698) && (iCnChar <= 52979))
            {
                returnStr = "W";
            }
            else if ((iCnChar >= 52980) && (iCnChar <= 53688))
            {
                returnStr = "X";
            }
            else if ((iCnChar >= 53689) && (iCnChar <= 54480))
            {
                returnStr = "Y";
            }
            else if ((iCnChar >= 54481) && (iCnChar <= 55289))
            {
                returnStr = "Z";
            }
            return returnStr;
        }

        #endregion


        /// <summary> 
        /// 用path填充一个圆角矩形
        /// </summary> 
        /// <param name="g">GDI+绘图图面</param> 
        /// <param name="brush">填充所用的画刷</param> 
        /// <param name="rect">要填充的矩形</param> 
        /// <param name="cornerRadius">圆角的半径</param> 
        public static void FillRoundRectangle(System.Drawing.Graphics g, System.Drawing.Brush brush, System.Drawing.Rectangle rect, int cornerRadius)
        {
            // The created path is disposed once it has been filled.
            using (System.Drawing.Drawing2D.GraphicsPath path = CreateRoundRecPath(rect, cornerRadius))
            {
                g.FillPath(brush, path);
            }
        }

        public static System.Drawing.Drawing2D.GraphicsPath CreateRoundRecPath(System.Drawing.Rectangle rect, int cornerRadius)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // Each corner arc sits in a square with sides of 2 * cornerRadius; for rect (0, 0,
            // 100, 50) and radius 10 the squares start at (0,0), (80,0), (80,30) and (0,30). The
            // arcs sweep 90 degrees from 180, 270, 0 and 90, and GDI+ joins consecutive arcs with
            // straight edges.
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90); //左上角的圆弧
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90); //右上角的圆弧
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90); //右下角的圆弧
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90); //左下角度圆弧
            // Closing the figure adds the left edge from the last arc back to the first.
            path.CloseFigure();

            // The caller owns the returned path and must dispose it.
            return path;
        }
    }
}
