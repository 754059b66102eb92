using System;
using System.Windows.Forms;
using EldaLor.UIFramework;

namespace FrameworkStart
{
    /// <summary>
    /// The framework's default start: UIApp without a login form of its own shows the framework's LoginForm, which first
    /// asks the licence server (host and licensePort in FrameworkStart.exe.config) for the licence and the account sets.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            new UIApp().Main(args);
        }
    }
}
