/*
 * Polls an Access database through OLE DB for rows of tb_SuiviModif whose column named by the
 * configured controller still holds 0. Each such row is written to alertdata.xml, skyToast.exe is
 * started from the application directory, a sound plays, and the row's column is set to 1. The
 * constructor first reads connection settings from connexion_data.xml and the controller and
 * interval from confi_toast.xml, then starts the polling thread. The window itself saves a new
 * controller and interval to confi_toast.xml. The connection, mesAlerte, StrConn, _controleur and
 * _frequence are shared between the UI code and the polling thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Data;
using System.Data.OleDb;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Media;
using System.Threading;

namespace skyToastService
{
    /// <summary>
    /// Logique d'interaction pour ConfigThread.xaml
    /// </summary>
    public partial class ConfigThread : Window
    {
        /// <summary>
        /// Used as a bracketed column name in both the select and the update, and kept as the
        /// default when confi_toast.xml supplies none.
        /// </summary>
        string _controleur = "controleur1";
        /// <summary>
        /// Pause between polls in milliseconds, passed to Thread.Sleep, so 10000 means a check
        /// every 10 seconds.
        /// </summary>
        int _frequence = 10000;
        /// <summary>
        /// A single connection serves both YaduNouvo and the update loop, and it is opened and
        /// closed again on each cycle.
        /// </summary>
        OleDbConnection Conn = new OleDbConnection();
        OleDbDataAdapter MyAdapter = new OleDbDataAdapter();
        DataSet dsNew = new DataSet();
        /// <summary>
        /// YaduNouvo replaces this table on every poll, and ThreadLoop walks it only after
        /// YaduNouvo has returned true.
        /// </summary>
        DataTable mesAlerte = new DataTable();
        /// <summary>
        /// Stays empty unless connexion_data.xml exists, and while it is empty YaduNouvo skips the
        /// database entirely.
        /// </summary>
        string StrConn = "";
        bool _newyes;
        public ConfigThread()
        {
            InitializeComponent();
            // Parameters must be loaded before the thread starts, because the loop reads StrConn,
            // _controleur and _frequence.
            loadParmetres();
            lancerTread();
        }
        private void lancerTread()
        {
            Thread t = new Thread(ThreadLoop);
            t.Start();
            
        }
        public void ThreadLoop()
        {
            while (Thread.CurrentThread.IsAlive)
            {
                // Sleeping comes first, so the first check happens one full interval after start.
                System.Threading.Thread.Sleep(_frequence);
                try
                {
                    // Besides returning the flag, YaduNouvo refreshes mesAlerte with the pending
                    // rows.
                    _newyes = YaduNouvo(_controleur);
                    if (_newyes == true)
                    {
                        String alertdata = "alertdata.xml";
                        String strCMD = "";
                        // YaduNouvo closed the connection, so it is reopened here for the per-row
                        // updates.
                        Conn.ConnectionString = StrConn;
                        Conn.Open();
                        foreach (DataRow dr in mesAlerte.AsEnumerable())
                        {
                            // The file is rewritten for every row, so when skyToast.exe starts it
                            // holds only the current row. The path is relative and resolves
                            // against the working directory.
                            if (File.Exists(alertdata))
                            {
                                File.Delete(alertdata);
                            }

                            XmlTextWriter textWritter = new XmlTextWriter(alertdata, null);
                            textWritter.WriteStartDocument();
                            textWritter.WriteStartElement("ALERTE");
                            textWritter.WriteStartElement("GRH-SALAIRE");
                            textWritter.WriteStartElement("DATA");
                            textWritter.WriteStartElement("Modifiedby");
                            textWritter.WriteString(dr["Modifiedby"].ToString());
                            textWritter.WriteEndElement();
                            textWritter.WriteStartElement("DateModified");
                            textWritter.WriteString(dr["DateModified"].ToString());
                            textWritter.WriteEndElement();
                            textWritter.WriteStartElement("NomEmpModified");
                            textWritter.WriteString(dr["NomEmpModified"].ToString());
                            textWritter.WriteEndElement();
                            textWritter.WriteStartElement("NomRubrique");
                            textWritter.WriteString(dr["NomRubrique"].ToString());
                            textWritter.WriteEndElement();
                            textWritter.WriteStartElement("ValeurInit");
                            textWritter.WriteString(dr["ValeurInit"].ToString());
                            textWritter.WriteEndElement();
                            textWritter.WriteStartElement("ValeurFini");
                            textWritter.WriteString(dr["ValeurFini"].ToString());
                            textWritter.WriteEndElement();
                            textWritter.WriteEndElement();
                            textWritter.WriteEndElement();
                            textWritter.WriteEndElement();
                            textWritter.WriteEndDocument();
                            textWritter.Close();
                            Process myprocess = new Process();
                            // The program is started without arguments and receives the alert only
                            // through alertdata.xml.
                            myprocess.StartInfo.FileName =  AppDomain.CurrentDomain.BaseDirectory + "\\" + "skyToast.exe";
                            myprocess.Start();
                            myprocess.Close();
                            // Waits 3000 ms before the sound, the update and the rewrite of
                            // alertdata.xml for the next row.
                            System.Threading.Thread.Sleep(3000);
                            SystemSounds.Exclamation.Play();
                            // The column name is escaped by doubling "]", and the key is bound to
                            // the positional "?" placeholder. Setting the column to 1 keeps the
                            // row out of YaduNouvo's "= 0" filter on later polls.
                            strCMD = "update tb_SuiviModif set [" + _controleur.Replace("]", "]]") + "]=1 where CodeSuiviModif = ?";
                            OleDbCommand cmd = new OleDbCommand(strCMD, Conn);
                            cmd.Parameters.AddWithValue("@CodeSuiviModif", dr["CodeSuiviModif"].ToString());
                            cmd.ExecuteNonQuery();
                        }
                        Conn.Close();
                    }

                }
                catch (Exception ex)
                {
                    // Errors are shown in a message box, and the loop carries on with its next
                    // sleep and poll.
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// The two files are read in separate try blocks, so a failure while reading the connection
        /// file still lets the toast settings load.
        /// </summary>
        private void loadParmetres()
        {
            try
            {
                XDocument MonXML = new XDocument();
                if (File.Exists("connexion_data.xml"))
                {
                    MonXML = XDocument.Load("connexion_data.xml");
                    // When several parametres elements match, the values from the last one are the
                    // ones kept.
                    var _xml = from _data in MonXML.Descendants("GRH-SALAIRE").Descendants("parametres")
                               select _data;
                    String hostsvr = "";
                    String theversion = "";
                    String dirpath = "";
                    foreach (XElement nd in _xml)
                    {
                        // A missing element makes .Value throw, and the catch reports it before
                        // StrConn is assigned, so StrConn stays empty.
                        hostsvr = nd.Element("hotesvr").Value.ToString();
                        theversion = nd.Element("theversion").Value.ToString();
                        theversion = (!string.IsNullOrEmpty(theversion)) ? theversion : "1.9";
                        dirpath = nd.Element("dirpath").Value.ToString();
                        // An empty dirpath is built from the host and the version. For example,
                        // host "srv" with an empty version gives \\srv\Quatetor\GRH-Salaire+1.9.
                        dirpath = (!string.IsNullOrEmpty(dirpath)) ? dirpath : "\\\\" + hostsvr + "\\Quatetor\\GRH-Salaire+" + theversion;
                    }

                    // Points the ACE provider at the file bdfbz inside dirpath.
                    StrConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data source=" + dirpath + "\\" + "bdfbz; Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
                try
                {
                    XDocument MonXML = new XDocument();
                    if (File.Exists("confi_toast.xml"))
                    {
                        MonXML = XDocument.Load("confi_toast.xml");
                        var _xml = from _data in MonXML.Descendants("GRH-SALAIRE").Descendants("toast")
                                   select _data;
                        foreach (XElement nd in _xml)
                        {
                            _controleur = nd.Element("controleur").Value.ToString();
                            // int.Parse throws on non-integer text, which the catch reports.
                            // _controleur from the same element may already have been changed by
                            // then.
                            _frequence = int.Parse(nd.Element("frequence").Value.ToString());
                        }

                        // The window closes only when confi_toast.xml exists, so the settings form
                        // stays open when there is no saved configuration.
                        this.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        /// <summary>
        /// Writes the configuration/GRH-SALAIRE/toast layout that loadParmetres reads back.
        /// </summary>
        private void btValider_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String _nomfile = "confi_toast.xml";
                if (File.Exists(_nomfile))
                {
                    File.Delete(_nomfile);
                }
                XmlTextWriter textWritter = new XmlTextWriter(_nomfile, null);
                textWritter.WriteStartDocument();
                textWritter.WriteStartElement("configuration");
                textWritter.WriteStartElement("GRH-SALAIRE");
                textWritter.WriteStartElement("toast");
                textWritter.WriteStartElement("controleur");
                textWritter.WriteString(cbControl.Text);
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("frequence");
                textWritter.WriteString(tbfraquence.Text);
                textWritter.WriteEndElement();
                textWritter.WriteEndElement();
                textWritter.WriteEndElement();
                textWritter.WriteEndElement();
                textWritter.WriteEndDocument();
                textWritter.Close();
                _controleur = cbControl.Text;
                // Parsing happens after the file is written, so non-integer text is still saved to
                // confi_toast.xml and then raises the exception shown below.
                _frequence = int.Parse(tbfraquence.Text);
                // Shuts down this window's dispatcher once the new settings are saved and applied.
                this.Dispatcher.InvokeShutdown();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // The list is filled on first focus, and the count check stops later focus events from
            // adding duplicates.
            if (cbControl.Items.Count <= 0)
            {
                cbControl.Items.Add("controleur1");
                cbControl.Items.Add("controleur2");
                cbControl.Items.Add("controleur3");
                cbControl.Items.Add("controleur4");
                cbControl.Items.Add("controleur5");
            }
        }

        private void tbfraquence_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only checks the text and warns, since the parsed value is discarded and the
                // stored frequency is unchanged.
                int num = int.Parse(tbfraquence.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("La valeur doit ête un entier numérique");
            }
        }
        /// <summary>
        /// Returns true when at least one row has 0 in the given controller column, and leaves
        /// those rows in mesAlerte for ThreadLoop.
        /// </summary>
        private bool YaduNouvo(String _contrleur)
        {
            bool _action = false;
            try
            {
                if (!String.IsNullOrEmpty(StrConn))
                {
                    string numcmd = "select * from tb_SuiviModif where [" + _contrleur.Replace("]", "]]") + "] = 0";
                    Conn.ConnectionString = StrConn;
                    Conn.Open();
                    // Clearing removes the previous poll's rows, so alerts already handled are not
                    // shown again.
                    dsNew.Clear();
                    MyAdapter.SelectCommand = new OleDbCommand(numcmd, Conn);
                    MyAdapter.Fill(dsNew, "tb_SuiviModif");
                    mesAlerte = dsNew.Tables["tb_SuiviModif"];
                    if (mesAlerte.Rows.Count > 0)
                    {
                        _action = true;
                    }
                    Conn.Close();
                }
            }
            catch (Exception ex)
            {
                // Closing on failure lets the loop's next Open succeed instead of finding the
                // connection still open.
                Conn.Close();
                MessageBox.Show(ex.Message);
            }
            return _action;
        }
    }
}
