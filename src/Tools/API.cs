/*
 * Declares Win32 entry points in user32 and Kernel32 for P/Invoke, together with the structures
 * they take. Helper.SetSystemTime fills SystemTime and passes it to SetLocalTime. Each method
 * returns the raw Win32 result with no error translation.
 */
using System;
using System.Runtime.InteropServices;

namespace Evraro.Tools
{
    public class API
    {
        /// <summary>
        /// Sequential layout keeps the eight 16-bit fields in the order the native SYSTEMTIME
        /// structure expects; reordering or retyping them would shift every value SetLocalTime
        /// reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemTime
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }
        /// <summary>
        /// The fields are read as local time, so no UTC conversion is needed before the call; a
        /// false result means the clock was not changed.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "SetLocalTime")]
        public static extern bool SetLocalTime(ref SystemTime sysTime);
        /// <summary>
        /// 设置鼠标位置
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        public static extern int SetCursorPos(int x, int y);
        /// <summary>
        /// 发送信息
        /// </summary>
        [DllImport("user32", EntryPoint = "PostMessage")]
        public static extern int PostMessage(System.IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// 广播消息
        /// </summary>
        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string lpString);



        /// <summary>
        /// No StructLayout attribute is given, so the default sequential layout of C# structs
        /// decides the field order passed to SendMessage.
        /// </summary>
        public struct CopyDataStruct
        {
            public IntPtr dwData;       // 自定义格式
            public int cbData;          // 字符串长度
            /// <summary>
            /// Marshalled as a pointer to a null-terminated ANSI copy of the string, which lives
            /// only for the duration of the call; cbData is filled by the caller.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;       // 发送消息的地址指针
        }

        /// <summary>
        /// hWnd is taken as an int and lParam by reference, so the struct is marshalled and its
        /// address is passed as the message parameter.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, ref CopyDataStruct lParam);


        /// <summary>
        /// 获取窗口句柄标题栏文本
        /// </summary>
        [DllImport("user32", EntryPoint = "GetWindowText")]
        public static extern int GetWindowText(System.IntPtr hWnd, System.IntPtr lpString, int nMaxCount);

        /// <summary>
        /// 刷新桌面
        /// </summary>
        [DllImport("user32", EntryPoint = "PaintDesktop")]
        public static extern int PaintDesktop(int hdc);

        /// <summary>
        /// 获取桌面
        /// </summary>
        [DllImport("user32", EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// 是否可见
        /// </summary>
        [DllImport("user32", EntryPoint = "IsWindowVisible")]
        public static extern int IsWindowVisible(System.IntPtr hWnd);

        /// <summary>
        /// 查找子窗口
        /// </summary>
        [DllImport("user32", EntryPoint = "FindWindowEx")]
        public static extern System.IntPtr FindWindowEx(System.IntPtr hwndParent,
                                                        System.IntPtr hwndChildAfter,
                                                        string lpszClass,
                                                        string lpszWindow);

        /// <summary>
        /// 显示或隐藏窗口
        /// </summary>
        [DllImport("user32", EntryPoint = "ShowWindow")]
        public static extern bool ShowWindow(System.IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Returns the handle of a matching top-level window as an int, or 0 when no window
        /// matches; a null argument is not used for matching.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
    }
}
