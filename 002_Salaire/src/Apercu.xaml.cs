/*
 * Preview window that shows a caller-supplied FlowDocument in rtbApercu; InitializeComponent runs
 * first so that control exists beforehand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Apercu.xaml
    /// </summary>
    public partial class Apercu : Window
    {
        public Apercu(FlowDocument doc)
        {
            InitializeComponent();
            rtbApercu.Document = doc;
        }
    }
}
