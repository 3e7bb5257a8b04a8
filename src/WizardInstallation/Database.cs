using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace WizardInstallation
{
    public class Database
    {
        public DataTable dt;
        private XMLConnection xmlConnection = new XMLConnection();

        [DisplayName("Database Name")]
        public string databaseName { get; set; }

        [Browsable(false)]
        public string database { get; set; }

        [Browsable(false)]
        public string username { get; set; }

        [Browsable(false)]
        public string password { get; set; }

        [Browsable(false)]
        public string server { get; set; }

        [Browsable(false)]
        public string portno { get; set; }

        [Browsable(false)]
        public DataSet ds { get; set; }

        public void ReadXML(string fileName)
        {
            ds = new DataSet();
            ds.ReadXml(fileName);
        }

        /// <summary>
        /// Reads the file before writing, so the file must already exist. The password is stored
        /// only as Encrypt's output, on both paths.
        /// </summary>
        public void addDB(string filePath)
        {
            ds = new DataSet();
            ds.ReadXml(filePath);
            if (ds.Tables.Contains("connection") == false)
            {
                dt = new DataTable("connection");
                dt.Columns.Add("Server");
                dt.Columns.Add("Database");
                dt.Columns.Add("Username");
                dt.Columns.Add("Password");
                dt.Columns.Add("PortNo");
                DataRow dr = dt.NewRow();
                dr["Server"] = server;
                dr["Database"] = database;
                dr["Username"] = username;
                dr["Password"] = GARLABEX.Cryptography.Encrypt(password);
                dr["PortNo"] = portno;
                dt.Rows.Add(dr);
                ds.Tables.Add(dt);
                ds.Merge(dt);
                ds.WriteXml(filePath);
            }
            else
            {
                dt = ds.Tables["connection"];
                // Every existing row is overwritten with the same values, so repeated calls keep
                // the row count: a file with one row still has one.
                foreach (DataRow dr in dt.Rows)
                {

                    dr["Server"] = server;
                    dr["Database"] = database;
                    dr["Username"] = username;
                    dr["Password"] = GARLABEX.Cryptography.Encrypt(password);
                    dr["PortNo"] = portno;
                }
                ds.Merge(dt);
                ds.WriteXml(filePath);
            }
        }

    }
}
