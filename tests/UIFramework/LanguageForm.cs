/*
 * Builds a small form whose title, label and button texts are all loaded from LanguageForm's
 * resources, so the current UI culture decides which texts appear.
 */
using System.ComponentModel;
using System.Windows.Forms;
using EldaLor.UIFramework;

namespace Program.Tests.UIFramework
{
    /// <summary>
    /// A form on the framework's multilingual base, with its texts in resources (Chinese, and English in LanguageForm.en.resx).
    /// </summary>
    public class LanguageForm : LanguageFormBase
    {
        public Label labelUser;
        public Button buttonOK;

        public LanguageForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LanguageForm));
            this.labelUser = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.labelUser, "labelUser");
            this.labelUser.Name = "labelUser";
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.buttonOK);
            resources.ApplyResources(this, "$this");
            this.Name = "LanguageForm";
            this.ResumeLayout(false);
        }
    }
}
