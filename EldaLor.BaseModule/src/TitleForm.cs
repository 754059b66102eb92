/*
 * Builds a borderless window that draws its own title strip. The top panel docks across the form
 * and holds the caption label and close picture, and a mouse-down on the panel hands the drag to
 * the system through two user32 calls. At Load the frame is hidden again, the caption is copied
 * from the form's Text, and the lower label is docked to fill the form.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
//声明TitleForm
namespace EldaLor.BaseModule
{
    /// <summary>
    /// Borderless form whose top panel acts as the title bar: dragging it moves the window, and the
    /// picture closes it.
    /// </summary>
    public class TitleForm : Form
    {
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// WM_SYSCOMMAND with SC_MOVE asks the window to enter its move loop; the mouse-down
        /// handler adds HTCAPTION to SC_MOVE.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        private System.ComponentModel.IContainer components = null;
        private Panel panelTitleOnly;
        private Label labelText;
        private PictureBox picClose;
        private Label labelTitleForm;
        private Point mousePosition;


        // 属性
        public bool IsShowTitle
        {
            // Write-only. Sizable brings back the system frame and caption, and None hides them.
            set
            {
                if (value)
                    FormBorderStyle = FormBorderStyle.Sizable;
                else
                    FormBorderStyle = FormBorderStyle.None;
            }
        }

        public string Title
        {
            set
            {
                this.labelText.Text = value;
            }
        }


        public TitleForm()
        {
            InitializeComponent();
            // Double buffering paints off-screen first, which reduces flicker on repaint.
            this.DoubleBuffered = true; 
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picClose = new PictureBox();
            this.panelTitleOnly = new Panel();
            this.labelText = new Label();
            this.labelTitleForm = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            this.panelTitleOnly.SuspendLayout();
            this.SuspendLayout();
            // 
            // picClose
            // 
            this.picClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picClose.BackColor = Color.Transparent;
            this.picClose.Cursor = Cursors.Hand;
            this.picClose.Image = EldaLor.BaseModule.Properties.Resources.remove;
            this.picClose.Location = new Point(441, 5);
            this.picClose.Name = "picClose";
            this.picClose.Size = new Size(18, 17);
            this.picClose.TabIndex = 2;
            this.picClose.TabStop = false;
            this.picClose.Click += new EventHandler(this.picClose_Click);
            // 
            // panelTitleOnly
            // 
            this.panelTitleOnly.BackgroundImage = EldaLor.BaseModule.Properties.Resources.bg2;
            this.panelTitleOnly.Controls.Add(this.picClose);
            this.panelTitleOnly.Controls.Add(this.labelText);
            this.panelTitleOnly.Cursor = Cursors.Hand;
            this.panelTitleOnly.Dock = DockStyle.Top;
            this.panelTitleOnly.Location = new Point(0, 0);
            this.panelTitleOnly.Name = "panelTitleOnly";
            this.panelTitleOnly.Size = new Size(462, 25);
            this.panelTitleOnly.TabIndex = 1;
            this.panelTitleOnly.MouseDown += new MouseEventHandler(this.panelTitleOnly_MouseDown);
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.BackColor = Color.Transparent;
            this.labelText.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelText.ForeColor = Color.White;
            this.labelText.Image = EldaLor.BaseModule.Properties.Resources.bg2;
            this.labelText.Location = new Point(9, 6);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(0, 12);
            this.labelText.TabIndex = 2;
            // 
            // labelTitleForm
            // 
            this.labelTitleForm.BackColor = Color.FromArgb(217, 239, 236);
            this.labelTitleForm.BorderStyle = BorderStyle.FixedSingle;
            this.labelTitleForm.Location = new Point(416, 47);
            this.labelTitleForm.Name = "labelTitleForm";
            this.labelTitleForm.Size = new Size(34, 29);
            this.labelTitleForm.TabIndex = 2;
            // 
            // TitleForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(217, 239, 236);
            this.ClientSize = new Size(462, 430);
            this.Controls.Add(this.panelTitleOnly);
            this.Controls.Add(this.labelTitleForm);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "TitleForm";
            this.Load += new EventHandler(this.TitleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            this.panelTitleOnly.ResumeLayout(false);
            this.panelTitleOnly.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs at Load, so the label takes the form's Text and any earlier Title assignment is
        /// overwritten.
        /// </summary>
        private void TitleForm_Load(object sender, EventArgs e)
        {
            // This runs after construction and after any earlier IsShowTitle = true, so the form
            // always starts borderless; set the property after Load to show the frame.
            IsShowTitle = false;
            labelText.Text = this.Text;
            labelTitleForm.Dock = DockStyle.Fill;
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void panelTitleOnly_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse-down gave the panel mouse capture. Releasing it lets the system move loop take
            // over the drag.
            ReleaseCapture();
            // SC_MOVE + HTCAPTION = 0xF010 + 0x0002 = 0xF012, a move started as if the caption had
            // been grabbed.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

    }
}
