/*
 * Registers the executable as a Windows service when run by an installer that honours
 * RunInstaller(true), such as InstallUtil or Program's --install switch. The constructor adds one
 * process installer and one service installer, so the service runs as LocalSystem.
 */
using System.ServiceProcess;
using System.Configuration.Install;
using Microsoft.Win32;
using System.ComponentModel;


namespace JobsHandler
{
    [RunInstaller(true)]
    public class Installer1 : Installer
    {
        private System.ComponentModel.IContainer components = null;

        public Installer1()
        {
            InitializeComponent();
            ServiceProcessInstaller serviceProcessInstaller = new ServiceProcessInstaller();
            ServiceInstaller serviceInstaller = new ServiceInstaller();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller.DisplayName = "SCOM Scheduling Manager - Jobs Handler";
            // Manual means the service control manager won't start it at boot; it has to be
            // started by hand.
            serviceInstaller.StartType = ServiceStartMode.Manual;
            serviceInstaller.ServiceName = "SCOM Scheduling Manager - Jobs Handler";
            Installers.Add(serviceProcessInstaller);
            Installers.Add(serviceInstaller);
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
            this.components = new System.ComponentModel.Container();
        }
    }  
}
