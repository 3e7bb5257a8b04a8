/*
 * Checks that Program.IsAdministrator is true exactly when the current user name is root.
 */
using System;
using Xunit;

namespace WizardInstallation.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void RootIsTheAdministratorThatTheWizardNeeds()
        {
            Assert.Equal(Environment.UserName == "root", Program.IsAdministrator());
        }
    }
}
