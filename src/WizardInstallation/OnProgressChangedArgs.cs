/*
 * Carries a status text and a progress value for installer progress events.
 */
using System;

namespace WizardInstallation
{
	public class OnProgressChangedArgs : System.EventArgs
	{
		public String status;
		public int progress;
    }
}
