/*
 * Sets the front-page form's caption, both Text and TabText, to the same label.
 */
namespace pos.WinFacade
{
    /// <summary>
    /// 数据采集客户的前台首页
    /// </summary>
    public class MainForm : MainFormCommon
    {
        public MainForm()
        {
            this.Text = "数据采集";
            this.TabText = "数据采集";
        }
    }
}
