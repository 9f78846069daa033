/*
 * Checks the layout and image helpers on small in-memory bitmaps: placing an image in a frame,
 * centring and fitting sizes, text formats, greyscale, 1-bit conversion, rotation,
 * rounded-rectangle paths and the outline of a bitmap's dark area.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Evraro.Tools;
using Xunit;

namespace Evraro.Tests
{
    public class DrawingTests
    {
        private static Bitmap Filled(int w, int h, Color color)
        {
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            return bmp;
        }

        [Fact]
        public void Layout_AlignCentreFitFormat()
        {
            var frame = new Rectangle(10, 20, 100, 50);
            // Frame (10,20,100,50) with a 10×10 image: TopRight gives x = 10+100−10 = 100 and y =
            // 20; BottomLeft gives x = 10 and y = 20+50−10 = 60.
            Assert.Equal(new Point(100, 20), Serializer.GetImagePoint(ContentAlignment.TopRight, new Size(10, 10), frame, Point.Empty));
            Assert.Equal(new Point(10, 60), Serializer.GetImagePoint(ContentAlignment.BottomLeft, new Size(10, 10), frame, Point.Empty));
            // A 50×30 box centred in (10,20,100,50) starts at 10+(100−50)/2 = 35 and 20+(50−30)/2
            // = 30.
            Assert.Equal(new PointF(35, 30), Serializer.CenterLoaction(new RectangleF(0, 0, 50, 30), new RectangleF(10, 20, 100, 50)));
            // Fitting into 100×100 keeps the aspect ratio both ways: 40×20 grows by 2.5 to 100×50,
            // and 200×400 shrinks by 0.25 to 50×100.
            Assert.Equal(new SizeF(100, 50), Serializer.AdjustSize(100, 100, 40, 20));
            Assert.Equal(new SizeF(50, 100), Serializer.AdjustSize(100, 100, 200, 400));

            StringFormat format = Serializer.GetStringFormat(ContentAlignment.BottomRight, false);
            Assert.Equal(StringAlignment.Far, format.Alignment);
            Assert.Equal(StringAlignment.Far, format.LineAlignment);
            // A false flag gives NoWrap and a true one NoClip.
            Assert.Equal(StringFormatFlags.NoWrap, format.FormatFlags);
            Assert.Equal(StringFormatFlags.NoClip, Serializer.GetStringFormat(ContentAlignment.TopLeft, true).FormatFlags);
        }

        [Fact]
        public void Images_GreyOneBppRotate()
        {
            var grey = (Bitmap)Serializer.ColorMatr(Filled(4, 4, Color.Red));
            Color c = grey.GetPixel(2, 2);
            // Red should become an even grey, with all three channels equal and between 61 and 89.
            Assert.True(c.R == c.G && c.G == c.B && c.R > 60 && c.R < 90);

            var bmp = Filled(10, 2, Color.White);
            bmp.SetPixel(3, 1, Color.Black);
            var mono = (Bitmap)Serializer.BitmapTo1Bpp(bmp);
            Assert.Equal(PixelFormat.Format1bppIndexed, mono.PixelFormat);
            // The white background and the single black pixel both keep their colour in the
            // indexed 1-bit image.
            Assert.Equal(Color.White.ToArgb(), mono.GetPixel(9, 1).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), mono.GetPixel(3, 1).ToArgb());

            var half = Filled(10, 10, Color.White);
            using (var g = Graphics.FromImage(half))
            {
                g.FillRectangle(Brushes.Black, 0, 0, 5, 10);
            }
            var turned = (Bitmap)Serializer.Rotate(half, 180);
            // Black filled the left half; after 180 degrees it is on the right, so x = 8 is dark
            // and x = 1 is light.
            Assert.True(turned.GetPixel(8, 5).R < 128);
            Assert.True(turned.GetPixel(1, 5).R > 128);
        }

        [Fact]
        public void Shapes_RoundedRectanglesAndBitmapOutline()
        {
            var rect = new Rectangle(0, 0, 40, 20);
            // GetRoundedRectanglePath's bounds end one pixel short of the 40×20 rectangle, while
            // CreateRoundRecPath covers it exactly.
            Assert.Equal(new Rectangle(0, 0, 39, 19), Rectangle.Round(Serializer.GetRoundedRectanglePath(rect, 5).GetBounds()));
            Assert.Equal(rect, Rectangle.Round(Helper.CreateRoundRecPath(rect, 5).GetBounds()));

            var bmp = Filled(40, 20, Color.White);
            using (var g = Graphics.FromImage(bmp))
            {
                Helper.FillRoundRectangle(g, Brushes.Black, rect, 8);
            }
            // The radius-8 corner leaves (0,0) unpainted, while the middle is filled.
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(20, 10).ToArgb());

            var spot = Filled(10, 10, Color.White);
            using (var g = Graphics.FromImage(spot))
            {
                g.FillRectangle(Brushes.Black, 2, 3, 4, 5);
            }
            // The 4×5 black block at (2,3) is outlined and shifted by the offset (100,200), giving
            // bounds (102,203,4,5).
            Assert.Equal(new RectangleF(102, 203, 4, 5), Serializer.GetBitmapGraphicsPath(spot, new PointF(100, 200)).GetBounds());
        }
    }
}
