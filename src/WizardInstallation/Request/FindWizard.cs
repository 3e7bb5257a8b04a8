/*
 * Request body naming a program by its MasterKey.
 */
using WizardInstallation;

namespace WizardInstallation.Request
{
    public class FindWizard
    {
        public string MasterKey { get; set; }
    }
}
