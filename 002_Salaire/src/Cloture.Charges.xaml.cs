/*
 * Fills the closing window's header from the stored company, country, licence and user settings,
 * counts an employee's dependants for a pay period, and reloads a period by its code. LierParam
 * falls back to bundled images when the logo or signature path cannot be loaded, and picks the
 * social security labels by country. NbrCharge reads the spouse arrays and the mesEnfant rows. It
 * writes _chrgMut, _nbrEnf and two marital flags as side effects, and returns the dependant count
 * as a string. Recherche relies on loadEncours updating lbCodePeriode, and checks that label
 * afterwards to decide whether the period was found.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace Salaire_
{
    public partial class Cloture : Window
    {
        /// <summary>
        /// Each of the three try blocks is independent, so a broken logo path does not stop the
        /// signature or labels from loading. The last block swallows any error, and every
        /// assignment after the failing line is then skipped.
        /// </summary>
        private void LierParam()
        {
            //logo
            try
            {
                imgLogoS.Source = new BitmapImage(new Uri(_chLogo, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                // The bundled placeholder replaces an unreadable logo path, and the message asks
                // the user to set a new location in the settings.
                imgLogoS.Source = new BitmapImage(new Uri("Resources\\logoToReplace.png", UriKind.RelativeOrAbsolute));
                MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres.", "Salaire+ : Paramètres", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            // signature
            try
            {
                // An empty signature path leaves imgSign as it is. Only a path that is set but
                // fails to load falls back to Resources\signat.png.
                if (!string.IsNullOrEmpty(_sgnApv1))
                {
                    imgSign.Source = new BitmapImage(new Uri(_sgnApv1, UriKind.RelativeOrAbsolute));
                }
                    
            }
            catch (Exception)
            {
                imgSign.Source = new BitmapImage(new Uri("Resources\\signat.png", UriKind.RelativeOrAbsolute));
            }
            try
            {
                imgLogoS.ToolTip = _nomS.ToUpper() + " " + _raisonS.ToUpper();
                // Only the first four characters of the legal form are kept, so _nomS "Alpha" with
                // _raisonS "SARLU" gives "Alpha SARL". Math.Min guards forms shorter than four
                // characters.
                lbNomSociete.Content = _raisonS != "" ? _nomS + " " + _raisonS.Substring(0, Math.Min(4, _raisonS.Length)) : _nomS;
                // The upper-case print label is copied before the address is appended on the next
                // line, so it holds only the name.
                lbSocieteImp.Content = lbNomSociete.Content.ToString().ToUpper();
                lbNomSociete.Content = lbNomSociete.Content + ", " + _AdressS;
                lbAdresse.Content = "BP : " + _Boite;
                lbContact.Content = "Tel : " + _TelS;
                lbRCCM.Content = _lePays == "Niger" ? "RCCM N° : " + _rccm : "N° : " + _rccm;
                lbNIF.Content = _lePays == "Niger" ? "NIF : " + _nif : _nif;
                // The social security fund prefix is chosen by country: INPS for Mali, IPRES for
                // Sénégal, CNAS for Algérie, and CNPS for Cameroun or any country name containing
                // "ivoire". Every other country gets CNSS.
                lbNumSSS.Content = _lePays == "Mali" ? "INPS N° : " + _numSecu : _lePays == "Sénégal" ? "IPRES N° : " + _numSecu : _lePays == "Algérie" ? "CNAS N° : " + _numSecu : _lePays == "Algérie" ? "CNAS N° : " + _numSecu : _lePays.Contains("ivoire") ? "CNPS N° : " + _numSecu : _lePays == "Cameroun" ? "CNPS N° : " + _numSecu : "CNSS N° : " + _numSecu;
                lbSecu.Content = _lePays == "Mali" ? "INPS :" : _lePays == "Sénégal" ? "IPRES :" : _lePays == "Algérie" ? "CNAS :" : _lePays == "Algérie" ? "CNAS :" : _lePays.Contains("ivoire") ? "CNPS :" : _lePays == "Cameroun" ? "CNPS :" : "CNSS :";
                // The retained insurance field becomes read-only when the insurance name starts
                // with "Assura".
                tbRetenuAssuranceP.IsReadOnly = _NomAssurance.StartsWith("Assura");
                //VARIOUS
                lbConventionC.Content = _convention;
                
                //RECHARGE
                if (_NomLicence.StartsWith("Licence"))
                {
                    // The licensee is the text after the first '|', so "Licence|Alpha" displays
                    // "Alpha".
                    lbLicence.Content = "Utilisation strictement réservée à " + _NomLicence.Substring(_NomLicence.IndexOf('|') + 1) ;
                }
                else
                { 
                    lbLicence.Content = _NomLicence; 
                }
                
                // A credit of zero or less replaces the observation text with a red recharge
                // warning.
                if (_larechage <= 0)
                {
                    tbObservation.Text = "Vous n'avez plus de crédit, veuillez recharger votre logiciel";
                    tbObservation.Foreground = Brushes.Red;
                    tbObservation.FontSize = 15d;

                }
                // The taxable and contributory checkboxes for bonuses, allowances and advances can
                // only be edited by users with _AcesConf.
                ckbisImpPrea.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzPrea.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpPrime.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzPrime.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpIdemL.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzIdemL.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpIdemT.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzIdemT.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpIdemR.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzIdemR.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpAvan1.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzAvan1.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpAvan2.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzAvan2.IsEnabled = _Lutilisateur._AcesConf;
                ckbisImpAvan3.IsEnabled = _Lutilisateur._AcesConf;
                ckbisCtzAvan3.IsEnabled = _Lutilisateur._AcesConf;
            }
            catch (Exception)
            {

            }
        }

        private string NbrCharge(DateTime laDate_periode, string[] _femme, bool[] _isSalariee, bool[] _isMutuelle)
        {
            // "0" is returned when an exception stops the count before the result is built.
            string _chng = "0";
            try
            {
                // The mutual count starts at 2, and covered spouses and children are added to it.
                _chrgMut = 2;
                _nbrEnf = 0;
                int _femm = 0, _femmMut = 0, _nbrMut = 0;

                // In the five listed countries a non-salaried spouse counts as a dependant, capped
                // at one. Elsewhere _max_femm is 0, so spouses never add to the result.
                bool _unseul = _lePays == "Niger" || _lePays == "Burkina" || _lePays == "Maroc" || _lePays == "Benin" || _lePays == "Togo" ? true : false;
                int _max_femm = _unseul ? 1 : 0;
                int _diff = (laDate_periode - DateTime.Today).Days;

                // The age limits are day counts of 365-day years: 15×365, 21×365 and 25×365.
                int _quinzeAns = 5475;
                int _vingtEtUnAns = 7665;
                int _vingtCinqAns = 9125;
                bool _estCelibEnf = false, _estEtudiantEnf = false, _estInfirmEnf = false, _finirAgeEnf = false, _estMutuelleEnf = false;
                string _dateNaissEnf = "";

                //CHARGES FEMMES ET ENFANTS
                for (int i = 0; i < _femme.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_femme[i]))
                    {
                        if (_isSalariee[i] == false)
                        {
                            // Outside the listed countries, the first non-salaried spouse sets the
                            // two marital flags and ends the loop. Spouses after that one are not
                            // counted for mutual cover.
                            if(_unseul) 
                                { _femm += 1; }
                            else
                            {
                                _okMarieMali = true;
                                _isMarieSal = false;
                                break;
                            }
                        }   

                        if (_isMutuelle[i])
                        _femmMut += 1;
                    }
                }

                _chrgMut += _femmMut;
                _femm = _femm > _max_femm ? _max_femm : _femm;

                #region ENFANT
                foreach (DataRow drEnf in mesEnfant.AsEnumerable())
                {
                    _dateNaissEnf = drEnf["DateNaissEnf"].ToString();
                    if (_dateNaissEnf != "")
                    {
                        // A child's age is measured in days up to the period date, not today. A
                        // child is counted only if ChargeEnf is true, under these conditions: any
                        // child under 15; up to 21 if single; up to 25 if single and a student or
                        // disabled; and beyond that only if single and disabled.
                        _diff = (laDate_periode - DateTime.Parse(_dateNaissEnf)).Days;
                        _estCelibEnf = bool.Parse(drEnf["CelibataireEnf"].ToString());
                        _estEtudiantEnf = bool.Parse(drEnf["EtudiantEnf"].ToString());
                        _estInfirmEnf = bool.Parse(drEnf["InfirmeEnf"].ToString());
                        _finirAgeEnf = bool.Parse(drEnf["ChargeEnf"].ToString());
                        _estMutuelleEnf = bool.Parse(drEnf["MutuelleEnf"].ToString());

                        if (_diff < _quinzeAns)
                        {
                            if (_finirAgeEnf) _nbrEnf += 1;
                            if (_estMutuelleEnf) _nbrMut += 1;
                        }
                        else if (_diff <= _vingtEtUnAns)
                        {
                            if (_estCelibEnf)
                            {
                                if (_finirAgeEnf) _nbrEnf += 1;
                                if (_estMutuelleEnf) _nbrMut += 1;
                            }
                                
                        }
                        else if (_diff <= _vingtCinqAns)
                        {
                            if (_estCelibEnf && (_estEtudiantEnf || _estInfirmEnf))
                            {
                                if (_finirAgeEnf) _nbrEnf += 1;
                                if (_estMutuelleEnf) _nbrMut += 1;
                            }
                                
                        }
                        else if (_estCelibEnf)
                        {
                            //TOUJOURS CELIBATAIRE
                            if (_estInfirmEnf)
                            {
                                if (_finirAgeEnf) _nbrEnf += 1;
                                if (_estMutuelleEnf) _nbrMut += 1;
                            }
                                
                                
                        }
                    }

                }
                #endregion
                _chrgMut += _nbrMut;

                // In Niger, Burkina and Maroc the children are capped at six. For example, eight
                // eligible children plus two non-salaried spouses in Niger gives 6 + 1 = "7".
                if(_nbrEnf > 6)
                    if(_lePays == "Niger" || _lePays == "Burkina" || _lePays == "Maroc")
                        _nbrEnf = 6;
                _chng = (_nbrEnf + _femm).ToString();
            }
            catch (Exception ex)
            {
                // The error is shown to the user but not rethrown. _chrgMut and _nbrEnf keep
                // whatever partial values they had reached.
                MessageBox.Show(ex.Message);
            }
            return _chng;
        }

        public void Recherche(string _codePeriode)
        {
            // These fields are set before loadEncours runs, so the load sees the requested period
            // code and the search mode.
            _reload = false;
            _codePerio = _codePeriode;
            isReche = true;

            loadEncours();

            // A label that still differs from the requested code after loading means no payslip
            // exists. Printing is then left in its current state.
            if (lbCodePeriode.Content.ToString() != _codePeriode)
            {
                MessageBox.Show("Il n'y a aucun bulettin", "Salaire+ : Bulettin de salaire", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            else
            {
                btImprimer.IsEnabled = true;
            }

        }
    }
}
