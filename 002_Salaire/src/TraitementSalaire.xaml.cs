/*
 * Builds one payslip in this window for the employee held in `monEmp`, from the employee's data
 * through gross pay, contributions, taxes, deductions, net pay and year-to-date totals. When
 * `reload` is false, it first copies the row's values into the class fields and the identity
 * controls. Every later step then reads those shared fields, and also reads what the user typed
 * into the text boxes, so a reload reuses the fields from the previous run. Amounts are built up
 * in a fixed order: gross `dbS`, taxable `_ImposableBrut` and contributory `_CotisableBrut`, then
 * the contributions, the taxes and the deductions. Any exception that escapes stops the
 * computation and is reported in a message box.
 */
using System.Windows.Controls;
using System;
using System.Data;
using System.Windows;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour TraitSalaire.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Recomputes every displayed amount. With `reload` false it also reloads the employee's
        /// data and resets the manual entry boxes to zero. With `reload` true it keeps the fields
        /// from the last run and takes the user's edits from the boxes.
        /// </summary>
        public void loadTrait(bool reload)
        {
            // Any parse or lookup failure below ends up in the catch at the end of the method. The
            // controls written before the failure keep their new values, and nothing after that
            // point runs.
            try
            {
                // Only the first load reads the data row. A reload goes straight to the amount
                // computation and works from the current field and box values.
                if (reload == false)
                {
                    // Each row overwrites the same fields, so if `monEmp` holds several rows, the
                    // values from the last row are the ones displayed and used. The confirmation
                    // message is shown once per row.
                    foreach (DataRow row in monEmp.AsEnumerable())
                    {
                        // If any flag or default value fails to parse, this catch swallows the
                        // error and moves on to the identity section. The fields not yet assigned
                        // keep whatever values they held before.
                        try
                        {
                            // Each tax flag must be text that `Boolean.Parse` accepts, such as
                            // "True" or "False". When a flag is false, the matching default value
                            // is used as the tax instead of a computed one.
                            isImpo1 = Boolean.Parse(row["isImpot1Soumi"].ToString());
                            isImpo2 = Boolean.Parse(row["isImpot2Soumi"].ToString());
                            isImpo3 = Boolean.Parse(row["isImpot3Soumi"].ToString());

                            // The stored value is rewritten with a comma as the decimal separator
                            // before parsing. An empty column becomes 0. These defaults are used
                            // later: a value between 0 and 1 is read as a fraction and any other
                            // value as a fixed amount.
                            dfImpo1 = String.IsNullOrEmpty(row["DefautImpot1"].ToString()) ? 0 : float.Parse(row["DefautImpot1"].ToString().Replace(".", ","));
                            dfImpo2 = String.IsNullOrEmpty(row["DefautImpot2"].ToString()) ? 0 : float.Parse(row["DefautImpot2"].ToString().Replace(".", ","));
                            dfImpo3 = String.IsNullOrEmpty(row["DefautImpot3"].ToString()) ? 0 : float.Parse(row["DefautImpot3"].ToString().Replace(".", ","));
                            // When the social-security check box is cleared, all four
                            // contributions are switched off and their defaults set to 0. As a
                            // result, every employee and employer contribution later comes out as
                            // 0.
                            if(ckbisCNSS.IsChecked.Value)
                            {
                                // Only runs when the social-security box is checked. The four
                                // contribution flags decide, one by one, whether the configured
                                // rate and ceiling apply or the per-employee default amounts
                                // apply.
                                isCtiz1 = Boolean.Parse(row["isCotiz1Soumi"].ToString());
                                isCtiz2 = Boolean.Parse(row["isCotiz2Soumi"].ToString());
                                isCtiz3 = Boolean.Parse(row["isCotiz3Soumi"].ToString());
                                isCtiz4 = Boolean.Parse(row["isCotiz4Soumi"].ToString());
                                
                                dfCtiz1 = String.IsNullOrEmpty(row["DefautCotiz1"].ToString()) ? 0 : float.Parse(row["DefautCotiz1"].ToString().Replace(".", ","));
                                dfCtiz2 = String.IsNullOrEmpty(row["DefautCotiz2"].ToString()) ? 0 : float.Parse(row["DefautCotiz2"].ToString().Replace(".", ","));
                                dfCtiz3 = String.IsNullOrEmpty(row["DefautCotiz3"].ToString()) ? 0 : float.Parse(row["DefautCotiz3"].ToString().Replace(".", ","));
                                dfCtiz4 = String.IsNullOrEmpty(row["DefautCotiz4"].ToString()) ? 0 : float.Parse(row["DefautCotiz4"].ToString().Replace(".", ","));

                                // The `P` defaults are the employer's shares of the four
                                // contributions. They are read with the same rule as the employee
                                // shares: a value in (0, 1) is a fraction of the base, and any
                                // other value is an amount.
                                dfCtizP1 = String.IsNullOrEmpty(row["DefautCotizP1"].ToString()) ? 0 : float.Parse(row["DefautCotizP1"].ToString().Replace(".", ","));
                                dfCtizP2 = String.IsNullOrEmpty(row["DefautCotizP2"].ToString()) ? 0 : float.Parse(row["DefautCotizP2"].ToString().Replace(".", ","));
                                dfCtizP3 = String.IsNullOrEmpty(row["DefautCotizP3"].ToString()) ? 0 : float.Parse(row["DefautCotizP3"].ToString().Replace(".", ","));
                                dfCtizP4 = String.IsNullOrEmpty(row["DefautCotizP4"].ToString()) ? 0 : float.Parse(row["DefautCotizP4"].ToString().Replace(".", ","));
                            }
                            else
                            {
                                // Clearing the flags and defaults makes each contribution fall
                                // into the default branch with a value of 0, so both shares are 0
                                // and the bases are displayed as "0".
                                isCtiz1 = false;
                                isCtiz2 = false;
                                isCtiz3 = false;
                                isCtiz4 = false;

                                dfCtiz1 = 0;
                                dfCtiz2 = 0;
                                dfCtiz3 = 0;
                                dfCtiz4 = 0;

                                dfCtizP1 = 0;
                                dfCtizP2 = 0;
                                dfCtizP3 = 0;
                                dfCtizP4 = 0;
                            }
                        }
                        catch (Exception) { }
                        #region Information de l'employé
                        _Matricule = row["NumMatricule"].ToString();
                        _Secu = row["NumSecu"].ToString();
                        _Catg = row["CategorieEmp"].ToString();
                        _Statut = row["StatutEmp"].ToString();
                        _Fonction = row["FonctionEmp"].ToString();

                        _DeptEmp = row["DepartementEmp"].ToString();
                        _local = row["LocalEmp"].ToString();
                        _LeDepartement = _DeptEmp;
                        _LeService = row["ServiceEmp"].ToString();
                        _LaPosition = row["PositionEmp"].ToString();
                        // `_LeDepartement` keeps the bare department name. The displayed
                        // department text gets " | " and the location appended only when a
                        // location is recorded.
                        _DeptEmp += !string.IsNullOrEmpty(_local) ? " | " + _local : "";

                        _Dent = row["DateEntreEmp"].ToString();
                        // `_Dent` is wrapped in single quotes, or replaced by the word null when
                        // the date is empty. The parse on the next lines uses the raw column
                        // instead.
                        _Dent = !string.IsNullOrEmpty(_Dent) ? "'" + _Dent + "'" : "null";

                        string _qPre = row["PrenomEmp"].ToString(), _sex = row["SexeEmp"].ToString(), _cv = row["EtatCivilEmp"].ToString();
                        // The title comes from sex and civil status. "M" gives "Mr "; any other
                        // sex gives "Mlle " when the status is exactly "Célibataire", and "Mme "
                        // otherwise.
                        string _qSex = _sex == "M" ? "Mr " : _cv == "Célibataire" ? "Mlle " : "Mme ";

                        _nom = _qSex + row["NomEmp"].ToString() + " " + _qPre;

                        _etatCiv = _cv;

                        // An empty or unparsable entry date makes this `Parse` throw. That aborts
                        // the whole computation through the outer catch.
                        DateTime _DateEnt = DateTime.Parse(row["DateEntreEmp"].ToString());
                        TimeSpan _duree = laDate_periode - _DateEnt;

                        double _dif = _duree.Days;

                        // Seniority is split using 365-day years and 30-day months. For example,
                        // 800 days gives `_ann` ≈ 2.192, then months ≈ 2.30 and days ≈ 9.04. The
                        // result is displayed as "2A, 2M, 9J".
                        _ann = (float)(_dif) / 365;

                        float _mois = (_ann - (int)_ann) * 12;
                        float _J = (_mois - (int)_mois) * 30;
                        _ancient = (int)_mois + "M, " + (int)_J + "J";
                        // The years part is put in front only when at least one whole year has
                        // elapsed. Otherwise the text shows just months and days.
                        _ancient = (int)_ann > 0 ? (int)_ann + "A, " + _ancient : _ancient;

                        string _DSort = row["DateSortieEmp"].ToString();
                        // `_debuP` is the first day of the period's month, built as
                        // "01/month/year" text. Its parsing below relies on the current culture
                        // reading the day first.
                        _debuP = "01/" + laDate_periode.Month + "/" + laDate_periode.Year;

                        // A hire date after the period date makes the duration negative and, in
                        // most cases, `_J` negative too. For example, −10 days gives `_J` ≈ −9.9.
                        // This triggers the red warning, as does an exit date before the start of
                        // the period.
                        if (_J < 0 || (_DSort != "" && DateTime.Parse(_DSort) < DateTime.Parse(_debuP)))
                        {
                            // The observation box turns red and read-only, and shows either the
                            // warning about the payslip coming before the hire date or the
                            // recorded reason for leaving.
                            this.tbObservation.Text = _J < 0 ? "ATTENTION, LE BULLETIN EST ANTERIEUR A LA DATE D’EMBAUCHE !!!" : "Cet employé ne travaille plus pour motif de : " + row["MotifSortieEmp"].ToString();
                            tbObservation.Foreground = System.Windows.Media.Brushes.Red;
                            tbObservation.IsReadOnly = true;
                        }
                        // The end-of-period text uses the value `JourMois` returns for the
                        // period's year and month as its day. It has the same day/month/year form
                        // as `_debuP`.
                        _FinP = (JourMois(laDate_periode.Year.ToString(), int.Parse(laDate_periode.Month.ToString()))) + "/" + laDate_periode.Month + "/" + laDate_periode.Year;
                        #endregion

                        #region Information du salaire
                        // `_BazMut` keeps the raw base salary from the row, not multiplied by
                        // `_indexWorked`. It is the base of the mutual-insurance variant of
                        // contribution 4, and an empty value becomes "0" so it can be parsed
                        // there.
                        _BazMut = row["SalaireBaseEmp"].ToString();
                        _BazMut = String.IsNullOrEmpty(_BazMut) ? "0" : _BazMut;
                        // In normal mode (no `_codPlus` or `_normSal` set), pay items come from
                        // the employee row and are multiplied by `_indexWorked`. Otherwise they
                        // are taken from the amounts already displayed in the text boxes, so the
                        // user's edits are kept.
                        if (String.IsNullOrEmpty(_codPlus) || varsGlobe._normSal == true)
                        {
                            _salaire = row["SalaireBaseEmp"].ToString();
                            _prime = row["PrimeEmp"].ToString();

                            // Each allowance is the stored amount times `_indexWorked`. For
                            // example, 50000 with an index of 0.5 gives 25000. When `_PDecimal` is
                            // empty, the product is passed through `float_to_int` and `int.Parse`
                            // so it becomes a whole number.
                            _cLog = float.Parse(row["IndLogEmp"].ToString()) * _indexWorked;
                            _cLog = _PDecimal == "" ? int.Parse(float_to_int(_cLog)) : _cLog;

                            _roulage = float.Parse(row["IndTransEmp"].ToString()) * _indexWorked;
                            _roulage = _PDecimal == "" ? int.Parse(float_to_int(_roulage)) : _roulage;

                            _idemExpat = float.Parse(row["IndExpatEmp"].ToString()) * _indexWorked;
                            _idemExpat = _PDecimal == "" ? int.Parse(float_to_int(_idemExpat)) : _idemExpat;

                            _cResp = float.Parse(row["IndRespEmp"].ToString()) * _indexWorked;
                            _cResp = _PDecimal == "" ? int.Parse(float_to_int(_cResp)) : _cResp;

                            _cRisk = float.Parse(row["AutreInd1"].ToString()) * _indexWorked;
                            _cRisk = _PDecimal == "" ? int.Parse(float_to_int(_cRisk)) : _cRisk;

                            // The in-kind benefit and the fourth and fifth other allowances accept
                            // an empty column as 0. The other allowance columns here must hold a
                            // number, or `float.Parse` throws.
                            _avNature = String.IsNullOrEmpty(row["AvNature"].ToString()) ? 0 : (float.Parse(row["AvNature"].ToString())) * _indexWorked;
                            _avNature = _PDecimal == "" ? int.Parse(float_to_int(_avNature)) : _avNature;

                            _indemAt1 = float.Parse(row["AutreInd2"].ToString()) * _indexWorked;
                            _indemAt1 = _PDecimal == "" ? int.Parse(float_to_int(_indemAt1)) : _indemAt1;

                            _indemAt2 = float.Parse(row["AutreInd3"].ToString()) * _indexWorked;
                            _indemAt2 = _PDecimal == "" ? int.Parse(float_to_int(_indemAt2)) : _indemAt2;

                            _indemAt3 = String.IsNullOrEmpty(row["AutreInd4"].ToString()) ? 0 : float.Parse(row["AutreInd4"].ToString()) * _indexWorked;
                            _indemAt3 = _PDecimal == "" ? int.Parse(float_to_int(_indemAt3)) : _indemAt3;

                            _indemAt4 = String.IsNullOrEmpty(row["AutreInd5"].ToString()) ? 0 : float.Parse(row["AutreInd5"].ToString()) * _indexWorked;
                            _indemAt4 = _PDecimal == "" ? int.Parse(float_to_int(_indemAt4)) : _indemAt4;

                            strAssur = row["Assurance"].ToString();
                        }
                        else
                        {
                            // The base salary box replaces the stored salary unless the box is
                            // empty or "0". The prime box replaces the stored prime only when it
                            // is non-empty.
                            _salaire = String.IsNullOrEmpty(tbSalaireBase.Text) || tbSalaireBase.Text == "0" ? row["SalaireBaseEmp"].ToString() : tbSalaireBase.Text;
                            _prime = String.IsNullOrEmpty(tbRevenuPR.Text) ? row["PrimeEmp"].ToString() : tbRevenuPR.Text;

                            // In this mode the allowances are read from their boxes as they stand,
                            // with no `_indexWorked` factor and no conversion to whole numbers. An
                            // empty box makes `float.Parse` throw.
                            _cLog = float.Parse(tbRevenuIdL.Text);
                            _roulage = float.Parse(tbRevenuIdT.Text);
                            _idemExpat = float.Parse(tbRevenuIdE.Text);
                            _cResp = float.Parse(tbRevenuIdR.Text);
                            _cRisk = float.Parse(tbRevenuIdI.Text);
                            _avNature = string.IsNullOrEmpty(row["AvNature"].ToString()) ? 0 : float.Parse(row["AvNature"].ToString());
                            _indemAt1 = float.Parse(tbRevenuIdA.Text);
                            _indemAt2 = float.Parse(tbRevenuIdU.Text);

                            _indemAt3 = float.Parse(tbRevenuId3.Text);

                            _indemAt4 = float.Parse(tbRevenuId4.Text);

                            // The insurance text comes from the row when `_codPlus` is "-CNG".
                            // Otherwise it is the amount or rate currently shown in the insurance
                            // box.
                            strAssur = _codPlus != "-CNG" ? tbRetenuAssuranceP.Text : row["Assurance"].ToString();
                            
                        }
                        _CoutHS1 = float.Parse(row["CoutHS1"].ToString());
                        _CoutHS2 = float.Parse(row["CoutHS2"].ToString());
                        _CoutHS3 = float.Parse(row["CoutHS3"].ToString());
                        _CoutHS4 = float.Parse(row["CoutHS4"].ToString());
                        _lAv = row["AvanceMontant"].ToString();
                        _tauxRem = row["TauxRemAvance"].ToString();
                        _restAv = row["ResteARemAvance"].ToString();
                        _FreqRem = row["FrequenceRemAvance"].ToString();

                        // An insurance value containing "%" becomes a fraction: "2.5 %" gives
                        // 0.025. A plain value is kept as it is, and an empty one leaves `_Assur`
                        // unchanged.
                        if (strAssur.Contains("%"))
                        {
                            _Assur = (float.Parse(strAssur.Replace("%", "").Replace(" ", "").Replace(".", ",")) / 100);
                        }
                        else
                        {
                            _Assur = !String.IsNullOrEmpty(strAssur) ? float.Parse(strAssur.Replace(".", ",")) : _Assur;
                        }
                        #endregion

                        #region Informations des épouses
                        string[] _nEpouseT = new string[4];
                        bool[] _nEpSalT = new bool[4];
                        bool[] _nEpSexT = new bool[4];

                        // Spouse data is read only when the civil status starts with "mari", in
                        // any case. Otherwise the three arrays keep their default null and false
                        // entries when they are passed to `NbrCharge`.
                        if (_etatCiv.ToLower().StartsWith("mari"))
                        {
                            _nEpouseT[0] = row["PrenomConjointEmp"].ToString();
                            _nEpSalT[0] = Boolean.Parse(row["ConjointSalarie"].ToString());
                            _nEpSexT[0] = bool.Parse(row["isFemme1Mut"].ToString());

                            _nEpouseT[1] = row["PrenomConjoint2Emp"].ToString();
                            _nEpSalT[1] = Boolean.Parse(row["ConjointSalarie2"].ToString());
                            _nEpSexT[1] = bool.Parse(row["isFemme2Mut"].ToString());

                            _nEpouseT[2] = row["PrenomConjoint3Emp"].ToString();
                            _nEpSalT[2] = Boolean.Parse(row["ConjointSalarie3"].ToString());
                            _nEpSexT[2] = bool.Parse(row["isFemme3Mut"].ToString());

                            _nEpouseT[3] = row["PrenomConjoint4Emp"].ToString();
                            _nEpSalT[3] = Boolean.Parse(row["ConjointSalarie4"].ToString());
                            _nEpSexT[3] = bool.Parse(row["isFemme4Mut"].ToString());
                        }
                        // Bank accounts, grade, step and affiliation are read inside their own
                        // try. A missing column or a failure there leaves the earlier values in
                        // place, and the rest of the row is still processed.
                        try
                        {

                            #region Comptes banque
                            // The bank list is cleared before the three accounts are added, so
                            // loading the data again does not build up duplicate entries.
                            tbNumBank.Items.Clear();
                            tbNumBank.Items.Add(row["CmptBank1Emp"].ToString());
                            tbNumBank.Items.Add(row["CmptBank2Emp"].ToString());
                            tbNumBank.Items.Add(row["CmptBank3Emp"].ToString());
                            #endregion

                            #region grade niveau
                            _leGrade = row["GradeEmp"].ToString();
                            _lEchelo = row["EchelonEmp"].ToString();
                            #endregion

                            _Affil = row["AffiliationEmp"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                        // `_charge` is the text `NbrCharge` returns for this period and the spouse
                        // data. The tax calculations later call `int.Parse` on it, so it must be a
                        // whole number.
                        _charge = NbrCharge(laDate_periode, _nEpouseT, _nEpSalT, _nEpSexT);

                        _bank = row["CompteBank"].ToString();
                        #endregion

                        _indiceCtz = row["IndiceSB"].ToString();
                        // A non-numeric value in `IndiceSB` is replaced by "0". With an indexed
                        // ceiling, that makes the computed ceiling 0, which the next line turns
                        // into the 100000000 fallback.
                        _indiceCtz = IsFloat(_indiceCtz) ? _indiceCtz : "0";
                        float indiceCtz = float.Parse(_indiceCtz);
                        // With an indexed ceiling, the monthly ceiling is the index times the
                        // configured value divided by 12. For example, an index of 2 and a
                        // configured 1200000 give 200000.
                        _plafonCotiz = _isIndiceCtz1 == true ? indiceCtz * _plafonCotiz1Bis / 12 : _plafonCotiz1Bis;// Plafond base cotisation
                        // A ceiling that is zero or negative is replaced by 100000000, so any
                        // contributory base below that amount is used without a cap.
                        _plafonCotiz = _plafonCotiz > 0 ? _plafonCotiz : 100000000;

                        _plafonCotiz2 = _isIndiceCtz2 == true ? indiceCtz * _plafonCotiz2Bis / 12 : _plafonCotiz2Bis;// Plafond base cotisation
                        _plafonCotiz2 = _plafonCotiz2 > 0 ? _plafonCotiz2 : 100000000;

                        _plafonCotiz3 = _isIndiceCtz3 == true ? indiceCtz * _plafonCotiz3Bis / 12 : _plafonCotiz3Bis;// Plafond base cotisation
                        _plafonCotiz3 = _plafonCotiz3 > 0 ? _plafonCotiz3 : 100000000;

                        _plafonCotiz4 = _isIndiceCtz4 == true ? indiceCtz * _plafonCotiz4Bis / 12 : _plafonCotiz4Bis;// Plafond base cotisation
                        _plafonCotiz4 = _plafonCotiz4 > 0 ? _plafonCotiz4 : 100000000;

                        if (_PDecimal == "")
                        {
                            _plafonCotiz = int.Parse(float_to_int(_plafonCotiz));
                            _plafonCotiz2 = int.Parse(float_to_int(_plafonCotiz2));
                            _plafonCotiz3 = int.Parse(float_to_int(_plafonCotiz3));
                            _plafonCotiz4 = int.Parse(float_to_int(_plafonCotiz4));
                        }
                        // The per-employee confirmation is skipped only when "all at once" is
                        // checked and "step by step" is not. Every other combination shows the
                        // message.
                        if (ckbTousAtOne.IsChecked==true && ckbPasAPas.IsChecked == false)
                        {
                        }
                        else {
                            MessageBox.Show("Nouveau traitement de salaire pour " + _nom + " [" + _Matricule + "] et pour la période " + lbCodePeriode.Content.ToString() + msgAlerte, "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        

                    }

                    // After the row loop, the fields from the last row processed are copied into
                    // the identity boxes.
                    tbNom.Text = _nom;
                    tbMatricule.Text = _Matricule;
                    tbSecu.Text = _Secu;
                    tbCatg.Text = _Catg;
                    tbStatut.Text = _Statut;
                    // Only a status that starts with "Cad" counts as executive. This flag is used
                    // by contribution 3 for Sénégal and by the Burkina tax calculation.
                    isCadre = _Statut != null && _Statut.StartsWith("Cad") ? true : false;
                    tbFonction.Text = _Fonction;
                    tbDeptEmp.Text = _DeptEmp;
                    tbAnciennete.Text = _ancient;
                    // A civil status starting with "C" is cut to its first six characters, so
                    // "Célibataire" becomes "Céliba". A value starting with "C" that is shorter
                    // than six characters makes `Substring` throw.
                    _etatCiv = _etatCiv.StartsWith("C") ? _etatCiv.Substring(0, 6) : _etatCiv;
                    // For the listed countries, and for country names containing "ivoire" or
                    // "afrique", the dependants box shows the civil status plus the count, such as
                    // "Marié + 3". Elsewhere it shows only the count.
                    tbNbrCharge.Text = _lePays != "Mali" && _lePays != "Sénégal" && _lePays != "Algérie" && _lePays != "Tunisie" && _lePays != "Congo" && _lePays != "Tchad" && !_lePays.Contains("ivoire") && !_lePays.Contains("afrique") ? _charge : _etatCiv + " + " + _charge;
                    // `_chargeSen` keeps this displayed text. The Tchad tax case tests whether it
                    // starts with "Veu".
                    _chargeSen = tbNbrCharge.Text;

                    tbNumBank.Text = _bank;

                    // The period dates are parsed from the day-first texts built earlier. The
                    // payment date is the period start plus `_jourPaie` days, and it is copied to
                    // both payment date pickers.
                    dpDateDu.SelectedDate = DateTime.Parse(_debuP);
                    dpDateAu.SelectedDate = DateTime.Parse(_FinP);
                    dpDatePaieNT.SelectedDate = dpDateDu.SelectedDate.Value.AddDays(_jourPaie);
                    dpDatePaie.SelectedDate = dpDatePaieNT.SelectedDate;
                    // The payment type shows the first entry when a bank account is recorded and
                    // the second entry when it is not.
                    cbType.SelectedIndex = !String.IsNullOrEmpty(_bank) ? 0 : 1;


                    #region Autres revenus
                    tbCoutHS1.Text = _CoutHS1.ToString();
                    tbCoutHS2.Text = _CoutHS2.ToString();
                    tbCoutHS3.Text = _CoutHS3.ToString();
                    tbCoutHS4.Text = _CoutHS4.ToString();

                    // Clearing the prime base and rate boxes means the first computation adds
                    // nothing beyond the stored prime. A reload uses whatever the user enters in
                    // them later.
                    tbBasePrime.Text = "";
                    tbTauxPrime.Text = "";

                    // Overtime, other benefits, other deductions and the manual tax are reset to
                    // zero on a fresh load. Per-employee entries read further down can replace
                    // them.
                    tbRevenuHeureSup.Text = "0";
                    _HS1 = 0;
                    _HS2 = 0;
                    _HS3 = 0;
                    _HS4 = 0;

                    tbRevenuAutreAvan1.Text = "0"; ;
                    tbRevenuAutreAvan2.Text = "0";
                    tbRevenuAutreAvan3.Text = "0";

                    tbRetenuAutreRetenu1.Text = "0";
                    tbRetenuAutreRetenu2.Text = "0";
                    tbRetenuAutreRetenu3.Text = "0";

                    tbRetenuImpot.Text = "0";

                    _isFirst = true;

                    // The "Autre" country has no built-in tax calculation, so its tax, base and
                    // allowance boxes are made editable. The default tax case reads the amounts
                    // the user types in them.
                    if(_lePays == "Autre")
                    {
                        this.tbRetenuImpot.IsReadOnly = false;
                        this.tbBaseImpot.IsReadOnly = false;
                        this.tbTauxAbatCharge.IsReadOnly = false;

                        this.tbRetenuImpot2.IsReadOnly = false;
                        this.tbBaseImpot2.IsReadOnly = false;
                        this.tbTauxAbatCharge2.IsReadOnly = false;
                    }
                    #endregion
                }

                if (strAssur.Contains("%"))
                {
                    _Assur = float.Parse(strAssur.Replace("%", "").Replace(" ", "").Replace(".", ",")) / 100;
                }
                else
                {
                    // When the insurance name does not start with "Assura", a non-zero number in
                    // the insurance box that differs from `_Assur` replaces it. A box starting
                    // with "00" forces 0, and any other value keeps `_Assur`.
                    if (!_NomAssurance.StartsWith("Assura"))
                    {
                        float _otherAssur = IsFloat(tbRetenuAssuranceP.Text.Replace(".", ",")) ? float.Parse(tbRetenuAssuranceP.Text.Replace(".", ",")) : 0;
                        _Assur = _otherAssur != _Assur && _otherAssur != 0 ? _otherAssur : tbRetenuAssuranceP.Text.StartsWith("00") ? 0 : _Assur;
                    }

                    tbRetenuAssuranceP.Text = _Assur.ToString();
                }

                // The taxable and contributory totals start again from zero. Each pay item below
                // adds to them only when its own taxable or contributory flag is set.
                _ImposableBrut = 0;
                _CotisableBrut = 0;

                float dbS = 0;
                #region Revenus et indemnité
                // Salaire de base
                float ddSB = 0;
                // `_salaire` must hold a number. The base salary is scaled by `_indexWorked`,
                // converted to a whole number when `_PDecimal` is empty, and written back into the
                // base salary box.
                float cSB = float.Parse(_salaire) * _indexWorked;
                cSB = _PDecimal == "" ? int.Parse(float_to_int(cSB)) : cSB;
                this.tbSalaireBase.Text = cSB.ToString();
                ddSB += cSB;
                // Prime d'ancienneté

                float ddPa = 0;
                // The seniority rate is a percentage built from the whole years in `_ann`. For
                // every country except Mauritanie, it is capped at `_TauxMajoration` before the
                // country's own steps are applied.
                if (_isPrimeAnc == true)
                {
                    if (_lePays == "Niger")
                    {
                        // For Niger, the rate equals the whole years once they exceed 2. For
                        // example, 7 years gives 7 and 2 years gives 0. It is doubled and capped
                        // at 100 when the licence name contains a particular text.
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann > 2 ? (int)_ann : 0;
                        if (_NomLicence.ToLower().Contains("orvanel"))
                        {
                            ddPa *= 2;
                            ddPa = ddPa >= 100 ? 100 : ddPa;
                        }
                    }
                    else if (_lePays == "Mali")
                    {
                        // For Mali, 3 or 4 years give a fixed 3. From 5 years on, the rate equals
                        // the whole years, and below 3 years it is 0.
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann > 2 ? (int)_ann < 5 ? 3 : (int)_ann : 0;
                    }
                    else if (_lePays == "Burkina")
                    {
                        // For Burkina, the rate is the whole years plus 2 once more than 2 years
                        // have passed. For example, 5 years gives 7.
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann > 2 ? (int)_ann + 2 : 0;
                    }
                    else if (_lePays == "Sénégal")
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 2 ? (int)_ann : 0;
                    }
                    else if (_lePays == "Maroc")
                    {
                        // For Maroc, the rate follows steps: 2–4 years give 5, 5–11 give 10, 12–19
                        // give 15, and 20 or more give 20. For example, 13 years gives 15.
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 20 ? 20 : (int)_ann >= 12 ? 15 : (int)_ann >= 5 ? 10 : (int)_ann >= 2 ? 5 : 0;
                    }
                    else if (_lePays == "Algérie")
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 1 ? (int)_ann : 0;
                    }
                    else if (_lePays == "Tunisie")
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 1 ? (int)_ann : 0;
                    }
                    else if (_lePays == "Cameroun")
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 2 ? (int)_ann : 0;
                    }
                    else if(_lePays == "Benin")
                    {
                        // For Benin, 3–4 years give 3, 5–7 years give the whole years, and 8 or
                        // more give 7. For example, 6 years gives 6.
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 8 ? 7 : (int)_ann >= 5 ? (int)_ann : (int)_ann >= 3 ? 3 : 0;
                    }
                    else if (_lePays == "Tchad")
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann >= 3 ? (int)_ann : 0;
                    }
                    else if (_lePays == "Mauritanie")
                    {
                        // For Mauritanie, the rate is twice the years minus 2, kept between 0 and
                        // `_TauxMajoration`. For example, 5 years gives 8 and 1 year gives 0.
                        ddPa = ((int)_ann * 2) - 2;
                        ddPa = ddPa >= _TauxMajoration ? _TauxMajoration : ddPa <= 0 ? 0 : ddPa;
                    }
                    else if (_lePays.Contains("ivoire"))
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann > 1 ? (int)_ann : 0;
                    }
                    else if (_lePays.Contains("afrique"))
                    {
                        ddPa = (int)_ann >= _TauxMajoration ? _TauxMajoration : (int)_ann > 2 ? (int)_ann : 0;
                    }
                    // On a reload, a rate typed in the seniority rate box replaces the computed
                    // one, so the user's manual rate survives the recomputation.
                    ddPa = _reload && !string.IsNullOrEmpty(tbTauxMajoration.Text) ? float.Parse(tbTauxMajoration.Text) : ddPa;
                }
                else
                {
                    ddPa = 0;
                }
                // Outside normal mode (a `_codPlus` set and `_normSal` false), the seniority rate
                // is forced to 0.
                ddPa = !String.IsNullOrEmpty(_codPlus) && varsGlobe._normSal == false ? 0 : ddPa;
                this.tbTauxMajoration.Text = ddPa.ToString();
                // The displayed value stays a percentage, while `ddPa` becomes a fraction. For
                // example, 5 becomes 0.05.
                ddPa /= 100;

                // Prime divers
                float bPr = float.Parse(_prime) * _indexWorked;
                bPr = _PDecimal == "" ? int.Parse(float_to_int(bPr)) : bPr;
                float ddpA = ddSB;
                // The prime is added to the seniority base only when the prime's label starts with
                // "Sur". For example, a base of 200000 at 5% gives a seniority bonus of 10000.
                ddpA += this.tbNomPrime.Text.StartsWith("Sur") ? bPr : 0;
                ddpA *= ddPa;
                ddpA = _PDecimal == "" ? int.Parse(float_to_int(ddpA)) : ddpA;
                if (ddpA > 0)
                {
                    this.tbTauxMajoration.ToolTip = "Valeur = " + ddpA;
                    this.tbRevenuSB.ToolTip = "Dont : " + ddpA + " comme prime d'ancienneté";
                }
                // The seniority bonus is folded into the base line, so gross pay, taxable pay and
                // contributory pay all start from the base salary plus this bonus.
                ddSB += ddpA;

                ddSB = _PDecimal == "" ? int.Parse(float_to_int(ddSB)) : ddSB;
                this.tbRevenuSB.Text = ddSB.ToString();
                dbS = ddSB;

                _ImposableBrut = ddSB;
                _CotisableBrut = ddSB;


                // Prime
                float ddPrim = !string.IsNullOrEmpty(tbTauxPrime.Text) ? float.Parse(tbTauxPrime.Text.Replace(".", ",")) / 100 : 0;
                float dbaPr = !string.IsNullOrEmpty(tbBasePrime.Text) ? float.Parse(tbBasePrime.Text.Replace(".", ",")) : 0;
                bPr += (dbaPr) * (ddPrim);
                bPr = _PDecimal == "" ? int.Parse(float_to_int(bPr)) : bPr;
                this.tbRevenuPR.Text = bPr.ToString();
                dbS += bPr;
                // When the prime is not taxable, Burkina still taxes the part above 30000. For
                // example, a prime of 40000 adds 10000 to the taxable pay.
                _ImposableBrut += _isImpPrime == true ? bPr : _lePays == "Burkina" && bPr > 30000 ? bPr - 30000 : 0;
                _CotisableBrut += _isCtzPrime == true ? bPr : 0;

                // Indemnité
                this.tbRevenuIdL.Text = _cLog.ToString();
                dbS += _cLog;
                // Housing and transport follow the same Burkina rule: when they are not taxable,
                // only the part above 50000 (housing) or 20000 (transport) is taxed.
                _ImposableBrut += _isImpIdemL == true ? _cLog : _lePays == "Burkina" && _cLog > 50000 ? _cLog - 50000 : 0;
                _CotisableBrut += _isCtzIdemL == true ? _cLog : 0;

                this.tbRevenuIdT.Text = _roulage.ToString();
                dbS += _roulage;
                _ImposableBrut += _isImpIdemT == true ? _roulage : _lePays == "Burkina" && _roulage > 20000 ? _roulage - 20000 : 0;
                _CotisableBrut += _isCtzIdemT == true ? _roulage : 0;

                this.tbRevenuIdE.Text = _idemExpat.ToString();
                dbS += _idemExpat;
                _ImposableBrut += _isImpIdemE == true ? _idemExpat : 0;
                _CotisableBrut += _isCtzIdemE == true ? _idemExpat : 0;

                this.tbRevenuIdR.Text = _cResp.ToString();
                dbS += _cResp;
                _ImposableBrut += _isImpIdemR == true ? _cResp : 0;
                _CotisableBrut += _isCtzIdemR == true ? _cResp : 0;

                this.tbRevenuIdI.Text = _cRisk.ToString();
                dbS += _cRisk;
                _ImposableBrut += _isImpIdemI == true ? _cRisk : 0;
                _CotisableBrut += _isCtzIdemI == true ? _cRisk : 0;

                this.tbRevenuIdA.Text = _indemAt1.ToString();
                dbS += _indemAt1;
                _ImposableBrut += _isImpIdemA == true ? _indemAt1 : 0;
                _CotisableBrut += _isCtzIdemA == true ? _indemAt1 : 0;

                this.tbRevenuIdU.Text = _indemAt2.ToString();
                dbS += _indemAt2;
                _ImposableBrut += _isImpIdemU == true ? _indemAt2 : 0;
                _CotisableBrut += _isCtzIdemU == true ? _indemAt2 : 0;

                this.tbRevenuId3.Text = _indemAt3.ToString();
                dbS += _indemAt3;
                _ImposableBrut += _isImpIdem3 == true ? _indemAt3 : 0;
                _CotisableBrut += _isCtzIdem3 == true ? _indemAt3 : 0;

                this.tbRevenuId4.Text = _indemAt4.ToString();
                dbS += _indemAt4;
                _ImposableBrut += _isImpIdem4 == true ? _indemAt4 : 0;
                _CotisableBrut += _isCtzIdem4 == true ? _indemAt4 : 0;

                // `TraitIndAuto(false)` runs only in normal mode. Its results `_sBAutId`,
                // `_IpBAutId` and `_CzBAutId` are added to gross, taxable and contributory pay,
                // and are zeroed outside normal mode.
                if (String.IsNullOrEmpty(_codPlus) || varsGlobe._normSal == true)
                {
                    TraitIndAuto(false);
                }
                else
                {
                    _sBAutId = 0;
                    _IpBAutId = 0;
                    _CzBAutId = 0;
                }

                dbS += _sBAutId;
                _ImposableBrut += _IpBAutId;
                _CotisableBrut += _CzBAutId;

                // Negative taxable pay is raised to 0 at this point. Amounts added after this line
                // are not clamped again.
                _ImposableBrut = _ImposableBrut < 0 ? 0 : _ImposableBrut;
                // The displayed allowance total adds the nine allowances to the automatic
                // allowance from `TraitIndAuto`.
                _indem = (_cLog + _roulage + _idemExpat + _cResp + _cRisk + _indemAt1 + _indemAt2 + _indemAt3 + _indemAt4 + _sBAutId).ToString();
                this.tbRevenuId.Text = _indem;

                // Autre avantage
                if (_IsavtgForEmp == true)
                {
                    string str = "";
                    // Per-employee entries whose key ends in "upp1" to "upp4" replace the four
                    // overtime amounts. The loop does not stop at the first match, so the last
                    // matching key wins, and the box then shows their sum.
                    foreach (var item in _avtgVar)
                    {
                        if (item.EndsWith("upp1"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _HS1 = float.Parse(str);
                        }
                        if (item.EndsWith("upp2"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _HS2 = float.Parse(str);
                        }
                        if (item.EndsWith("upp3"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _HS3 = float.Parse(str);
                        }
                        if (item.EndsWith("upp4"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _HS4 = float.Parse(str);
                        }
                    }
                    this.tbRevenuHeureSup.Text = (_HS1 + _HS2 + _HS3 + _HS4).ToString();
                }
                // The overtime total is read back from the box, so a value the user typed is used
                // when there are no per-employee entries.
                float _avHS = !string.IsNullOrEmpty(tbRevenuHeureSup.Text) ? float.Parse(tbRevenuHeureSup.Text.Replace(".", ",")) : 0;
                dbS += _avHS;
                _ImposableBrut += _isImpHeureSup == true ? _avHS : 0;
                _CotisableBrut += _isCtzHeureSup == true ? _avHS : 0;
                tbRevenuHeureSup.Text = _avHS.ToString();

                this.tbRevenuIdHS1.Text = _HS1.ToString();
                this.tbRevenuIdHS2.Text = _HS2.ToString();
                this.tbRevenuIdHS3.Text = _HS3.ToString();
                this.tbRevenuIdHS4.Text = _HS4.ToString();

                float _avAA1 = !string.IsNullOrEmpty(tbRevenuAutreAvan1.Text) ? float.Parse(tbRevenuAutreAvan1.Text.Replace(".", ",")) : 0;
                if (_IsavtgForEmp == true)
                {
                    string str = "";
                    foreach (var item in _avtgVar)
                    {
                        // The first per-employee key ending in "tage1" replaces the first other
                        // benefit, and the loop stops there. The same pattern with "tage2" and
                        // "tage3" covers the other two benefits.
                        if (item.EndsWith("tage1"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _avAA1 = float.Parse(str);
                            break;
                        }
                    }
                }
                tbRevenuAutreAvan1.Text = _avAA1.ToString();
                dbS += _avAA1;
                _ImposableBrut += _isImpAvan1 == true ? _avAA1 : 0;
                _CotisableBrut += _isCtzAvan1 == true ? _avAA1 : 0;

                float _avAA2 = !string.IsNullOrEmpty(tbRevenuAutreAvan2.Text) ? float.Parse(tbRevenuAutreAvan2.Text.Replace(".", ",")) : 0;
                if (String.IsNullOrEmpty(_codPlus) || varsGlobe._normSal == true)
                {
                    // In normal mode, an employee whose affiliation contains "fnr" and whose
                    // second benefit is an allowance receives 2500 per child when the box holds 0
                    // or less. For example, 3 children give 7500.
                    if (_Affil.ToLower().Contains("fnr") && _NomAutreAvan2.ToLower().Contains("allocation"))
                    {
                        _avAA2 = _avAA2 > 0 ? _avAA2 : _nbrEnf * 2500;
                    }
                }
                if (_IsavtgForEmp == true)
                {
                    string str = "";
                    foreach (var item in _avtgVar)
                    {
                        if (item.EndsWith("tage2"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _avAA2 = float.Parse(str);
                            break;
                        }
                    }
                }
                tbRevenuAutreAvan2.Text = _avAA2.ToString();
                dbS += _avAA2;
                _ImposableBrut += _isImpAvan2 == true ? _avAA2 : 0;
                _CotisableBrut += _isCtzAvan2 == true ? _avAA2 : 0;

                float _avAA3 = !string.IsNullOrEmpty(tbRevenuAutreAvan3.Text) ? float.Parse(tbRevenuAutreAvan3.Text.Replace(".", ",")) : 0;
                if (_IsavtgForEmp == true)
                {
                    string str = "";
                    foreach (var item in _avtgVar)
                    {
                        if (item.EndsWith("tage3"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _avAA3 = float.Parse(str);
                            break;
                        }
                    }
                }
                tbRevenuAutreAvan3.Text = _avAA3.ToString();
                dbS += _avAA3;
                _ImposableBrut += _isImpAvan3 == true ? _avAA3 : 0;
                _CotisableBrut += _isCtzAvan3 == true ? _avAA3 : 0;

                // The in-kind benefit is always added to gross, taxable and contributory pay. The
                // same amount is withheld again in the deductions section.
                dbS += _avNature;
                _ImposableBrut += _avNature;
                _CotisableBrut += _avNature;

                // The second `TraitIndAuto` call, with `true`, runs in every mode. Its new
                // `_sBAutId`, `_IpBAutId` and `_CzBAutId` are added once more and counted in the
                // other-benefits total.
                TraitIndAuto(true);
                dbS += _sBAutId;
                _ImposableBrut += _IpBAutId;
                _CotisableBrut += _CzBAutId;

                this.tbRevenuAutreAvan.Text = (_avAA1 + _avAA2 + _avAA3 + _avNature + _sBAutId).ToString();
                this.tbRevenuAutreAvan1.Text = _avAA1.ToString();
                this.tbRevenuAutreAvan2.Text = _avAA2.ToString();
                this.tbRevenuAutreAvan3.Text = _avAA3.ToString();
                this.tbRevenuAvNature.Text = _avNature.ToString();

                this.tbSalaireBruteP.Text = dbS.ToString();
                #endregion

                #region Les cotisations
                // Each of the four contributions produces an employee share and an employer share.
                // A configured rate applies to the contributory base, capped at that
                // contribution's ceiling.
                float _rC1 = 0, _rC2 = 0;
                if (isCtiz1 == true)
                {
                    this.tbBaseCotiz.Text = _CotisableBrut >= _plafonCotiz ? _plafonCotiz.ToString() : _CotisableBrut.ToString();
                    this.tbTauxCotizEmp.Text = _tauxCotizEmp.ToString();
                    this.tbTauxCotizPat.Text = _tauxCotizPat.ToString();
                    // For example, a contributory base of 500000 with a ceiling of 300000 and a
                    // rate of 5.6 withholds 300000 × 5.6 / 100 = 16800.
                    _rC1 = _CotisableBrut >= _plafonCotiz ? _plafonCotiz * _tauxCotizEmp / 100 : _CotisableBrut * _tauxCotizEmp / 100;
                    _rC2 = _CotisableBrut >= _plafonCotiz ? _plafonCotiz * _tauxCotizPat / 100 : _CotisableBrut * _tauxCotizPat / 100;
                }
                else
                {
                    // A default between 0 and 1 is treated as a fraction of the capped base. Any
                    // other default, including 0, is withheld as a fixed amount, and the base is
                    // then shown as "0".
                    if (dfCtiz1 > 0 && dfCtiz1 < 1)
                    {
                        _rC1 = _CotisableBrut >= _plafonCotiz ? _plafonCotiz * dfCtiz1 : _CotisableBrut * dfCtiz1;
                        this.tbBaseCotiz.Text = _CotisableBrut >= _plafonCotiz ? _plafonCotiz.ToString() : _CotisableBrut.ToString();
                        this.tbTauxCotizEmp.Text = (dfCtiz1 * 100).ToString();
                    }
                    else
                    {
                        _rC1 = dfCtiz1;
                        this.tbBaseCotiz.Text = "0";
                        this.tbTauxCotizEmp.Text = "0";
                    }

                    if (dfCtizP1 > 0 && dfCtizP1 < 1)
                    {
                        _rC2 = _CotisableBrut >= _plafonCotiz ? _plafonCotiz * dfCtizP1 : _CotisableBrut * dfCtizP1;
                        this.tbBaseCotiz.Text = _CotisableBrut >= _plafonCotiz ? _plafonCotiz.ToString() : _CotisableBrut.ToString();
                        this.tbTauxCotizPat.Text = (dfCtizP1 * 100).ToString();
                    }
                    else
                    {
                        _rC2 = dfCtizP1;
                        // The displayed base keeps whatever the employee share branch wrote. This
                        // line only resets the employer's displayed rate to "0".
                        this.tbBaseCotiz.Text = this.tbBaseCotiz.Text != "0" ? tbBaseCotiz.Text : "0";
                        this.tbTauxCotizPat.Text = "0";
                    }
                }
                _rC1 = _PDecimal == "" ? int.Parse(float_to_int(_rC1)) : _rC1;
                _rC2 = _PDecimal == "" ? int.Parse(float_to_int(_rC2)) : _rC2;
                this.tbRetenuCotizEmp.Text = _rC1.ToString();
                this.tbRetenuCotizPat.Text = _rC2.ToString();

                float _rC1_b = 0, _rC2_b = 0;
                // For country names containing "afrique", contributions 2 to 4 use the full gross
                // pay as the contributory base instead of the filtered total.
                if (_lePays.Contains("afrique"))
                {
                    _CotisableBrut = dbS;
                }
                if (isCtiz2 == true)
                {
                    this.tbBaseCotiz2.Text = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2.ToString() : _CotisableBrut.ToString();
                    this.tbTauxCotizEmp2.Text = _tauxCotizEmp2.ToString();
                    this.tbTauxCotizPat2.Text = _tauxCotizPat2.ToString();
                    _rC1_b = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2 * _tauxCotizEmp2 / 100 : _CotisableBrut * _tauxCotizEmp2 / 100;
                    _rC2_b = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2 * _tauxCotizPat2 / 100 : _CotisableBrut * _tauxCotizPat2 / 100;
                }
                else
                {
                    if (dfCtiz2 > 0 && dfCtiz2 < 1)
                    {
                        _rC1_b = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2 * dfCtiz2 : _CotisableBrut * dfCtiz2;
                        this.tbBaseCotiz2.Text = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2.ToString() : _CotisableBrut.ToString();
                        this.tbTauxCotizEmp2.Text = (dfCtiz2 * 100).ToString();
                    }
                    else
                    {
                        _rC1_b = dfCtiz2;
                        this.tbBaseCotiz2.Text = "0";
                        this.tbTauxCotizEmp2.Text = "0";
                    }
                    if (dfCtizP2 > 0 && dfCtizP2 < 1)
                    {
                        _rC2_b = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2 * dfCtizP2 : _CotisableBrut * dfCtizP2;
                        this.tbBaseCotiz2.Text = _CotisableBrut >= _plafonCotiz2 ? _plafonCotiz2.ToString() : _CotisableBrut.ToString();
                        this.tbTauxCotizPat2.Text = (dfCtizP2 * 100).ToString();
                    }
                    else
                    {
                        _rC2_b = dfCtizP2;
                        this.tbBaseCotiz2.Text = this.tbBaseCotiz2.Text != "0" ? tbBaseCotiz2.Text : "0";
                        this.tbTauxCotizPat2.Text = "0";
                    }
                }
                _rC1_b = _PDecimal == "" ? int.Parse(float_to_int(_rC1_b)) : _rC1_b;
                _rC2_b = _PDecimal == "" ? int.Parse(float_to_int(_rC2_b)) : _rC2_b;
                this.tbRetenuCotizEmp2.Text = _rC1_b.ToString();
                this.tbRetenuCotizPat2.Text = _rC2_b.ToString();

                if(_lePays == "Sénégal")
                {
                    // For Sénégal, non-executives get 0 rates for contribution 3. This assigns the
                    // shared rate fields themselves, so the zero stays in them after this call.
                    _tauxCotizEmp3 = isCadre == true ? _tauxCotizEmp3 : 0;
                    _tauxCotizPat3 = isCadre == true ? _tauxCotizPat3 : 0;
                }

                float _rC1_c = 0, _rC2_c = 0;
                // Contribution 3 is based on the full gross pay unless it is tax-deductible or the
                // country name contains "ivoire". In those cases it uses the contributory base.
                float _cBrut = isDeducCtz3 == false && !_lePays.Contains("ivoire") ? dbS : _CotisableBrut;
                if (isCtiz3 == true)
                {
                    // A rate of 100 or more is not a percentage: it is withheld as a fixed amount.
                    // For example, a rate of 2500 withholds 2500 and shows a base of "0".
                    if (_tauxCotizEmp3 >= 100 && _tauxCotizPat3 >= 100)
                    {
                        this.tbBaseCotiz3.Text = "0";
                        this.tbTauxCotizEmp3.Text = "0";
                        this.tbTauxCotizPat3.Text = "0";
                        _rC1_c = _tauxCotizEmp3;
                        _rC2_c = _tauxCotizPat3;
                    }
                    else
                    {
                        this.tbBaseCotiz3.Text = _cBrut >= _plafonCotiz3 ? _plafonCotiz3.ToString() : _cBrut.ToString();
                        this.tbTauxCotizEmp3.Text = _tauxCotizEmp3 < 100 ? _tauxCotizEmp3.ToString() : "0";
                        this.tbTauxCotizPat3.Text = _tauxCotizPat3 < 100 ? _tauxCotizPat3.ToString() : "0";

                        // Each share is checked on its own, so one share can be a percentage of
                        // the capped base while the other is a fixed amount.
                        _rC1_c = _tauxCotizEmp3 < 100 ? _cBrut >= _plafonCotiz3 ? _plafonCotiz3 * _tauxCotizEmp3 / 100 : _cBrut * _tauxCotizEmp3 / 100 : _tauxCotizEmp3;
                        _rC2_c = _tauxCotizPat3 < 100 ? _cBrut >= _plafonCotiz3 ? _plafonCotiz3 * _tauxCotizPat3 / 100 : _cBrut * _tauxCotizPat3 / 100 : _tauxCotizPat3;
                    }
                }
                else
                {
                    if (dfCtiz3 > 0 && dfCtiz3 < 1)
                    {
                        _rC1_c = _cBrut >= _plafonCotiz3 ? _plafonCotiz3 * dfCtiz3 : _cBrut * dfCtiz3;
                        this.tbBaseCotiz3.Text = _cBrut >= _plafonCotiz3 ? _plafonCotiz3.ToString() : _cBrut.ToString();
                        this.tbTauxCotizEmp3.Text = (dfCtiz3 * 100).ToString();
                    }
                    else
                    {
                        _rC1_c = dfCtiz3;
                        this.tbBaseCotiz3.Text = "0";
                        this.tbTauxCotizEmp3.Text = "0";
                    }
                    if (dfCtizP3 > 0 && dfCtizP3 < 1)
                    {
                        _rC2_c = _cBrut >= _plafonCotiz3 ? _plafonCotiz3 * dfCtizP3 : _cBrut * dfCtizP3;
                        this.tbBaseCotiz3.Text = _cBrut >= _plafonCotiz3 ? _plafonCotiz3.ToString() : _cBrut.ToString();
                        this.tbTauxCotizPat3.Text = (dfCtizP3 * 100).ToString();
                    }
                    else
                    {
                        _rC2_c = dfCtizP3;
                        this.tbBaseCotiz3.Text = this.tbBaseCotiz3.Text != "0" ? tbBaseCotiz3.Text : "0";
                        this.tbTauxCotizPat3.Text = "0";
                    }
                }
                _rC1_c = _PDecimal == "" ? int.Parse(float_to_int(_rC1_c)) : _rC1_c;
                _rC2_c = _PDecimal == "" ? int.Parse(float_to_int(_rC2_c)) : _rC2_c;
                this.tbRetenuCotizEmp3.Text = _rC1_c.ToString();
                this.tbRetenuCotizPat3.Text = _rC2_c.ToString();

                float _rC1_d = 0, _rC2_d = 0;
                _cBrut = isDeducCtz4 == false && !_lePays.Contains("ivoire") ? dbS : _CotisableBrut;
                if (isCtiz4 == true)
                {
                    if (_tauxCotizEmp4 >= 100 && _tauxCotizPat4 >= 100)
                    {
                        this.tbBaseCotiz4.Text = "0";
                        this.tbTauxCotizEmp4.Text = "0";
                        this.tbTauxCotizPat4.Text = "0";
                        _rC1_d = _tauxCotizEmp4;
                        _rC2_d = _tauxCotizPat4;
                    }
                    else if (_NomCotiz4.ToLower().Contains("mutuel"))
                    {
                        this.tbBaseCotiz4.Text = _BazMut;
                        this.tbTauxCotizEmp4.Text = (_chrgMut * _tauxCotizEmp4).ToString();
                        this.tbTauxCotizPat4.Text = (_chrgMut * _tauxCotizPat4).ToString();
                        _rC1_d = _chrgMut * _tauxCotizEmp4 * float.Parse(_BazMut) / 100;
                        _rC2_d = _chrgMut * _tauxCotizPat4 * float.Parse(_BazMut) / 100;
                    }
                    else
                    {
                        this.tbBaseCotiz4.Text = _cBrut >= _plafonCotiz4 ? _plafonCotiz4.ToString() : _cBrut.ToString();
                        // As for contribution 3, the limit is "< 100". A value of exactly 100 is
                        // therefore treated as a fixed amount here.
                        this.tbTauxCotizEmp4.Text = _tauxCotizEmp4 < 100 ? _tauxCotizEmp4.ToString() : "0";
                        this.tbTauxCotizPat4.Text = _tauxCotizPat4 < 100 ? _tauxCotizPat4.ToString() : "0";

                        _rC1_d = _tauxCotizEmp4 < 100 ? _cBrut >= _plafonCotiz4 ? _plafonCotiz4 * _tauxCotizEmp4 / 100 : _cBrut * _tauxCotizEmp4 / 100 : _tauxCotizEmp4;
                        _rC2_d = _tauxCotizPat4 < 100 ? _cBrut >= _plafonCotiz4 ? _plafonCotiz4 * _tauxCotizPat4 / 100 : _cBrut * _tauxCotizPat4 / 100 : _tauxCotizPat4;
                    }
                }
                else
                {
                    if (dfCtiz4 > 0 && dfCtiz4 < 1)
                    {
                        if (_NomCotiz4.ToLower().Contains("mutuel"))
                        {
                            this.tbBaseCotiz4.Text = _salaire;

                            // In the mutual default case, the fractional default becomes the
                            // shared rate field and is then used in the same `_chrgMut` × rate ×
                            // `_BazMut` / 100 formula.
                            _tauxCotizEmp4 = dfCtiz4;
                            this.tbTauxCotizEmp4.Text = _tauxCotizEmp4 < 100 ? (_chrgMut * _tauxCotizEmp4).ToString() : "0";
                            _rC1_d = _chrgMut * _tauxCotizEmp4 * float.Parse(_BazMut) / 100;
                        }
                        else
                        {
                            _rC1_d = _cBrut >= _plafonCotiz4 ? _plafonCotiz4 * dfCtiz4 : _cBrut * dfCtiz4;
                            this.tbBaseCotiz4.Text = _cBrut >= _plafonCotiz4 ? _plafonCotiz4.ToString() : _cBrut.ToString();
                            this.tbTauxCotizEmp4.Text = (dfCtiz4 * 100).ToString();
                        }
                    }
                    else
                    {
                        _rC1_d = dfCtiz4;
                        this.tbBaseCotiz4.Text = "0";
                        this.tbTauxCotizEmp4.Text = "0";
                    }
                    if (dfCtizP4 > 0 && dfCtizP4 < 1)
                    {
                        if (_NomCotiz4.ToLower().Contains("mutuel"))
                        {
                            _tauxCotizPat4 = dfCtizP4;
                            this.tbTauxCotizPat4.Text = _tauxCotizPat4 < 100 ? (_chrgMut * _tauxCotizPat4).ToString() : "0";
                            _rC2_d = _chrgMut * _tauxCotizPat4 * float.Parse(_BazMut) / 100;
                        }
                        else
                        {
                            _rC2_d = _cBrut >= _plafonCotiz4 ? _plafonCotiz4 * dfCtizP4 : _cBrut * dfCtizP4;
                            this.tbBaseCotiz4.Text = _cBrut >= _plafonCotiz4 ? _plafonCotiz4.ToString() : _cBrut.ToString();

                            this.tbTauxCotizPat4.Text = (dfCtizP4 * 100).ToString();
                        }
                    }
                    else
                    {
                        _rC2_d = dfCtizP4;
                        this.tbBaseCotiz4.Text = this.tbBaseCotiz4.Text != "0" ? tbBaseCotiz4.Text : "0";
                        this.tbTauxCotizPat4.Text = "0";
                    }
                }
                _rC1_d = _PDecimal == "" ? int.Parse(float_to_int(_rC1_d)) : _rC1_d;
                _rC2_d = _PDecimal == "" ? int.Parse(float_to_int(_rC2_d)) : _rC2_d;
                this.tbRetenuCotizEmp4.Text = _rC1_d.ToString();
                this.tbRetenuCotizPat4.Text = _rC2_d.ToString();

                // The employee and employer totals add up the four shares and also go into the
                // summary boxes for this payslip.
                this.tbRetenuCotizEmpTot.Text = (_rC1 + _rC1_b + _rC1_c + _rC1_d).ToString();
                this.tbRetenuCotizPatTot.Text = (_rC2 + _rC2_b + _rC2_c + _rC2_d).ToString();

                this.tbChargeEmpP.Text = this.tbRetenuCotizEmpTot.Text;
                this.tbChargePatP.Text = this.tbRetenuCotizPatTot.Text;
                #endregion

                #region ITS Mali
                // Having an expatriate allowance is passed to the Niger tax calculation as a flag.
                bool _isFNH = _idemExpat > 0;
                float _IR1 = 0, _IR2 = 0;
                _impot2_f = 0;
                _impot3_f = 0;
                float _irT2 = 0, _irT3 = 0;
                _abatPro = 0;
                if (isImpo1 == true)
                {
                    // The country name is mapped to one tax calculation. Any country not listed,
                    // such as "Autre", maps to 20 and takes the default branch, which reads
                    // manually entered amounts.
                    int _paysImp1 = _lePays == "Niger" ? 0 :
                    _lePays == "Mali" ? 1 :
                    _lePays == "Burkina" ? 2 :
                    _lePays == "Sénégal" ? 3 :
                    _lePays == "Maroc" ? 4 :
                    _lePays == "Algérie" ? 5 :
                    _lePays == "Tunisie" ? 6 :
                    _lePays == "Cameroun" ? 7 :
                    _lePays == "Benin" ? 8 :
                    _lePays == "Togo" ? 9 :
                    _lePays == "Congo" ? 10 :
                    _lePays == "Tchad" ? 11 :
                    _lePays == "Mauritanie" ? 12 :
                    _lePays.Contains("ivoire") ? 13 :
                    _lePays.Contains("afrique") ? 14 : 20;
                    // Only employee shares whose contribution is marked deductible are subtracted
                    // from taxable pay before the tax is computed.
                    float cnsDed = 0;
                    if (isDeducCtz1 == true)
                    {
                        cnsDed += _rC1;
                    }
                    if (isDeducCtz2 == true)
                    {
                        cnsDed += _rC1_b;
                    }
                    if (isDeducCtz3 == true)
                    {
                        cnsDed += _rC1_c;
                    }
                    if (isDeducCtz4 == true)
                    {
                        cnsDed += _rC1_d;
                    }
                    switch (_paysImp1)
                    {
                        case 0:
                            _IR1 = Calcul_IUTS(_ImposableBrut - cnsDed, int.Parse(_charge), _isFNH);
                            break;
                        case 1:
                            _IR1 = Calcul_ITSMali(_ImposableBrut - cnsDed, int.Parse(_charge), _okMarieMali);
                            break;
                        case 2:
                            // For Burkina, the tax receives the stored base salary plus the
                            // seniority bonus, the number of dependants and the executive flag.
                            _IR1 = Calcul_IUTSBF(_ImposableBrut - cnsDed, float.Parse(_salaire) + ddpA, int.Parse(_charge), isCadre);
                            break;
                        case 3:
                            _IR1 = Calcul_IR_SN(_ImposableBrut - cnsDed, int.Parse(_charge), _okMarieMali);
                            break;
                        case 4:
                            _IR1 = Calcul_IR_MA(_ImposableBrut - cnsDed, int.Parse(_charge));
                            break;
                        case 5:
                            _IR1 = Calcul_IR_LG(_ImposableBrut - cnsDed, _okMarieMali);
                            break;
                        case 6:
                            _IR1 = Calcul_IR_TN(_ImposableBrut - cnsDed, int.Parse(_charge), _okMarieMali);
                            break;
                        case 7:
                            // The Cameroun and "afrique" calculations receive taxable pay and the
                            // deduction separately. The "ivoire" calculation receives taxable pay
                            // with no deduction.
                            _IR1 = Calcul_IR_CN(_ImposableBrut, cnsDed);
                            break;
                        case 8:
                            _IR1 = Calcul_IR_BN(_ImposableBrut - cnsDed, int.Parse(_charge));
                            break;
                        case 9:
                            _IR1 = Calcul_IR_TG(_ImposableBrut - cnsDed, int.Parse(_charge));
                            break;
                        case 10:
                            _IR1 = Calcul_IR_CG(_ImposableBrut - cnsDed, int.Parse(_charge), _okMarieMali);
                            break;
                        case 11:
                            // For Tchad, a dependants text starting with "Veu" sets the shared
                            // `_okMarieMali` flag before the tax is computed.
                            _okMarieMali = _chargeSen.StartsWith("Veu") || _okMarieMali;
                            _IR1 = Calcul_IR_TD(_ImposableBrut - cnsDed, int.Parse(_charge), _okMarieMali);
                            break;
                        case 12:
                            _IR1 = Calcul_ITS_MR(_ImposableBrut - cnsDed);
                            break;
                        case 13:
                            _IR1 = Calcul_ITSorCN_CI(_ImposableBrut, true);
                            break;
                        case 14:
                            _IR1 = Calcul_IRPP_RCA(_ImposableBrut, cnsDed);
                            break;
                        default:
                            // Tax 1 is taken from the first tax box. Taxes 2 and 3 are taken from
                            // their boxes here too, and later steps can overwrite them.
                            _IR1 = !string.IsNullOrEmpty(tbRetenuImpot.Text) ? float.Parse(tbRetenuImpot.Text.Replace(".", ",")) : 0;
                            _impot2_f = !string.IsNullOrEmpty(tbRetenuImpot2.Text) ? float.Parse(tbRetenuImpot2.Text.Replace(".", ",")) : 0;
                            _impot3_f = !string.IsNullOrEmpty(tbRetenuImpot3.Text) ? float.Parse(tbRetenuImpot3.Text.Replace(".", ",")) : 0;
                            break;
                    }
                }
                else
                {
                    // With the tax flag cleared, tax 1 is the per-employee default amount, used as
                    // it stands.
                    _IR1 = dfImpo1;
                }
                if (isImpo2 == true)
                {
                    if (_lePays.Contains("ivoire"))
                    {
                        _impot2_f = Calcul_ITSorCN_CI(_ImposableBrut, false);
                    }
                }
                else
                {
                    // Without its flag, tax 2 is a fraction of gross pay when the default is below
                    // 1, and a fixed amount otherwise. For example, 0.01 of 400000 gives 4000.
                    _impot2_f = dfImpo2 < 1 ? dfImpo2 * dbS : dfImpo2;
                    _impot2_f = _PDecimal == "" ? int.Parse(float_to_int(_impot2_f)) : _impot2_f;
                }
                if (isImpo3 == true && _lePays.Contains("ivoire"))
                {
                    // For "ivoire", tax 3 is computed from taxable pay, the sum of taxes 1 and 2,
                    // the number of dependants and the married flag.
                    _impot3_f = Calcul_IGR_CI(_ImposableBrut, _IR1 + _impot2_f, int.Parse(_charge), _okMarieMali);
                }
                _abatPro = _PDecimal == "" ? int.Parse(float_to_int(_abatPro)) : _abatPro;

                // `_IR2`, `_irT2` and `_irT3` start at 0, so they end up equal to `_IR1`,
                // `_impot2_f` and `_impot3_f`.
                _IR2 = _IR1 != 0 ? _IR1 : _IR2;
                _irT2 = _impot2_f != 0 ? _impot2_f : _irT2;
                _irT3 = _impot3_f != 0 ? _impot3_f : _irT3;

                this.tbRetenuImpot.Text = _IR2.ToString();
                this.tbRetenuImpot2.Text = _irT2.ToString();
                this.tbRetenuImpot3.Text = _irT3.ToString();
                this.tbRetenuImpotTot.Text = (_IR2 + _irT2 + _irT3).ToString();
                this.tbImpotP.Text = this.tbRetenuImpotTot.Text;
                #endregion

                #region Les retenues
                // The employer's total cost is gross pay plus the four employer shares.
                float _coutTot = dbS + _rC2 + _rC2_b + _rC2_c + _rC2_d;
                bool _avanceIsNow = true;
                // Outside normal mode, a monthly repayment frequency puts off the advance and the
                // other deductions. `_ret_t` then stays 0 and the other-deduction boxes become
                // read-only.
                if (!String.IsNullOrEmpty(_codPlus) && _FreqRem.ToLower().Contains("mensuel"))
                {
                    _avanceIsNow = false;
                }
                float _restAvance = 0;
                float _mtPayM = 0;
                tbBaseAvance.Text = "0";
                _payementAvance = 0;
                tbTauxRemAvance.Text = "0";
                tbRetenuAvance.Text = "0";
                if (_avanceIsNow == true)
                {
                    _restAvance = float.Parse(_restAv);
                    _mtPayM = float.Parse(_tauxRem);
                    // The instalment is limited to the remaining balance. For example, 20000 due
                    // on 50000 remaining out of 100000 shows a rate of 20, while a remaining 15000
                    // withholds 15000.
                    if (_restAvance > 0)
                    {
                        // When the recorded advance amount is 0, the remaining balance is used as
                        // the base, so the rate divides by a non-zero amount.
                        _lAv = float.Parse(_lAv) != 0 ? _lAv : _restAvance.ToString();
                        _mtPayM = _mtPayM > _restAvance ? _restAvance : _mtPayM;
                        _payementAvance = _mtPayM;
                        tbBaseAvance.Text = _lAv;
                        this.tbTauxRemAvance.Text = (_mtPayM * 100 / float.Parse(_lAv)).ToString();
                    }
                    else
                    {
                        _mtPayM = 0;
                        tbBaseAvance.Text = "0";
                        _payementAvance = 0;
                        this.tbTauxRemAvance.Text = "0";
                    }
                    tbRetenuAvance.Text = _mtPayM.ToString();

                    this.tbRetenuAutreRetenu1.IsReadOnly = false;
                    this.tbRetenuAutreRetenu2.IsReadOnly = false;
                    this.tbRetenuAutreRetenu3.IsReadOnly = false;
                }
                else
                {
                    this.tbRetenuAutreRetenu1.IsReadOnly = true;
                    this.tbRetenuAutreRetenu2.IsReadOnly = true;
                    this.tbRetenuAutreRetenu3.IsReadOnly = true;
                }

                float _brAutR1 = !string.IsNullOrEmpty(tbRetenuAutreRetenu1.Text) ? float.Parse(tbRetenuAutreRetenu1.Text.Replace(".", ",")) : 0;
                float _brAutR2 = !string.IsNullOrEmpty(tbRetenuAutreRetenu2.Text) ? float.Parse(tbRetenuAutreRetenu2.Text.Replace(".", ",")) : 0;
                float _brAutR3 = !string.IsNullOrEmpty(tbRetenuAutreRetenu3.Text) ? float.Parse(tbRetenuAutreRetenu3.Text.Replace(".", ",")) : 0;

                if (_IsavtgForEmp == true)
                {
                    string str = "";
                    foreach (var item in _avtgVar)
                    {
                        // Keys ending in "tenue1" to "tenue3" replace the three other deductions.
                        // With several matching keys, the last one wins.
                        if (item.EndsWith("tenue1"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _brAutR1 = float.Parse(str);
                        }
                        if (item.EndsWith("tenue2"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _brAutR2 = float.Parse(str);
                        }
                        if (item.EndsWith("tenue3"))
                        {
                            str = _avtgForEmp[item].ToString().Replace(".", ",");
                            _brAutR3 = float.Parse(str);
                        }
                    }
                }

                this.tbRetenuAutreRetenu1.Text = _brAutR1.ToString();
                this.tbRetenuAutreRetenu2.Text = _brAutR2.ToString();
                this.tbRetenuAutreRetenu3.Text = _brAutR3.ToString();
                this.tbRetenuRetNature.Text = _avNature.ToString();

                // The absence deduction is computed only while its box is read-only and pay is not
                // prorated. Otherwise the typed amount is used, and an empty box keeps `_Absence`.
                if (tbRetenuRetAbsence.IsReadOnly == true)
                {
                    if (_isProrata == false)
                    {
                        // A working-time value above 40 counts as hours, with 8 hours per day. For
                        // example, 176 hours, a gross of 220000 and 2 days give 20000. A
                        // non-numeric value becomes 176.
                        int _jTrav = IsNumeric(_jourToWork) ? int.Parse(_jourToWork) : 176;
                        int _coefH = _jTrav > 40 ? 8 : 1;
                        // With `_isAbsOnNet` set, the daily rate is worked out from gross pay
                        // minus employee contributions and taxes. Otherwise it uses gross pay.
                        float _cNet = _isAbsOnNet == true ? dbS - (_rC1 + _rC1_b + _rC1_c + _rC1_d) - (_IR2 + _irT2 + _irT3) : dbS;
                        _Absence = float.Parse(((_cNet / _jTrav) * _coefH * (_nbrAbsNJ)).ToString());
                        _Absence = _PDecimal == "" ? int.Parse(float_to_int(_Absence)) : _Absence;
                        tbRetenuRetAbsence.Text = _Absence.ToString();

                        if (_nbrAbsNJ > 0)
                        {
                            this.tbObservation.Text = "Une retenue pour absence non justifiée de " + _nbrAbsNJ + " jour(s) a été appliquée";
                            this.tbObservation.Foreground = System.Windows.Media.Brushes.BlueViolet;
                        }
                    }
                }
                else
                {
                    _Absence = !String.IsNullOrEmpty(tbRetenuRetAbsence.Text) ? float.Parse(tbRetenuRetAbsence.Text.Replace(".", ",")) : _Absence;
                }

                float _cnetA = dbS - (_rC1 + _rC1_b + _rC1_c + _rC1_d) - (_IR2 + _irT2 + _irT3);

                // A value below 1 is a rate applied to net pay before deductions. For example,
                // 0.025 of 300000 gives 7500. A value of 0 stays 0.
                if (_Assur < 1)
                {
                    _Assur *= _cnetA;
                    _Assur = _PDecimal == "" ? int.Parse(float_to_int(_Assur)) : _Assur;
                    this.tbRetenuAssuranceP.Text = _Assur.ToString();
                }

                float _ret_t = 0;
                if (_avanceIsNow == true)
                {
                    // `TraitRetAuto` runs only when the deductions apply now. Its `_RtAut` joins
                    // the instalment, the other deductions, insurance, the in-kind benefit and the
                    // absence deduction.
                    TraitRetAuto();
                    _ret_t = _mtPayM + _brAutR1 + _brAutR2 + _brAutR3 + _Assur + _avNature + _Absence + _RtAut;
                }
                this.tbTRetenue.Text = _ret_t.ToString();
                // The deduction total is also written, with a comma separator, into `tbHeureSupP`.
                // Its year-to-date counterpart `tbHeureSupC` adds to `_heurSup`.
                this.tbHeureSupP.Text = this.tbTRetenue.Text.Replace(".", ",");

                // Net pay is gross pay minus employee contributions, taxes and the deduction
                // total.
                _cnetA -= _ret_t;
                this.tbCoutTotalP.Text = _coutTot.ToString();
                this.tbNetP.Text = _cnetA.ToString();

                if (!_reload)
                {
                    // `CumulAnneeEncours` is called only on the first load. On a reload, the
                    // year-to-date values read below are reused from before.
                    CumulAnneeEncours();
                }

                // Each year-to-date box adds this payslip's amount to the matching running total
                // `_cou`, `_chargP`, `_salBrut`, `_chargE`, `_impotS`, `_heurSup` or `_salNet`.
                this.tbCoutTotalC.Text = (_cou + _coutTot).ToString();
                this.tbChargePatC.Text = (_chargP + _rC2 + _rC2_b + _rC2_c + _rC2_d).ToString();
                this.tbSalaireBruteC.Text = (_salBrut + dbS).ToString();
                this.tbChargeEmpC.Text = (_chargE + _rC1 + _rC1_b + _rC1_c + _rC1_d).ToString();
                this.tbImpotC.Text = (_impotS + _IR2 + _irT2 + _irT3).ToString();
                this.tbHeureSupC.Text = (_heurSup + _ret_t).ToString();
                this.tbNetC.Text = (_salNet + _cnetA).ToString();
                #endregion
            }
            catch (Exception xa)
            {
                // The exception message is put in front of a general hint to check the data and
                // settings.
                MessageBox.Show(xa.Message + "Erreur survenue lors du traitement de salaire. \nVérifiez que vos données et vos paramètres sont correctes", "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
