/*
 * Entry point that makes sure the installer runs elevated. A non-administrator launch shows a
 * notice, starts an elevated copy of itself through the runas verb and exits. An elevated launch
 * opens FormInstallation.
 */
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Windows.Forms;

namespace WizardInstallation
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!IsAdministrator())
            {
                MessageBox.Show("Running as administartor is required!");
                // Restart program and run as admin
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                startInfo.FileName = System.Reflection.Assembly.GetEntryAssembly().CodeBase;
                // With UseShellExecute, runas raises the elevation prompt; declining it makes
                // Process.Start throw, and the catch reports that and exits.
                startInfo.Verb = "runas";
                try
                {
                    Process.Start(startInfo);
                    Environment.Exit(0);
                    
                }
                catch (Exception e)
                {
                    MessageBox.Show("This program must be run as an administrator! \n\n" + e.ToString());
                    Environment.Exit(0);
                }

            }
            Application.Run(new FormInstallation());
        }

        public static bool IsAdministrator()
        {


            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            // Under UAC an administrator's unelevated token is filtered, so this returns false
            // until the process is elevated.
            return principal.IsInRole(WindowsBuiltInRole.Administrator);

        }
    }
}
