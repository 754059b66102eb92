/*
 * Builds the picker from a read-only text box that fills the control and a 24-pixel arrow button.
 * The drop-down opens in an owned tool window with no control box and an empty title, placed under
 * the control. At most one drop-down window is open at a time: _popup holds it from ShowDropDown
 * until FormClosed clears it. Only a close raised through the drop-down's CloseDropDownHolder
 * counts as accepted, so closing by deactivation leaves Value untouched. The constructor, Value
 * and DisplayAdapter all refresh the display through ShowValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 下拉选择器：文本框显示值，按钮（或F4、Alt+下、双击）弹出下拉界面TDropDown；
    /// 下拉界面请求关闭时把它选择的值取回为Value并调用ReturnValue。
    /// 设了DisplayAdapter时选择器只显示为一个按钮，按钮文字为值。
    /// </summary>
    public abstract class PickerBase<TValue, TDropDown> : UserControl, IPickerControl
        where TDropDown : Control, IDropDownUI, new()
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Button button = new Button();
        private TValue _value;
        private PickerAppearance _appearance = PickerAppearance.Default;
        private CheckButtonDisplayAdapter _adapter;
        private Form _popup;

        /// <summary>
        /// 下拉窗口可否改变大小
        /// </summary>
        public bool IsDropSizable;

        /// <summary>
        /// 下拉窗口失去焦点时自动关闭（不取值）
        /// </summary>
        public bool IsAutoClose = true;

        public event EventHandler ValueChanged;

        protected PickerBase()
        {
            textBox.ReadOnly = true;
            textBox.BackColor = SystemColors.Window;
            textBox.Dock = DockStyle.Fill;
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            textBox.DoubleClick += delegate { ShowDropDown(); };
            button.Image = DropArrow();
            button.Width = 24;
            button.Dock = DockStyle.Right;
            button.Click += delegate { ShowDropDown(); };
            Controls.Add(textBox);
            Controls.Add(button);
            Size = new Size(150, 21);
            // GetDefaultValue is virtual and runs here inside the base constructor, before any
            // derived constructor body, so overrides cannot depend on derived fields.
            _value = GetDefaultValue();
            ShowValue();
        }

        public PickerAppearance Appearance
        {
            get { return _appearance; }
            set
            {
                _appearance = value;
                // Default keeps the raised standard button. Flat and TEXT both use a flat button,
                // and only TEXT gives the text box a single-line border.
                button.FlatStyle = value == PickerAppearance.Default ? FlatStyle.Standard : FlatStyle.Flat;
                textBox.BorderStyle = value == PickerAppearance.TEXT ? BorderStyle.FixedSingle : BorderStyle.Fixed3D;
            }
        }

        public CheckButtonDisplayAdapter DisplayAdapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                textBox.Visible = null == value;
                button.Image = null == value ? DropArrow() : null;
                button.Dock = null == value ? DockStyle.Right : DockStyle.Fill;
                ShowValue();
            }
        }

        public TValue Value
        {
            get { return _value; }
            set
            {
                _value = value;
                ShowValue();
                // Fires after the display is refreshed, on every assignment, including one that
                // stores the same value.
                if (null != ValueChanged) ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 显示的文字（即值的文字）
        /// </summary>
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// 当前打开的下拉窗口，没有时为null
        /// </summary>
        public Form DropDownForm
        {
            get { return _popup; }
        }

        protected virtual TValue GetDefaultValue()
        {
            return default(TValue);
        }

        /// <summary>
        /// 下拉界面显示前初始化（此时它已得到当前值）
        /// </summary>
        protected virtual void InitializeDropDownControl(TDropDown control)
        {
        }

        /// <summary>
        /// 下拉界面返回值后调用
        /// </summary>
        protected virtual void ReturnValue()
        {
        }

        protected virtual void ShowDropDown()
        {
            // Repeated clicks or key presses while a window is open, or while the picker is
            // disabled, open nothing.
            if (null != _popup || !Enabled) return;
            TDropDown control = new TDropDown();
            control.SetSelectedValue(_value);
            InitializeDropDownControl(control);

            Form popup = new Form();
            popup.FormBorderStyle = IsDropSizable ? FormBorderStyle.SizableToolWindow : FormBorderStyle.FixedToolWindow;
            popup.ControlBox = false;
            popup.Text = string.Empty;
            popup.ShowInTaskbar = false;
            popup.StartPosition = FormStartPosition.Manual;
            // The drop-down control's own initial size decides the window size.
            popup.ClientSize = control.Size;
            Rectangle area = Screen.FromControl(this).WorkingArea;
            Point at = PointToScreen(new Point(0, Height));
            // If the window would run past the bottom of the working area, it moves above the
            // picker, but not above the area's top. E.g. with the picker's bottom at screen Y 721,
            // height 21, a 200-high window and the area ending at 800: 921 > 800, so Y becomes
            // 721−21−200 = 500.
            if (at.Y + popup.Height > area.Bottom) at.Y = Math.Max(area.Top, at.Y - Height - popup.Height);
            // If the window is too far right, it shifts left so its right edge meets the area's
            // right edge, but never past the area's left edge.
            if (at.X + popup.Width > area.Right) at.X = Math.Max(area.Left, area.Right - popup.Width);
            popup.Location = at;
            control.Dock = DockStyle.Fill;
            popup.Controls.Add(control);

            // Set only by the drop-down's close request. FormClosed reads it to tell an accepted
            // close from any other close.
            bool accepted = false;
            control.CloseDropDownHolder += delegate
            {
                accepted = true;
                popup.Close();
            };
            popup.Deactivate += delegate
            {
                // The close is posted with BeginInvoke rather than run inside Deactivate. It is
                // skipped when the window is already disposed or hidden.
                if (IsAutoClose && !popup.IsDisposed && popup.Visible) popup.BeginInvoke(new MethodInvoker(popup.Close));
            };
            popup.FormClosed += delegate
            {
                // Cleared before the value is read back, so ValueChanged handlers or ReturnValue
                // can open the drop-down again.
                _popup = null;
                if (accepted)
                {
                    object selected = control.GetSelectedValue();
                    // A selection already of type TValue is cast directly. Anything else goes
                    // through Convert.ChangeType, so a string "5" becomes 5 for an int picker, and
                    // an unconvertible value throws.
                    Value = (TValue)(selected is TValue ? selected : Convert.ChangeType(selected, typeof(TValue)));
                    ReturnValue();
                }
                // After every close, accepted or not, the window is disposed along with the
                // drop-down control it holds.
                popup.Dispose();
            };
            _popup = popup;
            popup.Show(FindForm());
        }

        private static Bitmap DropArrow()
        {
            Bitmap bmp = new Bitmap(9, 5);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillPolygon(Brushes.Black, new[] { new Point(0, 0), new Point(9, 0), new Point(4, 5) });
            }
            return bmp;
        }

        private void ShowValue()
        {
            // Without an adapter, a null value shows as empty text and any other value shows its
            // ToString. With an adapter, the adapter alone decides the text, and the button
            // caption mirrors it.
            string text = null == _adapter ? (null == _value ? string.Empty : _value.ToString()) : _adapter.GetText(_value);
            textBox.Text = text;
            if (null != _adapter) button.Text = text;
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                ShowDropDown();
                e.Handled = true;
            }
        }
    }
}
