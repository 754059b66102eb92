// Stand-in for the VB Power Pack task pane (not served by any registry), over plain WinForms.
namespace VbPowerPack
{
    /// <summary>The corners of a frame's caption: square, or rounded (Round and Rounded).</summary>
    public enum TaskFrameCornerStyle
    {
        Square = 0,
        Round = 1,
        Rounded = 2
    }
}
