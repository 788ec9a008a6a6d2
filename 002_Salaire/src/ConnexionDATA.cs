using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Salaire_
{
    /// <summary>
    /// Where the data are: read once from connexion_data.xml beside the program, before any window.
    /// </summary>
    public static class ConnexionDATA
    {
        public static string _stringCon = "";
        public static string _dirPath = "";
        public static string _smsGateway = "";

        static ConnexionDATA()
        {
            ChargerParametres(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "connexion_data.xml"));
        }

        /// <summary>
        /// Reads GRH-SALAIRE/parametres (hotesvr, theversion, dirpath, optional smsgateway); the last
        /// one wins. A missing file leaves the values empty. A relative dirpath is taken from the
        /// program's folder. smsgateway is the address of the SMS gateway, empty when absent.
        /// </summary>
        public static void ChargerParametres(string fichier)
        {
            if (!File.Exists(fichier))
                return;
            XDocument MonXML = XDocument.Load(fichier);
            string hostsvr = "", theversion = "", dirpath = "", smsgateway = "";
            foreach (XElement nd in MonXML.Descendants("GRH-SALAIRE").Descendants("parametres"))
            {
                hostsvr = nd.Element("hotesvr").Value;
                theversion = nd.Element("theversion").Value;
                theversion = (!string.IsNullOrEmpty(theversion)) ? theversion : "1.9";
                dirpath = nd.Element("dirpath").Value;
                dirpath = (!string.IsNullOrEmpty(dirpath)) ? dirpath : "\\\\" + hostsvr + "\\Quatetor\\GRH-Salaire+" + theversion;
                smsgateway = (nd.Element("smsgateway") != null) ? nd.Element("smsgateway").Value : "";
            }
            if (dirpath.StartsWith("."))
                dirpath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fichier)), dirpath)).TrimEnd('\\', '/');
            _dirPath = dirpath;
            _smsGateway = smsgateway;
            _stringCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data source=" + dirpath + "\\" + "bdfbz; Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
        }
    }
}
