/*
 * Drives the online identity-check dialog through five scripted entries against the shared server
 * fixture and checks its messages and the session it leaves. Dealer B01 is switched off in the
 * database for the run and switched back on in the finally block. The first four entries must each
 * be refused with its own message, and the last must close the dialog with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.UIFramework;
using Xunit;

namespace Program.Tests.UIFramework
{
    /// <summary>
    /// The online identity check before a download: user and password through the Web data mode to the head-office
    /// server stand-in, and the dealer's UseSystem.
    /// </summary>
    [Collection("Servers")]
    public class FirstUserFormTests
    {
        public FirstUserFormTests(Servers servers)
        {
            servers.UseSettings();
        }

        /// <summary>
        /// The returned step reports false while no FirstUserForm is open. Once one is open, it
        /// fills the user and password boxes, presses buttonOK and reports true.
        /// </summary>
        private static Func<bool> Enter(string user, string password)
        {
            return () =>
            {
                FirstUserForm form = FormDriver.Find<FirstUserForm>();
                if (form == null) return false;
                FormDriver.Fill(form, "buttonOK", "myTextBox1", user, "myTextBox2", password);
                return true;
            };
        }

        [Fact]
        public void IdentityCheckRefusesEachBadEntryThenSetsTheSession()
        {
            // With UseSystem at 0, user U01 of dealer B01 passes the password check but is refused
            // with the dealer message, which is the fourth expected message.
            DirectDbHelper.ExecuteNonQuery("update TDefBuyer set UseSystem = 0 where BuyerId = 'B01'", CommandType.Text);
            DialogResult result;
            // The steps run in this order: a blank user, an unknown user, a wrong password, a user
            // of the disabled dealer, and finally the valid ADMIN entry.
            FormDriver driver = new FormDriver(Enter(" ", ""), Enter("NOBODY", "1"), Enter("ADMIN", "999"), Enter("U01", "111"), Enter("ADMIN", "123"));
            try
            {
                // The variable is assigned before the lambda captures it, because C# requires
                // definite assignment before the read after the dialog closes.
                result = DialogResult.None;
                using (FirstUserForm form = new FirstUserForm())
                {
                    driver.Run(() => result = form.ShowDialog());
                }
                driver.Check();
            }
            finally
            {
                driver.Dispose();
                DirectDbHelper.ExecuteNonQuery("update TDefBuyer set UseSystem = 1 where BuyerId = 'B01'", CommandType.Text);
            }
            Assert.Equal(new[] { "用户没有输入.", "用户不存在.", "密码错误.", "经销商 [B01]华东经销商 不使用系统，不能进行下载" }, driver.Messages);
            Assert.Equal(DialogResult.OK, result);
            // These are the session globals that the accepted ADMIN login leaves behind.
            Assert.Equal(new[] { "ADMIN", "系统管理员", "S01", "南京路店", "HQ", "维拉服饰总部" },
                new[] { CommonGlobal.UserId, CommonGlobal.UserName, CommonGlobal.StoreId, CommonGlobal.StoreName, CommonGlobal.BuyerId, CommonGlobal.BuyerName });
        }
    }
}
