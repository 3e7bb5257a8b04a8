using System.Windows.Forms;

namespace WizardInstallation
{
    public class XMLConnection
    {
        /// <summary>
        /// Same file name that WizardExecuter creates in the install directory.
        /// </summary>
        public string XMLFile = "connection.xml";
    }
}
