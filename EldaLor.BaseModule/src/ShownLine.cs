/*
 * Control that paints a two-pixel etched horizontal rule: a grey line on the top row and a white
 * line beneath it. Its own Width property hides Control.Width and keeps the height at 2.
 */
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    public class ShownLine : Control
    {
        public ShownLine()
        {
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
             // This pen is created here, so it is disposed. Pens.White is a shared system pen and
             // is left alone.
             using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(0x80, 0x80, 0x80))) {
                g.DrawLine(pen, new System.Drawing.Point(0, 0), new System.Drawing.Point(Width, 0));
             }
             g.DrawLine(System.Drawing.Pens.White, new System.Drawing.Point(0, 1), new System.Drawing.Point(Width, 1));
             base.OnPaint(e);
        }

        protected override System.Drawing.Size DefaultSize
        {
            get { return new System.Drawing.Size(75, 2); }
        }

        /// <summary>
        /// Setting the width through this property forces the height back to 2. Setting
        /// Control.Width through a base-type reference does not.
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gets/Sets the width of the line")]
        public int Width
        {
            get { return this.Size.Width; }
            set { this.Size = new System.Drawing.Size(value, 2); }
        }
    }
}
