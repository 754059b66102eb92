/*
 * Builds a LanguageForm under the invariant culture, switches the thread to English and calls
 * ApplyLanguageResource. It checks that the title, label and button texts change from Chinese to
 * English. The caller's UI culture is restored in finally.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace Program.Tests.UIFramework
{
    public class LanguageFormBaseTests
    {
        [Fact]
        public void ApplyLanguageResourceReappliesTheFormsTextsInTheCurrentLanguage()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            string[] before, after;
            try
            {
                // The invariant culture selects the neutral resources, which hold the Chinese
                // texts.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                using (LanguageForm form = new LanguageForm())
                {
                    before = new[] { form.Text, form.labelUser.Text, form.buttonOK.Text };
                    // Changing the culture alone does not touch texts already loaded; only the
                    // reapply call does.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    form.ApplyLanguageResource();
                    after = new[] { form.Text, form.labelUser.Text, form.buttonOK.Text };
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            Assert.Equal(new[] { "登录", "用户名：", "确定(&O)" }, before);
            Assert.Equal(new[] { "Login", "User:", "&OK" }, after);
        }
    }
}
