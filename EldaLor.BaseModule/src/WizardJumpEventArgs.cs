/*
 * Event data for wizard step jumps, carrying the step control left behind and the direction of
 * travel; both can be changed after construction.
 */
using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 向导跳转事件参数
    /// </summary>
    public class WizardJumpEventArgs : EventArgs
    {
        private StepControlBase _lastctl = null;
        /// <summary>
        /// Stays InitialStep unless the direction constructor or the setter changes it.
        /// </summary>
        private StepDirection _dir = StepDirection.InitialStep;

        /// <summary>
        /// 准备对象，完成后跳转至者
        /// </summary>
        public WizardJumpEventArgs()
        {
        }

        /// <summary>
        /// 指定上一个控件对象
        /// </summary>
        /// <param name="inputctl"></param>
        public WizardJumpEventArgs(StepControlBase inputctl)
        {
            // Only the previous control is set here; Direction keeps its InitialStep default.
            _lastctl = inputctl;
        }

        /// <summary>
        /// 步骤进行方向
        /// </summary>
        /// <param name="inputdir"></param>
        public WizardJumpEventArgs(StepDirection inputdir)
        {
            _dir = inputdir;
        }

        /// <summary>
        /// 回项的控件对象信息
        /// </summary>
        public StepControlBase LastControl 
        {
            get
            {
                return _lastctl;
            }
            set
            {
                _lastctl = value;
            }
        }

        public StepDirection Direction
        {
            get
            {
                return _dir;
            }
            set
            {
                _dir = value;
            }
        }
    }
}
