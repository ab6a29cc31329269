/*
 * Shows a small dialog offering to download the Bonjour setup program into the given install
 * folder. Clicking Download fetches the file asynchronously while the progress bar tracks it; when
 * the download succeeds the setup is run, waited on, and the dialog closes. On a failed download a
 * message is shown and Download becomes clickable again. Cancel closes the dialog through its
 * Cancel dialog result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace CustomActionWin
{
    public class BonjourDownloadBox : Form
    {
        private string setupPath;
        private ProgressBar progressBar;
        private Button downloadButton;

        public BonjourDownloadBox(string installPath)
        {
            setupPath = Path.Combine(installPath, "BonjourPSSetup.exe");
            InitializeComponent();
        }

        void downloadButton_Click(object sender, EventArgs e)
        {
            // Disabled so a second click cannot start an overlapping download; it is re-enabled
            // only on error.
            downloadButton.Enabled = false;
            WebClient client = new WebClient();
            // ProgressPercentage runs 0–100, which matches the progress bar's default Minimum and
            // Maximum.
            client.DownloadProgressChanged += (s, a) => progressBar.Value = a.ProgressPercentage;
            client.DownloadFileCompleted += client_DownloadFileCompleted;
            client.DownloadFileAsync(new Uri("http://support.apple.com/downloads/DL999/en_US/BonjourPSSetup.exe"), setupPath);
        }

        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Unable to download Bonjour.");
                downloadButton.Enabled = true;
                return;
            }
            // Blocks until the setup exits, so the dialog closes only after setup has finished.
            Process.Start(setupPath).WaitForExit();
            Close();
        }

        private void InitializeComponent()
        {
            Label label = new Label();
            progressBar = new ProgressBar();
            downloadButton = new Button();
            Button cancelButton = new Button();
            label.Text = "Bonjour Service is not installed.";
            label.SetBounds(12, 12, 300, 20);
            progressBar.SetBounds(12, 40, 300, 20);
            downloadButton.Text = "Download";
            downloadButton.SetBounds(156, 72, 75, 25);
            downloadButton.Click += downloadButton_Click;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(237, 72, 75, 25);
            Controls.AddRange(new Control[] { label, progressBar, downloadButton, cancelButton });
            AcceptButton = downloadButton;
            CancelButton = cancelButton;
            ClientSize = new Size(324, 109);
            Text = "Bonjour";
        }
    }
}
