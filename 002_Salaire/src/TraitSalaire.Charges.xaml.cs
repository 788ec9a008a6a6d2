/*
 * Part of the payslip window. It fills the header, footer and labels from company and country
 * settings, counts a worker's dependants for a pay period, and reloads a payslip by its period
 * code. LierParam reads private fields set elsewhere in the class and writes them into named
 * controls. NbrCharge reads the country field and the mesEnfant table, returns the dependant count
 * as a string, and also writes the shared counters _nbrEnf and _chrgMut as side effects. Recherche
 * sets _codePerio and flags before calling loadEncours, then checks the resulting period label to
 * decide which buttons to enable.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour TraitSalaire.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        #region Fonctions
        /// <summary>
        /// Methode permettant de lier les paramètres
        /// </summary>
        private void LierParam()
        {
            try
            {
                // If building the logo image from _chLogo throws, a bundled placeholder is shown
                // and the user is told to set the new location.
                imgLogoS.Source = new BitmapImage(new Uri(_chLogo, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                imgLogoS.Source = new BitmapImage(new Uri("Resources\\logoToReplace.png", UriKind.RelativeOrAbsolute));
                MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres.",
                   "Salaire+ : Paramètres", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            //==========================Signataire================
            try
            {
                // An empty signature path leaves imgSign unchanged; only a path that throws
                // switches to the bundled signature image.
                if (!string.IsNullOrEmpty(_sgnApv1))
                {
                    imgSign.Source = new BitmapImage(new Uri(_sgnApv1, UriKind.RelativeOrAbsolute));
                }
            }
            catch (Exception)
            {
                imgSign.Source = new BitmapImage(new Uri("Resources\\signat.png", UriKind.RelativeOrAbsolute));
            }

            //==========================Entéte================
            try
            {
                // Any exception in this block is silently swallowed, so every label after the
                // failing line keeps its previous content.
                imgLogoS.ToolTip = _nomS.ToUpper() + " " + _raisonS.ToUpper();
                // At most the first four characters of _raisonS are appended, e.g. "ABC" with
                // "Société" gives "ABC Soci"; Math.Min keeps Substring valid for shorter values.
                lbNomSociete.Content = _raisonS != "" ? _nomS + " " + _raisonS.Substring(0, Math.Min(4, _raisonS.Length)) : _nomS;
                // The print label copies the name before the address is appended on the next line,
                // so it holds only the uppercased name.
                lbSocieteImp.Content = lbNomSociete.Content.ToString().ToUpper();
                lbNomSociete.Content += ", " + _AdressS;
                lbAdresse.Content = "BP : " + _Boite;
                lbContact.Content = "Tel : " + _TelS;
                #region Pied de Page
                // Niger gets the "RCCM N° : " and "NIF : " prefixes; every other country gets "N°
                // : " and the bare NIF.
                lbRCCM.Content = (_lePays == "Niger" ? "RCCM N° : " + _rccm : "N° : " + _rccm);
                lbNIF.Content = (_lePays == "Niger" ? "NIF : " + _nif : _nif);
                // The social security body depends on the country: Mali INPS, Sénégal IPRES,
                // Algérie CNAS, any name containing lowercase "ivoire" or Cameroun CNPS, and all
                // others CNSS.
                lbNumSSS.Content = _lePays == "Mali" ? "INPS N° : " + _numSecu :
                    _lePays == "Sénégal" ? "IPRES N° : " + _numSecu : _lePays == "Algérie" ? "CNAS N° : " + _numSecu :
                    _lePays == "Algérie" ? "CNAS N° : " + _numSecu : _lePays.Contains("ivoire") ?
                    "CNPS N° : " + _numSecu : _lePays == "Cameroun" ? "CNPS N° : " + _numSecu :
                    "CNSS N° : " + _numSecu;
                // Same country mapping as the number label above, without the number.
                lbSecu.Content = _lePays == "Mali" ? "INPS :" : _lePays == "Sénégal" ? "IPRES :"
                    : _lePays == "Algérie" ? "CNAS :" : _lePays == "Algérie" ? "CNAS :"
                    : _lePays.Contains("ivoire") ? "CNPS :" :
                    _lePays == "Cameroun" ? "CNPS :" : "CNSS :";
                tbCongePris.Text = _nbrCngP.ToString() + " Jr(s)";
                tbAbscenceJ.Text = _nbrAbsJ.ToString() + " Jr(s)";
                tbAbscenceNJ.Text = _nbrAbsNJ.ToString() + " Jr(s)";
                // Each overtime label keeps its default text when the configured name is null or
                // empty.
                lbS1.Content = !string.IsNullOrEmpty(_NomHeureSup1) ? _NomHeureSup1 : lbS1.Content;
                lbS2.Content = !string.IsNullOrEmpty(_NomHeureSup2) ? _NomHeureSup2 : lbS2.Content;
                lbS3.Content = !string.IsNullOrEmpty(_NomHeureSup3) ? _NomHeureSup3 : lbS3.Content;
                lbS4.Content = !string.IsNullOrEmpty(_NomHeureSup4) ? _NomHeureSup4 : lbS4.Content;
                // The insurance retention box is read-only only when the insurance name starts
                // with "Assura".
                tbRetenuAssuranceP.IsReadOnly = _NomAssurance.StartsWith("Assura") ? true : false;
                #endregion
                lbConventionC.Content = _convention;
                // For a name starting with "Licence", only the text after the first '|' is shown,
                // e.g. "Licence|X" shows "X"; with no '|', IndexOf returns -1 and the whole name
                // follows the prefix.
                lbLicence.Content = _NomLicence.StartsWith("Licence") ? "Utilisation strictement réservée à " + _NomLicence.Substring(_NomLicence.IndexOf('|') + 1) : _NomLicence;
                // A zero or negative _larechage replaces the observation text with a red
                // out-of-credit warning.
                if (_larechage <= 0)
                {
                    tbObservation.Text = "Vous n'avez plus de crédit, veuillez recharger votre logiciel";
                    tbObservation.Foreground = Brushes.Red;
                    tbObservation.FontSize = 15;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Quelle est le nbr de Femme et de enfant charges
        /// </summary>
        /// <param name="laDate_periode">Date de la période</param>
        /// <param name="_femme">Noms des épouses</param>
        /// <param name="_isSalariee">Épouse salariée ou non</param>
        /// <param name="_isMutuelle">Épouse à la charge de la mutuelle ou non</param>
        /// <returns></returns>
        private string NbrCharge(DateTime laDate_periode, string[] _femme, bool[] _isSalariee, bool[] _isMutuelle)
        {
            // The result stays "0" if anything throws; the message is shown and the counters keep
            // whatever values they had reached.
            string _nbrPart = "0";

            try
            {
                // _chrgMut starts at 2 and grows by the spouses and children flagged for the
                // mutual insurance, so callers read it after this call.
                _chrgMut = 2; /*=minimum charge mutuelle*/
                _nbrEnf = 0;
                int femA = 0, chargemut = 0, charMutE = 0;
                //***************************************************Femme
                bool nigerFK = (_lePays == "Niger" || _lePays == "Burkina"
                    || _lePays == "Maroc" || _lePays == "Benin" || _lePays == "Togo") ? true : false;
                // Only Niger, Burkina, Maroc, Benin and Togo count a non-salaried spouse, capped
                // at one; elsewhere maxFemA is 0, so femA always ends at 0.
                int maxFemA = (nigerFK) ? 1 : 0;
                //*******************************Additionner la date****************
                int _JourQueFaire = (laDate_periode - DateTime.Today).Days;

                // Age limits in days with 365-day years: 17×365=6205, 21×365=7665, 25×365=9125;
                // leap days are not counted.
                int _dixSeptAns = 6205, _vingtEtUnAns = 7665, _vingtCinqAns = 9125;
                bool celibataireE = false, etudiantE = false, infirmeE = false, chargeE = false, mutuelleE;
                string dateEnfant = "";
                //******************************FEMME******************
                for (int i = 0; i < _femme.Length; i++)
                {
                    // _isSalariee and _isMutuelle are indexed in parallel with _femme and must be
                    // at least as long, or the count aborts.
                    if (!string.IsNullOrEmpty(_femme[i]))
                    {
                        if (!_isSalariee[i])
                        {
                            if (nigerFK)
                            {
                                femA++;
                            }
                            else
                            {
                                // Outside the spouse-counting countries, the first non-salaried
                                // spouse sets the married flags and ends the loop, so later
                                // spouses are not checked for mutual coverage.
                                _okMarieMali = true; _isMarieSal = false; break;
                            }
                        }
                        if (_isMutuelle[i])
                        {
                            chargemut++;
                        }
                    }
                }
                //femme
                femA = (femA > maxFemA) ? maxFemA : femA;
                _chrgMut += chargemut;

                // Each child row with a birth date is classified by its age in days at the period
                // date; rows with an empty date are skipped, and a flag text that bool.Parse
                // rejects aborts the whole count.
                foreach (DataRow _drEnf in mesEnfant.AsEnumerable())
                {
                    dateEnfant = _drEnf["DateNaissEnf"].ToString();
                    if (dateEnfant != "")
                    {
                        _JourQueFaire = (laDate_periode - DateTime.Parse(dateEnfant)).Days;
                        celibataireE = bool.Parse(_drEnf["CelibataireEnf"].ToString());
                        etudiantE = bool.Parse(_drEnf["EtudiantEnf"].ToString());
                        infirmeE = bool.Parse(_drEnf["InfirmeEnf"].ToString());
                        chargeE = bool.Parse(_drEnf["ChargeEnf"].ToString());
                        mutuelleE = bool.Parse(_drEnf["MutuelleEnf"].ToString());

                        // Under 17 counts unconditionally; 17 to 21 needs single; up to 25 needs
                        // single and student or disabled; beyond that needs single and disabled.
                        // In each band, chargeE and mutuelleE are counted independently, e.g. a
                        // single 7000-day-old child falls in the second band.
                        if (_JourQueFaire < _dixSeptAns)
                        {
                            if (chargeE)
                            {
                                _nbrEnf++;
                            }
                            if (mutuelleE)
                            {
                                charMutE++;
                            }
                        }
                        else if (_JourQueFaire <= _vingtEtUnAns)
                        {
                            if (celibataireE)
                            {
                                if (chargeE)
                                {
                                    _nbrEnf++;
                                }
                                if (mutuelleE)
                                {
                                    charMutE++;
                                }
                            }
                        }
                        else if (_JourQueFaire <= _vingtCinqAns)
                        {
                            if (celibataireE && (etudiantE || infirmeE))
                            {
                                if (chargeE)
                                {
                                    _nbrEnf++;
                                }
                                if (mutuelleE)
                                {
                                    charMutE++;
                                }
                            }
                        }
                        else if (celibataireE)
                        {
                            if (infirmeE)
                            {
                                if (chargeE)
                                {
                                    _nbrEnf++;
                                }
                                if (mutuelleE)
                                {
                                    charMutE++;
                                }
                            }
                        }
                    }
                }
                _chrgMut += charMutE;
                // Only Niger, Burkina and Maroc cap children at six; Benin and Togo are not
                // capped.
                if (_nbrEnf > 6)
                {
                    if (_lePays == "Niger" || _lePays == "Burkina" || _lePays == "Maroc")
                    {
                        _nbrEnf = 6;
                    }
                }
                // E.g. two counted children plus one spouse in Niger gives "3".
                _nbrPart = (_nbrEnf + femA).ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return _nbrPart;
        }

        /// <summary>
        /// Success is judged by whether lbCodePeriode shows the requested code after loadEncours;
        /// if not, a no-payslip message is shown and the buttons are left unchanged.
        /// </summary>
        public void Recherche(string _codePeriode)
        {
            _reload = false;
            _codePerio = _codePeriode;
            isReche = true;
            loadEncours();
            if (lbCodePeriode.Content.ToString() != _codePeriode)
            {
                MessageBox.Show("Il n'y a aucun bulettin", "Salaire+ : Bulettin de salaire", MessageBoxButton.OK,
                    MessageBoxImage.Information); return;
            }
            // A found payslip enables edit, print and delete and disables overtime entry.
            btModifer.IsEnabled = true;
            btImprimer.IsEnabled = true;
            btSupprimer.IsEnabled = true;
            btHeureSup.IsEnabled = false;
        }
        #endregion
    }
}
