/*
 * Runs post-install steps when the setup's commit phase fires: it records the install folder from
 * the "targ" context parameter in the machine registry, silently registers a COM server shipped
 * under that folder with regsvr32, then makes sure a required Windows service is present and
 * running. Registry failures are caught, so the later steps still run; a missing service opens a
 * download dialog, and a stopped one is started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CustomActionWin
{
    [RunInstaller(true)]
    public class Installer1 : Installer
    {
        private IContainer components;

        public Installer1()
        {
            InitializeComponent();
        }

        public override void Commit(IDictionary savedState)
        {
            // The base commit runs first, so these custom steps run only if it returns without
            // throwing.
            base.Commit(savedState);
            try
            {
                SaveInstallPath();
            }
            catch (Exception) {
            }
            RegCom();
            InstallBonjour();
        }

        void RegCom()
        {
            // The path is quoted because the folder name contains spaces, and /s suppresses
            // regsvr32's dialogs. The process is not waited on, so registration may still be
            // running when the service check starts.
            Process.Start("regsvr32.exe", string.Format("/s \"{0}\\3rd Party\\mmaace.ax\"", GetInstallPath())).Dispose();
        }

        string GetInstallPath()
        {
            // Returns null if the setup passed no "targ" parameter.
            return Context.Parameters["targ"];
        }

        void SaveInstallPath()
        {
            string path = GetInstallPath();
            RegistryKey key;            
            try
            {
                key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\AirMic");
            }
            catch (Exception ex)
            {
                MessageBox.Show( ex.Message);
                return;
            }
            key.SetValue("Path", path);
            key.Close();
        }

        void InstallBonjour()
        {
            // 判断是否已经安装Bonjour
            // 没有的话下载安装
            // 安装的话启动它
            System.ServiceProcess.ServiceController sc = ServiceUtil.GetServiceController("Bonjour Service");
            if (sc == null)
            {
                BonjourDownloadBox box = new BonjourDownloadBox(GetInstallPath());
                box.ShowDialog();
            }
            else if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
            {
                try
                {
                    sc.Start();
                    // Waits at most five seconds; a timeout throws and shows the same message as a
                    // failed start.
                    sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, 5));
                }
                catch (Exception)
                {
                    MessageBox.Show("Unable to start Bonjour service.");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
