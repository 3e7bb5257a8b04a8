/*
 * Drives the installer window and RequestV2 against a LocalServer built in each test. The first
 * test answers with fixed programs and versions and checks what the window shows after a program
 * is selected. The second checks which exception each server failure becomes.
 */
using ALNORO.Exceptions;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WizardInstallation.Request;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WizardInstallation.Tests
{
    public class CatalogTests
    {
        [Fact]
        public void TheWindowListsTheServersProgramsAndTheChosenOnesVersions()
        {
            var programs = new List<ProgramParameters>
            {
                new ProgramParameters { AutoKey = "7", programName = "Agent", Description = "Prints." },
                new ProgramParameters { AutoKey = "8", programName = "Sync", Description = "Syncs.", requiresTextFile = true, DefaultPortNo = "1433" }
            };
            var versions = new List<ProgramVersion>
            {
                new ProgramVersion { MasterKey = "7", Version = "1.0" },
                new ProgramVersion { MasterKey = "8", Version = "2.0" },
                new ProgramVersion { MasterKey = "8", Version = "2.1" }
            };
            using (new LocalServer(context =>
            {
                // Any path other than the versions request gets the whole program list.
                object answer = programs;
                if (context.Request.Url.AbsolutePath.EndsWith("versions"))
                {
                    FindWizard find = JsonConvert.DeserializeObject<FindWizard>(new StreamReader(context.Request.InputStream).ReadToEnd());
                    // The request body decides the answer. Choosing Sync sends MasterKey "8",
                    // which keeps versions 2.0 and 2.1 and drops 1.0.
                    answer = versions.Where(version => version.MasterKey == find.MasterKey).ToList();
                }
                LocalServer.Send(context, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer)));
            }))
            using (FormInstallation form = new FormInstallation())
            {
                // Show raises Load, which fetches the catalog before the next line reads the list.
                form.Show();
                // Controls are found by the Name set in the designer.
                ListBox listPrograms = (ListBox)form.Controls["listPrograms"];
                ListBox listVersions = (ListBox)form.Controls["listVersions"];
                Assert.Equal(new[] { "Agent", "Sync" }, listPrograms.Items.Cast<ProgramParameters>().Select(program => program.programName));

                // Setting SelectedIndex raises SelectedIndexChanged, which requests the versions
                // for Sync.
                listPrograms.SelectedIndex = 1;

                Assert.Equal("Syncs.", form.Controls["description"].Text);
                Assert.Equal(new[] { "2.0", "2.1" }, listVersions.Items.Cast<ProgramVersion>().Select(version => version.Version));
                Assert.True(form.Controls["groupDatabase"].Enabled);
                // txtPort lives inside the database group, so it is looked up through the group's
                // own Controls.
                Assert.Equal("1433", form.Controls["groupDatabase"].Controls["txtPort"].Text);
            }
        }

        [Fact]
        public void RequestV2TurnsTheServersRefusalsIntoExceptionsForTheUser()
        {
            using (new LocalServer(context => context.Response.StatusCode = 401))
            {
                Assert.Throws<UnauthorisedException>(() => HttpRequest.RequestV2<List<ProgramParameters>, FindParameters>("api/wizard/find", new FindParameters()));
            }
            using (new LocalServer(context => context.Response.StatusCode = 400))
            {
                Assert.Throws<BadDataException>(() => HttpRequest.RequestV2<List<ProgramParameters>, FindParameters>("api/wizard/find", new FindParameters()));
            }
            // With no server listening at all, the request fails and RequestV2 turns this into
            // InvalidRequestException.
            Assert.Throws<InvalidRequestException>(() => HttpRequest.RequestV2<List<ProgramParameters>, FindParameters>("api/wizard/find", new FindParameters()));
        }
    }
}
