/*
 * Extends the partial Form1 class with a shared static field that holds the database path or
 * connection string taken from Program.sConnectDB.
 */
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Resources;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics.Eventing.Reader;
using Microsoft.VisualBasic.Devices;
using FirebirdSql.Data.FirebirdClient;
using ORCAConnect;

using iTextSharp.text;
using iTextSharp.text.factories;
using iTextSharp.text.pdf;
using System.Net.NetworkInformation;
using System.Data.SqlClient;



namespace DocCreate
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Copied once during Form1's static initialization, so reassigning Program.sConnectDB
        /// later does not change this field.
        /// </summary>
        private static string _db_path = Program.sConnectDB;


    }

}
