/*
 * Fills the installer window from the wizard server and runs the installation the user picks. On
 * load, the program catalog is fetched into the programs list. Choosing a program shows its
 * description and port, enables the database fields when it needs a connection file, and fetches
 * its versions into the second list. Install builds a WizardExecuter from the chosen program,
 * writes the connection file first when one is needed, relays progress to the bar and status
 * label, installs synchronously, and then reloads the catalog. Server refusals are shown in a
 * message box; any other exception leaves the handler.
 */
using ALNORO.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using WizardInstallation.Request;

namespace WizardInstallation
{
    public partial class FormInstallation : Form
    {
        const string ProgramsPath = "api/wizard/find";
        const string VersionsPath = "api/wizard/versions";

        public FormInstallation()
        {
            InitializeComponent();
        }

        private void FormInstallation_Load(object sender, EventArgs e)
        {
            LoadPrograms();
        }

        private void LoadPrograms()
        {
            try
            {
                // The whole list becomes the data source, so the programs list shows each item's
                // programName, as the designer's DisplayMember asks.
                listPrograms.DataSource = HttpRequest.RequestV2<List<ProgramParameters>, FindParameters>(ProgramsPath, new FindParameters());
            }
            catch (Exception ex) when (IsRefusal(ex))
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void listPrograms_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProgramParameters program = (ProgramParameters)listPrograms.SelectedItem;
            // While the data source is being replaced the selection can be empty, which raises
            // this event with no item.
            if (program == null)
            {
                return;
            }
            description.Text = program.Description;
            // The database group starts disabled in the designer and is enabled only for programs
            // that need the connection file.
            groupDatabase.Enabled = program.requiresTextFile;
            txtPort.Text = program.DefaultPortNo;
            try
            {
                // The versions are requested by the program's AutoKey sent as MasterKey and stored
                // on the program itself. The WizardExecuter built from this program later gets its
                // versions from there, as the installation tests show by filling programVersions
                // with each version's URL.
                program.programVersions = HttpRequest.RequestV2<List<ProgramVersion>, FindWizard>(VersionsPath, new FindWizard { MasterKey = program.AutoKey });
                listVersions.DataSource = program.programVersions;
            }
            catch (Exception ex) when (IsRefusal(ex))
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtFolder.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            ProgramParameters program = (ProgramParameters)listPrograms.SelectedItem;
            ProgramVersion version = (ProgramVersion)listVersions.SelectedItem;
            string folder = txtFolder.Text;
            // A missing version or an empty folder stops the install before anything is written.
            if (version == null || folder == "")
            {
                MessageBox.Show("Choose a program, one of its versions and an install folder.");
                return;
            }

            WizardExecuter executer = new WizardExecuter(program);
            if (program.requiresTextFile)
            {
                // XMLFileExists is called on the folder before addDB writes the connection row
                // into the file named by XMLConnection; the connection tests use the same order.
                executer.XMLFileExists(folder);
                Database database = new Database { server = txtServer.Text, database = txtDatabase.Text, username = txtUsername.Text, password = txtPassword.Text, portno = txtPort.Text };
                database.addDB(Path.Combine(folder, new XMLConnection().XMLFile));
            }
            // The handler is attached after the connection file is written, so only the
            // installation's own steps move the bar.
            executer.OnProgressChanged += (s, args) =>
            {
                progress.Value = args.progress;
                status.Text = args.status;
                // StartInstallation runs on this UI thread, so without Refresh the new values
                // could stay unpainted until it returns.
                Refresh();
            };
            executer.StartInstallation(version.Version, folder);

            // The installation renames the program that it is given: list the catalog afresh for the next one.
            LoadPrograms();
        }

        private static bool IsRefusal(Exception ex)
        {
            // These are the exception kinds that RequestV2 raises for a 401 answer, a 400 answer
            // and an unreachable server, as the catalog tests check.
            return ex is UnauthorisedException || ex is BadDataException || ex is InvalidRequestException;
        }
    }
}
