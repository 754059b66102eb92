/*
 * Lets a dockable window also be shown as a modal dialog. ShowModal stores the caller and the
 * bill's state before showing it. Closing runs FormClosingPre before the base closing handling, so
 * subclasses act before FormClosing handlers do.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 可停靠、也可模式打开的业务窗口(单据明细、向导)的基类：记住打开它的窗口和单据的操作状态
    /// </summary>
    public class DockFormModalBase : DockFormBase
    {
        /// <summary>
        /// 打开本窗口的窗口
        /// </summary>
        public Form ModalParentForm { get; set; }

        /// <summary>
        /// 单据的操作状态
        /// </summary>
        public BillOperationState CurrentState { get; set; }

        /// <summary>
        /// 窗口已显示且还没有关闭
        /// </summary>
        public bool IsActivated
        {
            get { return Visible && !IsDisposed && !Disposing; }
        }

        /// <summary>
        /// 以模式窗口打开：记下打开它的窗口与单据的操作状态
        /// </summary>
        public DialogResult ShowModal(Form parentForm, BillOperationState state)
        {
            ModalParentForm = parentForm;
            CurrentState = state;
            StartPosition = FormStartPosition.CenterScreen;
            // The dialog is owned by the caller's top-level form, or by the caller itself when its
            // top level is not a Form; with no caller it has no owner.
            Form owner = null == parentForm ? null : (parentForm.TopLevelControl as Form ?? parentForm);
            return null == owner ? ShowDialog() : ShowDialog(owner);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            FormClosingPre();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 在窗体关闭时执行
        /// </summary>
        protected virtual void FormClosingPre()
        {
        }
    }
}
