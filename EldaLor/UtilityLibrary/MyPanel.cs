/*
 * A Panel that can host a small close button in its top-right corner. Toggling IsShowHideButton
 * creates or disposes that button. Clicking the button hides the panel but does not dispose it.
 * New panels start with the button shown.
 */
using System;
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 面板：可在右上角显示一个隐藏面板的按钮
    /// </summary>
    public class MyPanel : Panel
    {
        private Button buttonHide;

        /// <summary>
        /// 是否显示隐藏按钮
        /// </summary>
        public bool IsShowHideButton
        {
            get { return null != buttonHide; }
            set
            {
                // Setting the current value again does nothing, so no second button is created.
                if (value == IsShowHideButton) return;
                if (value)
                {
                    buttonHide = new Button { Text = "×", Size = new System.Drawing.Size(18, 18), Anchor = AnchorStyles.Top | AnchorStyles.Right };
                    // The button sits 2 pixels from the top and right edges, and the right anchor
                    // keeps it there when the panel resizes.
                    buttonHide.Location = new System.Drawing.Point(Width - buttonHide.Width - 2, 2);
                    buttonHide.Click += delegate(object sender, EventArgs e) { Visible = false; };
                    Controls.Add(buttonHide);
                    buttonHide.BringToFront();
                }
                else
                {
                    Controls.Remove(buttonHide);
                    buttonHide.Dispose();
                    buttonHide = null;
                }
            }
        }

        public MyPanel()
        {
            IsShowHideButton = true;
        }
    }
}
