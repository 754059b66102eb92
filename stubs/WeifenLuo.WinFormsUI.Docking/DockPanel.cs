// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written over plain WinForms: the served
// DockPanelSuite 3.1.1 needs a theme that no registry serves and shows blank panes under Mono.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The docking host. Edge contents (DockLeft, DockRight, DockTop, DockBottom) sit in panes docked inside the
    /// panel, each with a caption and a splitter. What is left is the document area: with an MDI style on a form
    /// that is an MDI container, the form's MdiClient is laid over it and documents are MDI children; otherwise
    /// documents are hosted in the area itself.
    /// </summary>
    public class DockPanel : Control
    {
        private readonly Panel documentArea = new Panel();
        private DocumentStyle documentStyle = DocumentStyle.DockingMdi;
        private double dockLeftPortion = 0.25;
        private double dockRightPortion = 0.25;
        // DockTop and DockBottom have no public portion here (no caller sets one); the splitter updates these.
        private double dockTopPortion = 0.25;
        private double dockBottomPortion = 0.25;
        private Form hookedForm;
        private IDockContent activeContent;
        private IDockContent activeDocument;
        private Control activePane;

        public event EventHandler ActiveContentChanged;
        public event EventHandler ActiveDocumentChanged;
        public event EventHandler ActivePaneChanged;

        public DockPanel()
        {
            this.documentArea.Dock = DockStyle.Fill;
            this.Controls.Add(this.documentArea);
        }

        public DocumentStyle DocumentStyle
        {
            get { return this.documentStyle; }
            set { this.documentStyle = value; this.PerformLayout(); }
        }

        /// <summary>Width of the left edge: a value above 1 is pixels, up to 1 a share of the panel's width.</summary>
        public double DockLeftPortion
        {
            get { return this.dockLeftPortion; }
            set { this.dockLeftPortion = CheckPortion(value); this.PerformLayout(); }
        }

        /// <summary>Width of the right edge: a value above 1 is pixels, up to 1 a share of the panel's width.</summary>
        public double DockRightPortion
        {
            get { return this.dockRightPortion; }
            set { this.dockRightPortion = CheckPortion(value); this.PerformLayout(); }
        }

        /// <summary>Always null: this stand-in has no auto-hide states, so no content can be the auto-hide one.</summary>
        public IDockContent ActiveAutoHideContent
        {
            get { return null; }
            set
            {
                if (value != null)
                    throw new InvalidOperationException("Only a content in an auto-hide state can be the active auto-hide content.");
            }
        }

        /// <summary>The content that last took the focus, docked or document.</summary>
        public IDockContent ActiveContent
        {
            get { return this.activeContent; }
        }

        /// <summary>The active document of this panel.</summary>
        public IDockContent ActiveDocument
        {
            get { return this.activeDocument; }
        }

        protected virtual void OnActiveContentChanged(EventArgs e)
        {
            if (this.ActiveContentChanged != null)
                this.ActiveContentChanged(this, e);
        }

        protected virtual void OnActiveDocumentChanged(EventArgs e)
        {
            if (this.ActiveDocumentChanged != null)
                this.ActiveDocumentChanged(this, e);
        }

        protected virtual void OnActivePaneChanged(EventArgs e)
        {
            if (this.ActivePaneChanged != null)
                this.ActivePaneChanged(this, e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            foreach (Control ctrl in this.Controls)
            {
                Pane pane = ctrl as Pane;
                if (pane == null)
                    continue;
                if (pane.Dock == DockStyle.Left || pane.Dock == DockStyle.Right)
                    pane.Width = ToPixels(this.GetPortion(pane.Dock), this.ClientSize.Width);
                else
                    pane.Height = ToPixels(this.GetPortion(pane.Dock), this.ClientSize.Height);
            }
            base.OnLayout(levent);
            this.PlaceMdiClient();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            this.PlaceMdiClient();
        }

        /// <summary>Puts the content where the state says; DockContent.Show calls it.</summary>
        internal void ShowContent(DockContent content, DockState state)
        {
            Form form = this.FindForm();
            this.HookFocus(content, true);
            switch (state)
            {
                case DockState.Document:
                    if (this.UsesMdi(form))
                    {
                        this.Hook(form);
                        if (content.MdiParent != form)
                            content.MdiParent = form;
                        content.WindowState = FormWindowState.Maximized;
                        content.Show();
                        content.Activate();
                    }
                    else
                    {
                        if (content.Parent == null)
                        {
                            MakeChild(content);
                            this.documentArea.Controls.Add(content);
                        }
                        content.Show();
                        content.BringToFront();
                        this.SetActiveDocument(content);
                        this.SetActiveContent(content);
                    }
                    break;
                case DockState.Float:
                    content.Owner = form;
                    content.Show();
                    content.Activate();
                    break;
                default:
                    if (content.Parent == null)
                    {
                        MakeChild(content);
                        Pane pane = new Pane(content, ToDockStyle(state));
                        pane.Splitter.SplitterMoved += this.Splitter_SplitterMoved;
                        // Docking lays out the last control first: the pane goes after its splitter so that it
                        // takes the edge and the splitter sits inside it; the document area (index 0) comes last.
                        this.Controls.Add(pane.Splitter);
                        this.Controls.Add(pane);
                    }
                    content.Show();
                    this.PerformLayout();
                    break;
            }
        }

        /// <summary>Takes a disposed content out of the panel, with its pane and splitter.</summary>
        internal void RemoveContent(DockContent content)
        {
            this.HookFocus(content, false);
            Pane pane = content.Parent as Pane;
            if (pane != null)
            {
                pane.Controls.Remove(content);
                this.Controls.Remove(pane.Splitter);
                this.Controls.Remove(pane);
                pane.Splitter.Dispose();
                pane.Dispose();
            }
            if (this.activeDocument == content)
                this.SetActiveDocument(null);
            if (this.activeContent == content)
                this.SetActiveContent(null);
            if (!this.Disposing && !this.IsDisposed)
                this.PerformLayout();
        }

        /// <summary>A docked content's own Show or Hide also shows or hides its pane and splitter.</summary>
        internal void ContentVisibleChanged(DockContent content, bool visible)
        {
            Pane pane = content.Parent as Pane;
            if (pane != null)
            {
                pane.Visible = visible;
                pane.Splitter.Visible = visible;
            }
            if (!visible && this.activeContent == content)
                this.SetActiveContent(null);
        }

        internal void ContentTextChanged(DockContent content)
        {
            Pane pane = content.Parent as Pane;
            if (pane != null)
                pane.Caption.Text = content.TabText;
        }

        private bool UsesMdi(Form form)
        {
            return (this.documentStyle == DocumentStyle.DockingMdi || this.documentStyle == DocumentStyle.SystemMdi)
                && form != null && form.IsMdiContainer;
        }

        /// <summary>Listens to the form's MDI activation.</summary>
        private void Hook(Form form)
        {
            if (this.hookedForm == form)
                return;
            if (this.hookedForm != null)
                this.hookedForm.MdiChildActivate -= this.Form_MdiChildActivate;
            this.hookedForm = form;
            form.MdiChildActivate += this.Form_MdiChildActivate;
        }

        /// <summary>
        /// Follows the focus inside a content through GotFocus of each of its controls: Mono raises no Enter for
        /// a control inside a child form, so Enter cannot tell which content the user went into.
        /// </summary>
        private void HookFocus(Control ctrl, bool hook)
        {
            ctrl.GotFocus -= this.Content_GotFocus;
            ctrl.ControlAdded -= this.Content_ControlAdded;
            if (hook)
            {
                ctrl.GotFocus += this.Content_GotFocus;
                ctrl.ControlAdded += this.Content_ControlAdded;
            }
            foreach (Control child in ctrl.Controls)
                this.HookFocus(child, hook);
        }

        /// <summary>Lays the form's MdiClient over the document area, in front of this panel.</summary>
        private void PlaceMdiClient()
        {
            Form form = this.FindForm();
            if (!this.UsesMdi(form) || form.Disposing || form.IsDisposed)
                return;
            this.Hook(form);
            MdiClient client = FindMdiClient(form);
            if (client == null)
                return;
            Point location = Point.Empty;
            for (Control ctrl = this.documentArea; ctrl != null && ctrl != form; ctrl = ctrl.Parent)
                location.Offset(ctrl.Location);
            client.Dock = DockStyle.None;
            client.Bounds = new Rectangle(location, this.documentArea.Size);
            // Just above the form's child that holds this panel, so that anything the caller put above stays there.
            Control holder = this;
            while (holder.Parent != form)
                holder = holder.Parent;
            int index = form.Controls.GetChildIndex(holder);
            if (form.Controls.GetChildIndex(client) > index)
                form.Controls.SetChildIndex(client, index);
        }

        private void Form_MdiChildActivate(object sender, EventArgs e)
        {
            DockContent content = this.hookedForm.ActiveMdiChild as DockContent;
            if (content != null && content.DockPanel != this)
                content = null;
            this.SetActiveDocument(content);
            if (content != null || (this.activeContent != null && this.activeContent.DockState == DockState.Document))
                this.SetActiveContent(content);
        }

        private void Content_GotFocus(object sender, EventArgs e)
        {
            for (Control ctrl = (Control)sender; ctrl != null; ctrl = ctrl.Parent)
            {
                DockContent content = ctrl as DockContent;
                if (content != null && content.DockPanel == this)
                {
                    this.SetActiveContent(content);
                    return;
                }
            }
        }

        private void Content_ControlAdded(object sender, ControlEventArgs e)
        {
            this.HookFocus(e.Control, true);
        }

        /// <summary>
        /// A drag of the splitter sets the portion of its edge. The splitter has already resized the pane, which the
        /// next layout would undo, so the new size is read off the split position.
        /// </summary>
        private void Splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            foreach (Control ctrl in this.Controls)
            {
                Pane pane = ctrl as Pane;
                if (pane == null || pane.Splitter != sender)
                    continue;
                double size, total = this.ClientSize.Width;
                switch (pane.Dock)
                {
                    case DockStyle.Left: size = e.SplitX - pane.Left; break;
                    case DockStyle.Right: size = pane.Right - e.SplitX - pane.Splitter.Width; break;
                    case DockStyle.Top: size = e.SplitY - pane.Top; total = this.ClientSize.Height; break;
                    default: size = pane.Bottom - e.SplitY - pane.Splitter.Height; total = this.ClientSize.Height; break;
                }
                // The portion keeps its kind: pixels stay pixels, a share stays a share.
                double old = this.GetPortion(pane.Dock);
                double portion = old > 1 ? Math.Max(size, 2) : (total > 0 ? Math.Min(size / total, 1) : old);
                switch (pane.Dock)
                {
                    case DockStyle.Left: this.dockLeftPortion = portion; break;
                    case DockStyle.Right: this.dockRightPortion = portion; break;
                    case DockStyle.Top: this.dockTopPortion = portion; break;
                    default: this.dockBottomPortion = portion; break;
                }
                this.PerformLayout();
            }
        }

        private void SetActiveDocument(IDockContent content)
        {
            if (this.activeDocument == content)
                return;
            this.activeDocument = content;
            this.OnActiveDocumentChanged(EventArgs.Empty);
        }

        private void SetActiveContent(IDockContent content)
        {
            if (this.activeContent == content)
                return;
            this.activeContent = content;
            DockContent form = content as DockContent;
            Control pane = form == null ? null : (form.Parent as Pane ?? this.documentArea);
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is Pane)
                    ((Pane)ctrl).SetActive(ctrl == pane);
            }
            this.OnActiveContentChanged(EventArgs.Empty);
            if (this.activePane != pane)
            {
                this.activePane = pane;
                this.OnActivePaneChanged(EventArgs.Empty);
            }
        }

        private double GetPortion(DockStyle edge)
        {
            switch (edge)
            {
                case DockStyle.Left: return this.dockLeftPortion;
                case DockStyle.Right: return this.dockRightPortion;
                case DockStyle.Top: return this.dockTopPortion;
                default: return this.dockBottomPortion;
            }
        }

        private static double CheckPortion(double value)
        {
            if (value <= 0)
                throw new ArgumentOutOfRangeException("value", "The portion must be above 0.");
            return value;
        }

        private static int ToPixels(double portion, int total)
        {
            return portion > 1 ? (int)portion : (int)(total * portion);
        }

        private static DockStyle ToDockStyle(DockState state)
        {
            switch (state)
            {
                case DockState.DockLeft: return DockStyle.Left;
                case DockState.DockRight: return DockStyle.Right;
                case DockState.DockTop: return DockStyle.Top;
                case DockState.DockBottom: return DockStyle.Bottom;
                default: throw new ArgumentException("Not an edge state: " + state, "state");
            }
        }

        /// <summary>Turns the content into a borderless child window filling its host.</summary>
        private static void MakeChild(DockContent content)
        {
            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.Dock = DockStyle.Fill;
        }

        private static MdiClient FindMdiClient(Form form)
        {
            foreach (Control ctrl in form.Controls)
            {
                if (ctrl is MdiClient)
                    return (MdiClient)ctrl;
            }
            return null;
        }

        /// <summary>An edge pane: a caption with the content's TabText over the content, and its splitter.</summary>
        private sealed class Pane : Panel
        {
            public readonly Label Caption = new Label();
            public readonly Splitter Splitter = new Splitter();

            public Pane(DockContent content, DockStyle edge)
            {
                this.Dock = edge;
                this.Splitter.Dock = edge;
                this.Caption.Dock = DockStyle.Top;
                this.Caption.Height = 20;
                this.Caption.TextAlign = ContentAlignment.MiddleLeft;
                this.Caption.Text = content.TabText;
                this.SetActive(false);
                this.Controls.Add(content);
                this.Controls.Add(this.Caption);
            }

            public void SetActive(bool active)
            {
                this.Caption.BackColor = active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
                this.Caption.ForeColor = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            }
        }
    }
}
