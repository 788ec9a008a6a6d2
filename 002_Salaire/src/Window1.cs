/*
 * Partial WPF window code behind the XAML. Checkbox clicks keep two child counters in step with
 * two text boxes, and a click handler selects a text box's contents. Helpers collapse three
 * panels, point a collection view source at a stored query result, readdress one reused mail
 * message and strip repeated or blank entries from a combo box. A web-service completion handler
 * clears a status flag on every outcome and sets a reload flag only on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Interop;

using Microsoft.Win32;


namespace Salaire_
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>

    public partial class Window1 : Window
    {
        private ICollectionView myNav;
        #region Variables globales
        float _tauxSecu;
        float _MontantCotizMax;
        float _tauxSecu2;
        float _MontantCotizMax2;

        int _indexEnf;
        int dgListeSelectedIndex;
        public int _larechage;

        TraitSalaire _newTraitSalaire;
        Carriere _newCarriere;
        Ccout _newCcout;

        bool _isShowTrait = false;
        bool caloer;
        bool _isSalCatg = false;

        Cloture _newCloture = new Cloture();
        #endregion

        #region Variable depuis le CLref
        private ICollectionView myNav2;

        private string[] _autresIndem;
        private string[] _autresRetenu;
        private string[] _autresDatFin;
        private string[] _varIndem;
        private string[] _varRetenu;
        private string[] _varDatFin;
        #endregion

        private WebClient _webAd = new WebClient();
        /// <summary>
        /// One message instance is reused, so each InitMessage call overwrites the subject and
        /// recipients left by the previous call.
        /// </summary>
        MailMessage LeMail = new MailMessage();
        SmtpClient LeSmtp = new SmtpClient();

        private string[] _nomModified;
        private string[] _vlInitMfied;
        private string[] _vlFiniMfied;

        private string[] _critereSystem;

        // Used only by ckbisAlloc_Click (child counts), BindDataRepeater, InitMessage and the
        // web-service handler below.
        int TbenfacgeMax;
        /// <summary>
        /// Highest child slot counted as active; it is only raised by ckbisAlloc_Click and never
        /// lowered there.
        /// </summary>
        int TbenfActifMax;
        object _easyQuery;
        string EmailEmploye;
        string EmailCC;
        /// <summary>
        /// Cleared by the web-service handler on both failure and success, so it does not tell the
        /// two apart; _WsReaload does.
        /// </summary>
        bool _WsfoncStatus;
        bool _WsReaload;

        #region métho tous
        /// <summary>
        /// Attached to text boxes so focusing one selects all its text; the cast assumes the sender
        /// is a TextBox.
        /// </summary>
        private void tbIdemType_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();

        }
        #endregion
        #region méthode compteur comme tous
        private void ckbisAlloc_Click(object sender, RoutedEventArgs e)
        {
            var ckbis = sender as CheckBox;
            // Only checkbox names under 12 characters are handled; longer names leave both
            // counters and text boxes unchanged.
            if (ckbis.Name.Length < 12)
            {
                // The last character of the name must be a digit, otherwise int.Parse throws a
                // FormatException.
                int n = int.Parse(ckbis.Name[ckbis.Name.Length - 1].ToString());
                // Slots below 3 are shifted up by one, so names ending in 2 and 3 both give a = 3,
                // while 4 and 5 map to themselves.
                int a = (n < 3) ? (n + 1) : n;
                if (ckbis.IsChecked == true)
                {
                    // Checking raises the active count only when a is above the current active
                    // count and no higher than the allocation count; e.g. with TbenfacgeMax 4 and
                    // TbenfActifMax 2, a = 3 sets it to 3.
                    if (a <= TbenfacgeMax && a > TbenfActifMax)
                    {
                        TbenfActifMax = a;
                    }
                    else if(a < TbenfacgeMax)
                    {
                        MessageBox.Show("Ndla");
                    }
                }
                else if (ckbis.IsChecked == false)
                {
                    // Unchecking lowers the allocation count by one for slots 3, 4 and 5; slot 2
                    // and any other value leave it unchanged.
                    switch (a)
                    {
                        case 5:
                            TbenfacgeMax--; break;
                        case 4:
                            TbenfacgeMax--; break;
                        case 3:
                            TbenfacgeMax--; break;
                        case 2:
                            break;
                    }
                }
                // Both text boxes are refreshed after every handled click, even when no counter
                // changed.
                tbNbrEnfActif.Text = TbenfActifMax.ToString();
                tbNbrEnfAlloc.Text = TbenfacgeMax.ToString();
            }

        }
        #endregion
        #region methode generale
        #region pour Altener les filters tous
        private void AltenlerFilter()
        {
            spListe.Visibility = Visibility.Collapsed;
            spAlerte.Visibility = Visibility.Collapsed;
            spEchecEvoiMail.Visibility = Visibility.Collapsed;
        }
        #endregion



        #region Change Page
        #endregion

        #region fonction en haut
        #region Initialisation fenetre fonction intitialize
        /// <summary>
        /// Initialisation de la fenetre
        /// </summary>

        public Window1()
        {
            InitializeComponent();
        }
        #endregion
        #region  interne

        #region Navigation dans la liste  
        #region Méthodes




        private void BindDataRepeater(CollectionViewSource employeeViewSource)
        {
            if (_easyQuery != null)
            {
                // When no query result is stored, the view source keeps whatever source it already
                // had.
                employeeViewSource.Source = _easyQuery;
            }

        }


        #endregion Méthodes



        #endregion

        #endregion

        #endregion

        #endregion

        #region envuer message comme tous
        #region aux fonction envoie message tous
        /// <summary>
        /// Recipients of the shared message are cleared before the new ones are added; the msg
        /// argument is not used here.
        /// </summary>
        private void InitMessage(string _objt, string msg)
        {
            LeMail.Subject = _objt;
            LeMail.To.Clear();
            LeMail.CC.Clear();
            LeMail.To.Add(EmailEmploye);
            // The CC address is added only when EmailCC differs from the empty string.
            if (EmailCC != "")
            {
                LeMail.CC.Add(EmailCC);
            }

        }

        private void EnvoiMessageSans()
        {

        }


        #endregion
        #endregion


        #region Filtage de données fonction var  tous
        #region fonction item
        private void SupDoublon(ComboBox nomCombo)
        {
            List<string> myVar = new List<string>();

            foreach (var itm in nomCombo.Items)
            {
                myVar.Add(itm.ToString());
            }
            // Keeps an entry only where IndexOf finds it at its own position, so the first
            // occurrence wins and order is kept; ["A","B","A"," "] becomes ["A","B"," "] here.
            List<string> item = (myVar.Where((restit, index) => myVar.IndexOf(restit) == index)).ToList();
            myVar.Clear();
            nomCombo.Items.Clear();
            for (int i = 0; i < item.Count; i++)
            {

                // Blank or whitespace-only entries are dropped during the rebuild, so the example
                // ends as ["A","B"]; items come back as their ToString text, not the original
                // objects.
                if (!string.IsNullOrWhiteSpace(item[i]))
                {
                    nomCombo.Items.Add(item[i]);
                }

            }
        }

        #endregion

        #endregion


        #region web service tous
        private void wsGBDSalairePlus_GetAllVariableTraitFinished(object sender, Salaire_.SalairePlusRef.GetAllVariableTraitFinishedEventArgs e)
        {
            // An error or cancellation returns before e.Result is read and leaves _WsReaload
            // untouched.
            if (e.Error != null || e.Cancelled)
            {
                _WsfoncStatus = false;
                MessageBox.Show("Echec de chargement", "Avertissement");
                return;
            }
            DataTable dt = e.Result;
            _WsfoncStatus = false;
            MessageBox.Show("Fin de chargement", "Avertissement");
            // Set only on the success path, after the status flag has been cleared.
            _WsReaload = true;
        }

        #endregion
        #region Complement au SR
        #region tous



        void generalNet()
        {

        }

        #endregion
        #endregion

        #region Liste  infomatiion fac
        #region fonction generalité
        #region fonction preoccup

        private void dgListe_AutoGeneratingColumn_1(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {

        }

        #endregion



        #endregion
        #endregion
    }
}
