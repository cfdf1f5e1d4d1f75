using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace STEP
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The window's neutral texts are Chinese; Form1_Load then switches to the saved language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
