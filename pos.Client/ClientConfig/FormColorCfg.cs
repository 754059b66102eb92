/*
 * One set of front-end colours. MyColorHelper stores these properties by name through reflection,
 * so a property's name is its key in the colour file.
 */
using System.ComponentModel;
using System.Drawing;

namespace pos.ClientConfig
{
    /// <summary>
    /// 前台界面的一套颜色
    /// </summary>
    public class FormColorCfg
    {
        [DisplayName("界面背景色")]
        public Color MainBackColor { get; set; } = Color.FromArgb(0xDE, 0xEB, 0xF7);

        [DisplayName("界面文字色")]
        public Color MainForeColor { get; set; } = Color.Black;

        [DisplayName("表格背景色")]
        public Color GridBackColor { get; set; } = Color.White;

        [DisplayName("合计文字色")]
        public Color TotalForeColor { get; set; } = Color.Red;
    }
}
