using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PririNix.Welbelor.Win;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>
    /// The about window (job 1); needs a display (xvfb-run). PririNix.exe runs with no command in an
    /// AppDomain of its own, so that it is the entry assembly whose attributes the window reads.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void AboutWindowShowsBannerAndVersionAndFermerClosesIt()
        {
            var domain = AppDomain.CreateDomain("about", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                domain.DoCallBack(WatchForTheWindow);
                domain.ExecuteAssembly(Path.Combine(AppFolder.AppDir, "PririNix.exe"), new string[0]);

                Assert.Equal("True", domain.GetData("closed"));
                string banner = new ComponentResourceManager(typeof(MainForm)).GetString("LbZalvaren.Text");
                Assert.False(string.IsNullOrEmpty(banner));
                Assert.Equal(banner, domain.GetData("LbZalvaren"));
                Assert.Equal("Version: " + typeof(MainForm).Assembly.GetName().Version, domain.GetData("LblVersion"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Runs in the window's domain: reads the labels of the open window and clicks Fermer.</summary>
        static void WatchForTheWindow()
        {
            new Thread(() =>
            {
                Form form = null;
                for (int i = 0; i < 300 && form == null; i++, Thread.Sleep(100))
                    form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                form.Invoke(new Action(() =>
                {
                    AppDomain.CurrentDomain.SetData("LbZalvaren", form.Controls["LbZalvaren"].Text);
                    AppDomain.CurrentDomain.SetData("LblVersion", form.Controls["LblVersion"].Text);
                    ((Button)form.Controls["BtFermer"]).PerformClick();
                    AppDomain.CurrentDomain.SetData("closed", form.IsDisposed.ToString());
                }));
            }) { IsBackground = true }.Start();
        }
    }
}
