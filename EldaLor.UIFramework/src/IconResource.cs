/*
 * Supplies the main window's button images and the splash image as solid-colour bitmaps drawn by
 * Blank. a1 and a11 give the normal and hover looks. a2 through a7 return a1's image and a22
 * through a77 return a11's, so all seven buttons look the same.
 */
using System.Drawing;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 主窗口图片按钮（a1..a7常态，a11..a77鼠标经过）和启动画面的图片：空白占位图
    /// </summary>
    public static class IconResource
    {
        /// <summary>
        /// The splash image is 400x240. The button images are 48x48.
        /// </summary>
        public static Image splash_bms { get { return Blank(400, 240, Color.SteelBlue); } }
        public static Image a1 { get { return Blank(48, 48, Color.Gainsboro); } }
        public static Image a11 { get { return Blank(48, 48, Color.LightSteelBlue); } }
        /// <summary>
        /// Each of these reads calls a1 again, so every call still returns a newly created bitmap.
        /// </summary>
        public static Image a2 { get { return a1; } }
        public static Image a22 { get { return a11; } }
        public static Image a3 { get { return a1; } }
        public static Image a33 { get { return a11; } }
        public static Image a4 { get { return a1; } }
        public static Image a44 { get { return a11; } }
        public static Image a5 { get { return a1; } }
        public static Image a55 { get { return a11; } }
        public static Image a6 { get { return a1; } }
        public static Image a66 { get { return a11; } }
        public static Image a7 { get { return a1; } }
        public static Image a77 { get { return a11; } }

        private static Image Blank(int width, int height, Color color)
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
