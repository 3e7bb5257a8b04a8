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

        public event EventHandler<OnProgressChangedArgs> OnProgressChanged;

        private ProgramParameters _programParameters;

        public WizardExecuter(ProgramParameters programParameters)
        {
            _programParameters = programParameters;
        }

        public async void StartInstallation(string name, string installDirectory)
        {

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Validating...", progress = 10 });

            //Check if service already installed, remove it
            string checkServiceExists = _programParameters.programName + " " + name;
            RemoveDuplicateService(checkServiceExists);

            //Check if C:/ValnoFen exists, if not create directory

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Validating...", progress = 20 });



            string folderLocation = @"C:\ValnoFen";
            bool exists = Directory.Exists(folderLocation);

            if (!exists)
            {
                Directory.CreateDirectory(folderLocation);
            }


            string dir = installDirectory + "\\" + _programParameters.programName;
            OnProgressChangedArgs newArg = new OnProgressChangedArgs { status = "Downloading...", progress = 30 };
            OnProgressChanged?.Invoke(this, newArg);

            WebClient client = new WebClient();

            // Event to track the progress
            client.DownloadProgressChanged += (ss, ee) =>
            {
                newArg.progress = ((ee.ProgressPercentage * 70) / 100);
                OnProgressChanged?.Invoke(this, newArg);
            };


            Uri myUri = new Uri(_programParameters.programVersions.First(version => version.Version == name).URL);
            dir = dir + " " + name.Replace(" ", "_");

            client.DownloadFile(myUri, dir + ".zip");
            client.Dispose();
            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Extracting file...", progress = 85 });

            ExtractFile(dir, installDirectory);
            if (_programParameters.requiresTextFile)
            {
                OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Creating FireWall Rule...", progress = 90 });

                XMLFileExists(installDirectory);
                FireWallRule(_programParameters.programName, name);
            }

            _programParameters.programName = _programParameters.programName + " " + name;
            string servicesPath = installDirectory;

            if (_programParameters.requiresTextFile)
            {
                string connectionFilePath = installDirectory + "\\connection.xml";
                _programParameters.command = _programParameters.command.Replace("@path", servicesPath).Replace("@connection", connectionFilePath).Replace("@serviceName", _programParameters.programName);
            }
            else
            {
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                _programParameters.command = _programParameters.command.Replace("@path", servicesPath).Replace("@connection", "").Replace("@serviceName", _programParameters.programName).Replace("@desktop", desktopPath);
            }

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Finalizing...", progress = 95 });




            /* Run Script */
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.FileName = "cmd.exe";
            startInfo.Arguments = _programParameters.command;
            startInfo.Verb = "runas";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;

            process.StartInfo = startInfo;
            process.Start();
            process.Dispose();

            OnProgressChanged?.Invoke(this, new OnProgressChangedArgs { status = "Done.", progress = 100 });
        }


        private void ExtractFile(string fileName, string location)
        {
            using (ZipArchive archive = ZipFile.OpenRead(fileName + ".zip"))
            {
                List<string> zeroFiles = new List<string>();
                List<string> rootFiles = new List<string>();


                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    zeroFiles.Add(entry.FullName);
                }
                var rootFolder = new DirectoryInfo(location);
                foreach (var file in rootFolder.GetFiles("*", SearchOption.AllDirectories))
                {
                    rootFiles.Add(file.FullName.Substring(rootFolder.FullName.Length).TrimStart('\\', '/').Replace('\\', '/'));
                }

                foreach (string file in rootFiles)
                {
                    if (zeroFiles.Contains(file))
                    {
                        File.Delete(location + "\\" + file);
                    }
                }
            }

            ZipFile.ExtractToDirectory(fileName + ".zip", location);
        }

        private void RemoveDuplicateService(string checkServiceExists)
        {
            ServiceController controller = null;
            try
            {
                controller = new ServiceController();
                controller.ServiceName = checkServiceExists;

                foreach (ServiceController serviceController in ServiceController.GetServices())
                {
                    if (serviceController.ServiceName == controller.ServiceName)
                    {
                        string quotedServiceName = "\"" + checkServiceExists.Replace("\"", "") + "\"";

                        if (serviceController.Status == ServiceControllerStatus.Running)
                        {
                            Process process0 = new Process();
                            ProcessStartInfo startInfo0 = new ProcessStartInfo();
                            startInfo0.WindowStyle = ProcessWindowStyle.Hidden;
                            startInfo0.FileName = "sc.exe";
                            startInfo0.Arguments = "stop " + quotedServiceName;
                            startInfo0.Verb = "runas";
                            startInfo0.UseShellExecute = false;
                            startInfo0.CreateNoWindow = true;

                            /* Stop Service */
                            process0.StartInfo = startInfo0;
                            process0.Start();
                            process0.WaitForExit();
                            process0.Dispose();

                            Process process1 = new Process();
                            ProcessStartInfo startInfo1 = new ProcessStartInfo();
                            startInfo1.WindowStyle = ProcessWindowStyle.Hidden;
                            startInfo1.FileName = "sc.exe";
                            startInfo1.Arguments = "delete " + quotedServiceName;
                            startInfo1.Verb = "runas";
                            startInfo1.UseShellExecute = false;
                            startInfo1.CreateNoWindow = true;

                            /* Delete Service */
                            process1.StartInfo = startInfo1;
                            process1.Start();
                            process1.WaitForExit();
                            process1.Dispose();
                        }
                        else if (serviceController.Status == ServiceControllerStatus.Stopped)
                        {
                            Process process2 = new Process();
                            ProcessStartInfo startInfo2 = new ProcessStartInfo();
                            startInfo2.WindowStyle = ProcessWindowStyle.Hidden;
                            startInfo2.FileName = "sc.exe";
                            startInfo2.Arguments = "delete " + quotedServiceName;
                            startInfo2.Verb = "runas";
                            startInfo2.UseShellExecute = false;
                            startInfo2.CreateNoWindow = true;

                            /* Delete Service */
                            process2.StartInfo = startInfo2;
                            process2.Start();
                            process2.WaitForExit();
                            process2.Dispose();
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

        public void XMLFileExists(string filePath)
        {
            string filePathConnection = Path.Combine(filePath, "connection.xml");
            if (!System.IO.File.Exists(filePathConnection))
            {

                // Create a file to write to.
                string createText1 = "<?xml version=\"1.0\" standalone=\"yes\"?> \n";
                File.AppendAllText(filePathConnection, createText1);
                string createText2 = "<NewDataSet> \n";
                File.AppendAllText(filePathConnection, createText2);
                string createText3 = "</NewDataSet> \n";
                File.AppendAllText(filePathConnection, createText3);

            }



            string connectionDocs = Path.Combine(filePath, "connection.xml");
            DataSet ds = new DataSet();
            ds.ReadXml(connectionDocs);
        }

        public void FireWallRule(string fileName, string programVersion)
        {

            NetFwTypeLib.INetFwRule microsoftUpdate = (NetFwTypeLib.INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule"));
            microsoftUpdate.Action = NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            microsoftUpdate.Enabled = true;
            microsoftUpdate.Description = "Used to allow all internet access.";
            microsoftUpdate.Direction = NetFwTypeLib.NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            microsoftUpdate.InterfaceTypes = "All";
            microsoftUpdate.Name = "Allow " + fileName + " " + programVersion + " Port";
            microsoftUpdate.Protocol = 6; // TCP
            microsoftUpdate.LocalPorts = _programParameters.DefaultPortNo;

            NetFwTypeLib.INetFwPolicy2 firewallPolicy = (NetFwTypeLib.INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
            foreach (NetFwTypeLib.INetFwRule rule in firewallPolicy.Rules.Cast<NetFwTypeLib.INetFwRule>().ToList())
            {


                string nameToData = "Allow " + fileName + " " + programVersion + " Port";
                if (rule.Name.Contains(nameToData))
                {
                    firewallPolicy.Rules.Remove(microsoftUpdate.Name);
                }

            }

            firewallPolicy.Rules.Add(microsoftUpdate);
        }
    }
}
