/*
 * Loads alertdata.xml from the working directory, walks from the root to GRH-SALAIRE then DATA,
 * and copies the text of six child elements into the labels. A missing GRH-SALAIRE or DATA element
 * or an unreadable file throws, and the catch then shows the message while the window stays open.
 * A missing child element only leaves its label empty. The button closes the window.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Linq;

namespace skyToast
{
    /// <summary>
    /// Shows the six values of ALERTE/GRH-SALAIRE/DATA in alertdata.xml (working directory).
    /// </summary>
    public partial class Alerte : Window
    {
        public Alerte()
        {
            InitializeComponent();
            try
            {
                XElement data = XDocument.Load("alertdata.xml").Root.Element("GRH-SALAIRE").Element("DATA");
                lbModifiedby.Content = (string)data.Element("Modifiedby");
                lbDateModified.Content = (string)data.Element("DateModified");
                lbNomEmpModified.Content = (string)data.Element("NomEmpModified");
                lbNomRubrique.Content = (string)data.Element("NomRubrique");
                lbValeurInit.Content = (string)data.Element("ValeurInit");
                lbValeurFini.Content = (string)data.Element("ValeurFini");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btFermer_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
