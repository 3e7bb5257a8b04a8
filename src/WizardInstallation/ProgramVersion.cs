/*
 * One downloadable version; the installer matches Version exactly and downloads URL.
 */
using System;

namespace WizardInstallation
{
    public class ProgramVersion
    {
        public string MasterKey { get; set; }
        public string Version { get; set; }
        public string URL { get; set; }
    }
}
