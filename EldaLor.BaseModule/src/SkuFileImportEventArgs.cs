/*
 * Event data naming the SkuInputControl involved in a SKU file import; the parameterless
 * constructor leaves SkuCtl null until it is set.
 */
using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 货号文件导入的处理事件
    /// </summary>
    public class SkuFileImportEventArgs : EventArgs
    {
        private SkuInputControl _ctl;

        public SkuFileImportEventArgs()
        {
        }

        public SkuFileImportEventArgs(SkuInputControl inputctl)
            : this()
        {
            this.SkuCtl = inputctl;
        }

        public SkuInputControl SkuCtl
        {
            get { return _ctl; }
            set { _ctl = value; }
        }
    }
}
