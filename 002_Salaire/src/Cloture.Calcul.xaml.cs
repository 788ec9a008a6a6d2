/*
 * Computes one employee's final settlement in the window: it loads the employee's data once, then
 * derives the leaving indemnities, other revenues, social contributions, income tax, deductions
 * and net pay, and writes each figure into the form's boxes. On the first pass (reload false) the
 * rows of monEmp fill many class fields (identity, seniority, dependants, contribution ceilings)
 * and reset the input boxes; the calculation that follows reads those fields together with
 * whatever the user has typed or ticked. Totals build up in a fixed order: revenues A1–A6 and
 * three other revenues, then contributions on four separate bases, then tax on the same four
 * bases, then deductions and net. Year-to-date cumulative fields are added to the current figures
 * at the end. Any exception anywhere stops the run and shows one error box, and boxes already
 * written keep their new values.
 */
using System;
using System.Data;
using System.Windows;

namespace Salaire_
{
    public partial class Cloture : Window
    {
        /// <summary>
        /// Called with reload false to load the employee and reset the inputs before calculating,
        /// or with true to recompute only from the current box contents. The parameter reload only
        /// gates the loading block; the separate field _reload decides, further down, whether the
        /// typed notice multiplier is reused and whether the year-to-date cumulation runs.
        /// </summary>
        public void loadTrait(bool reload)
        {
            // Every step sits in this try, so one failed parse (an empty date, a non-numeric box)
            // abandons the remaining steps and only the message at the end appears.
            try
            {
                // les parametres du contrue//
                if (!reload)
                {
                    // Every row overwrites the same fields, so the last row's values are the ones
                    // used, and the information message appears once per row.
                    foreach (DataRow ld in monEmp.AsEnumerable())
                    {
                        // A bad flag or default value ends this inner block silently; the
                        // remaining flags and defaults keep their earlier values and loading goes
                        // on.
                        try
                        {
                            isImpo1 = bool.Parse(ld["isImpot1Soumi"].ToString());
                            isImpo2 = bool.Parse(ld["isImpot2Soumi"].ToString());
                            isImpo3 = bool.Parse(ld["isImpot3Soumi"].ToString());
                            isCtiz1 = bool.Parse(ld["isCotiz1Soumi"].ToString());
                            isCtiz2 = bool.Parse(ld["isCotiz2Soumi"].ToString());
                            isCtiz3 = bool.Parse(ld["isCotiz3Soumi"].ToString());
                            isCtiz4 = bool.Parse(ld["isCotiz4Soumi"].ToString());
                            // Dots become commas before parsing, so "2.5" is read as 2,5; this
                            // relies on the current culture using a comma as the decimal
                            // separator. An empty column gives 0.
                            dfImpo1 = string.IsNullOrEmpty(ld["DefautImpot1"].ToString()) ? 0.0f : float.Parse(ld["DefautImpot1"].ToString().Replace(".", ","));
                            dfImpo2 = string.IsNullOrEmpty(ld["DefautImpot2"].ToString()) ? 0.0f : float.Parse(ld["DefautImpot2"].ToString().Replace(".", ","));
                            dfImpo3 = string.IsNullOrEmpty(ld["DefautImpot3"].ToString()) ? 0.0f : float.Parse(ld["DefautImpot3"].ToString().Replace(".", ","));
                            dfCtiz1 = string.IsNullOrEmpty(ld["DefautCotiz1"].ToString()) ? 0.0f : float.Parse(ld["DefautCotiz1"].ToString().Replace(".", ","));
                            dfCtiz2 = string.IsNullOrEmpty(ld["DefautCotiz2"].ToString()) ? 0.0f : float.Parse(ld["DefautCotiz2"].ToString().Replace(".", ","));
                            dfCtiz3 = string.IsNullOrEmpty(ld["DefautCotiz3"].ToString()) ? 0.0f : float.Parse(ld["DefautCotiz3"].ToString().Replace(".", ","));
                            dfCtiz4 = string.IsNullOrEmpty(ld["DefautCotiz4"].ToString()) ? 0.0f : float.Parse(ld["DefautCotiz4"].ToString().Replace(".", ","));
                            dfCtizP1 = string.IsNullOrEmpty(ld["DefautCotizP1"].ToString()) ? 0.0f : float.Parse(ld["DefautCotizP1"].ToString().Replace(".", ","));
                            dfCtizP2 = string.IsNullOrEmpty(ld["DefautCotizP2"].ToString()) ? 0.0f : float.Parse(ld["DefautCotizP2"].ToString().Replace(".", ","));
                            dfCtizP3 = string.IsNullOrEmpty(ld["DefautCotizP3"].ToString()) ? 0.0f : float.Parse(ld["DefautCotizP3"].ToString().Replace(".", ","));
                            dfCtizP4 = string.IsNullOrEmpty(ld["DefautCotizP4"].ToString()) ? 0.0f : float.Parse(ld["DefautCotizP4"].ToString().Replace(".", ","));
                        }
                        catch (Exception) { }

                        //1ERE PARTIE : LES INFORMATIONS ADMINISTRATIVES
                        #region

                        _Matricule = ld["NumMatricule"].ToString();
                        _Secu = ld["NumSecu"].ToString();
                        #region CATEGORIE3
                        _Catg = ld["CategorieEmp"].ToString();
                        #endregion
                        _Statut = ld["StatutEmp"].ToString();
                        _Fonction = ld["FonctionEmp"].ToString();
                        _DeptEmp = ld["DepartementEmp"].ToString();
                        _local = ld["LocalEmp"].ToString();
                        // _LeDepartement keeps the bare department, because _DeptEmp gets the
                        // local appended just below.
                        _LeDepartement = _DeptEmp;
                        _LeService = ld["ServiceEmp"].ToString();
                        _LaPosition = ld["PositionEmp"].ToString();
                        // Example: department "Finance" and local "Site A" give "Finance | Site
                        // A"; an empty local leaves the department alone.
                        _DeptEmp += !string.IsNullOrEmpty(_local) ? " | " + _local : "";
                        _Dent = ld["DateEntreEmp"].ToString();
                        // The entry date becomes text wrapped in single quotes, or the bare word
                        // null when the column is empty.
                        _Dent = !string.IsNullOrEmpty(_Dent) ? "'" + _Dent + "'" : "null";
                        string lePrenom = ld["PrenomEmp"].ToString();
                        string leSexe = ld["SexeEmp"].ToString();
                        string lEtatCiv = ld["EtatCivilEmp"].ToString();
                        // The title is "Mr " for sex "M"; otherwise "Mlle " when the civil status
                        // is exactly "Célibataire", and "Mme " in every other case.
                        string liasonMR = leSexe == "M" ? "Mr " : (lEtatCiv == "Célibataire") ? "Mlle " : "Mme ";
                        _nom = liasonMR + ld["NomEmp"].ToString() + " " + lePrenom;
                        _etatCiv = lEtatCiv;
                        _entr = ld["DateEntreEmp"].ToString();
                        // Seniority is measured up to laDate_periode, counting 365 days as a year.
                        // Example: 800 days gives 2.1918 years, and the two lines below turn the
                        // fraction into 0.1918 × 12 = 2.30, so 2 months, and 0.30 × 30 = 9 days.
                        // An empty or invalid entry date throws here and ends the whole run.
                        _ann = (float)((laDate_periode - DateTime.Parse(_entr)).Days / 365f);
                        float _en = (_ann - (int)_ann) * 12;
                        float _em = (_en - (int)_en) * 30;
                        _ancient = ((int)_en).ToString() + "M, " + ((int)_em).ToString() + "J";
                        // The year part is prefixed only when at least one full year has passed,
                        // giving "2A, 2M, 9J" in the example above, or "2M, 9J" for under a year.
                        _ancient = (int)_ann > 0 ? ((int)_ann).ToString() + "A, " + _ancient : _ancient;

                        string assur = ld["Assurance"].ToString();
                        _BazMut = ld["SalaireBaseEmp"].ToString();
                        // An empty base salary is stored as "0" so later parsing of it does not
                        // fail.
                        _BazMut = string.IsNullOrEmpty(_BazMut) ? "0" : _BazMut;
                        _restAv = ld["ResteARemAvance"].ToString();
                        _FreqRem = ld["FrequenceRemAvance"].ToString();
                        // A percentage-style insurance value is treated as 0; an empty value
                        // leaves _Assur as it was before.
                        if (assur.Contains("%")) { assur = "0"; }
                        _Assur = !string.IsNullOrEmpty(assur) ? float.Parse(assur.Replace(".", ",")) : _Assur;

                        // These slots hold up to four spouses (first name, salaried flag and the
                        // isFemme flag). They are filled only when the civil status starts with
                        // "mari", ignoring case, and otherwise stay null/false when passed to
                        // NbrCharge. These bool.Parse calls sit outside the inner try, so an empty
                        // flag aborts the whole run.
                        string[] pConj = new string[4];
                        bool[] oConj = new bool[4];
                        bool[] fConj = new bool[4];
                        if (_etatCiv.ToLower().StartsWith("mari"))
                        {
                            pConj[0] = ld["PrenomConjointEmp"].ToString();
                            oConj[0] = bool.Parse(ld["ConjointSalarie"].ToString());
                            fConj[0] = bool.Parse(ld["isFemme1Mut"].ToString());

                            pConj[1] = ld["PrenomConjoint2Emp"].ToString();
                            oConj[1] = bool.Parse(ld["ConjointSalarie2"].ToString());
                            fConj[1] = bool.Parse(ld["isFemme2Mut"].ToString());

                            pConj[2] = ld["PrenomConjoint3Emp"].ToString();
                            oConj[2] = bool.Parse(ld["ConjointSalarie3"].ToString());
                            fConj[2] = bool.Parse(ld["isFemme3Mut"].ToString());

                            pConj[3] = ld["PrenomConjoint4Emp"].ToString();
                            oConj[3] = bool.Parse(ld["ConjointSalarie4"].ToString());
                            fConj[3] = bool.Parse(ld["isFemme4Mut"].ToString());
                        }
                        // Bank accounts, grade, echelon and affiliation are optional: a failure
                        // here is swallowed and the load continues.
                        try
                        {
                            tbNumBank.Items.Clear();
                            tbNumBank.Items.Add(ld["CmptBank1Emp"].ToString());
                            tbNumBank.Items.Add(ld["CmptBank2Emp"].ToString());
                            tbNumBank.Items.Add(ld["CmptBank3Emp"].ToString());
                            _leGrade = ld["GradeEmp"].ToString();
                            _lEchelo = ld["EchelonEmp"].ToString();
                            _Affil = ld["AffiliationEmp"].ToString();
                            _jourDeducCong = ld["var50"].ToString();
                            // An empty var50 column is stored as "0".
                            _jourDeducCong = string.IsNullOrEmpty(_jourDeducCong) ? "0" : _jourDeducCong;
                        }
                        catch (Exception) { }
                        #endregion

                        //2EME PARTIE : LES INFORMATIONS COMPLEMENTAIRE
                        #region

                        _charge = NbrCharge(laDate_periode, pConj, oConj, fConj);
                        _bank = ld["CompteBank"].ToString();
                        _indiceCtz = ld["IndiceSB"].ToString();
                        // A non-numeric index is treated as "0", which makes an indexed ceiling 0
                        // and lets the line after the formula replace it.
                        _indiceCtz = IsFloat(_indiceCtz) ? _indiceCtz : "0";
                        float _iCtz = float.Parse(_indiceCtz);

                        // With the index flag set, the ceiling is index × base ÷ 12; for example,
                        // index 2 and base 1,200,000 give 200,000. Without the flag the base value
                        // is used as is.
                        _plafonCotiz = _isIndiceCtz1 ? ((_iCtz * _plafonCotiz1Bis) / 12) : _plafonCotiz1Bis;
                        // A zero or negative ceiling is replaced by 100,000,000, so a missing
                        // ceiling does not cap the contribution base at zero. The same rule is
                        // applied to the three other ceilings.
                        _plafonCotiz = _plafonCotiz > 0.0f ? _plafonCotiz : 100000000.0f;
                        _plafonCotiz2 = _isIndiceCtz2 ? ((_iCtz * _plafonCotiz2Bis) / 12) : _plafonCotiz2Bis;
                        _plafonCotiz2 = _plafonCotiz2 > 0.0f ? _plafonCotiz2 : 100000000.0f;
                        _plafonCotiz3 = _isIndiceCtz3 ? ((_iCtz * _plafonCotiz3Bis) / 12) : _plafonCotiz3Bis;
                        _plafonCotiz3 = _plafonCotiz3 > 0.0f ? _plafonCotiz3 : 100000000.0f;
                        _plafonCotiz4 = _isIndiceCtz4 ? ((_iCtz * _plafonCotiz4Bis) / 12) : _plafonCotiz4Bis;
                        _plafonCotiz4 = _plafonCotiz4 > 0.0f ? _plafonCotiz4 : 100000000.0f;

                        // An empty _PDecimal means whole-number mode: here and throughout the
                        // method, each amount goes through float_to_int and int.Parse before use
                        // or display.
                        if (_PDecimal == "")
                        {
                            _plafonCotiz = int.Parse(float_to_int(_plafonCotiz));
                            _plafonCotiz2 = int.Parse(float_to_int(_plafonCotiz2));
                            _plafonCotiz3 = int.Parse(float_to_int(_plafonCotiz3));
                            _plafonCotiz4 = int.Parse(float_to_int(_plafonCotiz4));
                        }

                        // msgAlerte is appended to the information message that announces the
                        // settlement for this employee.
                        MessageBox.Show("Nouveau traitement de solde de tout compte pour " + _nom + " [" + _Matricule + "]" + msgAlerte, "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Information);
                        #endregion

                    }
                    tbNom.Text = _nom;
                    tbMatricule.Text = _Matricule;
                    tbSecu.Text = _Secu;
                    tbCatg.Text = _Catg;
                    tbStatut.Text = _Statut;
                    // Staff whose status starts with "cad", ignoring case, count as cadre; this
                    // flag goes to the Burkina tax calculation.
                    isCadre = !string.IsNullOrEmpty(_Statut) ? _Statut.ToLower().StartsWith("cad") : false;
                    tbFonction.Text = _Fonction;
                    tbDeptEmp.Text = _DeptEmp;
                    tbAnciennete.Text = _ancient;
                    // A civil status starting with "C" is shortened to its first six characters,
                    // for example "Célibataire" to "Céliba".
                    _etatCiv = _etatCiv.StartsWith("C") ? _etatCiv.Substring(0, 6) : _etatCiv;
                    // For the listed countries, and for names containing "ivoire" or "afrique",
                    // the box shows status and count, for example "Marié + 3"; elsewhere it shows
                    // only the count.
                    tbNbrCharge.Text = (_lePays != "Mali" && _lePays != "Sénégal" && _lePays != "Algérie" && _lePays != "Tunisie"
                        && _lePays != "Congo" && _lePays != "Tchad" && !_lePays.Contains("ivoire") && !_lePays.Contains("afrique")) ? _charge : _etatCiv + " + " + _charge;
                    // _chargeSen keeps that displayed text; the Tchad tax branch checks whether it
                    // starts with "Veu".
                    _chargeSen = tbNbrCharge.Text;
                    tbNumBank.Text = _bank;
                    // Type index 0 is chosen when a bank account exists and 1 when it is empty.
                    cbType.SelectedIndex = !string.IsNullOrEmpty(_bank) ? 0 : 1;

                    updateDate();
                    SalaireRef();
                    // The checkboxes are seeded from the stored flags. Every later step reads the
                    // boxes rather than the flags, so a user's ticks take effect on a reload.
                    ckbisImpPrea.IsChecked = _isImpPrea;
                    ckbisCtzPrea.IsChecked = _isCtzPrea;
                    ckbisImpPrime.IsChecked = _isImpPrime;
                    ckbisCtzPrime.IsChecked = _isCtzPrime;
                    ckbisImpIdemL.IsChecked = _isImpIdemL;
                    ckbisCtzIdemL.IsChecked = _isCtzIdemL;
                    ckbisImpIdemT.IsChecked = _isImpIdemT;
                    ckbisCtzIdemT.IsChecked = _isCtzIdemT;
                    ckbisImpIdemR.IsChecked = _isImpIdemR;
                    ckbisCtzIdemR.IsChecked = _isCtzIdemR;
                    ckbisImpIdemI.IsChecked = _isImpIdemI;
                    ckbisCtzIdemI.IsChecked = _isCtzIdemI;
                    ckbisImpAvan1.IsChecked = _isImpAvan1;
                    ckbisCtzAvan1.IsChecked = _isCtzAvan1;
                    ckbisImpAvan2.IsChecked = _isImpAvan2;
                    ckbisCtzAvan2.IsChecked = _isCtzAvan2;
                    ckbisImpAvan3.IsChecked = _isImpAvan3;
                    ckbisCtzAvan3.IsChecked = _isCtzAvan3;

                    // Input boxes are reset on first load so values left from earlier use do not
                    // feed into this settlement; the prime base is left empty so A2 falls back to
                    // the reference salary.
                    tbBasePrime.Text = "";
                    tbTauxPrime.Text = "";
                    tbRevenuHeureSup.Text = "0";
                    tbRevenuAutreAvan1.Text = "0";
                    tbRevenuAutreAvan2.Text = "0";
                    tbRevenuAutreAvan3.Text = "0";
                    tbRetenuAutreRetenu1.Text = "0";
                    tbRetenuAutreRetenu2.Text = "0";
                    tbRetenuAutreRetenu3.Text = "0";
                    tbRetenuImpot.Text = "0";
                    _isFirst = true;
                    // Only the country "Autre" unlocks the tax and abatement boxes. It falls into
                    // the default branch of the tax switch, which reads those boxes as typed
                    // amounts.
                    if (_lePays == "Autre")
                    {
                        tbRetenuImpot.IsReadOnly = false;
                        tbBaseImpot.IsReadOnly = false;
                        tbTauxAbatCharge.IsReadOnly = false;

                        tbRetenuImpot2.IsReadOnly = false;
                        tbBaseImpot2.IsReadOnly = false;

                        tbRetenuImpot3.IsReadOnly = false;
                        tbBaseImpot3.IsReadOnly = false;

                        tbRetenuImpot4.IsReadOnly = false;
                        tbBaseImpot4.IsReadOnly = false;

                        tbTauxAbatCharge2.IsReadOnly = false;

                    }
                }

                // For insurance names not starting with "Assura", a non-zero amount typed in the
                // box that differs from _Assur replaces it, and text starting "00" forces 0.
                // Example: _Assur 5,000 with box "7500" gives 7,500; box "00" gives 0.
                if (!_NomAssurance.StartsWith("Assura"))
                {
                    float _assPers = IsFloat(tbRetenuAssuranceP.Text.Replace(".", ",")) ? float.Parse(tbRetenuAssuranceP.Text.Replace(".", ",")) : 0.0f;
                    _Assur = (_assPers != _Assur) && (_assPers != 0.0f) ? _assPers :
                        (tbRetenuAssuranceP.Text.StartsWith("00") ? 0.0f : _Assur);
                }
                tbRetenuAssuranceP.Text = _Assur.ToString();

                // The gross taxable and contributable totals are rebuilt on each run; only amounts
                // whose checkbox is ticked are added to them.
                _ImposableBrut = 0;
                _CotisableBrut = 0;
                // revenuImpo sums every revenue whether ticked or not, and becomes the gross shown
                // and the starting point for net pay.
                float revenuImpo = 0.0f;
                //les indemnité de cloture_
                #region
                #region A1
                float impIndmJ = 0.0f;
                float ctzIndmJ = 0.0f;
                #endregion
                #region A2
                float impIndmP = 0.0f;
                float ctzIndmP = 0.0f;
                #endregion
                #region A3
                float impIdemJ = 0.0f;
                float ctzIdemJ = 0.0f;
                #endregion
                #region A4
                float impAutAv = 0.0f;
                float ctzAutAv = 0.0f;
                #endregion
                #endregion

                #region IDEM JOURS OU DEDUC
                #region REVENU A1: INDEMNITE DEPART VOLONTAIRE OU RETRAITE
                // The reference salary is the gross reference when the box is ticked, otherwise
                // the base reference; a positive number already in tbSalaireRef takes precedence
                // over both.
                _salaire = ckbSBrutUsed.IsChecked.Value ? _salBrutRef : _salBaseRef;
                tbSalaireRef.Text = IsNumeric(tbSalaireRef.Text) && float.Parse(tbSalaireRef.Text) > 0 ? tbSalaireRef.Text : _salaire;
                _salaire = tbSalaireRef.Text;
                float lactcls = float.Parse(_salaire);
                lactcls = _PDecimal == "" ? int.Parse(float_to_int(lactcls)) : lactcls;
                // _newsala keeps the reference salary for A2–A6, while a different number typed in
                // tbSalaireBase replaces the base for A1 only.
                float _newsala = lactcls;
                if (IsNumeric(tbSalaireBase.Text) && (float.Parse(tbSalaireBase.Text) != lactcls)) { lactcls = float.Parse(tbSalaireBase.Text); }
                tbSalaireBase.Text = lactcls.ToString();

                // For a retirement motive, seniority is recomputed up to today, and the notice
                // months follow bands: under 10 years 0; 10–14 years 0,5; 15–19 years 1; 20–29
                // years 1,5; 30 years or more 2. For other motives, _nbrMoisPreavis keeps its
                // earlier value.
                if (tbMotifFin.Text.ToLower().Contains("retrait"))
                {
                    _ann = (float)((DateTime.Today - DateTime.Parse(_entr)).Days / 365f);
                    float _Ana = (_ann - (int)_ann) * 12;
                    float _Moa = (_Ana - (int)_Ana) * 30;
                    _ancient = ((int)_Ana).ToString() + "M, " + ((int)_Moa).ToString() + "J";
                    _ancient = (int)_ann > 0 ? ((int)_ann).ToString() + "A, " + _ancient : _ancient;

                    _nbrMoisPreavis = "0";
                    if ((int)_ann >= 10) { _nbrMoisPreavis = (int)_ann < 15 ? "0,5" : ((int)_ann < 20 ? "1" : ((int)_ann < 30 ? "1,5" : "2")); }
                    tbNomSB.Text = "A1. Indemnité départ volontaire retraite";
                    tbNomSB.ToolTip = "commence après 10 ans d'anciennété";
                }

                // When the _reload field is set and the rate box is not empty, the typed
                // multiplier is used; otherwise the notice months are. Example: base 300,000 × 1.5
                // gives an A1 indemnity of 450,000.
                float _majora = _reload && !string.IsNullOrEmpty(tbTauxMajoration.Text) ? float.Parse(tbTauxMajoration.Text) : float.Parse(_nbrMoisPreavis);
                tbTauxMajoration.Text = _majora.ToString();
                float indmJours = lactcls * _majora;
                indmJours = _PDecimal == "" ? int.Parse(float_to_int(indmJours)) : indmJours;
                tbRevenuSB.Text = indmJours.ToString();

                revenuImpo = indmJours;
                // A1 counts toward taxable and contributable gross only if its own checkbox is
                // ticked; the untaxed amount still stays in revenuImpo.
                impIndmJ = ckbisImpPrea.IsChecked.Value ? indmJours : 0.0f;
                ctzIndmJ = ckbisCtzPrea.IsChecked.Value ? indmJours : 0.0f;
                 _ImposableBrut = impIndmJ;
                _CotisableBrut = ctzIndmJ;
                #endregion
                #region REVENU A2: INDEMNITE PREAVIS
                lactcls = _newsala;
                float lactcls2 = _newsala;
                // A2's base is the reference salary unless tbBasePrime holds a different number,
                // which then wins.
                if (IsNumeric(tbBasePrime.Text) && (float.Parse(tbBasePrime.Text) != lactcls)) { lactcls = float.Parse(tbBasePrime.Text); }
                // The A2 rate is days ÷ 30 × 100 percent. Example: 45 days gives 150 %, so a base
                // of 300,000 yields 450,000. An empty days box throws and ends the run.
                float _prPreavis = float.Parse(tbJourCong.Text.Replace(".",","));
                _prPreavis /= 30;
                _prPreavis *= 100;
                _prPreavis = _PDecimal == "" ? int.Parse(float_to_int(_prPreavis)) : _prPreavis;

                tbTauxPrime.Text = _prPreavis.ToString();
                tbBasePrime.Text = lactcls.ToString();
                lactcls *= _prPreavis;
                lactcls /= 100;
                lactcls = _PDecimal == "" ? int.Parse(float_to_int(lactcls)) : lactcls;
                tbRevenuPR.Text = lactcls.ToString();
                revenuImpo += lactcls;
                float indmPrim = lactcls;
                impIndmP = ckbisImpPrime.IsChecked.Value ? indmPrim : 0.0f;
                ctzIndmP = ckbisCtzPrime.IsChecked.Value ? indmPrim : 0.0f;
                _ImposableBrut += impIndmP;
                _CotisableBrut += ctzIndmP;
                #endregion
                #region REVENU A3: INDEMNITE CONGES PAYES
                // A3 applies only when the motive contains "licen", using the reference salary as
                // its base. Its rate is tauxTr1 × seniority, with seniority replaced by 5 once the
                // whole years exceed 5. Example: tauxTr1 25 and 4 years give 100 %, so 300,000; 7
                // years give 125 %.
                _cLog = tbMotifFin.Text.ToLower().Contains("licen") ? lactcls2 : 0;
                float _prLog = tauxTr1;
                // Up to 5 whole years, the fractional seniority is used as is, so 5.8 years
                // multiplies by 5.8 rather than 5.
                _prLog *= (int)_ann > 5 ? 5 : _ann;
                _prLog = _PDecimal == "" ? int.Parse(float_to_int(_prLog)) : _prLog;
                tbTL.Text = _prLog.ToString();
                tbBaseL.Text = _cLog.ToString();
                _cLog *= _prLog;
                _cLog /= 100;
                _cLog = _PDecimal == "" ? int.Parse(float_to_int(_cLog)) : _cLog;
                tbRevenuIdL.Text = _cLog.ToString();
                revenuImpo += _cLog;
                impIdemJ = ckbisImpIdemL.IsChecked.Value ? _cLog : 0.0f;
                ctzIdemJ = ckbisCtzIdemL.IsChecked.Value ? _cLog : 0.0f;
                #endregion
                #region REVENU A4: INDEMNITE TECORITRE 
                // A4 also needs a "licen" motive. Its rate is tauxTr2 × (years − 5), or × 5 once
                // whole years exceed 10, and the next step floors it at 0. Example: 8 years gives
                // 3 × tauxTr2, 12 years 5 × tauxTr2, and 3 years −2, which becomes 0.
                _roulage = tbMotifFin.Text.ToLower().Contains("licen") ? lactcls2 : 0;
                float _prBk = tauxTr2;
                _prBk *= (int)_ann > 10 ? 5 : _ann-5;

                _prBk = _prBk<0? 0 : _prBk;
                _prBk = _PDecimal == "" ? int.Parse(float_to_int(_prBk)) : _prBk;
                tbTT.Text = _prBk.ToString();
                tbBaseT.Text = _roulage.ToString();
                _roulage *= _prBk;
                _roulage /= 100;
                _roulage = _PDecimal == "" ? int.Parse(float_to_int(_roulage)) : _roulage;
                tbRevenuIdT.Text = _roulage.ToString();
                revenuImpo += _roulage;
                impIdemJ += ckbisImpIdemT.IsChecked.Value ? _roulage : 0.0f;
                ctzIdemJ += ckbisCtzIdemT.IsChecked.Value ? _roulage : 0.0f;
                #endregion
                #region REVENU A5 : INDEMNITE CONGES RESPONSABILITE
                // A5 needs a "licen" motive and more than 10 whole years; its rate is tauxTr3 ×
                // (years − 10) with no upper limit. Example: 14 years gives 4 × tauxTr3; 10.9
                // years gives 0.
                _cResp = tbMotifFin.Text.ToLower().Contains("licen") ? lactcls2 : 0;
                float _prCred = tauxTr3;
                _prCred *= (int)_ann > 10 ? ( _ann-10) : 0;
                _prCred = _PDecimal == "" ? int.Parse(float_to_int(_prCred)) : _prCred;
                tbTR.Text = _prCred.ToString();
                tbBaseR.Text = _cResp.ToString();
                _cResp *= _prCred;
                _cResp /= 100;
                _cResp = _PDecimal == "" ? int.Parse(float_to_int(_cResp)) : _cResp;
                tbRevenuIdR.Text = _cResp.ToString();
                revenuImpo += _cResp;
                impIdemJ += ckbisImpIdemR.IsChecked.Value ? _cResp : 0.0f;
                ctzIdemJ += ckbisCtzIdemR.IsChecked.Value ? _cResp : 0.0f;
                #endregion
                #region REVENU A6 : INDEMNITE RISQUE
                // A6 applies when the motive contains "conomiq". Its rate is taken from tbTI when
                // that box is filled, otherwise from tauxSeco, and is written back so later runs
                // keep it.
                _cRisk = tbMotifFin.Text.ToLower().Contains("conomiq") ? lactcls2 : 0;
                float _prRsk = !string.IsNullOrEmpty(tbTI.Text) ? float.Parse(tbTI.Text) : tauxSeco;
                _prRsk = _PDecimal == "" ? int.Parse(float_to_int(_prRsk)) : _prRsk;
                tbTI.Text = _prRsk.ToString();
                tbBaseI.Text = _cRisk.ToString();
                _cRisk *= _prRsk;
                _cRisk /= 100;
                _cRisk = _PDecimal == "" ? int.Parse(float_to_int(_cRisk)) : _cRisk;
                tbRevenuIdI.Text = _cRisk.ToString();
                revenuImpo += _cRisk;
                impIdemJ += ckbisImpIdemI.IsChecked.Value ? _cRisk : 0.0f;
                ctzIdemJ += ckbisCtzIdemI.IsChecked.Value ? _cRisk : 0.0f;
                // The A3–A6 sums are added into the gross totals once, when A6 is done.
                _ImposableBrut += impIdemJ;
                 _CotisableBrut += ctzIdemJ;
                #endregion
                #region TOTAL INDEMNITE PLUS LES AUTRES REVENUS
                // _indem is the A3–A6 total only; A1 and A2 are shown separately.
                _indem = (_cLog + _roulage + _cResp + _cRisk).ToString();
                tbRevenuId.Text = _indem;
                tbObservation.Text = string.IsNullOrEmpty(tbObservation.Text) ? "Motif : " + tbMotifFin.Text : tbObservation.Text;
                // At this point revenuImpo holds A1 to A6, before the three other revenues are
                // added.
                tbRevenuHeureSup.Text = revenuImpo.ToString();

                #endregion
                #region TOTAL REVENU AUTRE
                #region Autre revenu 1
                // Each other revenue is capped by its own limit when that limit is positive.
                // Example: 80,000 typed with MaxPdepr 50,000 gives 50,000; a zero limit means no
                // cap.
                float revAutAv1 = !string.IsNullOrEmpty(tbRevenuAutreAvan1.Text) ? float.Parse(tbRevenuAutreAvan1.Text.Replace(".", ",")) : 0.0f;
                revAutAv1 = (MaxPdepr > 0 && revAutAv1 > MaxPdepr) ? MaxPdepr : revAutAv1;
                tbRevenuAutreAvan1.Text = revAutAv1.ToString();
                revenuImpo += revAutAv1;
                impAutAv = ckbisImpAvan1.IsChecked.Value ? revAutAv1 : 0.0f;
                ctzAutAv = ckbisCtzAvan1.IsChecked.Value ? revAutAv1 : 0.0f;
                #endregion
                #region Autre revenu 2 
                // revAutAv2 also enters the total deductions further down, so it raises the gross
                // and the contributions but cancels out in the net.
                float revAutAv2 = !string.IsNullOrEmpty(tbRevenuAutreAvan2.Text) ? float.Parse(tbRevenuAutreAvan2.Text.Replace(".", ",")) : 0.0f;
                revAutAv2 = (MaxNdepr > 0 && revAutAv2 > MaxNdepr) ? MaxNdepr : revAutAv2;
                tbRevenuAutreAvan2.Text = revAutAv2.ToString();
                revenuImpo += revAutAv2;
                impAutAv += ckbisImpAvan2.IsChecked.Value ? revAutAv2 : 0.0f;
                ctzAutAv += ckbisCtzAvan2.IsChecked.Value ? revAutAv2 : 0.0f;
                #endregion
                #region Autre revenu 3
                float revAutAv3 = !string.IsNullOrEmpty(tbRevenuAutreAvan3.Text) ? float.Parse(tbRevenuAutreAvan3.Text.Replace(".", ",")) : 0.0f;
                revAutAv3 = (MaxBdepr > 0 && revAutAv3 > MaxBdepr) ? MaxBdepr : revAutAv3;
                tbRevenuAutreAvan3.Text = revAutAv3.ToString();
                revenuImpo += revAutAv3;
                impAutAv += ckbisImpAvan3.IsChecked.Value ? revAutAv3 : 0.0f;
                ctzAutAv += ckbisCtzAvan3.IsChecked.Value ? revAutAv3 : 0.0f;


                _ImposableBrut += impAutAv;
                _CotisableBrut += ctzAutAv;
                tbRevenuAutreAvan.Text = (revAutAv1 + revAutAv2 + revAutAv3).ToString();
                tbRevenuAutreAvan1.Text = revAutAv1.ToString();
                tbRevenuAutreAvan2.Text = revAutAv2.ToString();
                tbRevenuAutreAvan3.Text = revAutAv3.ToString();
                tbSalaireBruteP.Text = revenuImpo.ToString();
                #endregion
                #endregion

                #endregion

                #region CHARGES PERSONNELLE DE L'EMPLOYE
                //Retenue personnelle CNSS
                #region RETENUE COTIZ1
                float ReCot1 = 0;
                float ReEmp1 = 0;
                // The employee rate combines two employee percentages and the employer rate
                // combines two employer percentages, for example 5.25 + 1 = 6.25.
                float tEmp1 = _tauxCotizEmp + _tauxCotizEmp2;
                float tPat1 = _tauxCotizPat + _tauxCotizPat2;
                // The first contribution is charged on A1's contributable amount, capped at
                // _plafonCotiz. Example: base 450,000, ceiling 300,000 and 6.25 % give an employee
                // share of 18,750. ReCot holds the employee share and ReEmp the employer share.
                if (isCtiz1)
                {
                    tbBaseCotiz.Text = ctzIndmJ >= _plafonCotiz ? _plafonCotiz.ToString() : ctzIndmJ.ToString();
                    tbTauxCotizEmp.Text = tEmp1.ToString();
                    tbTauxCotizPat.Text = tPat1.ToString();
                    ReCot1 = ctzIndmJ >= _plafonCotiz ? (_plafonCotiz * tEmp1) / 100 : (ctzIndmJ * tEmp1) / 100;
                    ReEmp1 = ctzIndmJ >= _plafonCotiz ? (_plafonCotiz * tPat1) / 100 : (ctzIndmJ * tPat1) / 100;
                }
                else
                {
                    // With the contribution off, the box becomes editable, but the amounts stay 0
                    // and are written as 0.
                    tbRetenuCotizEmp.IsReadOnly = false;
                }
                ReCot1 = _PDecimal == "" ? int.Parse(float_to_int(ReCot1)) : ReCot1;
                ReEmp1 = _PDecimal == "" ? int.Parse(float_to_int(ReEmp1)) : ReEmp1;
                tbRetenuCotizEmp.Text = ReCot1.ToString();
                tbRetenuCotizPat.Text = ReEmp1.ToString();
                #endregion
                #region RETENUE COTIZ2
                float ReCot2 = 0;
                float ReEmp2 = 0;
                // This block and the next two also test isCtiz1 and cap at the first ceiling with
                // the same rates. Their only difference is the base: A2 here, the combined A3–A6
                // next, then the other revenues.
                if (isCtiz1)
                {
                    tbBaseCotiz2.Text = ctzIndmP >= _plafonCotiz ? _plafonCotiz.ToString() : ctzIndmP.ToString(); ;
                    tbTauxCotizEmp2.Text = tEmp1.ToString();
                    tbTauxCotizPat2.Text = tPat1.ToString();
                    ReCot2 = ctzIndmP >= _plafonCotiz ? (_plafonCotiz * tEmp1) / 100 : (ctzIndmP * tEmp1) / 100;
                    ReEmp2 = ctzIndmP >= _plafonCotiz ? (_plafonCotiz * tPat1) / 100 : (ctzIndmP * tPat1) / 100;
                }
                else
                {
                    tbRetenuCotizEmp2.IsReadOnly = false;
                }
                ReCot2 = _PDecimal == "" ? int.Parse(float_to_int(ReCot2)) : ReCot2;
                ReEmp2 = _PDecimal == "" ? int.Parse(float_to_int(ReEmp2)) : ReEmp2;
                tbRetenuCotizEmp2.Text = ReCot2.ToString();
                tbRetenuCotizPat2.Text = ReEmp2.ToString();
                #endregion
                #region RETENUE COTIZ3
                float ReCot3 = 0;
                float ReEmp3 = 0;
                if (isCtiz1)
                {
                    tbBaseCotiz3.Text = ctzIdemJ >= _plafonCotiz ? _plafonCotiz.ToString() : ctzIdemJ.ToString(); ;
                    tbTauxCotizEmp3.Text = tEmp1.ToString();
                    tbTauxCotizPat3.Text = tPat1.ToString();
                    ReCot3 = ctzIdemJ >= _plafonCotiz ? (_plafonCotiz * tEmp1) / 100 : (ctzIdemJ * tEmp1) / 100;
                    ReEmp3 = ctzIdemJ >= _plafonCotiz ? (_plafonCotiz * tPat1) / 100 : (ctzIdemJ * tPat1) / 100;
                }
                else
                {
                    tbRetenuCotizEmp3.IsReadOnly = false;
                }
                ReCot3 = _PDecimal == "" ? int.Parse(float_to_int(ReCot3)) : ReCot3;
                ReEmp3 = _PDecimal == "" ? int.Parse(float_to_int(ReEmp3)) : ReEmp3;
                tbRetenuCotizEmp3.Text = ReCot3.ToString();
                tbRetenuCotizPat3.Text = ReEmp3.ToString();
                #endregion
                #region RETENUE COTIZ4
                float ReCot4 = 0;
                float ReEmp4 = 0;
                if (isCtiz1)
                {
                    tbBaseCotiz4.Text = ctzAutAv >= _plafonCotiz ? _plafonCotiz.ToString() : ctzAutAv.ToString(); ;
                    tbTauxCotizEmp4.Text = tEmp1.ToString();
                    tbTauxCotizPat4.Text = tPat1.ToString();
                    ReCot4 = ctzAutAv >= _plafonCotiz ? (_plafonCotiz * tEmp1) / 100 : (ctzAutAv * tEmp1) / 100;
                    ReEmp4 = ctzAutAv >= _plafonCotiz ? (_plafonCotiz * tPat1) / 100 : (ctzAutAv * tPat1) / 100;
                }
                else
                {
                    tbRetenuCotizEmp4.IsReadOnly = false;
                }
                ReCot4 = _PDecimal == "" ? int.Parse(float_to_int(ReCot4)) : ReCot4;
                ReEmp4 = _PDecimal == "" ? int.Parse(float_to_int(ReEmp4)) : ReEmp4;
                tbRetenuCotizEmp4.Text = ReCot4.ToString();
                tbRetenuCotizPat4.Text = ReEmp4.ToString();

                // Employee totals go to the deductions side and employer totals to the cost side;
                // the period boxes copy them.
                tbRetenuCotizEmpTot.Text = (ReCot1 + ReCot2 + ReCot3 + ReCot4).ToString();
                tbRetenuCotizPatTot.Text = (ReEmp1 + ReEmp2 + ReEmp3 + ReEmp4).ToString();
                tbChargeEmpP.Text = tbRetenuCotizEmpTot.Text;
                tbChargePatP.Text = tbRetenuCotizPatTot.Text;
                #endregion
                // Impot sur revenu
                bool isExpat = _idemExpat > 0 ? true : false;
                #region RETENUE IMPOT1
                // Each tax line has a raw amount (_impot1.._impot1d), one per contribution base,
                // and a final amount (_impotF1..F4) that is displayed and summed.
                float _impot1 = 0.0f;
                float _impot1b = 0.0f;
                float _impot1c = 0.0f;
                float _impot1d = 0.0f;
                float _impotF1 = 0.0f;
                 _impot2_f = 0;
                 _impot3_f = 0;
                 _impot4_f = 0;
                float _impotF2 = 0.0f;
                float _impotF3 = 0.0f;
                float _impotF4 = 0.0f;
                _abatPro = 0;
                // The country name selects a calculator code. Exact names are checked before the
                // "ivoire" and "afrique" substrings, so "Côte d'Ivoire" gets 13, and any unlisted
                // name, "Autre" included, gets 20 and uses the default branch.
                if (isImpo1)
                {
                    int chRevenu = (_lePays == "Niger") ? 0 : (_lePays == "Mali") ? 1 : (_lePays == "Burkina") ? 2 :
                        (_lePays == "Sénégal") ? 3 : (_lePays == "Maroc") ? 4 : (_lePays == "Algérie") ? 5 :
                        (_lePays == "Tunisie") ? 6 : (_lePays == "Cameroun") ? 7 : (_lePays == "Benin") ? 8 :
                        (_lePays == "Togo") ? 9 : (_lePays == "Congo") ? 10 : (_lePays == "Tchad") ? 11 :
                        (_lePays == "Mauritanie") ? 12 : _lePays.Contains("ivoire") ? 13 : _lePays.Contains("afrique") ? 14 : 20;
                    // impot 1
                    float dId1 = isDeducCtz1 ? ReCot1 : 0;
                    // When isDeducCtz1 is set, each base's employee contribution is deducted from
                    // its taxable amount. Example: 450,000 − 18,750 passes 431,250. The last
                    // argument, 0 to 3, tells the calculator which base it is taxing.
                    float dId2 = isDeducCtz1 ? ReCot2 : 0;
                    float dId3 = isDeducCtz1 ? ReCot3 : 0;
                    float dId4 = isDeducCtz1 ? ReCot4 : 0;
                    switch (chRevenu)
                    {
                        case 0:
                            _impot1 = Calcul_IUTS(impIndmJ - dId1, int.Parse(_charge), isExpat, 0);
                            _impot1b = Calcul_IUTS(impIndmP - dId2, int.Parse(_charge), isExpat, 1);
                            _impot1c = Calcul_IUTS(impIdemJ - dId3, int.Parse(_charge), isExpat, 2);
                            _impot1d = Calcul_IUTS(impAutAv - dId4, int.Parse(_charge), isExpat, 3);
                            break;
                        case 1:
                            _impot1 = Calcul_ITSMali(impIndmJ - dId1, int.Parse(_charge), _okMarieMali, 0);
                            _impot1b = Calcul_ITSMali(impIndmP - dId2, int.Parse(_charge), _okMarieMali, 1);
                            _impot1c = Calcul_ITSMali(impIdemJ - dId3, int.Parse(_charge), _okMarieMali, 2);
                            _impot1d = Calcul_ITSMali(impAutAv - dId4, int.Parse(_charge), _okMarieMali, 3);
                            break;
                        case 2:
                            _impot1 = Calcul_IUTSBF(impIndmJ - dId1, float.Parse(_salaire), int.Parse(_charge), isCadre, 0);
                            _impot1b = Calcul_IUTSBF(impIndmP - dId2, float.Parse(_salaire), int.Parse(_charge), isCadre, 1);
                            _impot1c = Calcul_IUTSBF(impIdemJ - dId3, float.Parse(_salaire), int.Parse(_charge), isCadre, 2);
                            _impot1d = Calcul_IUTSBF(impAutAv - dId4, float.Parse(_salaire), int.Parse(_charge), isCadre, 3);
                            break;
                        case 3:
                            _impot1 = Calcul_IR_SN(impIndmJ - dId1, int.Parse(_charge), _okMarieMali, 0);
                            _impot1b = Calcul_IR_SN(impIndmP - dId2, int.Parse(_charge), _okMarieMali, 1);
                            _impot1c = Calcul_IR_SN(impIdemJ - dId3, int.Parse(_charge), _okMarieMali, 2);
                            _impot1d = Calcul_IR_SN(impAutAv - dId4, int.Parse(_charge), _okMarieMali, 3);
                            break;
                        case 4:
                            _impot1 = Calcul_IR_MA(impIndmJ - dId1, int.Parse(_charge), 0);
                            _impot1b = Calcul_IR_MA(impIndmP - dId2, int.Parse(_charge), 1);
                            _impot1c = Calcul_IR_MA(impIdemJ - dId3, int.Parse(_charge), 2);
                            _impot1d = Calcul_IR_MA(impAutAv - dId4, int.Parse(_charge), 3);
                            break;
                        case 5:
                            _impot1 = Calcul_IR_LG(impIndmJ - dId1, _okMarieMali, 0);
                            _impot1b = Calcul_IR_LG(impIndmP - dId2, _okMarieMali, 1);
                            _impot1c = Calcul_IR_LG(impIdemJ - dId3, _okMarieMali, 2);
                            _impot1d = Calcul_IR_LG(impAutAv - dId4, _okMarieMali, 3);
                            break;
                        case 6:
                            _impot1 = Calcul_IR_TN(impIndmJ - dId1, int.Parse(_charge), _okMarieMali, 0);
                            _impot1b = Calcul_IR_TN(impIndmP - dId2, int.Parse(_charge), _okMarieMali, 1);
                            _impot1c = Calcul_IR_TN(impIdemJ - dId3, int.Parse(_charge), _okMarieMali, 2);
                            _impot1d = Calcul_IR_TN(impAutAv - dId4, int.Parse(_charge), _okMarieMali, 3);
                            break;
                        case 7:
                            // The Cameroun and Centrafrique calculators receive the deduction as a
                            // separate argument instead of a reduced base.
                            _impot1 = Calcul_IR_CN(impIndmJ, dId1, 0);
                            _impot1b = Calcul_IR_CN(impIndmP, dId2, 1);
                            _impot1c = Calcul_IR_CN(impIdemJ, dId3, 2);
                            _impot1d = Calcul_IR_CN(impAutAv, dId4, 3);
                            break;
                        case 8:
                            _impot1 = Calcul_IR_BN(impIndmJ - dId1, int.Parse(_charge), 0);
                            _impot1b = Calcul_IR_BN(impIndmP - dId2, int.Parse(_charge), 1);
                            _impot1c = Calcul_IR_BN(impIdemJ - dId3, int.Parse(_charge), 2);
                            _impot1d = Calcul_IR_BN(impAutAv - dId4, int.Parse(_charge), 3);
                            break;
                        case 9:
                            _impot1 = Calcul_IR_TG(impIndmJ - dId1, int.Parse(_charge), 0);
                            _impot1b = Calcul_IR_TG(impIndmP - dId2, int.Parse(_charge), 1);
                            _impot1c = Calcul_IR_TG(impIdemJ - dId3, int.Parse(_charge), 2);
                            _impot1d = Calcul_IR_TG(impAutAv - dId4, int.Parse(_charge), 3);
                            break;
                        case 10:
                            _impot1 = Calcul_IR_CG(impIndmJ - dId1, int.Parse(_charge), _okMarieMali, 0);
                            _impot1b = Calcul_IR_CG(impIndmP - dId2, int.Parse(_charge), _okMarieMali, 1);
                            _impot1c = Calcul_IR_CG(impIdemJ - dId3, int.Parse(_charge), _okMarieMali, 2);
                            _impot1d = Calcul_IR_CG(impAutAv - dId4, int.Parse(_charge), _okMarieMali, 3);
                            break;
                        case 11:
                            // For Tchad, a displayed status starting "Veu" is treated like the
                            // married flag, and the field keeps that value afterward.
                            _okMarieMali = _chargeSen.StartsWith("Veu") || _okMarieMali;
                            _impot1 = Calcul_IR_TD(impIndmJ - dId1, int.Parse(_charge), _okMarieMali, 0);
                            _impot1b = Calcul_IR_TD(impIndmP - dId2, int.Parse(_charge), _okMarieMali, 1);
                            _impot1c = Calcul_IR_TD(impIdemJ - dId3, int.Parse(_charge), _okMarieMali, 2);
                            _impot1d = Calcul_IR_TD(impAutAv - dId4, int.Parse(_charge), _okMarieMali, 3);
                            break;
                        case 12:
                            _impot1 = Calcul_ITS_MR(impIndmJ - dId1, 0);
                            _impot1b = Calcul_ITS_MR(impIndmP - dId2, 1);
                            _impot1c = Calcul_ITS_MR(impIdemJ - dId3, 2);
                            _impot1d = Calcul_ITS_MR(impAutAv - dId4, 3);
                            break;
                        case 13:
                            // The Ivoire branch uses the taxable amounts without contribution
                            // deduction and passes true; the second Ivoire tax below calls the
                            // same function with false.
                            _impot1 = Calcul_ITSorCN_CI(impIndmJ, true, 0);
                            _impot1b = Calcul_ITSorCN_CI(impIndmP, true, 1);
                            _impot1c = Calcul_ITSorCN_CI(impIdemJ, true, 2);
                            _impot1d = Calcul_ITSorCN_CI(impAutAv, true, 3);
                            break;
                        case 14:
                            _impot1 = Calcul_IRPP_RCA(impIndmJ, dId1, 0);
                            _impot1b = Calcul_IRPP_RCA(impIndmP, dId2, 1);
                            //Les indemnités de départ et la réduction d’activité sont exonérés dans la limite de 10 SMIG mensuel "Etat=2 a lexception de lindemnité licenciement" 
                            impIdemJ -= _plafonExon;
                            impIdemJ = impIdemJ < 0 ? 0 : impIdemJ;
                            _impot1c = Calcul_IRPP_RCA(impIdemJ, dId3, 2);
                            _impot1d = Calcul_IRPP_RCA(impAutAv, dId4, 3);
                            break;
                        default:
                            _impot1 = !string.IsNullOrEmpty(tbRetenuImpot.Text) ? float.Parse(tbRetenuImpot.Text.Replace(".", ",")) : 0.0f;
                            _impotF2 = !string.IsNullOrEmpty(tbRetenuImpot2.Text) ? float.Parse(tbRetenuImpot2.Text.Replace(".", ",")) : 0.0f;
                            _impotF3 = !string.IsNullOrEmpty(tbRetenuImpot3.Text) ? float.Parse(tbRetenuImpot3.Text.Replace(".", ",")) : 0.0f;
                            _impotF4 = !string.IsNullOrEmpty(tbRetenuImpot4.Text) ? float.Parse(tbRetenuImpot4.Text.Replace(".", ",")) : 0.0f;
                            break;
                    }
                }
                else
                {
                    // Without this tax, each of the four bases gets the default amount, so the
                    // total is four times dfImpo1; for example, 2,000 gives 8,000.
                    _impot1 = dfImpo1;
                    _impot1b = dfImpo1;
                    _impot1c = dfImpo1;
                    _impot1d = dfImpo1;
                }
                #endregion
                #region RETENUE IMPOT2
                // Ivoire's second and third taxes add onto the same four amounts. This one runs
                // first, so the third tax's second argument already includes it.
                if (isImpo2 && _lePays.Contains("ivoire"))
                {
                    // impot locaux retenue 3
                    _impot1 += Calcul_ITSorCN_CI(impIndmJ, false, 0);
                    _impot1b += Calcul_ITSorCN_CI(impIndmP, false, 1);
                    _impot1c += Calcul_ITSorCN_CI(impIdemJ, false, 2);
                    _impot1d += Calcul_ITSorCN_CI(impAutAv, false, 3);
                }
                #endregion
                #region RETENUE IMPOT3
                if (isImpo3 && _lePays.Contains("ivoire"))
                {
                    // impot contrib de l'etat
                    _impot1 += Calcul_IGR_CI(impIndmJ, _impot1, int.Parse(_charge), _okMarieMali);
                    _impot1b += Calcul_IGR_CI(impIndmP, _impot1b, int.Parse(_charge), _okMarieMali);
                    _impot1c += Calcul_IGR_CI(impIdemJ, _impot1c, int.Parse(_charge), _okMarieMali);
                    _impot1d += Calcul_IGR_CI(impAutAv, _impot1d, int.Parse(_charge), _okMarieMali);
                }
                #endregion

                _abatPro = _PDecimal == "" ? int.Parse(float_to_int(_abatPro)) : _abatPro;
                // A zero tax keeps the _impotF value: 0, or for lines 2 to 4 the amount typed in
                // the tax box and read in the default branch.
                _impotF1 = _impot1 != 0 ? _impot1 : _impotF1;
                _impotF2 = _impot1b != 0 ? _impot1b : _impotF2;
                _impotF3 = _impot1c != 0 ? _impot1c : _impotF3;
                _impotF4 = _impot1d != 0 ? _impot1d : _impotF4;

                tbRetenuImpot.Text = _impotF1.ToString();
                tbRetenuImpot2.Text = _impotF2.ToString();
                tbRetenuImpot3.Text = _impotF3.ToString();
                tbRetenuImpot4.Text = _impotF4.ToString();
                // The tax total feeds both the deductions view and the net pay below.
                tbRetenuImpotTot.Text = (_impotF1 + _impotF2 + _impotF3 + _impotF4).ToString();
                tbImpotP.Text = tbRetenuImpotTot.Text;

                // CALCUL DE LA RETENUE TOTALE EMPLOYE
                #region Autres retenues 
                float cout = revenuImpo + ReEmp1 + ReEmp2 + ReEmp3 + ReEmp4;
                #region Variables Nullable
                // When _codPlus is set and the advance repayment frequency contains "mensuel", no
                // advance is withheld, and the total of other deductions stays 0 further down.
                bool _OkForAvance = true;
                if (!string.IsNullOrEmpty(_codPlus) && _FreqRem.ToLower().Contains("mensuel")){ _OkForAvance = false;}
                float _rAv = 0.0f;
                #region AVANCE SUR SALAIRE
                float avanc = 0.0f;
                tbBaseAvance.Text = "0";
                _payementAvance = 0.0f;
                tbTauxRemAvance.Text = "0";
                tbRetenuAvance.Text = "0";
                if (_OkForAvance)
                {                    
                     // An empty remaining-advance value throws here. Any positive remainder is
                     // withheld in full at a 100 % rate, with _lAv shown as the base when it is
                     // non-zero, otherwise the remainder itself.
                     _rAv = float.Parse(_restAv);
                    if (_rAv > 0)
                    {
                        _lAv = float.Parse(_lAv) != 0 ? _lAv : _rAv.ToString();
                        avanc = _rAv;
                        _payementAvance = avanc;
                        tbBaseAvance.Text = _lAv;
                        tbTauxRemAvance.Text = "100";
                    }
                    else
                    {
                        avanc = 0.0f;
                        tbBaseAvance.Text = "0";
                        _payementAvance = 0.0f;
                        tbTauxRemAvance.Text = "0";
                    }
                    tbRetenuAvance.Text = avanc.ToString();
                }
                #endregion
                #region RETENUE AUTRE 1
                // Typed other deductions are read as entered, with empty boxes counted as 0.
                float retAut1 = !string.IsNullOrEmpty(tbRetenuAutreRetenu1.Text) ? float.Parse(tbRetenuAutreRetenu1.Text.Replace(".", ",")) : 0.0f;
                #endregion
                #region RETENUE AUTRE 2
                float retAut2 = !string.IsNullOrEmpty(tbRetenuAutreRetenu2.Text) ? float.Parse(tbRetenuAutreRetenu2.Text.Replace(".", ",")) : 0.0f;
                #endregion
                #region RETENUE AUTRE 3
                float retAut3 = !string.IsNullOrEmpty(tbRetenuAutreRetenu3.Text) ? float.Parse(tbRetenuAutreRetenu3.Text.Replace(".", ",")) : 0.0f;
                #endregion
                #endregion
                #region CAS POUR POUS
                // When _IsavtgForEmp is set, keys in _avtgVar ending "tenue1", "tenue2" or
                // "tenue3" override the matching typed deduction with the value from _avtgForEmp.
                if (_IsavtgForEmp)
                {
                    String resultAvtg = "";
                    foreach (string tp in _avtgVar)
                    {
                        if (tp.EndsWith("tenue1")) { resultAvtg = this._avtgForEmp[tp].ToString().Replace(".", ","); retAut1 = float.Parse(resultAvtg); }
                        if (tp.EndsWith("tenue2")) { resultAvtg = this._avtgForEmp[tp].ToString().Replace(".", ","); retAut2 = float.Parse(resultAvtg); }
                        if (tp.EndsWith("tenue3")) { resultAvtg = this._avtgForEmp[tp].ToString().Replace(".", ","); retAut3 = float.Parse(resultAvtg); }
                    }
                }
                #endregion
                #region AFFICHAGE RETENUE AUTRE
                tbRetenuAutreRetenu1.Text = retAut1.ToString();
                tbRetenuAutreRetenu2.Text = retAut2.ToString();
                tbRetenuAutreRetenu3.Text = retAut3.ToString();
                tbRetenuRetNature.Text = revAutAv2.ToString();
                // The absence amount is read from its box only while that box is editable;
                // otherwise the stored _Absence is kept.
                if (!tbRetenuRetAbsence.IsReadOnly)
                {
                    _Absence = !string.IsNullOrEmpty(tbRetenuRetAbsence.Text) ? float.Parse(tbRetenuRetAbsence.Text.Replace(".", ",")) : _Absence;
                }
                #endregion
                #region TOTAL RETENUE AUTRE
                float tRet = 0.0f;
                if(_OkForAvance)
                {
                    // TraitRetAuto is called just before _RtAut is read. The sum covers the
                    // advance, the three other deductions, insurance, the second other revenue,
                    // absence and _RtAut.
                    TraitRetAuto();
                    tRet = avanc + retAut1 + retAut2 + retAut3 + _Assur + revAutAv2 + _Absence + _RtAut;
                }                
                tbTRetenue.Text = tRet.ToString();
                #endregion
                #endregion
                // Net a payer
                tbHeureSupP.Text = tbTRetenue.Text.Replace(".",",");
                // Net equals gross minus employee contributions, taxes and other deductions.
                // Example: 1,000,000 − 50,000 − 120,000 − 30,000 = 800,000.
                float payNet = ((revenuImpo - (ReCot1 + ReCot2 + ReCot3 + ReCot4)) - (_impotF1 + _impotF2 + _impotF3 + _impotF4)) - tRet;
                // The employer cost is gross plus the four employer shares.
                tbCoutTotalP.Text = cout.ToString();
                tbNetP.Text = payNet.ToString();
                // The year-to-date figures are loaded only when the _reload field is false; on a
                // reload the values loaded earlier are added again.
                if (!_reload) { CumulAnneeEncours(); }
                // Each cumulative box shows the year-to-date amount plus this settlement's figure.
                tbCoutTotalC.Text = (_cou + cout).ToString(); 
                tbChargePatC.Text = (_chargP + ReEmp1 + ReEmp2 + ReEmp3 + ReEmp4).ToString();
                tbSalaireBruteC.Text = (_salBrut + revenuImpo).ToString();
                tbChargeEmpC.Text = (_chargE + ReCot1 + ReCot2 + ReCot3 + ReCot4).ToString();
                tbImpotC.Text = (_impotS + _impotF1 + _impotF2 + _impotF3 + _impotF4).ToString();
                tbHeureSupC.Text = (_heurSup + tRet).ToString();
                tbNetC.Text = (_salNet + payNet).ToString();

                #endregion                
            }
            catch (Exception ee)
            {
                // The exception text is placed directly in front of the fixed message, with no
                // separator.
                MessageBox.Show(ee.Message + "Erreur survenue lors du traitement de salaire. \nVérifiez que vos données et vos paramètres sont correctes",
                    "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
