/*
 * Runs WizardExecuter end to end against a LocalServer that serves a zip built in memory. The
 * tests then read the installed files, the progress events and the service record left in the
 * shared records folder. A second install must remove the running service before it downloads. A
 * last test writes the connection file twice and reads back its single row with a password that
 * decrypts to the one given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Xunit;

namespace WizardInstallation.Tests
{
    public class InstallationTests
    {
        /// <summary>
        /// One file per service, named after it, with the status on the first line, as the
        /// ServiceController in this repository reads it.
        /// </summary>
        const string ServiceRecords = "/tmp/sc-services";

        static ProgramParameters Agent()
        {
            // The test assertions show what the placeholders become: @serviceName turns into "Test
            // Agent 1.0" (name plus version) and @path into the install folder. The version URL is
            // the path that Install's server answers with the zip.
            return new ProgramParameters
            {
                programName = "Test Agent",
                command = "/c sc.exe create \"@serviceName\" binPath= \"@path\\Agent.exe\" && sc.exe start \"@serviceName\"",
                programVersions = new List<ProgramVersion> { new ProgramVersion { Version = "1.0", URL = "http://localhost:5001/agent/1.0.zip" } }
            };
        }

        /// <summary>
        /// The archive has two entries, one of them in a subfolder, both holding "version 1.0", so
        /// overwriting can be checked at both depths.
        /// </summary>
        static byte[] Zip()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (string name in new[] { "readme.txt", "docs/manual.txt" })
                    {
                        using (StreamWriter writer = new StreamWriter(archive.CreateEntry(name).Open()))
                        {
                            writer.Write("version 1.0");
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        static string NewFolder()
        {
            // Each call gets a fresh GUID-named folder, so tests and repeated runs never share
            // install files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        // The installation doesn't wait for its command line (cmd.exe, then sc.exe): wait for the service to run from the folder.
        static string ServiceRecord(string service, string folder)
        {
            string file = Path.Combine(ServiceRecords, service);
            string record = "";
            // The loop allows at most 100 tries of 100 ms, about ten seconds. Whatever was last
            // read is returned even if the service never ran, so the caller's assertions fail on
            // the real record.
            for (int tries = 0; tries < 100 && !(record.StartsWith("Running") && record.Contains(folder)); tries++)
            {
                Thread.Sleep(100);
                record = File.Exists(file) ? File.ReadAllText(file) : "";
            }
            return record;
        }

        // downloading runs when the version's zip is asked for.
        static List<OnProgressChangedArgs> Install(string folder, Action downloading = null)
        {
            List<OnProgressChangedArgs> steps = new List<OnProgressChangedArgs>();
            using (new LocalServer(context =>
            {
                // The hook runs before every answer, including the zip download.
                downloading?.Invoke();
                // Any other path gets an empty body.
                LocalServer.Send(context, context.Request.Url.AbsolutePath == "/agent/1.0.zip" ? Zip() : new byte[0]);
            }))
            {
                WizardExecuter executer = new WizardExecuter(Agent());
                executer.OnProgressChanged += (sender, args) => steps.Add(args);
                executer.StartInstallation("1.0", folder);
            }
            return steps;
        }

        [Fact]
        public void InstallationUnpacksTheVersionsZipAndRunsItsCommand()
        {
            string folder = NewFolder();
            // readme.txt and docs/manual.txt will be overwritten by the zip. manual.txt at the top
            // has no entry in the zip, so it checks that unpacking keeps entry paths and leaves
            // other files alone.
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "older");
            Directory.CreateDirectory(Path.Combine(folder, "docs"));
            File.WriteAllText(Path.Combine(folder, "docs", "manual.txt"), "older");
            File.WriteAllText(Path.Combine(folder, "manual.txt"), "the user's own");

            List<OnProgressChangedArgs> steps = Install(folder);

            Assert.Equal("version 1.0", File.ReadAllText(Path.Combine(folder, "readme.txt")));
            Assert.Equal("version 1.0", File.ReadAllText(Path.Combine(folder, "docs", "manual.txt")));
            Assert.Equal("the user's own", File.ReadAllText(Path.Combine(folder, "manual.txt")));
            // The last progress event must report completion at 100.
            Assert.Equal("Done.", steps[steps.Count - 1].status);
            Assert.Equal(100, steps[steps.Count - 1].progress);
            string record = ServiceRecord("Test Agent 1.0", folder);
            Assert.StartsWith("Running", record);
            // The backslash comes from the command template in Agent.
            Assert.Contains(folder + "\\Agent.exe", record);
        }

        [Fact]
        public void InstallingAgainReplacesTheServiceThatIsRunning()
        {
            string first = NewFolder();
            string second = NewFolder();
            Install(first);
            Assert.StartsWith("Running", ServiceRecord("Test Agent 1.0", first));

            bool oldServiceLeft = true;
            // The hook records, at download time, whether the first install's service record still
            // exists.
            Install(second, () => oldServiceLeft = File.Exists(Path.Combine(ServiceRecords, "Test Agent 1.0")));

            // False means the old service was removed before the new version was fetched.
            Assert.False(oldServiceLeft);
            string record = ServiceRecord("Test Agent 1.0", second);
            Assert.StartsWith("Running", record);
            Assert.Contains(second, record);
        }

        [Fact]
        public void ConnectionFileHoldsOneRowWithTheEncryptedPassword()
        {
            string folder = NewFolder();
            string file = Path.Combine(folder, new XMLConnection().XMLFile);
            // XMLFileExists prepares the folder's connection file before addDB writes to it, as
            // the form does.
            new WizardExecuter(Agent()).XMLFileExists(folder);

            new Database { server = "db1", database = "sales", username = "sa", password = "first", portno = "1433" }.addDB(file);
            // The second addDB replaces the first connection rather than adding to it, so only
            // db2's values are expected.
            new Database { server = "db2", database = "stock", username = "admin", password = "Secret#2", portno = "1434" }.addDB(file);

            Database written = new Database();
            written.ReadXML(file);
            DataRow row = Assert.Single(written.ds.Tables["connection"].Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "db2", "stock", "admin", "1434" }, new[] { row["Server"], row["Database"], row["Username"], row["PortNo"] });
            // The stored password must differ from the plain text yet decrypt back to it.
            Assert.NotEqual("Secret#2", row["Password"]);
            Assert.Equal("Secret#2", GARLABEX.Cryptography.Decrypt((string)row["Password"]));
        }
    }
}
