/*
 * Installs one version of the program described by a ProgramParameters object and reports each
 * step through OnProgressChanged. StartInstallation runs fixed steps in order. It removes an
 * existing service of the same name and ensures a fixed folder on C:. It downloads the version's
 * zip next to the install directory's contents and extracts it there. When requiresTextFile is
 * set, it also creates connection.xml and an inbound firewall rule. It then fills the command
 * template's placeholders and launches it through a hidden cmd.exe. The parameters object is
 * shared state, and StartInstallation rewrites its programName and command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace WizardInstallation
{
    class WizardExecuter
    {

        /// <summary>
        /// The fixed steps raise it with 10, 20, 30, 85, 90 (requiresTextFile only), 95 and 100;
        /// the download handler can raise values in between.
        /// </summary>
        public event EventHandler<OnProgressChangedArgs> OnProgressChanged;

        /// <summary>
        /// Held by reference, so the rewrites of programName and command made during installation
        /// are visible to the caller.
        /// </summary>
        private ProgramParameters _programParameters;

        public WizardExecuter(ProgramParameters programParameters)
        {
            _programParameters = programParameters;
        }

        /// <summary>
        /// There is no await, so the whole body runs synchronously on the calling thread; as async
        /// void it gives callers no Task to await or observe exceptions from.
        /// </summary>
        public async void StartInstallation(string version, string installDirectory)
        {

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Validating...", progress = 10 });

            //Check if service already installed, remove it
            string serviceName = _programParameters.programName + " " + version;
            // The service name is the program name plus the raw version: "Agent" and "2.1" give
            // "Agent 2.1".
            RemoveDuplicateService(serviceName);

            //Check if C:/ValnoFen exists, if not create directory

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Validating...", progress = 20 });



            string folderLocation = @"C:\ValnoFen";
            if (!Directory.Exists(folderLocation))
            {
                Directory.CreateDirectory(folderLocation);
            }


            string dir = installDirectory + "\\" + _programParameters.programName;
            // Kept in a variable because the download handler mutates and re-raises this same
            // object, so its status stays "Downloading...".
            OnProgressChangedArgs newArg = new OnProgressChangedArgs { status = "Downloading...", progress = 30 };
            OnProgressChanged?.Invoke(this, newArg);

            WebClient client = new WebClient();

            // Event to track the progress
            client.DownloadProgressChanged += (ss, ee) =>
            {
                // Scales the percentage onto 0–70 with integer division: 50 gives 35, and 99 gives
                // 6930/100 = 69.
                newArg.progress = ((ee.ProgressPercentage * 70) / 100);
                OnProgressChanged?.Invoke(this, newArg);
            };


            // First throws when no version matches exactly.
            Uri myUri = new Uri(_programParameters.programVersions.First(programVersion => programVersion.Version == version).URL);
            // Spaces in the version become underscores here only: "D:\Apps", "Agent" and "1 2"
            // give the zip path "D:\Apps\Agent 1_2.zip", while the service name keeps "Agent 1 2".
            dir = dir + " " + version.Replace(" ", "_");

            client.DownloadFile(myUri, dir + ".zip");
            client.Dispose();
            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Extracting file...", progress = 85 });

            // The zip sits inside installDirectory, and its entries are extracted into
            // installDirectory itself.
            ExtractFile(dir, installDirectory);
            if (_programParameters.requiresTextFile)
            {
                OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Creating FireWall Rule...", progress = 90 });

                XMLFileExists(installDirectory);
                // Gets the base name and version separately, because the version is appended to
                // programName only afterwards.
                FireWallRule(_programParameters.programName, version);
            }

            // Later calls on the same instance start from this suffixed name and from the already
            // substituted command.
            _programParameters.programName = _programParameters.programName + " " + version;

            if (_programParameters.requiresTextFile)
            {
                string connectionFilePath = installDirectory + "\\connection.xml";
                // Example: "@path\svc.exe @serviceName @connection" with "D:\Apps" becomes
                // "D:\Apps\svc.exe Agent 2.1 D:\Apps\connection.xml"; @desktop is not replaced in
                // this branch.
                _programParameters.command = _programParameters.command.Replace("@path", installDirectory).Replace("@connection", connectionFilePath).Replace("@serviceName", _programParameters.programName);
            }
            else
            {
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // Here @connection is removed, and @desktop becomes the current user's desktop
                // path.
                _programParameters.command = _programParameters.command.Replace("@path", installDirectory).Replace("@connection", "").Replace("@serviceName", _programParameters.programName).Replace("@desktop", desktopPath);
            }

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Finalizing...", progress = 95 });




            /* Run Script */
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.FileName = "cmd.exe";
            // The substituted template is cmd.exe's whole argument string, and no quoting is added
            // around the substituted paths.
            startInfo.Arguments = _programParameters.command;
            startInfo.Verb = "runas";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;

            process.StartInfo = startInfo;
            process.Start();
            // Dispose does not wait for the process, so "Done." is raised while the command may
            // still be running.
            process.Dispose();

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Done.", progress = 100 });
        }


        /// <summary>
        /// Takes the archive path without ".zip". Target files that match archive entries are
        /// deleted first, because ExtractToDirectory without an overwrite flag throws if a file
        /// already exists.
        /// </summary>
        private void ExtractFile(string fileName, string location)
        {
            using (ZipArchive archive = ZipFile.OpenRead(fileName + ".zip"))
            {
                List<string> archiveFiles = new List<string>();


                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    archiveFiles.Add(entry.FullName);
                }

                foreach (string file in archiveFiles)
                {
                    // Entry names are joined onto location as-is; directory entries end in "/" and
                    // are never files, so they are skipped.
                    if (File.Exists(location + "\\" + file))
                    {
                        File.Delete(location + "\\" + file);
                    }
                }
            }

            // Reopens the archive after the using block has closed it.
            ZipFile.ExtractToDirectory(fileName + ".zip", location);
        }

        /// <summary>
        /// Finds a service with exactly this name and runs sc.exe to stop it and then delete it,
        /// waiting for each command. Only the running and stopped states are handled.
        /// </summary>
        private void RemoveDuplicateService(string serviceName)
        {
            ServiceController controller = null;
            try
            {
                controller = new ServiceController();
                controller.ServiceName = serviceName;

                foreach (ServiceController serviceController in ServiceController.GetServices())
                {
                    // String == is an ordinal, case-sensitive match.
                    if (serviceController.ServiceName == controller.ServiceName)
                    {
                        // Strips embedded quotes and wraps the name, so "Agent 2.1" reaches sc.exe
                        // as one argument.
                        string quotedServiceName = "\"" + serviceName.Replace("\"", "") + "\"";

                        if (serviceController.Status == ServiceControllerStatus.Running)
                        {
                            Process stopProcess = new Process();
                            ProcessStartInfo stopStartInfo = new ProcessStartInfo();
                            stopStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            stopStartInfo.FileName = "sc.exe";
                            stopStartInfo.Arguments = "stop " + quotedServiceName;
                            stopStartInfo.Verb = "runas";
                            stopStartInfo.UseShellExecute = false;
                            stopStartInfo.CreateNoWindow = true;

                            /* Stop Service */
                            stopProcess.StartInfo = stopStartInfo;
                            stopProcess.Start();
                            stopProcess.WaitForExit();
                            stopProcess.Dispose();

                            Process deleteProcess = new Process();
                            ProcessStartInfo deleteStartInfo = new ProcessStartInfo();
                            deleteStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            deleteStartInfo.FileName = "sc.exe";
                            deleteStartInfo.Arguments = "delete " + quotedServiceName;
                            deleteStartInfo.Verb = "runas";
                            deleteStartInfo.UseShellExecute = false;
                            deleteStartInfo.CreateNoWindow = true;

                            /* Delete Service */
                            deleteProcess.StartInfo = deleteStartInfo;
                            deleteProcess.Start();
                            deleteProcess.WaitForExit();
                            deleteProcess.Dispose();
                        }
                        else if (serviceController.Status == ServiceControllerStatus.Stopped)
                        {
                            Process deleteProcess = new Process();
                            ProcessStartInfo deleteStartInfo = new ProcessStartInfo();
                            deleteStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            deleteStartInfo.FileName = "sc.exe";
                            deleteStartInfo.Arguments = "delete " + quotedServiceName;
                            deleteStartInfo.Verb = "runas";
                            deleteStartInfo.UseShellExecute = false;
                            deleteStartInfo.CreateNoWindow = true;

                            /* Delete Service */
                            deleteProcess.StartInfo = deleteStartInfo;
                            deleteProcess.Start();
                            deleteProcess.WaitForExit();
                            deleteProcess.Dispose();
                        }

                    }

                }
            }
            finally
            {
                if (controller != null)
                {
                    controller.Dispose();
                }
            }
        }

        /// <summary>
        /// If connection.xml is missing, writes one with an XML declaration and an empty NewDataSet
        /// root, then loads it into a DataSet. The DataSet is discarded; the load only throws if
        /// the file is not readable XML.
        /// </summary>
        public void XMLFileExists(string filePath)
        {
            string filePathConnection = Path.Combine(filePath, "connection.xml");
            if (!System.IO.File.Exists(filePathConnection))
            {

                // Create a file to write to.
                File.AppendAllText(filePathConnection, "<?xml version=\"1.0\" standalone=\"yes\"?> \n");
                File.AppendAllText(filePathConnection, "<NewDataSet> \n");
                File.AppendAllText(filePathConnection, "</NewDataSet> \n");

            }



            DataSet ds = new DataSet();
            ds.ReadXml(filePathConnection);
        }

        /// <summary>
        /// Builds an enabled inbound TCP allow rule on DefaultPortNo for all interfaces. It removes
        /// existing rules whose names contain the new name, then adds the new rule.
        /// </summary>
        public void FireWallRule(string programName, string programVersion)
        {

            NetFwTypeLib.INetFwRule newRule = (NetFwTypeLib.INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule"));
            newRule.Action = NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            newRule.Enabled = true;
            newRule.Description = "Used to allow all internet access.";
            newRule.Direction = NetFwTypeLib.NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            newRule.InterfaceTypes = "All";
            newRule.Name = "Allow " + programName + " " + programVersion + " Port";
            newRule.Protocol = 6; // TCP
            newRule.LocalPorts = _programParameters.DefaultPortNo;

            NetFwTypeLib.INetFwPolicy2 firewallPolicy = (NetFwTypeLib.INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
            // ToList takes a snapshot, so Remove calls don't change the collection being
            // enumerated.
            foreach (NetFwTypeLib.INetFwRule rule in firewallPolicy.Rules.Cast<NetFwTypeLib.INetFwRule>().ToList())
            {


                string ruleName = "Allow " + programName + " " + programVersion + " Port";
                // A substring match: "Allow Agent 2.1 Port" also matches any longer name that
                // contains it, and each match removes the exact new name.
                if (rule.Name.Contains(ruleName))
                {
                    firewallPolicy.Rules.Remove(newRule.Name);
                }

            }

            firewallPolicy.Rules.Add(newRule);
        }
    }
}
