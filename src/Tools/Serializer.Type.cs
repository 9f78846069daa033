/*
 * BinaryFormatter converts objects to and from byte arrays and Base64 strings: Serialize goes
 * through SerializeObject, and Deserialize(string) decodes Base64 and then calls the byte
 * overload. Reflection helpers load an assembly by name or compile source in memory with CodeDom,
 * find a type in it with GetTypeFromAssembly, and build an instance with GetObjectFromType.
 * GetImageFormType fetches a type's ToolboxBitmapAttribute image. Several of these methods catch
 * failures, log them through SysLog and return null, so a null result has to be checked at each
 * step of such a chain.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.CodeDom.Compiler;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.Serialization.Formatters.Binary;

namespace Evraro.Tools
{
    public static partial class Serializer
    {
        #region Procedure
        /// <summary>
        /// 反序列化 Base64格式的数据转为 object对象
        /// </summary>
        /// <param name="str">Base64格式的数据</param>
        /// <returns>object 对象</returns>
        public static object Deserialize(string str)
        {
            if (str == null) return null;
            // FromBase64String is outside any try, so malformed Base64 throws FormatException to
            // the caller. A failure inside the byte overload returns null instead.
            byte[] bin = Convert.FromBase64String(str);
            return Deserialize(bin);
        }
        /// <summary>
        /// 反序列化二进制数据
        /// </summary>
        /// <param name="sb">二进制数据</param>
        /// <returns>object 对象</returns>
        public static object Deserialize(byte[] sb)
        {
            if (sb == null) return null;
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                object temp;
                using (MemoryStream memStream = new MemoryStream(sb))
                {

                    temp = bf.Deserialize(memStream);
                    memStream.Close();
                    memStream.Dispose();
                }
                // Null is returned both for null input and for a failed deserialization, so
                // callers cannot tell the two apart.
                return temp;

            }
            catch (Exception e)
            {
                SysLog.WriteLog("调用 'Ax.Tools.Serializer.Deserialize' 发生异常", e.Message);
                return null;
            }
        }
        /// <summary>
        /// 序列化 object对象为Base64格式的数据
        /// </summary>
        /// <param name="obj">object 对象</param>
        /// <returns>Base64格式的数据</returns>
        public static string Serialize(object obj)
        {
            if (obj == null) return null;
            // Nothing is caught here, so a type that cannot be serialized throws to the caller. A
            // null object returns null, not an empty string.
            byte[] bin = SerializeObject(obj);
            return Convert.ToBase64String(bin);
        }
        /// <summary>
        /// 序列化 object对象
        /// </summary>
        /// <param name="obj">object 对象</param>
        /// <returns>二进制数据</returns>
        public static byte[] SerializeObject(object obj)
        {
            if (obj == null) return null;
            //序列化方法1:
            BinaryFormatter bf = new BinaryFormatter();
            byte[] b;
            using (MemoryStream memStream = new MemoryStream())
            {
                bf.Serialize(memStream, obj);
                // ToArray copies only the bytes actually written, not the stream's whole internal
                // buffer.
                b = memStream.ToArray();
                memStream.Close();
                memStream.Dispose();
            }
            return b;


        }
        #endregion

        #region Type
        /// <summary>
        /// 根据动态加载的程序集生成这个类型的实例
        /// </summary>
        /// <param name="t">类型</param>
        /// <param name="args">构造函数的参数</param>
        /// <returns>返回实例</returns>
        public static object GetObjectFromType(Type t, params object[] args)
        {
            // Value types are turned away with null before Activator is tried.
            if (t.IsValueType)
            {
                return null;
            }
            try
            {
                // Activator picks the constructor whose parameters match args. If none matches,
                // the exception is logged and null returned.
                return Activator.CreateInstance(t, args);
            }
            catch (Exception e)
            {
                SysLog.WriteLog("调用 'Ax.Tools.Serializer.GetObjectFromType' 发生异常", e.Message);
                return null;
            }
        }

        /// <summary>
        /// 根据名称加载程序集
        /// </summary>
        /// <param name="assembly">程序集的名称</param>
        /// <returns>返回程序集</returns>
        internal static Assembly GetAssemblyFromName(string assembly)
        {
            try
            {
                // Assembly.Load takes an assembly name, not a file path. Any failure returns null
                // and, unlike the other helpers, nothing is logged.
                return Assembly.Load(assembly);
            }
            catch
            {

                return null;
            }
        }

        /// <summary>
        /// 根据动态加载的程序集生成这个类型的实例
        /// </summary>
        /// <param name="code">动态代码</param>
        /// <param name="language">编程语言</param>
        /// <param name="assemblyFiles">依赖引用的程序集</param>
        /// <param name="errors">编译错误</param>
        /// <returns>返回编译程序集</returns>
        public static Assembly GetAssemblyFromCode(string code, string language, string[] assemblyFiles, out CompilerErrorCollection errors)
        {
            // An unknown language name throws here, and the exception is not caught by this
            // method.
            CodeDomProvider cDom = CodeDomProvider.CreateProvider(language);
            CompilerParameters com = new CompilerParameters();
            CompilerResults cResult;
            if (assemblyFiles != null)
            {
                foreach (string assembly in assemblyFiles)
                {
                    // Each entry is added as given, for example "System.dll", so the compiled code
                    // can use types from those assemblies.
                    com.ReferencedAssemblies.Add(assembly);
                }
            }
            com.GenerateExecutable = false;         //不生成exe文件  
            com.TreatWarningsAsErrors = false;       //不将警告视为错误  
            // The compiled assembly is kept in memory, so it is reached only through the Assembly
            // returned below.
            com.GenerateInMemory = true;            //要在内存中编译  

            cResult = cDom.CompileAssemblyFromSource(com, new string[] { code });
            errors = cResult.Errors;
            // Errors may hold only warnings; null is returned only when at least one real error
            // exists, and the caller can inspect errors in both cases.
            if (errors.HasErrors)
            {
                return null;
            }
            return cResult.CompiledAssembly;
        }
        /// <summary>
        /// 获取程序集中的类型
        /// </summary>
        /// <param name="assembly">程序集</param>
        /// <param name="fullName">类型的命名空间也限定名，即类名</param>
        /// <returns></returns>
        public static Type GetTypeFromAssembly(Assembly assembly, string fullName)
        {
            try
            {
                // Assembly.GetType returns null when no type has that name, so null can mean "not
                // found" as well as a logged exception such as a null assembly.
                return assembly.GetType(fullName);
            }
            catch (Exception e)
            {
                SysLog.WriteLog("调用 'Ax.Tools.Serializer.GetTypeFromAssembly' 发生异常", e.Message);
                return null;
            }
        }

        /// <summary>
        /// 通过类型对象获取该类型的图标
        /// </summary>
        /// <param name="t">类型对象</param>
        /// <param name="width">图标宽</param>
        /// <param name="height">图标高</param>
        /// <returns>
        /// 返回一个图标
        /// </returns>
        public static Image GetImageFormType(Type t, int width, int height)
        {
            // This blank bitmap is what the method returns when no attribute collection comes
            // back.
            Image image = new Bitmap(width, height);
            // Get the attributes associated with the type.
            AttributeCollection attributes = TypeDescriptor.GetAttributes(t, true);
            if (attributes != null)
            {
                // The requested width and height shape only the placeholder. The image from
                // GetImage keeps the size the attribute supplies, and the placeholder is disposed
                // first.
                ToolboxBitmapAttribute tbatt = (ToolboxBitmapAttribute)attributes[typeof(ToolboxBitmapAttribute)];
                image.Dispose();
                image = tbatt.GetImage(t);
            }


            return image;
        }
        #endregion
    }
}
