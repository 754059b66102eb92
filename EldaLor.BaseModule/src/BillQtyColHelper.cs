/*
 * Holds a static, public and changeable list of quantity column names. The static constructor
 * fills it once, before the class is first used, with five names in a fixed order.
 */
using System.Collections.Generic;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 数量栏设置
    /// </summary>
    public class BillQtyColHelper
    { /// <summary>
        /// 数量栏
        /// </summary>
        public static List<string> QtyColList;

        static BillQtyColHelper()
        {
            QtyColList = new List<string>();
            QtyColList.Clear();
            QtyColList.Add("Qty");
            QtyColList.Add("QtyPlan");
            QtyColList.Add("QtyApply");
            QtyColList.Add("PreQty");
            QtyColList.Add("QtyTran");
        }    
    }
}
