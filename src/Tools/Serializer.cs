/*
 * GDI+ drawing helpers for the partial Serializer class. They place a rectangle inside a frame by
 * ContentAlignment, centre one rectangle against another, fit a size into a frame while keeping
 * its aspect ratio, and map ContentAlignment onto a StringFormat. They also make grayscale and
 * 1-bit copies of images, rotate an image about its centre, and build GraphicsPath shapes for
 * rounded rectangles or for a bitmap's non-background pixels. The methods share no state; each
 * builds a new StringFormat, Image or GraphicsPath that the caller owns and must dispose. Rotate
 * also disposes the image passed to it.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;

namespace Evraro.Tools
{
    public static partial class Serializer
    {
        #region DrawString &  DrawImage
        /// <summary>
        /// 位置对齐
        /// </summary>
        /// <param name="align">对齐方式</param>
        /// <param name="imgSize">被对齐对象的大小</param>
        /// <param name="org">框架矩形区域</param>
        /// <param name="fixPoint">微调</param>
        /// <returns>对齐点</returns>
        static public Point GetImagePoint(ContentAlignment align, Size imgSize, Rectangle org, Point fixPoint)
        {
            Point point = new Point();
            // fixPoint.X is added only in the Center cases and fixPoint.Y only in the Middle
            // cases; edge alignments ignore it. Example: org (10,20,100,50), image 40x10, fix
            // (2,0), MiddleCenter gives X = 10 + 30 + 2 = 42 and Y = 20 + 20 + 0 = 40.
            switch (align)
            {
                case ContentAlignment.BottomCenter:
                    // Integer division drops the odd pixel, so a difference of 61 gives an offset
                    // of 30.
                    point.X = org.X + (org.Width - imgSize.Width) / 2 + fixPoint.X;
                    point.Y = org.Bottom - imgSize.Height;
                    break;
                case ContentAlignment.BottomLeft:
                    point.X = org.X;
                    point.Y = org.Bottom - imgSize.Height;
                    break;
                case ContentAlignment.BottomRight:
                    point.X = org.Right - imgSize.Width;
                    point.Y = org.Bottom - imgSize.Height;
                    break;

                case ContentAlignment.MiddleCenter:
                    point.X = org.X + (org.Width - imgSize.Width) / 2 + fixPoint.X;
                    point.Y = org.Y + (org.Height - imgSize.Height) / 2 + fixPoint.Y;
                    break;
                case ContentAlignment.MiddleLeft:
                    point.X = org.Left;
                    point.Y = org.Y + (org.Height - imgSize.Height) / 2 + fixPoint.Y;
                    break;
                case ContentAlignment.MiddleRight:
                    point.X = org.Right - imgSize.Width;
                    point.Y = org.Y + (org.Height - imgSize.Height) / 2 + fixPoint.Y;
                    break;

                case ContentAlignment.TopCenter:
                    point.X = org.X + (org.Width - imgSize.Width) / 2 + fixPoint.X;
                    point.Y = org.Top;
                    break;
                case ContentAlignment.TopLeft:
                    point.X = org.Left;
                    point.Y = org.Top;
                    break;
                case ContentAlignment.TopRight:
                    point.X = org.Right - imgSize.Width;
                    point.Y = org.Top;
                    break;
            }
            // An align value outside the nine cases, such as combined flags, leaves the point at
            // (0,0).
            return point;
        }

        /// <summary>
        /// 获取居中显示的坐标
        /// </summary>
        /// <param name="spc">框架矩形区域</param>
        /// <param name="org">原始指定的矩形区域</param>
        /// <returns>返回居中坐标</returns>
        static public PointF CenterLoaction(RectangleF spc, RectangleF org)
        {
            PointF point = new PointF();
            // If the frame is narrower than org, X centres the frame over org. Example: frame
            // width 60, org X 10 and width 100 gives X = 20 + 10 = 30. Otherwise X is the smaller
            // of the two X values; Y below follows the same rule with heights.
            if (spc.Width < org.Width)
            {
                point.X = (org.Width - spc.Width) / 2F + org.X;
            }
            else
            {
                if (spc.X > org.X)
                {
                    point.X = org.X;
                }
                else
                {
                    point.X = spc.X;
                }
            }
            if (spc.Height < org.Height)
            {
                point.Y = (org.Height - spc.Height) / 2F + org.Y;
            }
            else
            {
                if (spc.Y > org.Y)
                {
                    point.Y = org.Y;
                }
                else
                {
                    point.Y = spc.Y;
                }
            }
            return point;
        }
        /// <summary>
        /// 调整图像大小
        /// </summary>
        /// <param name="spcWidth">在这个范围里</param>
        /// <param name="spcHeight">在这个范围里</param>
        /// <param name="orgWidth">需要调整的宽度</param>
        /// <param name="orgHeight">需要调整的高度</param>
        /// <returns>调整后的尺寸</returns>
        static public SizeF AdjustSize(float spcWidth, float spcHeight, float orgWidth, float orgHeight)
        {
            SizeF size = new SizeF();
            float multiW, multiH;
            // Both sides fit, so each factor is frame size over original size and is at least 1.
            // The smaller factor scales the image up to touch one edge. Example: frame 200x100,
            // original 50x40 gives factors 4 and 2.5, so height becomes 100 and width becomes
            // round(50 * 2.5) = 125.
            if (orgWidth <= spcWidth && orgHeight <= spcHeight)
            {
                multiW = spcWidth / orgWidth;
                multiH = spcHeight / orgHeight;
                if (multiW < multiH)//以宽为准;
                {
                    size.Width = spcWidth;
                    size.Height = multiW >= 1 ? (float)Math.Round(orgHeight * multiW) : (float)Math.Round(orgHeight / multiW);
                }
                else if (multiW > multiH)//以高为准;
                {
                    size.Height = spcHeight;
                    size.Width = multiH >= 1 ? (float)Math.Round(orgWidth * multiH) : (float)Math.Round(orgWidth / multiH);
                }
                else
                {
                    // Equal factors mean the shapes already match, so the frame size is returned
                    // unchanged.
                    size.Width = spcWidth;
                    size.Height = spcHeight;
                }
            }
            else
            {
                // At least one side overflows, so each factor is original over frame and the
                // larger one is pinned to the frame. Example: frame 100x100, original 400x200
                // gives factors 4 and 2, so width becomes 100 and height becomes round(200 / 4) =
                // 50. Float division means a zero dimension gives an infinite factor rather than
                // an exception.
                multiW = orgWidth / spcWidth;
                multiH = orgHeight / spcHeight;
                if (multiW > multiH)//以宽为准;
                {
                    size.Width = spcWidth;
                    size.Height = multiW >= 1 ? (float)Math.Round(orgHeight / multiW) : (float)Math.Round(orgHeight * multiW);
                }
                else if (multiW < multiH)//以高为准;
                {
                    size.Height = spcHeight;
                    size.Width = multiH >= 1 ? (float)Math.Round(orgWidth / multiH) : (float)Math.Round(orgWidth * multiH);
                }
                else
                {
                    size.Width = spcWidth;
                    size.Height = spcHeight;
                }
            }
            return size;
        }
        /// <summary>
        /// 获取对齐模式
        /// </summary>
        /// <param name="align">对齐方式</param>
        /// <param name="wordwrap">是否换行</param>
        /// <returns>返回对齐模式</returns>
        static public StringFormat GetStringFormat(ContentAlignment align, bool wordwrap)
        {
            StringFormat strFormat = new StringFormat();
            // The horizontal part of align sets Alignment and the vertical part sets
            // LineAlignment; Near means left or top and Far means right or bottom. Unmatched
            // values keep the StringFormat defaults.
            switch (align)
            {
                case ContentAlignment.BottomCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Far;
                    break;

                case ContentAlignment.MiddleCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Center;
                    break;

                case ContentAlignment.TopCenter:
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;

                case ContentAlignment.TopLeft:
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;

                case ContentAlignment.TopRight:
                    strFormat.Alignment = StringAlignment.Far;
                    strFormat.LineAlignment = StringAlignment.Near;
                    break;
            }
            if (wordwrap)
            {
                // NoClip lets wrapped text draw past the layout rectangle instead of being cut
                // off.
                strFormat.FormatFlags = StringFormatFlags.NoClip;
            }
            else
            {
                // Without wrapping the text stays on one line and is trimmed at a word boundary
                // with an ellipsis when it does not fit.
                strFormat.FormatFlags = StringFormatFlags.NoWrap;
                strFormat.Trimming = StringTrimming.EllipsisWord;
            }
            return strFormat;
        }
        #endregion

        #region Image
        static public Image ColorMatr(Image bmp)
        {
            ImageAttributes attributes = new ImageAttributes();
            // GDI+ multiplies the row vector [R G B A 1] by this matrix. Each output colour
            // channel becomes 0.299R + 0.587G + 0.114B, while alpha passes through and no offset
            // is added. Example: pure red (255,0,0) becomes a gray of about 76 in every channel.
            float[][] nArray = new float[][] { 
            new float[] { 0.299f, 0.299f, 0.299f, 0f, 0f }, new float[] { 0.587f, 0.587f, 0.587f, 0f, 0f }, new float[] { 0.114f, 0.114f, 0.114f, 0f, 0f }, new float[] { 0f, 0f, 0f, 1f, 0f }, new float[] { 0f, 0f, 0f, 0f, 1f } 
         };
            ColorMatrix newColorMatrix = new ColorMatrix(nArray);
            attributes.SetColorMatrix(newColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            // The copy has the source's size; the source image is not changed or disposed.
            Bitmap image = new Bitmap(bmp.Width, bmp.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);
                graphics.Dispose();
            }
            attributes.Dispose();
            return image;
        }

        static public Image BitmapTo1Bpp(Bitmap img)
        {

            int w = img.Width;
            int h = img.Height;
            // In a new 1bpp indexed bitmap's default palette, bit 1 selects white and bit 0 black.
            // Brightness at or above 0.5 therefore becomes white.
            Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
            for (int y = 0; y < h; y++)
            {
                // One bit per pixel rounded up to whole bytes: width 10 needs (10+7)/8 = 2 bytes,
                // and the unused 6 bits stay 0.
                byte[] scan = new byte[(w + 7) / 8];
                for (int x = 0; x < w; x++)
                {
                    // Pixels are packed with the most significant bit first. Example: x = 9 lands
                    // in byte 1 with mask 0x80 >> 1 = 0x40.
                    if (img.GetPixel(x, y).GetBrightness() >= 0.5)
                        scan[x / 8] |= (byte)(0x80 >> (x % 8));
                }
                // Rows start at Stride intervals, which can be longer than scan because of
                // padding, so only scan.Length bytes are written per row.
                Marshal.Copy(scan, 0, data.Scan0 + data.Stride * y, scan.Length);
            }
            bitmap.UnlockBits(data);
            return bitmap;

        }

        static public Image Rotate(Image img, int angle)
        {
            // The output keeps the input's size, so rotated corners are cut off and uncovered
            // areas stay white.
            Bitmap bitmap = new Bitmap(img.Width, img.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, img.Width, img.Height);
            PointF cpt = new PointF(rect.Width / 2, rect.Height / 2);
            float x = 0f; float y = 0;

            // cpt is half the size of a rectangle at the origin, so x and y come out 0 and rect3
            // equals the image bounds. cpts is then the true centre; width 101 gives cpts.X =
            // 50.5.
            x = cpt.X - img.Width / 2;
            y = cpt.Y - img.Height / 2;
            System.Drawing.RectangleF rect3 = new System.Drawing.RectangleF(x, y, img.Width, img.Height);
            System.Drawing.PointF cpts = new PointF((rect3.X + rect3.Width / 2), (rect3.Y + rect3.Height / 2));
            // Translate, rotate by angle degrees, then translate back, so the rotation turns about
            // the image centre rather than the top-left corner.
            g.TranslateTransform(cpts.X, cpts.Y);
            g.RotateTransform(angle);
            g.TranslateTransform(-cpts.X, -cpts.Y);
            // Clear ignores the transform and fills the whole bitmap before the rotated image is
            // drawn.
            g.Clear(Color.White);
            g.DrawImage(img, rect3);
            g.ResetTransform();
            g.Dispose();
            // The input image is disposed here, so the caller must not use it after this call.
            img.Dispose();
            return bitmap;
        }
        #endregion

        #region Path
        static public GraphicsPath GetRoundedRectanglePath(Rectangle rect, int radius)
        {
            // Each corner arc sits in a diameter-sized square, added clockwise from the top right.
            // The -1 puts the right and bottom arcs' boxes against the last pixel column and row
            // inside rect. Example: rect (0,0,100,50) and radius 10 place the top-right box at
            // (79,0,20,20).
            int diameter = radius * 2;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(new RectangleF(rect.Right - diameter - 1, rect.Y, diameter, diameter), 270, 90);
            path.AddArc(new RectangleF(rect.Right - diameter - 1, rect.Bottom - diameter - 1, diameter, diameter), 0, 90);
            path.AddArc(new RectangleF(rect.X, rect.Bottom - diameter - 1, diameter, diameter), 90, 90);
            path.AddArc(new RectangleF(rect.X, rect.Y, diameter, diameter), 180, 90);
            // Consecutive arcs are joined by straight edges; CloseFigure adds the last edge back
            // to the first arc.
            path.CloseFigure();
            return path;
        }

        static public GraphicsPath GetBitmapGraphicsPath(Bitmap bitmap, PointF location)
        {
            GraphicsPath path = new GraphicsPath();
            //构造 一片形 区域 用来 就一个bitmap;
            Color alphaColor = bitmap.GetPixel(0, 0);
            int X = 0;
            for (int Y = 0; Y < bitmap.Height; Y++)
            {
                X = 0;
                while (X < bitmap.Width)
                {
                    // A run of non-background pixels is found and added as a 1-pixel-high
                    // rectangle shifted by location. Example: in row 3 with pixels 5 to 8 set, the
                    // rectangle is (location.X + 5, location.Y + 3, 4, 1).
                    if (bitmap.GetPixel(X, Y) != alphaColor)
                    {
                        int XE = X;
                        while (XE < bitmap.Width)
                        {

                            if (bitmap.GetPixel(XE, Y) == alphaColor)
                                break;
                            XE++;
                        }
                        path.AddRectangle(new RectangleF(location.X + X, location.Y + Y, (XE - X), 1));
                        // XE is the background pixel that ended the run, or the row width, so the
                        // X++ below skips only a pixel already known to be background.
                        X = XE;
                    }
                    X++;
                }
            }
            return path;
        }
        #endregion
    }
}
