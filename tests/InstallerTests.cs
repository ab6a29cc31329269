/*
 * Checks the install flow end to end. It builds a temporary folder containing "3rd
 * Party\mmaace.ax", sends web requests through a proxy on local port 8080, and runs Setup.Main on
 * that folder. A timer presses the first open form's accept button, as a user would. Afterwards
 * the test expects an HKLM\SOFTWARE subkey whose Path is the folder, and the downloaded setup file
 * inside it.
 */
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CustomActionWin
{
    public class InstallerTests
    {
        [Fact]
        public void CommitSavesPathAndDownloadsBonjour()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "3rd Party"));
            File.WriteAllText(Path.Combine(folder, "3rd Party", "mmaace.ax"), "");
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8080");
            Timer timer = new Timer();
            // A Forms timer ticks only while a message loop runs, so this fires once a dialog is
            // showing.
            timer.Tick += delegate
            {
                if (Application.OpenForms.Count > 0)
                {
                    timer.Stop();
                    Application.OpenForms[0].AcceptButton.PerformClick();
                }
            };
            timer.Start();
            Setup.Main(new string[] { folder });

            RegistryKey software = Registry.LocalMachine.OpenSubKey("SOFTWARE");
            // GetValue returns an object, so only a value equal to the folder string matches.
            Assert.Contains(software.GetSubKeyNames(), name => folder.Equals(software.OpenSubKey(name).GetValue("Path")));
            Assert.True(File.Exists(Path.Combine(folder, "BonjourPSSetup.exe")));
        }

        [Fact]
        public void GetServiceControllerReturnsNullForUnknownName()
        {
            Assert.Null(ServiceUtil.GetServiceController("No Such Service"));
        }
    }
}
