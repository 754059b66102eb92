/*
 * A modal wizard form that shows one step control at a time in myPanelStep, with Previous and Next
 * buttons below. A subclass fills DctSteps through AddStep in OnLoadSteps; on load every step is
 * reset and index 0 is shown. Every move goes through SetCurrentStep. It unhooks and removes the
 * old step, then hooks and docks the new one, sets button state and raises the step's shown
 * notification. The buttons only raise WizardPrevClicked, WizardNextClicked or, on the last step,
 * WizardFinishClicked. A step changes only when a handler calls MoveBack, MoveNext or MoveTo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using System.ComponentModel;


namespace EldaLor.BaseModule
{
    public class StepFormBase : DockFormModalBase
    {
        #region 声明变量
        /// <summary>
        /// The step now in myPanelStep; null before the first step is shown and whenever no steps
        /// are loaded.
        /// </summary>
        private StepControlBase _currentStep = null;
        /// <summary>
        /// Decides whether Previous stays enabled on the last step; false by default.
        /// </summary>
        private bool _isFinishCanBack = false;
        /// <summary>
        /// 步骤集合
        /// </summary>
        public Dictionary<int, StepControlBase> DctSteps = new Dictionary<int, StepControlBase>();
        #endregion
        #region 声明事件
        /// <summary>
        /// 上一步按键事件
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public event EventHandler WizardPrevClicked;
        /// <summary>
        /// 下一步按键事件
        /// </summary>
        public event EventHandler WizardNextClicked;
        /// <summary>
        /// 完成步骤事件
        /// </summary>
        public event EventHandler WizardFinishClicked;
        /// <summary>
        /// 封装和完成步骤结束后的回调事件
        /// </summary>
        public event EventHandler<StepMessageEventArgs> WizardFinishedCallBack;
        /// <summary>
        /// 上一步按键处理
        /// </summary>
        public void InvokeWizardPrevClicked()
        {
            // With no subscriber the click does nothing.
            if (null == this.WizardPrevClicked) return;

            // From another thread, Invoke runs the handler on the form's UI thread and waits until
            // it finishes.
            if (this.InvokeRequired)
            {
                this.Invoke(this.WizardPrevClicked, this, new EventArgs());
            }
            else
            {
                this.WizardPrevClicked(this, new EventArgs());
            }
        }
        /// <summary>
        /// 下一步按键处理
        /// </summary>
        public void InvokeWizardNextClicked()
        {
            if (null == this.WizardNextClicked) return;

            if (this.InvokeRequired)
            {
                this.Invoke(this.WizardNextClicked, this, new EventArgs());
            }
            else
            {
                this.WizardNextClicked(this, new EventArgs());
            }
        }
        /// <summary>
        /// 完成步骤处理
        /// </summary>
        public void InvokeWizardFinishClicked()
        {
            if (null == this.WizardFinishClicked) return;

            if (this.InvokeRequired)
            {
                this.Invoke(this.WizardFinishClicked, this, new EventArgs());
            }
            else
            {
                this.WizardFinishClicked(this, new EventArgs());
            }
        }
        /// <summary>
        /// 封装完成步骤后的回调执行处理
        /// </summary>
        /// <param name="e">系统回调事件</param>
        public void InvokeWizardFinishedCallBack(StepMessageEventArgs e)
        {
            // Nothing in this form calls this method; other code passes a StepMessageEventArgs to
            // it.
            if (null == this.WizardFinishedCallBack) return;

            if (this.InvokeRequired)
            {
                this.Invoke(this.WizardFinishedCallBack, this, e);
            }
            else
            {
                this.WizardFinishedCallBack(this, e);
            }
        }

        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public StepFormBase()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件处理

        /// <summary>
        /// 表格加载
        /// </summary>
        private void StepFormBase_Load(object sender, EventArgs e)
        {
            // Steps are loaded and shown only at run time, not in the designer.
            if (!DesignMode)
            {
                this.OnLoadSteps();
                // With no steps nothing is reset or shown, and CurrentStep stays null.
                if (this.DctSteps.Count == 0) return;
                //初始化所有的步骤
                this.ResetSteps();
                //设置当前步骤为第一步
                this.SetCurrentStep(0, StepDirection.InitialStep);
            }
        }
        /// <summary>
        /// 加载步骤
        /// </summary>
        protected virtual void OnLoadSteps()
        {
        }
        
        /// <summary>
        /// 重置步骤
        /// </summary>
        public void ResetSteps()
        {
            // Calls InvokeStepReset on each step in dictionary order, whether or not it is the
            // current one.
            Dictionary<int, StepControlBase>.Enumerator e = this.DctSteps.GetEnumerator();
            while (e.MoveNext())
            {
                e.Current.Value.InvokeStepReset();
            }
        }
        #endregion
        #region 公开属性
        /// <summary>
        /// 当前步骤
        /// </summary>
        public StepControlBase CurrentStep
        {
            get { return _currentStep; }
            set { _currentStep = value; }
        }
        /// <summary>
        /// 完成后是否支持可返回
        /// </summary>
        public bool IsFinishCanBack
        {
            get { return _isFinishCanBack; }
            set { _isFinishCanBack = value; }
        }
        #endregion
        #region 内部方法
        /// <summary>
        /// 上一步按键事件
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            this.InvokeWizardPrevClicked();
        }
        /// <summary>
        /// 下一步按键事件
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // With 3 steps, StepIndex 2 equals Count - 1, so the click raises WizardFinishClicked;
            // indexes 0 and 1 raise WizardNextClicked.
            if (this.CurrentStep.StepIndex == this.DctSteps.Count - 1)
            {
                this.InvokeWizardFinishClicked();
            }
            else
            {
                this.InvokeWizardNextClicked();
            }
        }
        #endregion
        #region 公开方法
        /// <summary>
        /// 进入下一个步骤
        /// </summary>
        public void MoveNext()
        {
            if (this.CurrentStep != null)
            {
                // On the last step index + 1 equals Count, so SetCurrentStep ignores the move.
                this.SetCurrentStep(this.CurrentStep.StepIndex + 1, StepDirection.NextStep);
            }
        }
        /// <summary>
        /// 进入上一个步骤
        /// </summary>
        public void MoveBack()
        {

            if (this.CurrentStep != null)
            {
                // On step 0 the index becomes -1, and the move is ignored.
                this.SetCurrentStep(this.CurrentStep.StepIndex - 1, StepDirection.PreviousStep);
            }
        }
        /// <summary>
        /// 转向到某一步骤
        /// </summary>
        public void MoveTo(int index)
        {
            this.SetCurrentStep(index, StepDirection.Jump);
        }
        /// <summary>
        /// 转向到某一步骤
        /// </summary>
        protected void SetCurrentStep(int currentIndex, StepDirection dir)
        {
            // Valid indexes run from 0 to Count - 1, so steps need consecutive keys from 0; with
            // keys 0, 1 and 3, Count is 3 and key 3 is refused here.
            if (currentIndex < 0) return;
            if (currentIndex >= this.DctSteps.Count) return;
            // Layout is suspended while one step replaces another and resumed in finally, even if
            // a step handler throws.
            this.SuspendLayout();
            try
            {
                StepControlBase ctl = null;
                // An in-range index with no step leaves the current step in place.
                if (DctSteps.TryGetValue(currentIndex, out ctl))
                {
                    if (this.CurrentStep != null)
                    {
                        // The old step is unhooked and removed before CurrentStep changes, since
                        // DetatchStep works on CurrentStep.
                        this.DetatchStep();
                    }
                    // Moving to the step already shown detaches and reattaches it, with lastctl
                    // then equal to the new step.
                    StepControlBase lastctl = this.CurrentStep;
                    this.CurrentStep = ctl;
                    this.AttachStep(dir, lastctl);
                }
            }
            finally
            {
                this.ResumeLayout(true);
            }

        }
        /// <summary>
        /// 分离出本窗体
        /// </summary>
        private void DetatchStep()
        {
            // Removing handlers built as new delegates works because delegate equality compares
            // target and method, so these match the ones added in AttachStep.
            this.CurrentStep.StepNextStepChanged -= new EventHandler(this.StepOnNextStepChanged);
            this.CurrentStep.StepPrevStepChanged -= new EventHandler(this.StepOnPreviousStepChanged);
            this.CurrentStep.StepPreNextValidate -= new CancelEventHandler(this.StepOnPreNextValidateChanged);
            this.CurrentStep.StepReset -= new EventHandler(this.StepOnResetChanged);
            // The step leaves the panel and loses its WizardForm, so it no longer refers to this
            // form.
            this.myPanelStep.Controls.Remove(this.CurrentStep);
            this.CurrentStep.WizardForm = null;
        }
        /// <summary>
        /// 放到本窗体里
        /// </summary>
        private void AttachStep(StepDirection direction, StepControlBase lastctl)
        {
            // The step gets this form before its events are hooked and before it is shown.
            this.CurrentStep.WizardForm = this;
            this.CurrentStep.StepNextStepChanged += new EventHandler(this.StepOnNextStepChanged);
            this.CurrentStep.StepPrevStepChanged += new EventHandler(this.StepOnPreviousStepChanged);
            this.CurrentStep.StepPreNextValidate += new CancelEventHandler(this.StepOnPreNextValidateChanged);
            this.CurrentStep.StepReset += new EventHandler(this.StepOnResetChanged);
            this.CurrentStep.Dock = DockStyle.Fill;
            this.myPanelStep.Controls.Add(this.CurrentStep);
            // Button state is set directly for the new step; the next-step handler runs last, so
            // its last-step rules decide the final state.
            this.StepOnPreviousStepChanged(null, EventArgs.Empty);
            this.StepOnNextStepChanged(null, EventArgs.Empty);
            // The shown notification carries the move direction and the previous step, which is
            // null on the first display.
            WizardJumpEventArgs e = new WizardJumpEventArgs(direction);
            e.LastControl = lastctl;
            this.CurrentStep.InvokeStepShown(e);
        }
        /// <summary>
        /// 控制步骤上一步按键状态
        /// </summary>
        private void StepOnPreviousStepChanged(object sender, EventArgs e)
        {
            // Previous is enabled on every step but the first, and Next always.
            bool isFirst = 0 == this.CurrentStep.StepIndex;
            bool isLast = this.DctSteps.Count - 1 == this.CurrentStep.StepIndex;
            this.buttonPrev.Enabled = !isFirst;
            this.buttonNext.Enabled = true;
        }
        /// <summary>
        /// 控制步骤下一步按键状态
        /// </summary>
        private void StepOnNextStepChanged(object sender, EventArgs e)
        {
            bool isFirst = 0 == this.CurrentStep.StepIndex;
            bool isLast = this.DctSteps.Count - 1 == this.CurrentStep.StepIndex;
            this.buttonPrev.Enabled = !isFirst;
            // On the last step Next shows the finish caption; elsewhere it shows the next caption.
            this.SetFinishText(isLast);
            this.buttonNext.Enabled = true;
            if (isLast)
            {
                // On the last step Previous is enabled only when IsFinishCanBack is set,
                // overriding the value set above; with a single step, Previous is therefore
                // enabled only when IsFinishCanBack is true.
                this.buttonPrev.Enabled = this.IsFinishCanBack;
            }
        }
        /// <summary>
        /// 下一步按键验证
        /// </summary>
        private void StepOnPreNextValidateChanged(object sender, CancelEventArgs e)
        {

        }
        /// <summary>
        /// 重置状态
        /// </summary>
        private void StepOnResetChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 增加步骤
        /// </summary>
        public void AddStep(int index, StepControlBase stepctl)
        {
            // StepIndex is set to the key, since navigation and the button logic read StepIndex
            // rather than the key.
            stepctl.StepIndex = index;
            // A repeated index replaces the earlier step, which keeps its StepIndex but is no
            // longer in DctSteps.
            if (DctSteps.ContainsKey(index))
            {
                DctSteps[index] = stepctl;
            } else DctSteps.Add(index, stepctl);
        }
        /// <summary>
        /// 设置按键文字
        /// </summary>
        protected void SetFinishText(bool finish)
        {
            // The '&' marks the access key letter: O for finish, N for next.
            if (finish)
            {
                this.buttonNext.Text = "完成(&O)";
            }
            else
            {
                this.buttonNext.Text = "下一步(&N)";
            }

        }

        #endregion

        #region 界面控件
        protected EldaLor.UtilityLibrary.MyPanel myPanel1;
        protected EldaLor.UtilityLibrary.MyPanel myPanelStep;
        protected ShownLine shownLine1;
        public EldaLor.UtilityLibrary.MyButton buttonNext;
        public EldaLor.UtilityLibrary.MyButton buttonPrev;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Any exception from disposing components, a null field included, is swallowed so
                // that base.Dispose still runs.
                this.components.Dispose();
            }
            catch
            {
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a bottom panel 52 pixels high holding a divider line and the Previous and Next
        /// buttons, with myPanelStep docked to fill the rest; Load is wired to StepFormBase_Load
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.myPanel1 = new EldaLor.UtilityLibrary.MyPanel();
            this.shownLine1 = new ShownLine();
            this.buttonNext = new EldaLor.UtilityLibrary.MyButton();
            this.buttonPrev = new EldaLor.UtilityLibrary.MyButton();
            this.myPanelStep = new EldaLor.UtilityLibrary.MyPanel();
            this.myPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myPanel1
            // 
            this.myPanel1.Controls.Add(this.shownLine1);
            this.myPanel1.Controls.Add(this.buttonNext);
            this.myPanel1.Controls.Add(this.buttonPrev);
            this.myPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new System.Drawing.Point(0, 354);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(525, 52);
            this.myPanel1.TabIndex = 0;
            // 
            // shownLine1
            // 
            this.shownLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.shownLine1.Location = new System.Drawing.Point(1, 6);
            this.shownLine1.Name = "shownLine1";
            this.shownLine1.Size = new System.Drawing.Size(524, 2);
            this.shownLine1.TabIndex = 3;
            this.shownLine1.Text = "shownLine1";
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNext.Location = new System.Drawing.Point(429, 17);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "下一步(&N)";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPrev.Location = new System.Drawing.Point(304, 17);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(75, 23);
            this.buttonPrev.TabIndex = 1;
            this.buttonPrev.Text = "上一步(&P)";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // myPanelStep
            // 
            this.myPanelStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPanelStep.IsShowHideButton = false;
            this.myPanelStep.Location = new System.Drawing.Point(0, 0);
            this.myPanelStep.Name = "myPanelStep";
            this.myPanelStep.Size = new System.Drawing.Size(525, 354);
            this.myPanelStep.TabIndex = 1;
            // 
            // StepFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 406);
            this.Controls.Add(this.myPanelStep);
            this.Controls.Add(this.myPanel1);
            this.Name = "StepFormBase";
            this.TabText = "StepFormBase";
            this.Text = "StepFormBase";
            this.Load += new System.EventHandler(this.StepFormBase_Load);
            this.myPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
