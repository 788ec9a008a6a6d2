/*
 * Fills the main window with the company header, the user's rights and the captions chosen in the
 * settings, and provides helpers for numbering, rounding, the payslip month buttons and the
 * end-of-contract alert. LierParam reads the company fields, the logged-in user, the caption table
 * mesNom and the employee table mesEmp, so those must be loaded before it runs. It also fills the
 * parallel arrays _nomModified and _critereSystem. AlerteFinContrat fills _vlInitMfied in the same
 * column order as _critereSystem. GestionBulletin reads the payroll table mesTrait for one
 * employee. Every method catches its own exceptions, so a failure shows up as unfilled or
 * unchanged controls rather than a crash.
 */
namespace Salaire_
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public partial class Window1 : Window
    {
        /// <summary>
        /// Copies the settings onto the shared header, which has a main and a BIS copy of each
        /// label, and onto the buttons the user may use. It then applies custom captions, counts
        /// active staff and lists contracts ending soon, in that order.
        /// </summary>
        private void LierParam()
        {
            try
            {
                // A relative or absolute path is accepted. If building the image throws, the catch
                // uses the bundled placeholder logo and tells the user to point to the logo's new
                // location.
                this.imgLogoS.Source = new BitmapImage(new Uri(this._chLogo, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                // The placeholder keeps imgLogoS non-null, so the copy to imgLogoSBIS below still
                // has a source.
                this.imgLogoS.Source = new BitmapImage(new Uri(@"Resources\logoToReplace.png", UriKind.RelativeOrAbsolute));
                MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres.", "Salaire+ : Paramètres", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            // Any exception in this block is swallowed, and every assignment after the failing
            // line is skipped. For example, a non-numeric ForfaitSMS leaves all the permission
            // buttons below in their previous state.
            try
            {
                this.imgLogoS.ToolTip = this._nomS.ToUpper() + " " + this._raisonS.ToUpper();
                this.imgLogoSBIS.Source = this.imgLogoS.Source;
                // Only the first four characters of the legal form are kept. For example, name
                // "Alpha" with legal form "SARLU" gives "Alpha SARL". An empty legal form gives
                // the bare name.
                this.lbNomSociete.Content = (this._raisonS != "") ? (this._nomS + " " + this._raisonS.Substring(0, Math.Min(4, this._raisonS.Length))) : this._nomS;
                // This appends to the value set on the line above, so the two lines must stay in
                // this order. The BIS label then copies the finished text.
                this.lbNomSociete.Content = this.lbNomSociete.Content + ", " + this._AdressS;
                this.lbNomSocieteBIS.Content = this.lbNomSociete.Content;
                this.lbAdresse.Content = "BP : " + this._Boite;
                this.lbAdresseBIS.Content = this.lbAdresse.Content;
                this.lbContact.Content = "Tel : " + this._TelS;
                this.lbContactBIS.Content = this.lbContact.Content;
                // Only Niger gets the "RCCM" prefix. Every other country shows a plain "N° :"
                // before the same RCCM / NIF pair.
                this.lbRCCM.Content = (this._lePays == "Niger") ? ("RCCM N° : " + this._rccm + " / " + this._nif) : ("N° : " + this._rccm + " / " + this._nif);
                this.lbNIF.Content = "NIF : " + this._nif;
                // These are exact-name tests, so any country not listed, including one whose name
                // only contains "ivoire", falls through to "CNSS N° :".
                this.lbNumSSS.Content = (this._lePays == "Mali") ? ("INPS N° : " + this._numSecu) : (this._lePays == "Sénégal") ? ("IPRES N° : " + this._numSecu) : (this._lePays == "Algérie") ? ("CNAS N° : " + this._numSecu) : (this._lePays == "Cameroun") ? ("CNPS N° : " + this._numSecu) : ("CNSS N° : " + this._numSecu);
                // Unlike lbNumSSS, this caption also tests Contains("ivoire") and gives it the
                // CNPS caption. A custom AffSecu caption from mesNom later replaces whatever is
                // chosen here.
                this.lbSecu.Content = (this._lePays == "Mali") ? "N° INPS :" : (this._lePays == "Sénégal") ? "N° IPRES :" : (this._lePays == "Algérie") ? "N° CNAS :" : (this._lePays == "Cameroun" || this._lePays.Contains("ivoire")) ? "N° CNPS :" : "N° CNSS :";
                // The first matching test wins, so the "ivoir" test catches Côte d'Ivoire before
                // the later "ivoire" test is reached. The "tchad" and "congo" tests ignore case,
                // so "Tchad" with a capital matches as well.
                this._indicatif = (this._lePays == "Niger") ? "227" : (this._lePays == "Mali") ? "223" : (this._lePays.Contains("Burkina")) ? "226" : (this._lePays.Contains("ivoir")) ? "225" : (this._lePays == "Sénégal") ? "221" : (this._lePays == "Benin") ? "229" : (this._lePays == "Togo") ? "228" : (this._lePays == "Maroc") ? "212" : (this._lePays == "Algérie") ? "213" : (this._lePays.Contains("Tunis")) ? "216" : (this._lePays.ToLower().Contains("tchad")) ? "235" : (this._lePays.ToLower().Contains("congo")) ? "243" : (this._lePays == "Cameroun") ? "237" : (this._lePays == "Centrafrique") ? "236" : (this._lePays.Contains("ivoire")) ? "225" : "33";
                // An empty setting gives a quota of 20. A non-numeric one makes int.Parse throw,
                // which jumps to the outer catch.
                this._forfait = (!string.IsNullOrEmpty(varsGlobe.ForfaitSMS)) ? int.Parse(varsGlobe.ForfaitSMS) : 20;
                this.lbForfait.Content = "Forfait : " + this._forfait;
                // Without an SMS gateway in connexion_data.xml, the send button goes to the mail.
                this.btEnvoyer2.IsEnabled = !string.IsNullOrEmpty(ConnexionDATA._smsGateway);
                this.tbFrom2.Text = this._nomS;
                // The combined ID line is built from the already-filled RCCM and social-security
                // labels, so it must follow them.
                this.lbIDBIS.Content = this.lbRCCM.Content + " || " + this.lbNumSSS.Content;
                this.btPlannig.IsEnabled = this._Lutilisateur._AcesSuivi;
                this.btCV.IsEnabled = this._Lutilisateur._AcesCV;
                // Contracts need three rights at once: contracts, salaries and benefits. Missing
                // any one of them disables the button.
                this.btContrat.IsEnabled = this._Lutilisateur._AcesContrat && this._Lutilisateur._AcesSalaire && this._Lutilisateur._AcesAvantage;
                this.btTraitSalaire.IsEnabled = this._Lutilisateur._AcesTraitS && this._Lutilisateur._AcesSalaire && this._Lutilisateur._AcesAvantage;
                this.tbListing.IsEnabled = this.btTraitSalaire.IsEnabled;
                this.wpLesSalaires.IsEnabled = this.btTraitSalaire.IsEnabled;
                this.biRenum.IsEnabled = this._Lutilisateur._AcesSalaire;
                this.btNouveau.IsEnabled = this._Lutilisateur._AcesAjoutP;
                this.btModifer.IsEnabled = this._Lutilisateur._AcesModifP;
                this.btSupprimer.IsEnabled = this.btModifer.IsEnabled;
                this.btvaliderSoumi.IsEnabled = this.btModifer.IsEnabled;
                this.btAjoutEnf.IsEnabled = this.btNouveau.IsEnabled;
                this.btValiderEnf.IsEnabled = this.btModifer.IsEnabled;
                // Salary processing additionally requires the right to add employees. This
                // overwrites the value computed above, after the listing and panel have already
                // copied it.
                this.btTraitSalaire.IsEnabled = this._Lutilisateur._AcesAjoutP ? this.btTraitSalaire.IsEnabled : false;
                // Without the benefits right, the benefit panels are hidden rather than collapsed,
                // so they still take up their layout space.
                this.wpIdemP.Visibility = this._Lutilisateur._AcesAvantage ? Visibility.Visible : Visibility.Hidden;
                this.wpIdemD.Visibility = this._Lutilisateur._AcesAvantage ? Visibility.Visible : Visibility.Hidden;
                this.biReten.IsEnabled = this._Lutilisateur._AcesAvance;
                // Each caption is replaced only when its column holds text, and " :" is appended.
                // If mesNom has several rows, a later non-empty value overrides an earlier one.
                foreach (DataRow row in this.mesNom.AsEnumerable())
                {
                    this.lbSecu.Content = !string.IsNullOrEmpty(row["AffSecu"].ToString()) ? (row["AffSecu"].ToString() + " :") : this.lbSecu.Content;
                    this.lbPrime.Content = !string.IsNullOrEmpty(row["AffPrime"].ToString()) ? (row["AffPrime"].ToString() + " :") : this.lbPrime.Content;
                    this.lbLog.Content = !string.IsNullOrEmpty(row["AffIndemL"].ToString()) ? (row["AffIndemL"].ToString() + " :") : this.lbLog.Content;
                    this.lbTransp.Content = !string.IsNullOrEmpty(row["AffIndemT"].ToString()) ? (row["AffIndemT"].ToString() + " :") : this.lbTransp.Content;
                    this.lbExpat.Content = !string.IsNullOrEmpty(row["AffIndemE"].ToString()) ? (row["AffIndemE"].ToString() + " :") : this.lbExpat.Content;
                    this.lbResp.Content = !string.IsNullOrEmpty(row["AffIndemR"].ToString()) ? (row["AffIndemR"].ToString() + " :") : this.lbResp.Content;
                    this.lbRisq.Content = !string.IsNullOrEmpty(row["AffIndemI"].ToString()) ? (row["AffIndemI"].ToString() + " :") : this.lbRisq.Content;
                    this.lbAut1.Content = !string.IsNullOrEmpty(row["AffIndemA"].ToString()) ? (row["AffIndemA"].ToString() + " :") : this.lbAut1.Content;
                    this.lbAut2.Content = !string.IsNullOrEmpty(row["AffIndemU"].ToString()) ? (row["AffIndemU"].ToString() + " :") : this.lbAut2.Content;
                    this.lbAut3.Content = !string.IsNullOrEmpty(row["AffIndem3"].ToString()) ? (row["AffIndem3"].ToString() + " :") : this.lbAut3.Content;
                    this.lbAut4.Content = !string.IsNullOrEmpty(row["AffIndem4"].ToString()) ? (row["AffIndem4"].ToString() + " :") : this.lbAut4.Content;
                    this.lbRetAv.Content = !string.IsNullOrEmpty(row["AffAvance"].ToString()) ? (row["AffAvance"].ToString() + " :") : this.lbRetAv.Content;
                    this.label23.Content = !string.IsNullOrEmpty(row["AffAssurance"].ToString()) ? (row["AffAssurance"].ToString() + " :") : this.label23.Content;
                    // label12 is rebuilt from a fixed prefix on every row. With no custom
                    // insurance caption it reads "Avance sur salaire et assurance".
                    this.label12.Content = "Avance sur salaire et ";
                    this.label12.Content += !string.IsNullOrEmpty(row["AffAssurance"].ToString()) ? row["AffAssurance"].ToString() : "assurance";
                    this.lbSoumiImpot1.Content = !string.IsNullOrEmpty(row["AffITSRetenuEmpP1"].ToString()) ? row["AffITSRetenuEmpP1"].ToString() + " :" : this.lbSoumiImpot1.Content;
                    this.lbSoumiImpot2.Content = !string.IsNullOrEmpty(row["AffITSRetenuEmpP2"].ToString()) ? row["AffITSRetenuEmpP2"].ToString() + " :" : this.lbSoumiImpot2.Content;
                    this.lbSoumiImpot3.Content = !string.IsNullOrEmpty(row["AffITSRetenuEmpP3"].ToString()) ? row["AffITSRetenuEmpP3"].ToString() + " :" : this.lbSoumiImpot3.Content;
                    // The caption is normalised before " :" is added. For example, "Cotisation
                    // employé" becomes "Cotisation employe", then "COTISATION EMPLOYE", then
                    // "COTISATION ". "EMPLOYE" is removed before "EMP" so that no stray "LOYE" is
                    // left behind.
                    this.lbSoumiCotiz1.Content = !string.IsNullOrEmpty(row["AffCRetenuEmpP1"].ToString()) ? (row["AffCRetenuEmpP1"].ToString().Replace("é", "e").ToUpper().Replace("EMPLOYE", "").Replace("EMP", "") + " :") : this.lbSoumiCotiz1.Content;
                    this.lbSoumiCotiz2.Content = !string.IsNullOrEmpty(row["AffCRetenuEmpP2"].ToString()) ? (row["AffCRetenuEmpP2"].ToString().Replace("é", "e").ToUpper().Replace("EMPLOYE", "").Replace("EMP", "") + " :") : this.lbSoumiCotiz2.Content;
                    this.lbSoumiCotiz3.Content = !string.IsNullOrEmpty(row["AffCRetenuEmpP3"].ToString()) ? (row["AffCRetenuEmpP3"].ToString().Replace("é", "e").ToUpper().Replace("EMPLOYE", "").Replace("EMP", "") + " :") : this.lbSoumiCotiz3.Content;
                    this.lbSoumiCotiz4.Content = !string.IsNullOrEmpty(row["AffCRetenuEmpP4"].ToString()) ? (row["AffCRetenuEmpP4"].ToString().Replace("é", "e").ToUpper().Replace("EMPLOYE", "").Replace("EMP", "") + " :") : this.lbSoumiCotiz4.Content;
                }
                try
                {
                    // An employee counts as active with no exit date (DBNull reads as null through
                    // Field<object>) or with an exit date today or later.
                    var mesEmpActif = from emp in this.mesEmp.AsEnumerable()
                                      where ((emp.Field<object>("DateSortieEmp") == null) || (emp.Field<DateTime>("DateSortieEmp") >= DateTime.Today))
                                      select emp;
                    // This shows active employees against the total row count. For example, 12 of
                    // 15 rows active gives "12 ACTIFS / 15".
                    this.lbEmploye.Content = "GRH | EMPLOYES : " + mesEmpActif.Count() + " ACTIFS / " + this.mesEmp.Rows.Count;
                    // From the active set, only exit dates less than 101 days away are kept,
                    // soonest first. Because the active filter already drops past dates, perime
                    // ranges from 0 to just under 101.
                    var mesEmpEnFin = from emp in mesEmpActif
                                      where ((emp.Field<object>("DateSortieEmp") != null) && ((emp.Field<DateTime>("DateSortieEmp") - DateTime.Today).TotalDays < 101.0))
                                      orderby emp.Field<DateTime>("DateSortieEmp")
                                      select new {
                                          idemp = emp.Field<string>("NumMatricule"),
                                          nomEmp = emp.Field<string>("NomEmp") + " " + emp.Field<string>("PrenomEmp"),
                                          perime = (emp.Field<DateTime>("DateSortieEmp") - DateTime.Today).TotalDays,
                                          motif = emp.Field<string>("MotifSortieEmp")
                                      };
                    // The query is deferred. The grid and the Count() on the next line each
                    // enumerate it again and re-read DateTime.Today.
                    this.dgAlerteFin.ItemsSource = mesEmpEnFin;
                    // The alert panel is collapsed when no contract ends within the window. If any
                    // step here throws, the empty catch leaves the panel and grid as they were.
                    this.spAlerte.Visibility = (mesEmpEnFin.Count() > 0) ? Visibility.Visible : Visibility.Collapsed;
                }
                catch (Exception)
                {
                }
                // The attachment folder can be edited only with the salary-processing right.
                this.tbDossier.IsEnabled = this._Lutilisateur._AcesTraitS;
                this.tbDossier.Text = this._dossierFileAttach;
                // The card generator is given the current year and the same logo path that was
                // tried above.
                lesCarte._annees = DateTime.Today.Year.ToString();
                lesCarte._logoCarte = this._chLogo;
                // These captions are read after the mesNom loop, so any custom captions are
                // captured. Entries 12 to 14 stay null, and "Avg Nature" is a fixed caption.
                this._nomModified = new string[15] { "Base salaire", this.lbPrime.Content.ToString(), this.lbLog.Content.ToString(), this.lbTransp.Content.ToString(), this.lbExpat.Content.ToString(), this.lbResp.Content.ToString(), "Avg Nature", this.lbRisq.Content.ToString(), this.lbAut1.Content.ToString(), this.lbAut2.Content.ToString(), this.lbAut3.Content.ToString(), this.lbAut4.Content.ToString(), null, null, null };
                // These are the employee column names, in the order AlerteFinContrat uses to fill
                // _vlInitMfied. Entries 12 to 14 are null, so both arrays have the same length of
                // 15.
                this._critereSystem = new string[15] { "SalaireBaseEmp", "PrimeEmp", "IndLogEmp", "IndTransEmp", "IndExpatEmp", "IndRespEmp", "AvNature", "AutreInd1", "AutreInd2", "AutreInd3", "AutreInd4", "AutreInd5", null, null, null };
                try
                {
                    // The caption comes from the first row of tb_ccoutNomenc. A missing table, row
                    // or column throws and is silently ignored, leaving label4S unchanged.
                    this.label4S.Content = this.dsEmp.Tables["tb_ccoutNomenc"].Rows[0]["Projet"] + " :";
                }
                catch (Exception)
                {
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when int.Parse accepts the text. For example, "0042" is true, while
        /// "12.5", "abc", null and values beyond the Int32 range are false.
        /// </summary>
        public bool IsNumeric(string leString)
        {
            try
            {
                int.Parse(leString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rounds a float to a whole number, judged on the first two decimals. Below .46 it rounds
        /// down, above .54 it rounds up, and from .46 to .54 it goes to the even neighbour. The
        /// result is returned as text.
        /// </summary>
        private string float_to_int(float _lefloat)
        {
            // The cast truncates toward zero. For negative input the fraction below is negative
            // and always under 46, so -2.7 gives "-2".
            int num = (int)_lefloat;
            try
            {
                float num2 = (_lefloat - num) * 100f;
                // Worked examples: 2.50 gives 2 (even), 3.50 gives 4, 7.47 gives 8 because 7 is
                // odd, and 7.40 gives 7. The fraction is computed in float, so a value like 2.46
                // may land just below or above 46.
                num += (num2 < 46f) ? 0 : ((num2 > 54f) ? 1 : ((num % 2) == 0 ? 0 : 1));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + "Erreur survenue lors de le l'arrondi", "Salaire+ : Construction format affichage", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return num.ToString();
        }

        /// <summary>
        /// Produces the next identifier after lenum, keeping its prefix and its zero-padded width.
        /// If the input cannot be incremented, it returns "SKY0001".
        /// </summary>
        public string IncrementNum(string lenum)
        {
            var vaRetour = "SKY0001";
            var _ningore = "";
            try
            {
                // A fully numeric input is incremented in place. For example, "0099" uses the
                // format "0000" and gives "0100". "999" gives "1000", because the format sets a
                // minimum width, not a maximum.
                if (this.IsNumeric(lenum))
                {
                    for (int i = 0; i < lenum.Length; i++)
                        _ningore = _ningore + "0";
                    vaRetour = (int.Parse(lenum) + 1).ToString(_ningore);
                }
                else
                {
                    // Otherwise the count of non-digit characters, wherever they sit, is taken as
                    // the length of the prefix.
                    int taille = lenum.Length;
                    int cpt = 0;
                    foreach (char caractere in lenum)
                    {
                        if (!Char.IsDigit(caractere))
                            cpt += 1;
                    }

                    for (int i = 0; i < lenum.Length - cpt; i++)
                        _ningore = _ningore + "0";
                    // For example, "EMP0042" has 3 non-digits, so "0042" is incremented to "0043",
                    // giving "EMP0043". If letters appear after digits, as in "A12B3", the tail
                    // "2B3" fails to parse. An all-letter or empty input leaves an empty tail,
                    // which also fails to parse.
                    vaRetour = lenum.Substring(0, cpt) + (int.Parse(lenum.Substring(cpt, taille - cpt)) + 1).ToString(_ningore);
                }
            }
            catch (Exception)
            {
                if (vaRetour != "SKY0001")     
                    MessageBox.Show("Vous ne pouvez pas avoir des numéros automatiques avec ce type de numéro...\n--------------\nDésactivez cela dans les paramètres", "Salaire+ : Numéro automatique", MessageBoxButton.OK, MessageBoxImage.Hand);             
            }
            // Every failing path throws before vaRetour is reassigned, so the caller receives
            // "SKY0001" rather than an exception.
            return vaRetour;
        }

        /// <summary>
        /// Sets up the twelve month buttons for one employee from their payroll rows in mesTrait. A
        /// month that has a payslip becomes clickable and is tagged with its period code.
        /// </summary>
        private void GestionBulletin(string _codeEmp)
        {
            try
            {

                // Rows are matched on CodeEmp, which must equal _codeEmp exactly.
                var prms = from _np in this.mesTrait.AsEnumerable()
                           where (_np.Field<string>("CodeEmp") == _codeEmp)
                           select _np;
                var _not = "";
                int _notm = 0;
                int _mois = 0;
                // Every month starts disabled, full height (46), with its secondary button hidden
                // (height 0). This reset keeps state from a previous employee from leaking into
                // this one.
                this.bt01.IsEnabled = false;
                this.bt02.IsEnabled = false;
                this.bt03.IsEnabled = false;
                this.bt04.IsEnabled = false;
                this.bt05.IsEnabled = false;
                this.bt06.IsEnabled = false;
                this.bt07.IsEnabled = false;
                this.bt08.IsEnabled = false;
                this.bt09.IsEnabled = false;
                this.bt10.IsEnabled = false;
                this.bt11.IsEnabled = false;
                this.bt12.IsEnabled = false;
                this.bt01.Height = 46;
                this.bt01bis.Height = 0;
                this.bt02.Height = 46;
                this.bt02bis.Height = 0;
                this.bt03.Height = 46;
                this.bt03bis.Height = 0;
                this.bt04.Height = 46;
                this.bt04bis.Height = 0;
                this.bt05.Height = 46;
                this.bt05bis.Height = 0;
                this.bt06.Height = 46;
                this.bt06bis.Height = 0;
                this.bt07.Height = 46;
                this.bt07bis.Height = 0;
                this.bt08.Height = 46;
                this.bt08bis.Height = 0;
                this.bt09.Height = 46;
                this.bt09bis.Height = 0;
                this.bt10.Height = 46;
                this.bt10bis.Height = 0;
                this.bt11.Height = 46;
                this.bt11bis.Height = 0;
                this.bt12.Height = 46;
                this.bt12bis.Height = 0;
                // If several rows map to the same month, the last one processed sets the Tag.
                foreach (DataRow row in prms.AsEnumerable())
                {
                    _not = row["CodePeriode"].ToString();
                    // The month is read from the last two characters of the period code. For
                    // example, a code ending "07" gives 7. Any other ending gives 0.
                    _notm = _not.EndsWith("01") ? 1 : _not.EndsWith("02") ? 2 : _not.EndsWith("03") ? 3 : _not.EndsWith("04") ? 4 : _not.EndsWith("05") ? 5 : _not.EndsWith("06") ? 6 : _not.EndsWith("07") ? 7 : _not.EndsWith("08") ? 8 : _not.EndsWith("09") ? 9 : _not.EndsWith("10") ? 10 : _not.EndsWith("11") ? 11 : _not.EndsWith("12") ? 12 : 0;
                    // DatePaieP is parsed for every row, even when the code already gives the
                    // month. An unparsable date throws to the empty catch, and the remaining rows
                    // are not processed.
                    var _date = DateTime.Parse(row["DatePaieP"].ToString());
                    // When the code carries no month, the month of the payment date is used
                    // instead.
                    _mois = _notm == 0 ? _date.Month : _notm;
                    switch (_mois)
                    {
                        case 1:
                            // A month taken from the code enables the main button and stores the
                            // full period code in its Tag for the click handler.
                            if (_notm != 0)
                            {
                                this.bt01.IsEnabled = true;
                                this.bt01.Tag = _not;
                                break;
                            }
                            // A month taken from the date splits the slot into two 23-high halves.
                            // The main button stays disabled unless another row enables it.
                            this.bt01.Height = 23;
                            this.bt01bis.Height = 23;
                            // The secondary button shows characters 5 and 6 of the period code. A
                            // code shorter than 7 characters throws here and ends the loop through
                            // the catch.
                            this.bt01bis.Content = _not.Substring(5, 2);
                            this.bt01bis.Tag = _not;
                            break;

                        case 2:
                            if (_notm != 0)
                            {
                                this.bt02.IsEnabled = true;
                                this.bt02.Tag = _not;
                                break;
                            }
                            this.bt02.Height = 23;
                            this.bt02bis.Height = 23;
                            this.bt02bis.Content = _not.Substring(5, 2);
                            this.bt02bis.Tag = _not;
                            break;

                        case 3:
                            if (_notm != 0)
                            {
                                this.bt03.IsEnabled = true;
                                this.bt03.Tag = _not;
                                break;
                            }
                            this.bt03.Height = 23;
                            this.bt03bis.Height = 23;
                            this.bt03bis.Content = _not.Substring(5, 2);
                            this.bt03bis.Tag = _not;
                            break;

                        case 4:
                            if (_notm != 0)
                            {
                                this.bt04.IsEnabled = true;
                                this.bt04.Tag = _not;
                                break;
                            }
                            this.bt04.Height = 23;
                            this.bt04bis.Height = 23;
                            this.bt04bis.Content = _not.Substring(5, 2);
                            this.bt04bis.Tag = _not;
                            break;

                        case 5:
                            if (_notm != 0)
                            {
                                this.bt05.IsEnabled = true;
                                this.bt05.Tag = _not;
                                break;
                            }
                            this.bt05.Height = 23;
                            this.bt05bis.Height = 23;
                            this.bt05bis.Content = _not.Substring(5, 2);
                            this.bt05bis.Tag = _not;
                            break;

                        case 6:
                            if (_notm != 0)
                            {
                                this.bt06.IsEnabled = true;
                                this.bt06.Tag = _not;
                                break;
                            }
                            this.bt06.Height = 23;
                            this.bt06bis.Height = 23;
                            this.bt06bis.Content = _not.Substring(5, 2);
                            this.bt06bis.Tag = _not;
                            break;

                        case 7:
                            if (_notm != 0)
                            {
                                this.bt07.IsEnabled = true;
                                this.bt07.Tag = _not;
                                break;
                            }
                            this.bt07.Height = 23;
                            this.bt07bis.Height = 23;
                            this.bt07bis.Content = _not.Substring(5, 2);
                            this.bt07bis.Tag = _not;
                            break;

                        case 8:
                            if (_notm != 0)
                            {
                                this.bt08.IsEnabled = true;
                                this.bt08.Tag = _not;
                                break;
                            }
                            this.bt08.Height = 23;
                            this.bt08bis.Height = 23;
                            this.bt08bis.Content = _not.Substring(5, 2);
                            this.bt08bis.Tag = _not;
                            break;

                        case 9:
                            if (_notm != 0)
                            {
                                this.bt09.IsEnabled = true;
                                this.bt09.Tag = _not;
                                break;
                            }
                            this.bt09.Height = 23;
                            this.bt09bis.Height = 23;
                            this.bt09bis.Content = _not.Substring(5, 2);
                            this.bt09bis.Tag = _not;
                            break;

                        case 10:
                            if (_notm != 0)
                            {
                                this.bt10.IsEnabled = true;
                                this.bt10.Tag = _not;
                                break;
                            }
                            this.bt10.Height = 23;
                            this.bt10bis.Height = 23;
                            this.bt10bis.Content = _not.Substring(5, 2);
                            this.bt10bis.Tag = _not;
                            break;

                        case 11:
                            if (_notm != 0)
                            {
                                this.bt11.IsEnabled = true;
                                this.bt11.Tag = _not;
                                break;
                            }
                            this.bt11.Height = 23;
                            this.bt11bis.Height = 23;
                            this.bt11bis.Content = _not.Substring(5, 2);
                            this.bt11bis.Tag = _not;
                            break;

                        case 12:
                            if (_notm != 0)
                            {
                                this.bt12.IsEnabled = true;
                                this.bt12.Tag = _not;
                                break;
                            }
                            this.bt12.Height = 23;
                            this.bt12bis.Height = 23;
                            this.bt12bis.Content = _not.Substring(5, 2);
                            this.bt12bis.Tag = _not;
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks up the employee whose NumIdent equals _codeEmp and shows their name and
        /// contract-end warning. It also stores their current pay components and flags an expired
        /// identity document.
        /// </summary>
        private void AlerteFinContrat(string _codeEmp)
        {
            try
            {
                // The warning is cleared first, so an employee without an exit date shows none.
                this.lbAlerteFinContrat.Content = "";
                var dateSortie = "";
                var Statut = "";
                var matricule = "";
                var nomemp = "";
                var DateVilidId = "";
                // A fresh 15-slot array replaces the previous employee's values. Slots 12 to 14
                // always stay null.
                this._vlInitMfied = new string[15];
                var prms = from _np in this.mesEmp.AsEnumerable()
                           where (_np.Field<string>("NumIdent") == _codeEmp)
                           select _np;
                // If several rows match, the last one provides every value. If none match, the
                // labels below show blanks.
                foreach (DataRow row in prms.AsEnumerable())
                {
                    dateSortie = row["DateSortieEmp"].ToString();
                    Statut = row["StatutEmp"].ToString();
                    matricule = row["NumMatricule"].ToString();
                    nomemp = row["NomEmp"] + " " + row["PrenomEmp"];
                    DateVilidId = row["DateVilidID"].ToString();
                    try
                    {
                        // The slots follow the same column order as _critereSystem. A missing
                        // column shows a message but keeps the values already copied.
                        _vlInitMfied[0] = row["SalaireBaseEmp"].ToString();
                        _vlInitMfied[1] = row["PrimeEmp"].ToString();
                        _vlInitMfied[2] = row["IndLogEmp"].ToString();
                        _vlInitMfied[3] = row["IndTransEmp"].ToString();
                        _vlInitMfied[4] = row["IndExpatEmp"].ToString();
                        _vlInitMfied[5] = row["IndRespEmp"].ToString();
                        _vlInitMfied[6] = row["AvNature"].ToString();
                        _vlInitMfied[7] = row["AutreInd1"].ToString();
                        _vlInitMfied[8] = row["AutreInd2"].ToString();
                        _vlInitMfied[9] = row["AutreInd3"].ToString();
                        _vlInitMfied[10] = row["AutreInd4"].ToString();
                        _vlInitMfied[11] = row["AutreInd5"].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // With no matching row this still shows " | Matricule : ", with empty name and
                // number.
                this.lblemploye.Content = nomemp + " | Matricule : " + matricule;
                if (!string.IsNullOrEmpty(dateSortie))
                {
                    // Both branches give 100, so executives and other staff share a 100-day
                    // window.
                    var nbjrs = Statut.ToUpper().StartsWith("CADRE") ? 100 : 100;
                    // DateTime.Parse uses the current culture. An unreadable exit date throws to
                    // the outer catch, which shows its message.
                    var _days = (DateTime.Parse(dateSortie).Date - DateTime.Today.Date).Days;
                    // For example, 30 days left gives "… DANS 30 JOUR(S)". More than 100 days
                    // gives no text, and 0 or fewer gives "FIN DE CONTRAT".
                    this.lbAlerteFinContrat.Content = nbjrs >= _days && _days > 0 ? "LE CONTRAT DE CET EMPLOYE PRENDRAIT FIN DANS " + _days + " JOUR(S)" : _days > 0 ? "" : "FIN DE CONTRAT";
                }
                try
                {
                    // A missing validity date is treated as 100 days in the future, so it is never
                    // flagged as expired.
                    var _daysDV = string.IsNullOrEmpty(DateVilidId) ? DateTime.Today.AddDays(100) : DateTime.Parse(DateVilidId);
                    // A validity date on or before today turns the date text and the identity box
                    // border red. An unreadable date is skipped, leaving the previous colours in
                    // place.
                    this.dpDateVilidID.Foreground = _daysDV <= DateTime.Today ? Brushes.Red : Brushes.Black;
                    this.tbIdentite.BorderBrush = _daysDV <= DateTime.Today ? Brushes.Red : Brushes.LightGray;
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message);
            }
        }
    }
}
