/*
 * Base form for document list windows. The designer code builds a toolbar of document-flow buttons
 * and a context menu and wires each to a protected virtual handler; those handlers are empty here,
 * so a derived form overrides the ones it supports. The check, uncheck, delete, charge, accept and
 * bill-end buttons go through Multi handlers that by default forward to the single-document
 * handler. On Load the form calls MethodFormLoad, and ItemData supplies the menu node that opened
 * the window, taken from Tag when not set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EldaLor.ServerDataModels;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 单据列表窗口的基类：工具栏的单据流程按钮（新增、修改、审核、记账、打印...），菜单节点数据ItemData
    /// </summary>
    public class BillFormBase : DockFormBase
    {
        /// <summary>
        /// Container for components that need disposing, here the context menu; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected MyToolStrip toolStrip1;
        protected ContextMenuStrip contextMenuStrip1;
        protected ToolStripButton button1New;
        protected ToolStripButton button1Edit;
        protected ToolStripButton button1View;
        protected ToolStripButton button1Delete;
        protected ToolStripButton button1Refresh;
        protected ToolStripButton button1Query;
        protected ToolStripButton button1Find;
        protected ToolStripButton button1Filter;
        protected ToolStripButton button1Sort;
        protected ToolStripButton button1Check;
        protected ToolStripButton button1UnCheck;
        protected ToolStripButton button1Pick;
        protected ToolStripButton button1Charge;
        protected ToolStripButton button1Accept;
        protected ToolStripButton button1BillEnd;
        protected ToolStripButton button1Copy;
        protected ToolStripButton button1Print;
        protected ToolStripButton button1Preview;
        protected ToolStripButton button1Close;
        protected ToolStripMenuItem button2Edit;
        protected ToolStripMenuItem button2Delete;
        /// <summary>
        /// Cached by the ItemData getter once it resolves to a non-null value.
        /// </summary>
        private SysTreeItemData itemData = null;

        public BillFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开本窗口的菜单节点：导航菜单放在Tag里（节点数据，或节点编号）
        /// </summary>
        public SysTreeItemData ItemData
        {
            // Uses the set value if any, else Tag: a SysTreeItemData is used directly, and any
            // other non-null Tag becomes a node with DirId Tag.ToString() and DirName the window
            // text, e.g. Tag 42 gives DirId "42". A null Tag returns null without caching, so a
            // Tag set later is still picked up; once cached, later Tag changes are ignored.
            get
            {
                if (null == itemData)
                {
                    itemData = Tag as SysTreeItemData;
                    if (null == itemData && null != Tag)
                    {
                        itemData = new SysTreeItemData();
                        itemData.DirId = Tag.ToString();
                        itemData.DirName = Text;
                    }
                }
                return itemData;
            }
            set
            {
                // Setting null makes the next get resolve from Tag again.
                itemData = value;
            }
        }

        private void BillFormBase_Load(object sender, EventArgs e)
        {
            // Runs the overridable load step when the Load event fires.
            MethodFormLoad();
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        protected virtual void MethodFormLoad()
        {
        }

        /// <summary>
        /// 打印用的数据：焦点行的单据
        /// </summary>
        protected virtual DataSet GetPrintDataSet()
        {
            // Base returns null; derived forms override it to supply the document.
            return null;
        }

        /// <summary>
        /// 打印用的数据：指定行的单据
        /// </summary>
        protected virtual DataSet GetPrintDataSet(int rowHandle)
        {
            return null;
        }

        /// <summary>
        /// 打印格式所属的菜单节点
        /// </summary>
        protected virtual SysTreeItemData GetPrintItemData()
        {
            // Defaults to the node that opened the window; override when print formats belong to
            // another node.
            return ItemData;
        }

        /// <summary>
        /// 新增单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonNewClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 修改选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonEditClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 查看选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonViewClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 重新读取列表：由派生窗口实现
        /// </summary>
        protected virtual void buttonRefreshClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 输入查询条件后重新读取列表：由派生窗口实现
        /// </summary>
        protected virtual void buttonQueryClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 在列表中查找：由派生窗口实现
        /// </summary>
        protected virtual void buttonFindClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 过滤列表：由派生窗口实现
        /// </summary>
        protected virtual void buttonFilterClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 排序列表：由派生窗口实现
        /// </summary>
        protected virtual void buttonSortClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 审核选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonCheckClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 取消审核选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonUnCheckClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 作废选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonDeleteClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 拣货：由派生窗口实现
        /// </summary>
        protected virtual void buttonPickClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 记账选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonChargeClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 验收选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonAcceptClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 结案选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonBillEndClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 复制选中的单据：由派生窗口实现
        /// </summary>
        protected virtual void buttonCopyClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The toolbar check button is wired here rather than to buttonCheckClick; this default
        /// forwards to it, so overriding either one changes the button.
        /// </summary>
        protected virtual void buttonMultiCheckClick(object sender, EventArgs e)
        {
            buttonCheckClick(sender, e);
        }

        protected virtual void buttonMultiUnCheckClick(object sender, EventArgs e)
        {
            buttonUnCheckClick(sender, e);
        }

        /// <summary>
        /// Both the toolbar and the context-menu delete items call this.
        /// </summary>
        protected virtual void buttonMultiDeleteClick(object sender, EventArgs e)
        {
            buttonDeleteClick(sender, e);
        }

        protected virtual void buttonMultiChargeClick(object sender, EventArgs e)
        {
            buttonChargeClick(sender, e);
        }

        protected virtual void buttonMultiAcceptClick(object sender, EventArgs e)
        {
            buttonAcceptClick(sender, e);
        }

        protected virtual void buttonMultiBillEndClick(object sender, EventArgs e)
        {
            buttonBillEndClick(sender, e);
        }

        /// <summary>
        /// Print and preview buttons land here and do nothing unless overridden.
        /// </summary>
        protected virtual void buttonPrintDirectClick(object sender, EventArgs e)
        {
        }

        protected virtual void buttonPrintPreviewClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The only toolbar handler that is private and cannot be overridden.
        /// </summary>
        private void buttonCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Releases components, which owns the context menu; the base disposes controls added to
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each toolbar button and context item is wired by Click to its handler; the context edit
        /// item shares buttonEditClick, while the new, view, refresh, query, find, filter, sort,
        /// pick and copy buttons call their single handlers directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new EldaLor.UtilityLibrary.MyToolStrip();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.button1New = new System.Windows.Forms.ToolStripButton();
            this.button1Edit = new System.Windows.Forms.ToolStripButton();
            this.button1View = new System.Windows.Forms.ToolStripButton();
            this.button1Delete = new System.Windows.Forms.ToolStripButton();
            this.button1Refresh = new System.Windows.Forms.ToolStripButton();
            this.button1Query = new System.Windows.Forms.ToolStripButton();
            this.button1Find = new System.Windows.Forms.ToolStripButton();
            this.button1Filter = new System.Windows.Forms.ToolStripButton();
            this.button1Sort = new System.Windows.Forms.ToolStripButton();
            this.button1Check = new System.Windows.Forms.ToolStripButton();
            this.button1UnCheck = new System.Windows.Forms.ToolStripButton();
            this.button1Pick = new System.Windows.Forms.ToolStripButton();
            this.button1Charge = new System.Windows.Forms.ToolStripButton();
            this.button1Accept = new System.Windows.Forms.ToolStripButton();
            this.button1BillEnd = new System.Windows.Forms.ToolStripButton();
            this.button1Copy = new System.Windows.Forms.ToolStripButton();
            this.button1Print = new System.Windows.Forms.ToolStripButton();
            this.button1Preview = new System.Windows.Forms.ToolStripButton();
            this.button1Close = new System.Windows.Forms.ToolStripButton();
            this.button2Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.button2Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.button1New,
            this.button1Edit,
            this.button1View,
            this.button1Delete,
            this.button1Refresh,
            this.button1Query,
            this.button1Find,
            this.button1Filter,
            this.button1Sort,
            this.button1Check,
            this.button1UnCheck,
            this.button1Pick,
            this.button1Charge,
            this.button1Accept,
            this.button1BillEnd,
            this.button1Copy,
            this.button1Print,
            this.button1Preview,
            this.button1Close});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(508, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.button2Edit,
            this.button2Delete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // button1New
            // 
            this.button1New.Name = "button1New";
            this.button1New.Text = "新增";
            this.button1New.Click += new System.EventHandler(this.buttonNewClick);
            // 
            // button1Edit
            // 
            this.button1Edit.Name = "button1Edit";
            this.button1Edit.Text = "修改";
            this.button1Edit.Click += new System.EventHandler(this.buttonEditClick);
            // 
            // button1View
            // 
            this.button1View.Name = "button1View";
            this.button1View.Text = "查看";
            this.button1View.Click += new System.EventHandler(this.buttonViewClick);
            // 
            // button1Delete
            // 
            this.button1Delete.Name = "button1Delete";
            this.button1Delete.Text = "作废";
            this.button1Delete.Click += new System.EventHandler(this.buttonMultiDeleteClick);
            // 
            // button1Refresh
            // 
            this.button1Refresh.Name = "button1Refresh";
            this.button1Refresh.Text = "刷新";
            this.button1Refresh.Click += new System.EventHandler(this.buttonRefreshClick);
            // 
            // button1Query
            // 
            this.button1Query.Name = "button1Query";
            this.button1Query.Text = "查询";
            this.button1Query.Click += new System.EventHandler(this.buttonQueryClick);
            // 
            // button1Find
            // 
            this.button1Find.Name = "button1Find";
            this.button1Find.Text = "查找";
            this.button1Find.Click += new System.EventHandler(this.buttonFindClick);
            // 
            // button1Filter
            // 
            this.button1Filter.Name = "button1Filter";
            this.button1Filter.Text = "过滤";
            this.button1Filter.Click += new System.EventHandler(this.buttonFilterClick);
            // 
            // button1Sort
            // 
            this.button1Sort.Name = "button1Sort";
            this.button1Sort.Text = "排序";
            this.button1Sort.Click += new System.EventHandler(this.buttonSortClick);
            // 
            // button1Check
            // 
            this.button1Check.Name = "button1Check";
            this.button1Check.Text = "审核";
            this.button1Check.Click += new System.EventHandler(this.buttonMultiCheckClick);
            // 
            // button1UnCheck
            // 
            this.button1UnCheck.Name = "button1UnCheck";
            this.button1UnCheck.Text = "取消审核";
            this.button1UnCheck.Click += new System.EventHandler(this.buttonMultiUnCheckClick);
            // 
            // button1Pick
            // 
            this.button1Pick.Name = "button1Pick";
            this.button1Pick.Text = "拣货";
            this.button1Pick.Click += new System.EventHandler(this.buttonPickClick);
            // 
            // button1Charge
            // 
            this.button1Charge.Name = "button1Charge";
            this.button1Charge.Text = "记账";
            this.button1Charge.Click += new System.EventHandler(this.buttonMultiChargeClick);
            // 
            // button1Accept
            // 
            this.button1Accept.Name = "button1Accept";
            this.button1Accept.Text = "验收";
            this.button1Accept.Click += new System.EventHandler(this.buttonMultiAcceptClick);
            // 
            // button1BillEnd
            // 
            this.button1BillEnd.Name = "button1BillEnd";
            this.button1BillEnd.Text = "结案";
            this.button1BillEnd.Click += new System.EventHandler(this.buttonMultiBillEndClick);
            // 
            // button1Copy
            // 
            this.button1Copy.Name = "button1Copy";
            this.button1Copy.Text = "复制";
            this.button1Copy.Click += new System.EventHandler(this.buttonCopyClick);
            // 
            // button1Print
            // 
            this.button1Print.Name = "button1Print";
            this.button1Print.Text = "打印";
            this.button1Print.Click += new System.EventHandler(this.buttonPrintDirectClick);
            // 
            // button1Preview
            // 
            this.button1Preview.Name = "button1Preview";
            this.button1Preview.Text = "预览";
            this.button1Preview.Click += new System.EventHandler(this.buttonPrintPreviewClick);
            // 
            // button1Close
            // 
            this.button1Close.Name = "button1Close";
            this.button1Close.Text = "关闭";
            this.button1Close.Click += new System.EventHandler(this.buttonCloseClick);
            // 
            // button2Edit
            // 
            this.button2Edit.Name = "button2Edit";
            this.button2Edit.Text = "修改";
            this.button2Edit.Click += new System.EventHandler(this.buttonEditClick);
            // 
            // button2Delete
            // 
            this.button2Delete.Name = "button2Delete";
            this.button2Delete.Text = "作废";
            this.button2Delete.Click += new System.EventHandler(this.buttonMultiDeleteClick);
            // 
            // BillFormBase
            // 
            this.ClientSize = new System.Drawing.Size(508, 310);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.toolStrip1);
            this.Name = "BillFormBase";
            this.Load += new System.EventHandler(this.BillFormBase_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
