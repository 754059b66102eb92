// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written over plain WinForms: the served
// DockPanelSuite 3.1.1 needs a theme that no registry serves and shows blank panes under Mono.
namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// How documents are shown. DockingMdi and SystemMdi both make them MDI children of the panel's form, which must
    /// then be an MDI container; DockingSdi and DockingWindow host them inside the panel's document area.
    /// </summary>
    public enum DocumentStyle
    {
        DockingMdi,
        DockingWindow,
        DockingSdi,
        SystemMdi
    }
}
