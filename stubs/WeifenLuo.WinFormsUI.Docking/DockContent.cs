// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written over plain WinForms: the served
// DockPanelSuite 3.1.1 needs a theme that no registry serves and shows blank panes under Mono.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// A form a DockPanel shows: as an MDI child document, as a borderless child docked to an edge of the panel,
    /// or floating. Hide and Close work as on any form; a closed content leaves its panel. A content stays in the
    /// panel and state it was first shown in (Mono's MDI breaks when a form leaves it, so no content moves).
    /// </summary>
    public class DockContent : Form, IDockContent
    {
        private string tabText;
        private DockPanel dockPanel;
        private DockState dockState = DockState.Unknown;

        /// <summary>The text of the content's caption or tab; the form's Text when none is set.</summary>
        [DefaultValue(null)]
        public string TabText
        {
            get { return string.IsNullOrEmpty(this.tabText) ? this.Text : this.tabText; }
            set
            {
                this.tabText = value;
                if (this.dockPanel != null)
                    this.dockPanel.ContentTextChanged(this);
            }
        }

        [Browsable(false)]
        public DockPanel DockPanel
        {
            get { return this.dockPanel; }
        }

        /// <summary>The state the content was last shown in; Unknown before the first Show.</summary>
        [Browsable(false)]
        public DockState DockState
        {
            get { return this.dockState; }
        }

        /// <summary>Shows the content again where it was, or as a document the first time.</summary>
        public void Show(DockPanel dockPanel)
        {
            this.Show(dockPanel, this.dockState == DockState.Unknown || this.dockState == DockState.Hidden
                ? DockState.Document : this.dockState);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockPanel == null)
                throw new ArgumentNullException("dockPanel");
            if (dockState == DockState.Unknown)
                throw new ArgumentException("Unknown is not a state to show in.", "dockState");
            if (dockState == DockState.Hidden)
            {
                this.Hide();
                return;
            }
            if (this.dockPanel != null && (this.dockPanel != dockPanel || this.dockState != dockState))
                throw new NotSupportedException("This stand-in does not move a content: it stays " + this.dockState + ".");
            this.dockPanel = dockPanel;
            this.dockState = dockState;
            dockPanel.ShowContent(this, dockState);
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (this.dockPanel != null)
                this.dockPanel.ContentVisibleChanged(this, value);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (this.dockPanel != null)
                this.dockPanel.ContentTextChanged(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.dockPanel != null)
            {
                DockPanel panel = this.dockPanel;
                this.dockPanel = null;
                panel.RemoveContent(this);
            }
            base.Dispose(disposing);
        }
    }
}
