/*
 * Checks binary serialization, compiling C# source at run time and creating instances from it, and
 * loading a toolbox bitmap from a type's resource; failures are expected as null plus a log line.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    /// <summary>
    /// An empty type whose resource bitmap is loaded in the last test.
    /// </summary>
    public class ToolboxSample
    {
    }

    public class SerializerTests
    {
        [Fact]
        public void Binary_RoundTripsThroughBytesAndBase64()
        {
            var list = new List<string> { "a", "中" };
            // Serialize gives bytes and SerializeObject gives Base64 text; Deserialize accepts
            // both.
            Assert.Equal(list, Serializer.Deserialize(Serializer.Serialize(list)));
            Assert.Equal(list, Serializer.Deserialize(Serializer.SerializeObject(list)));
            Assert.Null(Serializer.Serialize(null));
        }

        [Fact]
        public void Binary_BadDataGivesNullAndALogLine()
        {
            string dir = TempConfig.Use();
            Assert.Null(Serializer.Deserialize(new byte[] { 1, 2, 3 }));
            Assert.Contains("Deserialize", TempConfig.LogText(dir));
        }

        [Fact]
        public void Compile_TypeAndInstance()
        {
            CompilerErrorCollection errors;
            var assembly = Serializer.GetAssemblyFromCode(
                "namespace Dyn { public class Box { public int Value; public Box(int v) { Value = v * 2; } } }",
                "CSharp", new[] { "System.dll" }, out errors);
            Assert.Empty(errors);
            Type type = Serializer.GetTypeFromAssembly(assembly, "Dyn.Box");
            object box = Serializer.GetObjectFromType(type, 21);
            Assert.Equal(42, type.GetField("Value").GetValue(box));

            // A warning, here an unused local, still gives an assembly but fills errors; a syntax
            // error gives null.
            Assert.NotNull(Serializer.GetAssemblyFromCode("class Warn { void M() { int unused; } }", "CSharp", null, out errors));
            Assert.NotEmpty(errors);
            Assert.Null(Serializer.GetAssemblyFromCode("class {", "CSharp", null, out errors));
            Assert.NotEmpty(errors);
        }

        [Fact]
        public void Compile_FailedInstanceGivesNullAndALogLine()
        {
            string dir = TempConfig.Use();
            // Uri rejects the string, so the constructor throws and null comes back with a log
            // line; int with no arguments and an unknown type name also give null.
            Assert.Null(Serializer.GetObjectFromType(typeof(Uri), "not a uri"));
            Assert.Contains("GetObjectFromType", TempConfig.LogText(dir));
            Assert.Null(Serializer.GetObjectFromType(typeof(int)));
            Assert.Null(Serializer.GetTypeFromAssembly(typeof(Serializer).Assembly, "No.Such"));
        }

        [Fact]
        public void ToolboxBitmap_FromTheTypesResource()
        {
            var image = (Bitmap)Serializer.GetImageFormType(typeof(ToolboxSample), 16, 16);
            // The bitmap keeps its own 4×4 size, not the 16, 16 passed in.
            Assert.Equal(new Size(4, 4), image.Size);
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), image.GetPixel(1, 1).ToArgb());
        }
    }
}
