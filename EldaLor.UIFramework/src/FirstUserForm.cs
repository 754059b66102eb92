/*
 * Implements a modal sign-in dialog that checks a user ID and password against the server before
 * the caller continues. Clicking OK, or pressing Enter in the password box, sends one query to
 * read the user's row and a second query, with a password condition added, to confirm the match.
 * On success it copies the user's name, store and buyer fields into the shared CommonGlobal
 * values, and it refuses sign-in when that buyer's UseSystem is 0. The caller reads DialogResult,
 * which is OK only after every check passes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.DataInvokeTool;
using EldaLor.ItfLogicEntity;
using EldaLor.CommonFunction;
using EldaLor.ServerDataModels;
using EldaLor.CommonConfig;

namespace EldaLor.UIFramework
{
    public class FirstUserForm : Form
    {
        private MyLabel myLabel1;
        private MyTextBox myTextBox1;
        private MyLabel myLabel2;
        private MyTextBox myTextBox2;
        private MyButton buttonOK;
        private MyButton buttonCancel;
        private MyLabel myLabel3;
        private System.ComponentModel.IContainer components = null;

        public FirstUserForm()
        {
            InitializeComponent();
        }

        private void FirstUserForm_Load(object sender, EventArgs e)
        {

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Setting Cancel before Close lets a caller using ShowDialog tell cancellation apart
            // from success.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The using scope disposes the WaitingCursor on every early return below, as well as
            // on success.
            using (new WaitingCursor(this))
            {
                if (myTextBox1.Text.Trim().Length == 0)
                {
                    MsgBoxHelper.ShowInformation("用户没有输入.");
                    // Resetting to None keeps a modal dialog open so the user can correct the
                    // input and retry.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // The stored password is not fetched: the server compares it, and only the user's other columns come back.
                string userSql = "select UserId, UserName, StoreId, StoreName, BuyerId, BuyerName from TAdmUser where UserId='" + myTextBox1.Text.Trim().Replace("'", "''") + "' ";
                MyUserData data = SharedInvoke.GetInvokeType<ITUser>(DataInvokeMode.Web).GetDataBySql_TAdmUser(userSql);
                // A null result means the call itself failed, while zero rows means it succeeded
                // but no such user exists.
                if (null == data)
                {
                    MsgBoxHelper.ShowInformation("获取用户信息出错.");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                if (data.TAdmUser.Rows.Count == 0)
                {
                    MsgBoxHelper.ShowInformation("用户不存在.");
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // The trailing space in userSql lets the password clause be appended directly,
                // giving for user ABC "...UserId='ABC' and Password='x' ".
                if (SharedInvoke.GetInvokeType<ITUser>(DataInvokeMode.Web).GetDataBySql_TAdmUser(userSql + "and Password='" + myTextBox2.Text.Trim().Replace("'", "''") + "' ").TAdmUser.Rows.Count == 0)
                {
                    MsgBoxHelper.ShowInformation("密码错误.");
                    this.DialogResult = DialogResult.None;
                    return;
                }

                MyUserData.TAdmUserRow userRow = data.TAdmUser[0];
                // The ID comes from the text box, which CharacterCasing.Upper keeps in upper case,
                // rather than from the returned row.
                CommonGlobal.UserId = myTextBox1.Text.Trim();
                CommonGlobal.UserName = userRow.UserName;
                CommonGlobal.StoreId = userRow.StoreId;
                CommonGlobal.StoreName = userRow.StoreName;
                CommonGlobal.BuyerId = userRow.BuyerId;
                CommonGlobal.BuyerName = userRow.BuyerName;

                //用户所属经销商是否使用系统
                MyBuyerData buyerData = SharedInvoke.GetInvokeType<ITDefBuyer>(DataInvokeMode.Web).GetDataBySql_TDefBuyer("select * from TDefBuyer where BuyerId='" + CommonGlobal.BuyerId.Trim().Replace("'", "''") + "' ");
                // A failed buyer query or an unknown buyer still lets sign-in through, and only an
                // explicit UseSystem of 0 blocks it.
                if (buyerData != null)
                {
                    if (buyerData.TDefBuyer.Count > 0)
                    {
                        if (buyerData.TDefBuyer[0].UseSystem == 0)
                        {
                            string buyerName = "[" + buyerData.TDefBuyer[0].BuyerId + "]" + buyerData.TDefBuyer[0].BuyerName;
                            MsgBoxHelper.ShowInformation("经销商 " + buyerName + " 不使用系统，不能进行下载");
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }
                
                DialogResult = DialogResult.OK;
            }

        }

        private void myTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the password box runs the same OK logic, so the keyboard and the button
            // behave alike.
            if (e.KeyChar == '\r')
            {
                this.buttonOK_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CancelButton maps Esc to buttonCancel, and the user ID box comes first in the tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.myLabel1 = new MyLabel();
            this.myTextBox1 = new MyTextBox();
            this.myLabel2 = new MyLabel();
            this.myTextBox2 = new MyTextBox();
            this.buttonOK = new MyButton();
            this.buttonCancel = new MyButton();
            this.myLabel3 = new MyLabel();
            this.SuspendLayout();
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(71, 72);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(53, 12);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "用户名：";
            // 
            // myTextBox1
            // 
            this.myTextBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.myTextBox1.IsUsedEnterNext = true;
            this.myTextBox1.Location = new System.Drawing.Point(150, 69);
            this.myTextBox1.Name = "myTextBox1";
            this.myTextBox1.Size = new System.Drawing.Size(174, 21);
            this.myTextBox1.TabIndex = 0;
            // 
            // myLabel2
            // 
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(71, 110);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(41, 12);
            this.myLabel2.TabIndex = 2;
            this.myLabel2.Text = "密码：";
            // 
            // myTextBox2
            // 
            this.myTextBox2.IsUsedEnterNext = false;
            this.myTextBox2.Location = new System.Drawing.Point(150, 107);
            this.myTextBox2.Name = "myTextBox2";
            this.myTextBox2.PasswordChar = '*';
            this.myTextBox2.Size = new System.Drawing.Size(174, 21);
            this.myTextBox2.TabIndex = 1;
            this.myTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.myTextBox2_KeyPress);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(96, 160);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(249, 160);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // myLabel3
            // 
            this.myLabel3.AutoSize = true;
            this.myLabel3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myLabel3.ForeColor = System.Drawing.Color.Blue;
            this.myLabel3.Location = new System.Drawing.Point(23, 21);
            this.myLabel3.Name = "myLabel3";
            this.myLabel3.Size = new System.Drawing.Size(301, 14);
            this.myLabel3.TabIndex = 6;
            this.myLabel3.Text = "下载前请验证身份，请输入分配的正确的用户：";
            // 
            // FirstUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(427, 211);
            this.Controls.Add(this.myLabel3);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.myTextBox2);
            this.Controls.Add(this.myLabel2);
            this.Controls.Add(this.myTextBox1);
            this.Controls.Add(this.myLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirstUserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "在线身份校验";
            this.Load += new System.EventHandler(this.FirstUserForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
