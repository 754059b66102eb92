/*
 * Event data for a finished batch entry, holding codes, quantities and a code-to-quantity map; all
 * three stay null until the sender sets them.
 */
using System;
using System.Collections.Generic;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 批量输入完成：输入的条码与数量
    /// </summary>
    public class BatchInputEventArgs : EventArgs
    {
        public List<int> ResultQty { get; set; }

        public List<string> ResultSku { get; set; }

        public Dictionary<string, int> ResultSkuQty { get; set; }

        public BatchInputEventArgs()
        {
        }
    }
}
