// Stand-in for DevExpress (see DevExpress.csproj): the look-and-feel and appearance objects the grid members hand out.
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings; WinForms draws its own look, so they are only kept.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }

        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Utils
{
    /// <summary>Colours of a grid part (a row, a cell, a header); Color.Empty keeps the grid's own.</summary>
    public class AppearanceObject
    {
        public Color ForeColor { get; set; } = Color.Empty;

        public Color BackColor { get; set; } = Color.Empty;
    }
}
