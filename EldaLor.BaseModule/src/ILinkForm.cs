using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 在不同窗体之间进行数据链接时，这些窗体应该实现相应的接口
    /// </summary>
    public interface ILinkForm
    {
        /// <summary>
        /// 链接数据表字段名称
        /// </summary>
        String LinkFieldName { get; set; }
        /// <summary>
        /// 链接数据表字段显示内容
        /// </summary>
        String LinkFieldText { get; set; }
        /// <summary>
        /// 链接字段的值
        /// </summary>
        String LinkValue { get; set; }
        /// <summary>
        /// 链接窗体的停靠面板
        /// </summary>
        DockPanel LinkDockPannel { get; set; }
        /// <summary>
        /// 链接窗体的父级窗体
        /// </summary>
        Form LinkOwnerForm { get; set; }
        /// <summary>
        /// 是否使用了this.Invoke函数，在需要锁定窗口状态时
        /// </summary>
        Boolean ShowByInvoke { get; }

        /// <summary>
        /// 显示链接窗体
        /// </summary>
        /// <param name="linkForm">需要显示窗体</param>
        void ShowLinkForm(Form linkForm);
    }
}
