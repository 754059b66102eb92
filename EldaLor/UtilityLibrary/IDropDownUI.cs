/*
 * A picker exchanges its value with its drop-down content through these two methods; the event
 * asks the holder to close the drop-down.
 */
using System;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 选择器的下拉界面：取、设选择的值；选完（确定或取消）后以CloseDropDownHolder请持有者关闭下拉
    /// </summary>
    public interface IDropDownUI
    {
        event EventHandler CloseDropDownHolder;

        object GetSelectedValue();

        void SetSelectedValue(object value);
    }
}
