/*
 * Event data carrying one message string for WizardFinishedCallBack; Msg starts as an empty
 * string, and the one-argument constructor sets it.
 */
using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 封装向导的回调使用类
    /// </summary>
    public class StepMessageEventArgs : EventArgs
    {
        private string _msg = string.Empty;

        public StepMessageEventArgs()
        {
        }

        public StepMessageEventArgs(string inputmsg)
            : this()
        {
            this.Msg = inputmsg;
        }

        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
    }

}
