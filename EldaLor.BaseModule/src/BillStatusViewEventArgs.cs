/*
 * Event data that wraps a BillStatusControl: it builds eight panel wrappers over the same control
 * and exposes its MainRow as Row.
 */
using System;
using System.Data;

namespace EldaLor.BaseModule
{
    #region 基础模块事件参数类

    /// <summary>
    /// 单据状态信息
    /// </summary>
    public class BillStatusViewEventArgs : EventArgs
    {
        private BillStatusControl _billStatus = null;
        public Panel1 Panel1 = null;
        public Panel2 Panel2 = null;
        public Panel3 Panel3 = null;
        public Panel4 Panel4 = null;
        public Panel5 Panel5 = null;
        public Panel6 Panel6 = null;
        public Panel7 Panel7 = null;
        public Panel8 Panel8 = null;
        /// <summary>
        /// Each panel constructor hides its own group, so creating these arguments resets all eight
        /// groups to hidden.
        /// </summary>
        public BillStatusViewEventArgs(BillStatusControl billStatus)
        {
            _billStatus = billStatus;
            this.Panel1 = new Panel1(billStatus);
            this.Panel2 = new Panel2(billStatus);
            this.Panel3 = new Panel3(billStatus);
            this.Panel4 = new Panel4(billStatus);
            this.Panel5 = new Panel5(billStatus);
            this.Panel6 = new Panel6(billStatus);
            this.Panel7 = new Panel7(billStatus);
            this.Panel8 = new Panel8(billStatus);
        }
        /// <summary>
        /// Assigning Row replaces the control's MainRow, which every panel reads on its next
        /// binding.
        /// </summary>
        public DataRow Row
        {
            get { return _billStatus.MainRow; }
            set { _billStatus.MainRow = value; }
        }
    }
    #endregion


}
