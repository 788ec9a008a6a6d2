/*
 * Runs the pay-closing window. The buttons switch the header panel between viewing and editing,
 * save or delete the closing through one shared ManipCloture helper, and build preview, print and
 * listing output for the closing whose code is in tbleCode. Text and focus events recompute the
 * pay lines: each TextChanged handler recalculates one amount, and leaving a field reruns every
 * tax, contribution and deduction line before GlobalCalcul totals them. Checking ckbSBrutUsed
 * loads the employee and fills in a severance amount. The employee models, numLigne and bMa are
 * shared state that is passed into the fill and report calls.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour Cloture.xaml
    /// </summary>
    public partial class Cloture : Window
    {
        #region ------------------- PROPRIETES  -----------------------------------------------------------------------
        /// <summary>
        /// employesModelSelect is set only when ckbSBrutUsed is checked, and employesModelDernier
        /// only by btNouveau. Until then, both are passed as null to the fill and report calls.
        /// </summary>
        EmployesModel employesModelSelect; EmployesModel employesModelDernier;
        /// <summary>
        /// One helper instance serves the whole window, so flags set on it, such as bIdCode in
        /// btImprimer, persist across later calls.
        /// </summary>
        Classes.ManipCloture ManipCloture = new Classes.ManipCloture();

        EditionConge editionConge = new EditionConge();
        /// <summary>
        /// The print and preview objects are fields, so the same instance is reused and its OutF
        /// and rap are overwritten on every click.
        /// </summary>
        EditionPaie editionPaie = new EditionPaie(); Apercu apercu = new Apercu();

        /// <summary>
        /// Passed by value to every fill and report call. MajorationCalcul can also change it,
        /// because tbTauxMajoration_TextChanged passes it by ref.
        /// </summary>
        public int numLigne;        
        public bool? bMa;
        #endregion

        public Cloture()
        {
            InitializeComponent();
        }



        #region ----------------------------------BOUTTONS---------------------------------------------------------------
        private void btNouveau_Click(object sender, RoutedEventArgs e)
        {
            // New mode disables the CV number, while Modify enables it; this is the only
            // difference in how the two modes set up the panel.
            wpNumCV.IsEnabled = false;//Désactiver le numero de CV
            employesModelDernier = ManipCloture.emp_getDernier_Model();
            ManipCloture.MakeEditBor(wpEntete);
            // Fills the header for a new entry, using the latest employee model fetched on the
            // line above.
            ManipCloture.Entete_ClotureToTextboxes(letous, numLigne, dpDatePaie, cbType, bMa, tbleCode, true, employesModelSelect, employesModelDernier);
          
            btImprimer.IsEnabled = true;
            // While editing, New, Modify and Delete stay disabled until a successful save
            // re-enables them.
            btModifer.IsEnabled = false; btSupprimer.IsEnabled = false; btNouveau.IsEnabled = false;
            btEnregistrer.IsEnabled = true; btApercu.IsEnabled = true; tbPDF.IsEnabled = true; tbListing.IsEnabled = true;
        }

        private void btModifer_Click(object sender, RoutedEventArgs e)
        {
            wpNumCV.IsEnabled = true;//Activer le numero de CV
            ManipCloture.MakeEditBor(wpEntete);            
            btImprimer.IsEnabled = true;
            btModifer.IsEnabled = false; btSupprimer.IsEnabled = false; btNouveau.IsEnabled = false;
            btEnregistrer.IsEnabled = true; btApercu.IsEnabled = true; tbPDF.IsEnabled = true;  tbListing.IsEnabled = true;
        }

        private void btSupprimer_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult msgResult = MessageBox.Show("Voulez-vous vraiment supprimer cet élément ?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
            // Only Yes deletes; No and Cancel both leave the closing untouched.
            if (msgResult == MessageBoxResult.Yes)
            {
                ManipCloture.CloturePaie_Del(tbleCode.Text);
            }
        }

        private void btEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult msgResult = MessageBox.Show("Voulez-vous vraiment enregistrer cet élément ?", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
            if (msgResult == MessageBoxResult.Yes)
            {
                // The second argument tells the save whether the letous element is visible. If the
                // save returns false, nothing is reloaded and the window stays in edit mode.
                if (ManipCloture.CP_Entrer_Modifier(wpEntete, letous.Visibility == Visibility.Visible))
                {
                    // After a successful save the fields are refilled, and MakeEditBor is called
                    // with true. This is the only place true is passed, unlike the edit-entry
                    // calls.
                    ManipCloture.ClotureToTextboxesX(letous, numLigne, dpDatePaie, cbType, bMa, tbleCode, true, employesModelSelect, employesModelDernier);
                    ManipCloture.MakeEditBor(wpEntete, true);

                    btImprimer.IsEnabled = true; 
                    btModifer.IsEnabled = true; btSupprimer.IsEnabled = true; btNouveau.IsEnabled = true;
                    btEnregistrer.IsEnabled = false; btApercu.IsEnabled = true; tbPDF.IsEnabled = true; tbListing.IsEnabled = true;
                }
            }
        }

        private void btApercu_Click(object sender, RoutedEventArgs e)
        {
            Classes.DatasYear dy = new Classes.DatasYear();
            // Without a chosen pay date the preview does nothing. The pay year is loaded before
            // the report is built.
            if (dpDatePaie.SelectedDate == null) return;
            dy.RecupAnnee(dpDatePaie.SelectedDate.Value.Year);
            ////GÉNÉRATION DE L'APERCU 
            //------- On récupère l'entête de la table
            Classes.Entete entete = new Classes.Entete(); Classes.EnteteModel enteteModel = new Classes.EnteteModel();            
            enteteModel = entete.entete_Selectionner_Model();            
            //------- On récupère le clôture à afficher dans l'apercu
            ManipCloture.CloturePaie cloturePaie = new ManipCloture.CloturePaie();
            ManipCloture.CloturePaieModel clotureModel = new ManipCloture.CloturePaieModel(); 
            // The closing is looked up by the code text, and its CldBoolPeriode flag picks the
            // report layout below.
            clotureModel = cloturePaie.CloturePaie_Select_Model(tbleCode.Text);
            //------ ON DÉFINI LE FICHIER RAPPORT À UTILISER
            if (clotureModel.CldBoolPeriode) { string PathOut = "Locale/brouillard.rdlc"; apercu.OutF = PathOut; apercu.rap = "CloturePaie"; }
            else { string PathOut = "Locale/brouillardP.rdlc"; apercu.OutF = PathOut; apercu.rap = "CloturePaie"; }
            //------- Récupération de l'apercu
            apercu.BrouillardPaiement_Rapport(entete, enteteModel, dpDatePaie, cbType, bMa, tbleCode, true, employesModelSelect, employesModelDernier);
        }
        #endregion



        #region------------------------------------ EVENEMENTS ---------------------------------------------------------
        ///------------- EVENEMENT POUR LE CALCUL (OPERATION MAJORATION)
        private void tbTauxMajoration_TextChanged(object sender, TextChangedEventArgs e)
        {
            // GotFocus registers the focused box through str_DictionnaireADD, and each TextChanged
            // handler calls str_DictionnaireVerif before its own single calculation.
            ManipCloture.str_DictionnaireVerif();
            ManipCloture.MajorationCalcul(tbTauxMajoration, tbSalaireBase, tbRevenuSB, ref numLigne);
        }
        private void tbRevenuHeureSup_TextChanged(object sender, TextChangedEventArgs e)
        {
            ManipCloture.str_DictionnaireVerif();
            ManipCloture.HeureSupCalcul(tbBaseHeureSup, tbRevenuHeureSup);
        }
        private void tbTauxPrime_TextChanged(object sender, TextChangedEventArgs e)
        {
            ManipCloture.str_DictionnaireVerif();
            ManipCloture.PrimeCalcul(tbTauxPrime, tbBasePrime, tbRevenuPR);
        }

        //-------------- ACTION GOTFOUCS
        private void tbToReload_GotFocus(object sender, RoutedEventArgs e)
        {
            ManipCloture.str_DictionnaireADD(sender as TextBox);            
        }

        //-------------- ACTION LOSTFOUCS
        private void tbReload_LostFocus(object sender, RoutedEventArgs e)
        {
            ManipCloture.ImpotCalcul(tbBaseImpot, tbRetenuImpot);// CE CALCUL RESTE LE PRIORITAIRE (POUR TOUTES LES SITUATIONS)
            // The three extra ITS lines each pass their fixed label and the same two numeric
            // arguments to ImpotCalcul.
            ManipCloture.ImpotCalcul(tbBaseImpot2, tbRetenuImpot2, tbNomImpo2 , "ITS PRIME", 0, 0.15);
            ManipCloture.ImpotCalcul(tbBaseImpot3, tbRetenuImpot3, tbNomImpo3, "ITS IND.", 0, 0.15);
            ManipCloture.ImpotCalcul(tbBaseImpot4, tbRetenuImpot4, tbNomImpo4, "ITS HEURE SUP", 0, 0.15);
            ManipCloture.CotisationCalcul(tbBaseCotiz, tbRetenuCotizEmp, tbRetenuCotizPat, tbTauxCotizEmp, tbTauxCotizPat);            
            // The second to fourth contribution rows each get a default name, "COTIZ 002" to
            // "COTIZ 004". The first row uses the overload without a name.
            ManipCloture.CotisationCalcul(tbBaseCotiz2, tbRetenuCotizEmp2, tbRetenuCotizPat2, tbTauxCotizEmp2, tbTauxCotizPat2, tbNomCotiz2, "COTIZ 002");
            ManipCloture.CotisationCalcul(tbBaseCotiz3, tbRetenuCotizEmp3, tbRetenuCotizPat3, tbTauxCotizEmp3, tbTauxCotizPat3, tbNomCotiz3, "COTIZ 003");
            ManipCloture.CotisationCalcul(tbBaseCotiz4, tbRetenuCotizEmp4, tbRetenuCotizPat4, tbTauxCotizEmp4, tbTauxCotizPat4, tbNomCotiz4, "COTIZ 004");
            ManipCloture.RetenueCalcul(tbRevenuId);            
            ManipCloture.RetenueCalcul(tbRevenuIdL, "Licenciement"); 
            ManipCloture.RetenueCalcul(tbRevenuIdT, "Préavis");
            // The overtime, advance and contribution rows pass the text of their name box as the
            // label, so an empty name box gives an empty label.
            ManipCloture.RetenueCalcul(tbRevenuIdHS1, tbNomHeureSup1.Text);
            ManipCloture.RetenueCalcul(tbRevenuIdHS2, tbNomHeureSup2.Text);
            ManipCloture.RetenueCalcul(tbRevenuIdHS3, tbNomHeureSup3.Text);
            ManipCloture.RetenueCalcul(tbRevenuIdHS4, tbNomHeureSup4.Text);
            ManipCloture.HeureSupCalcul(tbBaseHeureSup, tbRevenuHeureSup);
            ManipCloture.RetenueCalcul(tbRevenuAutreAvan1, tbNomAutreAvan1.Text);
            ManipCloture.RetenueCalcul(tbRevenuAutreAvan2, tbNomAutreAvan2.Text);
            ManipCloture.RetenueCalcul(tbRevenuAutreAvan3, tbNomAutreAvan3.Text);
            ManipCloture.RetenueCalcul(tbRevenuIdR);
            ManipCloture.RetenueCalcul(tbRevenuIdI);
            ManipCloture.RetenueCalcul(tbRetenuCotizEmp, tbNomCotiz.Text);
            ManipCloture.RetenueCalcul(tbRetenuCotizEmp2, tbNomCotiz2.Text);
            ManipCloture.RetenueCalcul(tbRetenuCotizEmp3, tbNomCotiz3.Text);
            ManipCloture.RetenueCalcul(tbRetenuCotizEmp4, tbNomCotiz4.Text);
            // These deduction rows also pass a base and a rate box, unlike the calls above, which
            // pass only the amount and the label.
            ManipCloture.RetenueCalcul(tbTRetenue, tbRetenue.Text, tbBaseRetenue, tbTauxRetenue);
            ManipCloture.RetenueCalcul(tbRetenuAvance, tbNomAvance.Text, tbBaseAvance, tbTauxRemAvance);
            ManipCloture.RetenueCalcul(tbRetenuAutreRetenu1, tbNomAutreRetenu1.Text, tbBaseAutreRetenu1, tbTauxAutreRetenu1);
            ManipCloture.RetenueCalcul(tbRetenuAutreRetenu2, tbNomAutreRetenu2.Text, tbBaseAutreRetenu2, tbTauxAutreRetenu2);
            ManipCloture.RetenueCalcul(tbRetenuAutreRetenu3, tbNomAutreRetenu3.Text, tbBaseAutreRetenu3, tbTauxAutreRetenu3);
            ManipCloture.RetenueCalcul(tbRetenuRetNature, "RET NATURE", tbBaseRetNature, tbTauxRetNature);
            ManipCloture.RetenueCalcul(tbRetenuRetAbsence, "RET ABSENCE", tbBaseRetAbsence, tbTauxRetAbsence);
            // GlobalCalcul runs last, so the totals for each panel and the net pay read the line
            // amounts just recalculated above.
            ManipCloture.GlobalCalcul(spAutIdFix, spAutIdVar , spCotization, spImpot, spRetenue, spHeureSup, spAutreAvan, spAutRet,  
            lbPsalariale, lbCodePeriode, lbPpatronale, lbConventionC, lbCouT, lbChargePat, lbSalBrut, lbChargSal, lbImpot, lbHeureSup, lbNetPaye,
            tbCoutTotalP, tbChargePatP, tbSalaireBruteP, tbChargeEmpP, tbImpotP, tbHeureSupP,
            tbCoutTotalC, tbChargePatC, tbSalaireBruteC, tbChargeEmpC, tbImpotC, tbHeureSupC, tbNetP, tbNetC);
        }

        ///-------------CALCUL DES IDEMNITÉS DE DÉPART EN CAS DE LICENCIEMENT
        private void ckbSBrutUsed_Checked(object sender, RoutedEventArgs e)
        {
            string M = tbMotifFin.Text; DateTime res; DateTime emb;
            // Loads the employee shown in the matricule box and keeps the model for the report
            // calls.
            employesModelSelect = ManipCloture.chargerMatricule(tbMatricule, tbNom, tbSecu, tbCatg, tbStatut, tbFonction, tbDeptEmp, tbAnciennete, dpDateCongeEmp, tbJoursCongesEmp, tbNbrCharge, tbNumBank);
            // If the last-salary date or the return-from-leave date is missing, or the end reason
            // is empty, the last-salary date falls back to the end date.
            if (dpDateDerSal.SelectedDate == null || dpDateRetCong.SelectedDate == null || tbMotifFin.Text.Length == 0) { dpDateDerSal.SelectedDate = dpDateFin.SelectedDate; };
            // Convert.ToDateTime of a null selection gives DateTime.MinValue. Because res and emb
            // are out parameters of the next call, these values are replaced by the call's
            // results.
            res = Convert.ToDateTime(dpDateDerSal.SelectedDate); emb = Convert.ToDateTime(dpDateEntree.SelectedDate);

            Classes.ManipEmploye manipEmploye = new Classes.ManipEmploye(); double licenTotal = 0;
            // M is passed by ref, so the call can change the end-reason text it works from.
            manipEmploye.CalculIndemLicencmntSimpl(employesModelSelect, ref M, out licenTotal, out res, out emb);
            // The base copies the reference salary, and the rate is fixed at 0.1. Convert.ToString
            // follows the current culture, so under a French culture the box shows "0,1".
            tbIndemnite.Text = licenTotal.ToString(); tbBaseIndem.Text = tbSalaireRef.Text; tbTauxIndem.Text = Convert.ToString(0.1);
        }

        private void ckbSBrutUsed_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking clears only the indemnity amount; the base and rate are reset to the same
            // values as when checking.
            tbIndemnite.Text = ""; tbBaseIndem.Text = tbSalaireRef.Text; tbTauxIndem.Text = Convert.ToString(0.1);
        }

        #endregion

        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            // The eighth character of the connection string decides the flag: "N" sets bIdCode to
            // true, and any other character sets it to false. Substring throws if the string is
            // shorter than eight characters.
            ConnSimple cs = new ConnSimple(); if (cs.chaine.Substring(7, 1) == "N") ManipCloture.bIdCode = true; else ManipCloture.bIdCode = false;
            ///-----------------------------------------            
            Classes.DatasYear dy = new Classes.DatasYear();
            // This has the same pay-date precondition as the preview: printing without a selected
            // date does nothing.
            if (dpDatePaie.SelectedDate == null) return;
            dy.RecupAnnee(dpDatePaie.SelectedDate.Value.Year);
            ////GÉNÉRATION DE L'APERCU 
            //------- On récupère l'entête de la table
            Classes.Entete entete = new Classes.Entete(); Classes.EnteteModel enteteModel = new Classes.EnteteModel();
            enteteModel = entete.entete_Selectionner_Model();
            //------- On récupère le clôture à afficher dans l'apercu
            ManipCloture.CloturePaie cloturePaie = new ManipCloture.CloturePaie();
            ManipCloture.CloturePaieModel clotureModel = new ManipCloture.CloturePaieModel();
            clotureModel = cloturePaie.CloturePaie_Select_Model(tbleCode.Text);
            //------ ON DÉFINI LE FICHIER RAPPORT À UTILISER            
            if (clotureModel.CldBoolPeriode) { string PathOut = "Locale/brouillard.rdlc"; editionPaie.OutF = PathOut; editionPaie.rap = "CloturePaie"; }

                else { string PathOut = "Locale/brouillardP.rdlc"; editionPaie.OutF = PathOut; editionPaie.rap = "CloturePaie"; }
            //------- Impression
            btImprimer.IsEnabled = false; 
             // The print button and the main window are disabled while the report call runs, so
             // they cannot be clicked again until it returns.
             Application.Current.MainWindow.IsEnabled = false;
            editionPaie.BrouillardPaiement_Rapport(entete, enteteModel, dpDatePaie, cbType, bMa, tbleCode, true, employesModelSelect, employesModelDernier);
            btImprimer.IsEnabled = true;
            Application.Current.MainWindow.IsEnabled = true;
        }


        private void btDetIndem_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the indemnity dialog closes.
            editionConge.indemCalcul.ShowDialog();
            // The checkbox is updated only when the dialog reports IsLostFocus. Changing IsChecked
            // raises the Checked or Unchecked handler, which fills or clears the indemnity amount.
            if (editionConge.indemCalcul.IsLostFocus) ckbSBrutUsed.IsChecked = editionConge.indemCalcul.BUsed;
        }

        private void tbListing_Click(object sender, RoutedEventArgs e)
        {
            // When Save is disabled (not editing), the listing is generated directly. Otherwise
            // the Cloture_Moment dialog is shown first, with ListingForm set and the current code,
            // and the listing is generated after it closes.
            if (btEnregistrer.IsEnabled == false) { ManipCloture.GenererListing(tbleCode.Text, sender); return; }
            Cloture_Moment m = new Cloture_Moment();
            m.ListingForm = true;
            m.IdCode = tbleCode.Text; 
            m.ShowDialog();
            ManipCloture.GenererListing(tbleCode.Text, sender);
        }
    }
}
