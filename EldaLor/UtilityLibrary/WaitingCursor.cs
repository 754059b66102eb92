/*
 * Shows the wait cursor on one control and application-wide at construction. Dispose always turns
 * the application-wide flag off and restores the control's earlier cursor, unless the control is
 * already disposed.
 */
using System;
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 在using块中把控件的光标设为等待光标，结束时恢复
    /// </summary>
    public class WaitingCursor : IDisposable
    {
        private readonly Control control;
        private readonly Cursor oldCursor;

        public WaitingCursor(Control control)
        {
            this.control = control;
            oldCursor = control.Cursor;
            control.Cursor = Cursors.WaitCursor;
            Application.UseWaitCursor = true;
        }

        public void Dispose()
        {
            Application.UseWaitCursor = false;
            if (!control.IsDisposed) control.Cursor = oldCursor;
        }
    }
}
