/*
 * Holds one SQL Server name, which setValue overwrites; DisplayName labels it in bound UI.
 */
using System.ComponentModel;

namespace WizardInstallation
{
    public class Server
    {
        [DisplayName("SQL Servers")]
        public string myServer { get; set; }
        public void setValue(string server)
        {
            myServer = server;
        }

    }
}
