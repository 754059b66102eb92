/*
 * Tool window that shows a style's picture from the StylePictures folder. When the user clicks
 * close, it is hidden through MainFormState instead of being disposed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace pos.WinFacade
{
    /// <summary>
    /// 款式图片窗口：显示程序目录下StylePictures中该款号的图片（款号.jpg或款号.png）
    /// </summary>
    public class SkuPicForm : Form
    {
        public const string PICTUREFOLDER = "StylePictures";

        private PictureBox picStyle;

        public SkuPicForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 图片文件；没有时为null
        /// </summary>
        public static string GetPictureFile(string style)
        {
            foreach (string ext in new string[] { ".jpg", ".png" })
            {
                // Looks for .jpg before .png, so the .jpg wins when both exist; an empty style
                // never matches.
                string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PICTUREFOLDER), style + ext);
                if (style.Length > 0 && File.Exists(file)) return file;
            }
            return null;
        }

        /// <summary>
        /// 显示窗口及该款的图片，款号为空或没有图片时不显示图片
        /// </summary>
        public void SetPicFormStyle(string style)
        {
            string file = GetPictureFile(style);
            // When there is no picture file, the image is cleared rather than keeping the previous
            // style's picture.
            this.picStyle.Image = null == file ? null : Image.FromFile(file);
            this.Text = style.Length == 0 ? "款式图片" : "款式图片 - " + style;
            this.Show();
        }

        private void SkuPicForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 关闭即隐藏，保留窗口供下次显示
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is cancelled. Other reasons, such as application exit, let the
                // form close and dispose, after which MySkuPicForm builds a new one.
                e.Cancel = true;
                // Clearing the flag goes through the setter, which hides this window.
                MainFormState.IsShowPicBox = false;
            }
        }

        private void InitializeComponent()
        {
            this.picStyle = new PictureBox();
            this.SuspendLayout();
            // 
            // picStyle
            // 
            this.picStyle.BackColor = Color.White;
            this.picStyle.Dock = DockStyle.Fill;
            this.picStyle.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // SkuPicForm
            // 
            this.ClientSize = new Size(300, 360);
            this.Controls.Add(this.picStyle);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(20, 120);
            this.TopMost = true;
            this.Text = "款式图片";
            this.FormClosing += new FormClosingEventHandler(this.SkuPicForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
