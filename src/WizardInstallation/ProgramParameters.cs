/*
 * Describes one installable program: its name, a command template with @ placeholders, a default
 * port, whether the connection file and firewall rule are needed, and its versions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;

namespace WizardInstallation
{
    public class ProgramParameters
    {
        public string AutoKey { get; set; }
        public string programName { get; set; }
        public bool requiresTextFile { get; set; }
        public string Description { get; set; }
        public string command { get; set; }
        public string DefaultPortNo { get; set; }
        public List<ProgramVersion> programVersions { get; set; }
    }
}
