// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written over plain WinForms: the served
// DockPanelSuite 3.1.1 needs a theme that no registry serves and shows blank panes under Mono.
namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>Where a content is shown. The AutoHide states of the original are not kept.</summary>
    public enum DockState
    {
        Unknown = 0,
        Float = 1,
        Document = 5,
        DockTop = 6,
        DockLeft = 7,
        DockBottom = 8,
        DockRight = 9,
        Hidden = 10
    }
}
