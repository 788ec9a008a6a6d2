/*
 * Loads an already computed pay record for one period into the TraitSalaire window, adds
 * year-to-date totals, and computes the salary tax by brackets. loadEncours takes the mesTrait
 * rows whose CodePeriode equals _codePerio and copies their amounts into the form's text boxes and
 * into shared fields. It then copies the employee's carrierEmp data and calls CumulAnneeEncours,
 * which sums the same employee's earlier months of that year into seven accumulator fields.
 * Calcul_IUTS is not called by loadEncours; it reads thresholds from mesTauxImp and allowances
 * from mesConfig, reduces and rounds the taxable amount, and applies the brackets. Decimal strings
 * have dots replaced by commas before float.Parse, so they parse as intended only under a culture
 * whose decimal separator is the comma.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;



namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour TraitSalaire.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Sums the stored totals of employee _codeEmp for every earlier month of the year shown in
        /// dpDateDu, leaving them in _cou, _chargP, _salBrut, _chargE, _impotS, _heurSup and
        /// _salNet. The strict less-than leaves out the current month, so the caller adds it
        /// itself: for a period starting in month 3, only rows of months 1 and 2 of that year are
        /// summed. dpDateDu must hold a date, because SelectedDate.Value throws when it is empty.
        /// </summary>
        public void CumulAnneeEncours()
        {
            var req = (from _cum in mesTrait.AsEnumerable()
                       where _cum.Field<DateTime>("DebutP").Year == dpDateDu.SelectedDate.Value.Year &&
                       _cum.Field<DateTime>("DebutP").Month < dpDateDu.SelectedDate.Value.Month &&
                       _cum.Field<string>("CodeEmp").ToString() == _codeEmp
                       select _cum);
            // The accumulators are fields, so they are reset before each run; without this, a
            // second call would add onto the previous figures. When no row matches, they stay at
            // zero.
            _cou = 0; _chargP = 0; _salBrut = 0; _chargE = 0; _impotS = 0; _heurSup = 0; _salNet = 0;
            foreach (DataRow _cum in req.AsEnumerable())
            {
                if (_cum["CoutTotalP"] != null)
                {
                    // Each column is parsed after its dots are turned into commas. An empty or
                    // non-numeric value throws FormatException, which reaches the caller; in
                    // loadEncours that is the outer catch.
                    _cou += float.Parse(_cum["CoutTotalP"].ToString().Replace(".", ","));
                    _chargP += float.Parse(_cum["ChargePatP"].ToString().Replace(".", ","));
                    _salBrut += float.Parse(_cum["SalaireBrutP"].ToString().Replace(".", ","));
                    _chargE += float.Parse(_cum["ChargeEmpP"].ToString().Replace(".", ","));
                    _impotS += float.Parse(_cum["ImpotEmpP"].ToString().Replace(".", ","));
                    _heurSup += float.Parse(_cum["HeureSupP"].ToString().Replace(".", ","));
                    _salNet += float.Parse(_cum["NetPaieP"].ToString().Replace(".", ","));
                }
            }
        }

        /// <summary>
        /// Fills the form from the saved pay record of period _codePerio and then shows
        /// year-to-date totals. Each matching mesTrait row overwrites the same controls and fields,
        /// so with several matches the last one remains. Fields set here, such as _cLog, _HS1,
        /// _avNature, _Absence and _indexWorkedBis, stay set for the rest of the window. Any
        /// exception stops loading at that point and shows one error message, so the form can be
        /// left partly filled.
        /// </summary>
        public void loadEncours()
        {
            try
            {
                _isFirst = false;
                var recherche = (from _TE in mesTrait.AsEnumerable()
                                 where _TE.Field<string>("CodePeriode") == _codePerio
                                 select _TE);
                foreach (var _TE in recherche.AsEnumerable())
                {
                    if (!isReche)
                        if (!ckbTousAtOne.IsChecked.Value || ckbExistant.IsChecked.Value)
                            MessageBox.Show(msgPerso + "pour " + _TE["NomEmp"] + " [" + _TE["NumMatricule"] + "] et pour la periode " + lbCodePeriode.Content.ToString() + msgAlerte, "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    //Onglet Informations employe
                    tbNom.Text = _TE["NomEmp"].ToString();
                    tbAnciennete.Text = _TE["Anciennete"].ToString();
                    tbNbrCharge.Text = _TE["NbrCharge"].ToString();
                    tbNumBank.Text = _TE["CompteBank"].ToString();
                    lbCodePeriode.Content = _TE["CodePeriode"].ToString();
                    // DebutP set here is what CumulAnneeEncours later reads the year and month
                    // from.
                    dpDateDu.SelectedDate = DateTime.Parse(_TE["DebutP"].ToString());
                    dpDateAu.SelectedDate = DateTime.Parse(_TE["FinP"].ToString());
                    dpDatePaie.SelectedDate = DateTime.Parse(_TE["DatePaieP"].ToString());
                    tbObservation.Text = _TE["ObservationP"].ToString();
                    cbType.Text = _TE["TypePaieP"].ToString();
                    //Onglet Revenu 
                    //Salaire Brut 
                    tbSalaireBase.Text = _TE["SBaseP"].ToString();
                    // STauxP may be empty; it becomes "0" so that float.Parse does not throw. The
                    // tooltips are changed only when the value is positive; otherwise they keep
                    // their earlier text.
                    var a = _TE["STauxP"].ToString().Replace(".", ",");
                    a = string.IsNullOrEmpty(a) ? "0" : a;
                    _lanc = float.Parse(a);
                    if (_lanc > 0)
                    {
                        tbTauxMajoration.ToolTip = "Valeur = " + _lanc;
                        tbRevenuSB.ToolTip = "Dont : " + _lanc + " comme prime d'ancienneté";
                    }
                    tbTauxMajoration.Text = _TE["PTauxP"].ToString();
                    tbRevenuSB.Text = _TE["SRevenuP"].ToString();
                    tbBasePrime.Text = _TE["PBaseP"].ToString();
                    tbTauxPrime.Text = _TE["PTauxP"].ToString();
                    tbRevenuPR.Text = _TE["PRevenuP"].ToString();

                    //Indemnités liées à la paie
                    var _R = .0f;
                    // These seven allowance columns are parsed with no empty check, so an empty
                    // value sends the whole load to the outer catch. Only AutreInd4 and AutreInd5
                    // below default to 0.
                    _cLog = float.Parse(_TE["ILRevenuP"].ToString().Replace(".", ","));
                    _roulage = float.Parse(_TE["ITRevenuP"].ToString().Replace(".", ","));
                    _idemExpat = float.Parse(_TE["IERevenuP"].ToString().Replace(".", ","));
                    _cResp = float.Parse(_TE["IRRevenuP"].ToString().Replace(".", ","));
                    _cRisk = float.Parse(_TE["IIRevenuP"].ToString().Replace(".", ","));
                    _indemAt1 = float.Parse(_TE["IARevenuP"].ToString().Replace(".", ","));
                    _indemAt2 = float.Parse(_TE["IURevenuP"].ToString().Replace(".", ","));
                    var c = _TE["AutreInd4"].ToString();
                    c = string.IsNullOrEmpty(c) ? "0" : c;
                    _indemAt3 = float.Parse(c.Replace(".", ","));
                    c = _TE["AutreInd5"].ToString();
                    c = string.IsNullOrEmpty(c) ? "0" : c;
                    _indemAt4 = float.Parse(c.ToString().Replace(".", ","));
                    // LoadAutresEncours runs with the same period code before the sum. _R then
                    // adds _sBAutIdFix, a field not set in this method, to the nine parsed
                    // allowances.
                    LoadAutresEncours(_codePerio);
                    _R = _cLog + _roulage + _idemExpat + _cResp + _cRisk + _indemAt1 + _indemAt2 + _indemAt3 + _indemAt4 + _sBAutIdFix;

                    tbRevenuIdL.Text = _cLog.ToString();
                    tbRevenuIdT.Text = _roulage.ToString();
                    tbRevenuIdE.Text = _idemExpat.ToString();
                    tbRevenuIdR.Text = _cResp.ToString();
                    tbRevenuIdI.Text = _cRisk.ToString();
                    tbRevenuIdA.Text = _indemAt1.ToString();
                    tbRevenuIdU.Text = _indemAt2.ToString();
                    tbRevenuId3.Text = _indemAt3.ToString();
                    tbRevenuId4.Text = _indemAt4.ToString();
                    tbRevenuId.Text = _R.ToString();
                    //Heure supp
                    var _Th = .0f;
                    // The four overtime amounts are summed into tbRevenuHeureSup; as with the
                    // allowances, an empty column throws.
                    _HS1 = float.Parse(_TE["HS1RevenuP"].ToString().Replace(".", ","));
                    _HS2 = float.Parse(_TE["HS2RevenuP"].ToString().Replace(".", ","));
                    _HS3 = float.Parse(_TE["HS3RevenuP"].ToString().Replace(".", ","));
                    _HS4 = float.Parse(_TE["HS4RevenuP"].ToString().Replace(".", ","));
                    _Th = _HS1 + _HS2 + _HS3 + _HS4;
                    tbRevenuHeureSup.Text = _Th.ToString();
                    tbRevenuIdHS1.Text = _HS1.ToString();
                    tbRevenuIdHS2.Text = _HS2.ToString();
                    tbRevenuIdHS3.Text = _HS3.ToString();
                    tbRevenuIdHS4.Text = _HS4.ToString();
                    //Autres Avantages
                    var _Raa1 = !string.IsNullOrEmpty(_TE["Av1RevenuP"].ToString()) ? float.Parse(_TE["Av1RevenuP"].ToString().Replace(".", ",")) : .0f;
                    tbRevenuAutreAvan1.Text = _Raa1.ToString();
                    var _Raa2 = !string.IsNullOrEmpty(_TE["Av2RevenuP"].ToString()) ? float.Parse(_TE["Av2RevenuP"].ToString().Replace(".", ",")) : .0f;
                    tbRevenuAutreAvan2.Text = _Raa2.ToString();
                    var _Raa3 = !string.IsNullOrEmpty(_TE["AutreAvan3"].ToString()) ? float.Parse(_TE["AutreAvan3"].ToString().Replace(".", ",")) : .0f;
                    tbRevenuAutreAvan3.Text = _Raa3.ToString();
                    _avNature = !string.IsNullOrEmpty(_TE["AvNature"].ToString()) ? float.Parse(_TE["AvNature"].ToString().Replace(".", ",")) : .0f;
                    tbRevenuAvNature.Text = _avNature.ToString();
                    // The advantage columns above default to 0 when empty; the shown total also
                    // adds _sBAutIdVar, a field not set in this method.
                    tbRevenuAutreAvan.Text = (_Raa1 + _Raa2 + _Raa3 + _avNature + _sBAutIdVar).ToString();

                    //Cotisation
                    //**** Securité sociale: Cat salarié
                    tbBaseCotiz.Text = _TE["CBaseP"].ToString();
                    tbTauxCotizEmp.Text = _TE["CTauxEmpP"].ToString();
                    tbRetenuCotizEmp.Text = _TE["CRetenuEmpP"].ToString();
                    // The box is filled from the row, then read back and rewritten. An empty value
                    // shows as 0, and a dotted decimal shows in the culture's format: "1250.5"
                    // becomes 1250,5 under a comma culture. The same round trip is applied to each
                    // of the eight contribution amounts below.
                    var _Rcse = !string.IsNullOrEmpty(tbRetenuCotizEmp.Text) ? float.Parse(tbRetenuCotizEmp.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizEmp.Text = _Rcse.ToString();
                    tbTauxCotizPat.Text = _TE["CTauxPatP"].ToString();
                    tbRetenuCotizPat.Text = _TE["CRetenuPatP"].ToString();
                    var _Rcsp = !string.IsNullOrEmpty(tbRetenuCotizPat.Text) ? float.Parse(tbRetenuCotizPat.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizPat.Text = _Rcsp.ToString();
                    //**** Securité sociale: Cat employé
                    tbBaseCotiz2.Text = _TE["CBaseP2"].ToString();
                    tbTauxCotizEmp2.Text = _TE["CTauxEmpP2"].ToString();
                    tbRetenuCotizEmp2.Text = _TE["CRetenuEmpP2"].ToString();
                    var _Rcse2 = !string.IsNullOrEmpty(tbRetenuCotizEmp2.Text) ? float.Parse(tbRetenuCotizEmp2.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizEmp2.Text = _Rcse2.ToString();
                    tbTauxCotizPat2.Text = _TE["CTauxPatP2"].ToString();
                    tbRetenuCotizPat2.Text = _TE["CRetenuPatP2"].ToString();
                    var _Rcsp2 = !string.IsNullOrEmpty(tbRetenuCotizPat2.Text) ? float.Parse(tbRetenuCotizPat2.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizPat2.Text = _Rcsp2.ToString();
                    //**** Securité sociale: Cat cadre
                    tbBaseCotiz3.Text = _TE["CBaseP3"].ToString();
                    tbTauxCotizEmp3.Text = _TE["CTauxEmpP3"].ToString();
                    tbRetenuCotizEmp3.Text = _TE["CRetenuEmpP3"].ToString();
                    var _Rcse3 = !string.IsNullOrEmpty(tbRetenuCotizEmp3.Text) ? float.Parse(tbRetenuCotizEmp3.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizEmp3.Text = _Rcse3.ToString();
                    tbTauxCotizPat3.Text = _TE["CTauxPatP3"].ToString();
                    tbRetenuCotizPat3.Text = _TE["CRetenuPatP3"].ToString();
                    var _Rcsp3 = !string.IsNullOrEmpty(tbRetenuCotizPat3.Text) ? float.Parse(tbRetenuCotizPat3.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizPat3.Text = _Rcsp3.ToString();
                    //**** Securité sociale: Catg renforcé ou autre
                    tbBaseCotiz4.Text = _TE["CBaseP4"].ToString();
                    tbTauxCotizEmp4.Text = _TE["TauxCotizSal4"].ToString();
                    tbRetenuCotizEmp4.Text = _TE["CotizSal4"].ToString();
                    var _Rcse4 = !string.IsNullOrEmpty(tbRetenuCotizEmp4.Text) ? float.Parse(tbRetenuCotizEmp4.Text.Replace(".", ",")) : .0f;
                    tbRetenuCotizEmp4.Text = _Rcse4.ToString();
                    tbTauxCotizPat4.Text = _TE["TauxCotizPat4"].ToString();
                    tbRetenuCotizPat4.Text = _TE["CotizPat4"].ToString();
                    var _Rcsp4 = !string.IsNullOrEmpty(tbRetenuCotizPat4.Text) ? float.Parse(tbRetenuCotizPat4.Text.Replace(".", ",")) : .0f;
                    // The employee and employer totals below add the four categories' parsed
                    // amounts, so an empty category counts as 0.
                    tbRetenuCotizPat4.Text = _Rcsp4.ToString();
                    //**** Totaux
                    tbRetenuCotizEmpTot.Text = (_Rcse + _Rcse2 + _Rcse3 + _Rcse4).ToString();
                    tbRetenuCotizPatTot.Text = (_Rcsp + _Rcsp2 + _Rcsp3 + _Rcsp4).ToString();

                    //Impot sur salaire
                    tbBaseImpot.Text = _TE["ITSBaseP"].ToString();
                    tbTauxAbatCharge.Text = _TE["ITSTauxP"].ToString();
                    tbRetenuImpot.Text = _TE["ITSRetenuEmpP"].ToString();
                    // Each of the three tax lines gets the same empty-as-zero round trip, and
                    // their sum goes to tbRetenuImpotTot.
                    var _Ris = !string.IsNullOrEmpty(tbRetenuImpot.Text) ? float.Parse(tbRetenuImpot.Text.Replace(".", ",")) : .0f;
                    tbRetenuImpot.Text = _Ris.ToString();
                    tbBaseImpot2.Text = _TE["ITSBaseP2"].ToString();
                    tbTauxAbatCharge2.Text = _TE["ITSTauxP2"].ToString();
                    tbRetenuImpot2.Text = _TE["ITSRetenuEmpP2"].ToString();
                    var _Ris2 = !string.IsNullOrEmpty(tbRetenuImpot2.Text) ? float.Parse(tbRetenuImpot2.Text.Replace(".", ",")) : .0f;
                    tbRetenuImpot2.Text = _Ris2.ToString();
                    tbBaseImpot3.Text = _TE["ITSBaseP3"].ToString();
                    tbTauxAbatCharge3.Text = _TE["ITSTauxP3"].ToString();
                    tbRetenuImpot3.Text = _TE["ITSRetenuEmpP3"].ToString();
                    var _Ris3 = !string.IsNullOrEmpty(tbRetenuImpot3.Text) ? float.Parse(tbRetenuImpot3.Text.Replace(".", ",")) : .0f;
                    tbRetenuImpot3.Text = _Ris3.ToString();
                    tbRetenuImpotTot.Text = (_Ris + _Ris2 + _Ris3).ToString();

                    //Onglet Retenue 
                    //Avance
                    tbBaseAvance.Text = _TE["ABaseP"].ToString();
                    // Only the dot is swapped here; the rate stays text and is never parsed.
                    tbTauxRemAvance.Text = _TE["ATauxRemP"].ToString().Replace(".", ",");
                    var _Ret = !string.IsNullOrEmpty(_TE["ARetenuP"].ToString()) ? float.Parse(_TE["ARetenuP"].ToString().Replace(".", ",")) : .0f;
                    tbRetenuAvance.Text = _Ret.ToString();

                    var _Rta1 = !string.IsNullOrEmpty(_TE["Autre1RetenuP"].ToString()) ? float.Parse(_TE["Autre1RetenuP"].ToString().Replace(".", ",")) : .0f;
                    tbRetenuAutreRetenu1.Text = _Rta1.ToString();
                    var _Rta2 = !string.IsNullOrEmpty(_TE["Autre2RetenuP"].ToString()) ? float.Parse(_TE["Autre2RetenuP"].ToString().Replace(".", ",")) : .0f;
                    tbRetenuAutreRetenu2.Text = _Rta2.ToString();
                    var _Rta3 = !string.IsNullOrEmpty(_TE["AutreRetenu3"].ToString()) ? float.Parse(_TE["AutreRetenu3"].ToString().Replace(".", ",")) : .0f;
                    tbRetenuAutreRetenu3.Text = _Rta3.ToString();
                    var _RAsP = !string.IsNullOrEmpty(_TE["AssurRetenuP"].ToString()) ? float.Parse(_TE["AssurRetenuP"].ToString().Replace(".", ",")) : .0f;
                    tbRetenuAssuranceP.Text = _RAsP.ToString();
                    // When RetNature is empty, _avNature keeps the amount read from AvNature. That
                    // amount is then both shown and counted in the deductions total.
                    _avNature = !string.IsNullOrEmpty(_TE["RetNature"].ToString()) ? float.Parse(_TE["RetNature"].ToString().Replace(".", ",")) : _avNature;
                    tbRetenuRetNature.Text = _avNature.ToString();
                    _Absence = !string.IsNullOrEmpty(_TE["RetAbsence"].ToString()) ? float.Parse(_TE["RetAbsence"].ToString().Replace(".", ",")) : .0f;
                    tbRetenuRetAbsence.Text = _Absence.ToString();
                    // Total deductions also include _RtAutAll, a field not set in this method.
                    tbTRetenue.Text = (_Ret + _Rta1 + _Rta2 + _Rta3 + _RAsP + _avNature + _Absence + _RtAutAll).ToString();
                    //Resultat
                    tbCoutTotalP.Text = _TE["CoutTotalP"].ToString();
                    tbChargePatP.Text = _TE["ChargePatP"].ToString();
                    tbSalaireBruteP.Text = _TE["SalaireBrutP"].ToString();
                    tbChargeEmpP.Text = _TE["ChargeEmpP"].ToString();
                    tbImpotP.Text = _TE["ImpotEmpP"].ToString();
                    // Of the result boxes, only the overtime amount has its dot swapped here. The
                    // others are shown as stored and are parsed again at the end for the
                    // year-to-date totals.
                    tbHeureSupP.Text = _TE["HeureSupP"].ToString().Replace(".", ",");
                    tbNetP.Text = _TE["NetPaieP"].ToString();
                    // The inner catch ignores any failure. If CouvertureTemps cannot be parsed,
                    // _jourToWork is already set but _indexWorkedBis keeps its previous value. An
                    // empty value gives 1.0.
                    try
                    {
                        _jourToWork = _TE["TempsApaier"].ToString();
                        var bb = _TE["CouvertureTemps"].ToString();
                        _indexWorkedBis = string.IsNullOrEmpty(bb) ? 1.0f : float.Parse(bb);
                    }
                    catch (Exception) { }
                }

                //Salarié infos
                foreach (DataRow j in carrierEmp.AsEnumerable())
                {
                    // With several carrierEmp rows the last one wins; with none, these fields keep
                    // their previous values. The overtime costs are parsed without the dot swap.
                    _Matricule = j["NumMatricule"].ToString();
                    _Secu = j["NumSecu"].ToString();
                    _Catg = j["CategorieEmp"].ToString();
                    _Statut = j["StatutEmp"].ToString();
                    _Fonction = j["FonctionEmp"].ToString();
                    _DeptEmp = j["DepartementEmp"].ToString();
                    _CoutHS1 = float.Parse(j["CoutHS1"].ToString());
                    _CoutHS2 = float.Parse(j["CoutHS2"].ToString());
                    _CoutHS3 = float.Parse(j["CoutHS3"].ToString());
                    _CoutHS4 = float.Parse(j["CoutHS4"].ToString());
                }
                tbMatricule.Text = _Matricule;
                tbSecu.Text = _Secu;
                tbCatg.Text = _Catg;
                tbStatut.Text = _Statut;
                tbFonction.Text = _Fonction;
                tbDeptEmp.Text = _DeptEmp;
                tbCoutHS1.Text = _CoutHS1.ToString();
                tbCoutHS2.Text = _CoutHS2.ToString();
                tbCoutHS3.Text = _CoutHS3.ToString();
                tbCoutHS4.Text = _CoutHS4.ToString();
                // monEmp must have at least one row; otherwise the exception ends the load in the
                // outer catch.
                tbDateEntre.Text = monEmp.Rows[0]["DateEntreEmp"].ToString();
                //ENCOURRS CUMUL DE SALAIRE SUR L ANNEE

                CumulAnneeEncours();
                // CumulAnneeEncours runs after the loop so that dpDateDu holds the loaded period's
                // start. Each year-to-date box is the earlier months' sum plus the current period
                // shown above: _cou 200000 plus tbCoutTotalP 100000 gives 300000. An empty
                // current-period box makes float.Parse throw.
                tbCoutTotalC.Text = (_cou + float.Parse(tbCoutTotalP.Text.Replace(".", ","))).ToString();
                tbChargePatC.Text = (_chargP + float.Parse(tbChargePatP.Text.Replace(".", ","))).ToString();
                tbSalaireBruteC.Text = (_salBrut + float.Parse(tbSalaireBruteP.Text.Replace(".", ","))).ToString();
                tbChargeEmpC.Text = (_chargE + float.Parse(tbChargeEmpP.Text.Replace(".", ","))).ToString();
                tbImpotC.Text = (_impotS + float.Parse(tbImpotP.Text.Replace(".", ","))).ToString();
                tbHeureSupC.Text = (_heurSup + float.Parse(tbHeureSupP.Text.Replace(".", ","))).ToString();
                tbNetC.Text = (_salNet + float.Parse(tbNetP.Text.Replace(".", ","))).ToString();
            }
            catch (Exception Es)
            {
                // The text follows Es.Message directly, with no separator.
                MessageBox.Show(Es.Message + "Erreur survenue lors du chargement de votre traitement de salaire. \nVérifiez que vos données sont correctes", "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Returns the salary tax, truncated to an int, for taxable amount _salaireAbat, NbrCF
        /// dependents and expatriate status. As side effects it writes the rounded base to
        /// tbBaseImpot, the dependents rate to tbTauxAbatCharge, and the professional deduction to
        /// _abatPro. Thresholds come from column 1 of mesTauxImp and rates in percent from column
        /// 2, in table order. That order must rise, since the bracket is the first threshold not
        /// below the base.
        /// </summary>
        public int Calcul_IUTS(float _salaireAbat, int NbrCF, bool _expat)
        {
            //calcul de l'IUTS
            var _TxISA = .0f;
            var _TxISIS2 = .0f;
            var _abatCharge = .0f;
            var _abatExpat = .0f;
            var _abatC0 = .0f;
            var _abatC1 = .0f;
            var _abatC2 = .0f;
            var _abatC3 = .0f;
            var _abatC4 = .0f;
            var _abatC5 = .0f;
            var _abatC6 = .0f;
            var _abatC7 = .0f;
            var _montImpot = .0f;
            var k = 0;
            var _cr = 0;
            int[] cs = new int[20];
            var csr = new float[20];
            // The arrays hold 20 entries, so mesTauxImp must have at most 20 rows. The bracket
            // step uses only the first nine thresholds and ten rates.
            foreach (DataRow _Ti in mesTauxImp.AsEnumerable())
            {
                cs[k] = int.Parse(_Ti[1].ToString());
                csr[k] = float.Parse(_Ti[2].ToString());
                k++;
            }
            // With several config rows, the last row's values are kept. With none, every rate
            // stays 0 and nothing is deducted.
            foreach (DataRow _Cf in mesConfig.AsEnumerable())
            {
                float.Parse(_Cf["TauxCotizSal"].ToString());
                float.Parse(_Cf["TauxCotizSal2"].ToString());
                float.Parse(_Cf["TauxCotizSal3"].ToString());
                _abatCharge = float.Parse(_Cf["ChargeProf"].ToString());
                // The expatriate rate is read only when _expat is true.
                _abatExpat = _expat ? float.Parse(_Cf["AbatExpat"].ToString()) : .0f;
                _abatC0 = float.Parse(_Cf["AbatCharge0"].ToString());
                _abatC1 = float.Parse(_Cf["AbatCharge1"].ToString());
                _abatC2 = float.Parse(_Cf["AbatCharge2"].ToString());
                _abatC3 = float.Parse(_Cf["AbatCharge3"].ToString());
                _abatC4 = float.Parse(_Cf["AbatCharge4"].ToString());
                _abatC5 = float.Parse(_Cf["AbatCharge5"].ToString());
                _abatC6 = float.Parse(_Cf["AbatCharge6"].ToString());
                _abatC7 = float.Parse(_Cf["AbatCharge7"].ToString());
            }
            var total = 0f;

            //** Abattement d'impot pour un expatrié 

            if (_lePays == "Niger")
            {
                // For an expatriate in Niger, total is the _salaire field plus _prime when
                // tbNomPrime's text starts with "Sur". The expatriate rate is kept only if
                // _idemExpat exceeds 39% of that total. It is then applied to total plus
                // _idemExpat and the result is subtracted. Example: salary 100000, no prime,
                // _idemExpat 50000 > 39000, rate 20 gives (100000 + 50000) × 20 / 100 = 30000
                // removed.
                if (_expat)
                {
                    total = float.Parse(_salaire);
                    total += tbNomPrime.Text.StartsWith("Sur") ? float.Parse(_prime) : 0f;
                    _abatExpat = _idemExpat > total * 39 / 100 ? _abatExpat : .0f;

                    total += _idemExpat;
                    total *= _abatExpat / 100;
                    _salaireAbat -= total;
                }
            }

            //** Abattement pour charge professionnelle
            _abatPro = _salaireAbat * _abatCharge / 100;
            // Professional deduction: with _salaireAbat 200000 and ChargeProf 20, _abatPro is
            // 40000 and 160000 remains.
            _salaireAbat -= _abatPro;
            _salaireAbat -= _salaireAbat * _TxISIS2 / 100;
            _cr = (int)_salaireAbat;
            // NbrCF from 0 to 6 selects AbatCharge0 to AbatCharge6. Any other count, including 7
            // and above or a negative one, uses AbatCharge7.
            _TxISA = NbrCF == 6 ? _abatC6 : NbrCF == 5 ? _abatC5 : NbrCF == 4 ? _abatC4 : NbrCF == 3 ? _abatC3 : NbrCF == 2 ? _abatC2 : NbrCF == 1 ? _abatC1 : NbrCF == 0 ? _abatC0 : _abatC7;
            // The base is floored to the thousand by appending "000" to the quotient: 160750 gives
            // 160, then 160000. Amounts under 1000 give "0000", which is 0.
            var _idx = _cr / 1000;
            _cr = int.Parse(_idx + "000");
            _abatCharge = _TxISA;
            tbBaseImpot.Text = _cr.ToString();
            tbTauxAbatCharge.Text = _abatCharge.ToString();
            // The dependents deduction truncates and then divides as integers. Base 160000 at rate
            // 10 gives (int)1600000 / 100 = 16000, so 144000 remains.
            _cr -= (int)(_abatCharge * _cr) / 100;
            // The first threshold at or above the base picks the bracket; a base above cs[8] falls
            // in bracket 9.
            var loadTaux = _cr <= cs[0] ? 0 : _cr <= cs[1] ? 1 : _cr <= cs[2] ? 2 : _cr <= cs[3] ? 3 : _cr <= cs[4] ? 4 : _cr <= cs[5] ? 5 : _cr <= cs[6] ? 6 : _cr <= cs[7] ? 7 : _cr <= cs[8] ? 8 : 9;
            switch (loadTaux)
            {
                // Each case taxes every full lower band at its own rate and only the part above
                // the previous threshold at the bracket's rate. Example: thresholds 50000 and
                // 100000 with rates 0 and 10 put a base of 80000 in bracket 1, giving 50000 × 0 /
                // 100 + 30000 × 10 / 100 = 3000.
                case 0: _montImpot = (_cr * csr[0]) / 100; break;
                case 1: _montImpot = (cs[0] * csr[0] / 100) + ((_cr - cs[0]) * csr[1] / 100); break;
                case 2: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((_cr - cs[1]) * csr[2] / 100); break;
                case 3: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((_cr - cs[2]) * csr[3] / 100); break;
                case 4: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((cs[3] - cs[2]) * csr[3] / 100) + ((_cr - cs[3]) * csr[4] / 100); break;
                case 5: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((cs[3] - cs[2]) * csr[3] / 100) + ((cs[4] - cs[3]) * csr[4] / 100) + ((_cr - cs[4]) * csr[5] / 100); break;
                case 6: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((cs[3] - cs[2]) * csr[3] / 100) + ((cs[4] - cs[3]) * csr[4] / 100) + ((cs[5] - cs[4]) * csr[5] / 100) + ((_cr - cs[5]) * csr[6] / 100); break;
                case 7: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((cs[3] - cs[2]) * csr[3] / 100) + ((cs[4] - cs[3]) * csr[4] / 100) + ((cs[5] - cs[4]) * csr[5] / 100) + ((cs[6] - cs[5]) * csr[6] / 100) + ((_cr - cs[6]) * csr[7] / 100); break;
                case 8: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((cs[3] - cs[2]) * csr[3] / 100) + ((cs[4] - cs[3]) * csr[4] / 100) + ((cs[5] - cs[4]) * csr[5] / 100) + ((cs[6] - cs[5]) * csr[6] / 100) + ((cs[7] - cs[6]) * csr[7] / 100) + ((_cr - cs[7]) * csr[8] / 100); break;
                case 9: _montImpot = (cs[0] * csr[0] / 100) + ((cs[1] - cs[0]) * csr[1] / 100) + ((cs[2] - cs[1]) * csr[2] / 100) + ((cs[3] - cs[2]) * csr[3] / 100) + ((cs[4] - cs[3]) * csr[4] / 100) + ((cs[5] - cs[4]) * csr[5] / 100) + ((cs[6] - cs[5]) * csr[6] / 100) + ((cs[7] - cs[6]) * csr[7] / 100) + ((cs[8] - cs[7]) * csr[8] / 100) + ((_cr - cs[8]) * csr[9] / 100); break;
            }
            //*** FIN DEL AS ABATTEMENT CALCUL D IMPOT SUR SALAIRE ***
            return (int)_montImpot;
        }
    }
}
