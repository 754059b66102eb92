/*
 * Base for wizard step panels that react to the Next, Back and Finish buttons of a StepFormBase.
 * Assigning WizardForm moves the button subscriptions from the old form to the new one. A Next or
 * Finish click first raises StepPreNextValidate so subscribers can cancel, then moves the form on
 * or closes it with DialogResult.OK, while Back moves back without validation. The Invoke helpers
 * raise each step event on the control's UI thread when called from another thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;


namespace EldaLor.BaseModule
{
    /// <summary>
    /// StepControlBase
    /// </summary>
    public partial class StepControlBase : UserControl
    {
        /// <summary>
        /// Step position within the owning wizard; this class only stores it.
        /// </summary>
        int _stepIndex = 0;
        StepFormBase _wizardfrm = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public StepControlBase()
        {
            InitializeComponent();
        }

        private void StepControlBase_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 步骤序列号
        /// </summary>
        public int StepIndex
        {
            get
            {
                return _stepIndex;
            }
            set
            {
                _stepIndex = value;
            }
        }

        /// <summary>
        /// 步骤前动作验证事件
        /// </summary>
        public event CancelEventHandler StepPreNextValidate;
        /// <summary>
        /// 步骤动作改变事件
        /// </summary>
        public event EventHandler StepNextStepChanged;
        /// <summary>
        /// 步骤动作改变事件
        /// </summary>
        public event EventHandler StepPrevStepChanged;
        /// <summary>
        /// 步骤动作重置事件
        /// </summary>
        public event EventHandler StepReset;
        /// <summary>
        /// 步骤显示事件
        /// </summary>
        public event EventHandler<WizardJumpEventArgs> StepShown;

        /// <summary>
        /// 发送动作验证事件
        /// </summary>
        protected void InvokeStepPreNextValidate(CancelEventArgs e)
        {
            // Returning when there are no subscribers avoids invoking a null delegate; Invoke runs
            // the handlers synchronously, so a Cancel set by a handler is visible to the caller
            // once it returns.
            if (null == StepPreNextValidate) return;
            if (this.InvokeRequired)
            {
                this.Invoke(this.StepPreNextValidate, new object[] { this, e });
            }
            else
            {
                StepPreNextValidate(this, e);
            }
        }

        protected void InvokeStepNextStepChanged()
        {
            if (null == StepNextStepChanged) return;
            if (this.InvokeRequired)
            {
                this.Invoke(this.StepNextStepChanged, new object[] { this, new EventArgs() });
            }
            else
            {
                StepNextStepChanged(this, new EventArgs());
            }
        }

        protected void InvokeStepPrevStepChanged()
        {
            if (null == StepPrevStepChanged) return;
            if (this.InvokeRequired)
            {
                this.Invoke(this.StepPrevStepChanged, new object[] { this, new EventArgs() });
            }
            else
            {
                StepPrevStepChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Public, so code outside the step can raise it; it uses the same null check and thread
        /// marshalling as the other raisers.
        /// </summary>
        public void InvokeStepReset()
        {
            if (null == StepReset) return;
            if (this.InvokeRequired)
            {
                this.Invoke(this.StepReset, new object[] { this, new EventArgs() });
            }
            else
            {
                StepReset(this, new EventArgs());
            }
        }

        public void InvokeStepShown(WizardJumpEventArgs e)
        {
            if (null == StepShown) return;
            if (this.InvokeRequired)
            {
                this.Invoke(this.StepShown, new object[] { this, e });
            }
            else
            {
                StepShown(this, e);
            }
        }

        /// <summary>
        /// 对话框
        /// </summary>
        [BrowsableAttribute(false)]
        public StepFormBase WizardForm
        {
            get { return _wizardfrm; }
            set
            {
                // Detaching must happen before the field changes because DetachWizard unsubscribes
                // through WizardForm, which reads _wizardfrm; otherwise the old form would keep
                // calling this step.
                if (_wizardfrm != null)
                {
                    DetachWizard();
                }

                _wizardfrm = value;

                if (value != null) AttachWizard();
            }
        }

        private void Wizard_OnNextClicked(object o, EventArgs e)
        {

            OnNext();
        }

        private void Wizard_OnPrevClicked(object o, EventArgs e)
        {

            OnBack();
        }

        private void Wizard_OnFinishClicked(object o, EventArgs e)
        {

            OnFinish();
        }

        /// <summary>
        /// OnNext
        /// </summary>
        protected virtual void OnNext()
        {
            // All handlers share one CancelEventArgs, so Cancel ends as the last handler left it;
            // when it is true, MoveNext is skipped and the step stays shown.
            CancelEventArgs ce = new CancelEventArgs();
            InvokeStepPreNextValidate(ce);
            if (!ce.Cancel)
            {
                _wizardfrm.MoveNext();
            }
        }

        /// <summary>
        /// OnBack
        /// </summary>
        protected virtual void OnBack()
        {
            // Back runs no StepPreNextValidate check.
            _wizardfrm.MoveBack();
        }

        /// <summary>
        /// OnFinish
        /// </summary>
        protected virtual void OnFinish()
        {
            // Finish uses the same validation as Next; on success the form closes with
            // DialogResult.OK so whoever showed it can tell completion from a cancel.
            CancelEventArgs ce = new CancelEventArgs();
            InvokeStepPreNextValidate(ce);
            if (!ce.Cancel)
            {
                _wizardfrm.DialogResult = DialogResult.OK;
                _wizardfrm.Close();
            }
        }

        void DetachWizard()
        {
            WizardForm.WizardNextClicked -= Wizard_OnNextClicked;
            WizardForm.WizardPrevClicked -= Wizard_OnPrevClicked;
            WizardForm.WizardFinishClicked -= Wizard_OnFinishClicked;
        }

        /// <summary>
        /// Subscribes the three click handlers; paired with DetachWizard so switching forms leaves
        /// no duplicate or stale subscriptions.
        /// </summary>
        void AttachWizard()
        {
            WizardForm.WizardNextClicked += Wizard_OnNextClicked;
            WizardForm.WizardPrevClicked += Wizard_OnPrevClicked;
            WizardForm.WizardFinishClicked += Wizard_OnFinishClicked;
        }
    }
}
