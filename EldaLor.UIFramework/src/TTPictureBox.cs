/*
 * A picture box that swaps images on hover. Entering shows Img2 and leaving shows Img1, each only
 * when that field is set. A null field therefore leaves the current image unchanged.
 */
using System;
using System.Windows.Forms;

namespace EldaLor.UIFramework
{
    public class TTPictureBox : PictureBox
    {
        public System.Drawing.Image Img1;

        public System.Drawing.Image Img2;

        public TTPictureBox()
        {
            if (this.DesignMode) return;
            this.MouseEnter += new System.EventHandler(TTPictureBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(TTPictureBox_MouseLeave);
        }

        private void TTPictureBox_MouseLeave(object sender, System.EventArgs e)
        {
            if (Img1 != null) this.Image = Img1;
        }

        private void TTPictureBox_MouseEnter(object sender, System.EventArgs e)
        {
            if (Img2 != null) this.Image = Img2;
        }
    }
}
