/*
 * Builds two small bitmaps in code for a title form: a red close button with a white X drawn over
 * it, and a plain steel-blue title-bar strip. Both start from Blank, which fills a new bitmap with
 * one colour.
 */
using System.Drawing;

namespace EldaLor.BaseModule.Properties
{
    /// <summary>
    /// TitleForm的图片（remove关闭按钮、bg2标题栏背景）：空白占位图
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap remove
        {
            // Each read creates and returns a new 18x17 bitmap, so every caller gets its own
            // image.
            get
            {
                Bitmap bmp = Blank(18, 17, Color.IndianRed);
                using (Graphics g = Graphics.FromImage(bmp))
                using (Pen pen = new Pen(Color.White, 2))
                {
                    // The two crossing strokes leave a margin of about four to five pixels on each
                    // side of the 18x17 image.
                    g.DrawLine(pen, 4, 4, 13, 12);
                    g.DrawLine(pen, 13, 4, 4, 12);
                }
                return bmp;
            }
        }

        internal static Bitmap bg2
        {
            get { return Blank(16, 25, Color.SteelBlue); }
        }

        private static Bitmap Blank(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            return bmp;
        }
    }
}
