// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written over plain WinForms: the served
// DockPanelSuite 3.1.1 needs a theme that no registry serves and shows blank panes under Mono.
namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>A window a DockPanel shows; DockContent is the only implementation.</summary>
    public interface IDockContent
    {
        DockPanel DockPanel { get; }
        DockState DockState { get; }
        string TabText { get; }
    }
}
