/*
 * Carries the window type and the node data from a double-clicked menu node to the MenuTreeControl
 * event's subscribers.
 */
using System;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 菜单树功能节点双击：节点对应的窗口类型与节点数据
    /// </summary>
    public class MyTreeNodeDoubleClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Both properties have private setters, so their values are fixed when the object is
        /// built.
        /// </summary>
        public MyTreeNodeDoubleClickedEventArgs(Type childType, object tagData)
        {
            ChildType = childType;
            TagData = tagData;
        }

        /// <summary>
        /// 节点对应的窗口类型（TSysDir.FormName），找不到时为null
        /// </summary>
        public Type ChildType { get; private set; }

        /// <summary>
        /// 节点数据（SysTreeItemData）
        /// </summary>
        public object TagData { get; private set; }
    }
}
