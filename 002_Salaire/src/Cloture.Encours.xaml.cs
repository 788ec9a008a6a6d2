/*
 * Loads a stored pay run for the selected period into the closing window, sums the employee's
 * other runs of the same year into year-to-date totals, and computes a monthly progressive income
 * tax from a bracket table. The methods share state through class fields: mesTrait holds pay-run
 * rows, carrierEmp career rows, and mesConfig and mesTauxImp the rates, while _codePerio, _codeEmp
 * and laDate_periode select what is read. loadEncours fills the current-period text boxes first,
 * then calls CumulAnneeEncours and adds its seven accumulators to those boxes. Calcul_IUTS reads
 * config and bracket rows on each call and writes its taxable base and rate into one of four pairs
 * of boxes. Numeric text is parsed after replacing "." by ",", so parsing expects a culture whose
 * decimal separator is a comma.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace Salaire_ {
  public partial class Cloture : Window {
    
    #region Calucul annee en cours

    // Calcul du Cumul de l'annee encours

    public void CumulAnneeEncours() {
      // Selects the saved pay runs of the current employee that start in the closing's year,
      // other than the closing itself. Field<string> throws if CodeEmp holds a value that is not
      // a string.
      EnumerableRowCollection<DataRow> _cumuls = mesTrait.AsEnumerable().Where(_cum => _cum.Field<string>("CodeEmp").ToString() == _codeEmp
        && _cum.Field<string>("CodePeriode") != _codePerio
        && _cum["DebutP"] is DateTime _debCum && _debCum.Year == laDate_periode.Year);
      // The seven accumulators are reset on every call, so repeated calls do not pile up; with no
      // matching rows they stay 0.
      _cou = 0;
      _chargP = 0;
      _salBrut = 0;
      _chargE = 0;
      _impotS = 0;
      _heurSup = 0;
      _salNet = 0;

      // Each matching row adds its cost, employer charges, gross pay, employee charges, tax,
      // overtime and net pay to the matching accumulator; for example two runs with NetPaieP
      // "150000" and "150000.5" leave _salNet at 300000.5. A value float.Parse rejects, such as an
      // empty string, throws out of this method.
      foreach (DataRow _cum in _cumuls.AsEnumerable()) { if (_cum["CoutTotalP"] != null) { _cou += float.Parse(_cum["CoutTotalP"].ToString().Replace(".", ",")); _chargP += float.Parse(_cum["ChargePatP"].ToString().Replace(".", ",")); _salBrut += float.Parse(_cum["SalaireBrutP"].ToString().Replace(".", ",")); _chargE += float.Parse(_cum["ChargeEmpP"].ToString().Replace(".", ",")); _impotS += float.Parse(_cum["ImpotEmpP"].ToString().Replace(".", ",")); _heurSup += float.Parse(_cum["HeureSupP"].ToString().Replace(".", ",")); _salNet += float.Parse(_cum["NetPaieP"].ToString().Replace(".", ",")); } }
    }

    #endregion
    #region Préparation du traitement du salaire

    // Traitement Encours chargement des autres informations

    public void loadEncours() {
      try {
        _isFirst = false;
        // Rows are picked by period code only, not by employee, so every row of mesTrait with that
        // period is loaded; when several match, each overwrites the boxes and the fields keep the
        // last row's values, and when none match the boxes keep what they held.
        EnumerableRowCollection<DataRow> _encours = from _TE in mesTrait.AsEnumerable()
                                                    where _TE.Field<string>("CodePeriode") == _codePerio
                                                    select _TE;

        foreach (DataRow _put in _encours) {
          string _valeur;
          // The notice is shown once per loaded row unless isReche is set; it reads lbCodePeriode
          // before this row overwrites it, so it shows the label's previous content.
          if (isReche == false)
            _ = MessageBox.Show(msgPerso + "pour " + _put["NomEmp"] + " [" + _put["NumMatricule"] + "] et pour la periode " + lbCodePeriode.Content.ToString() +
              msgAlerte,
            "Salaire+ : Traitement salaire",
            MessageBoxButton.OK, MessageBoxImage.Asterisk
            );
          tbNom.Text = _put["NomEmp"].ToString();
          tbAnciennete.Text = _put["Anciennete"].ToString();
          tbNbrCharge.Text = _put["NbrCharge"].ToString();

          tbNumBank.Text = _put["CompteBank"].ToString();
          lbCodePeriode.Content = _put["CodePeriode"].ToString();
          // DateTime.Parse uses the current culture, and an empty DatePaieP throws, which ends the
          // whole load in the outer catch.
          dpDatePaie.SelectedDate = DateTime.Parse(_put["DatePaieP"].ToString());
          tbObservation.Text = _put["ObservationP"].ToString();
          cbType.Text = _put["TypePaieP"].ToString();
          tbSalaireBase.Text = _put["SBaseP"].ToString();

          // STauxP goes only into _lanc, not into a box; an empty value becomes 0 instead of
          // throwing.
          _valeur = _put["STauxP"].ToString().Replace(".", ",");
          _valeur = string.IsNullOrEmpty(_valeur) ? "0" : _valeur;
          _lanc = float.Parse(_valeur);

          tbTauxMajoration.Text = _put["PTauxP"].ToString();

          tbRevenuSB.Text = _put["SRevenuP"].ToString();

          tbBasePrime.Text = _put["PBaseP"].ToString();

          tbTauxPrime.Text = _put["PTauxP"].ToString();

          tbRevenuPR.Text = _put["PRevenuP"].ToString();

          // These seven allowance amounts are parsed without an empty check, so an empty column
          // throws and stops the load, unlike AutreInd4 and AutreInd5 below, which default to "0".
          _cLog = float.Parse(_put["ILRevenuP"].ToString().Replace(".", ","));
          _roulage = float.Parse(_put["ITRevenuP"].ToString().Replace(".", ","));
          _idemExpat = float.Parse(_put["IERevenuP"].ToString().Replace(".", ","));
          _cResp = float.Parse(_put["IRRevenuP"].ToString().Replace(".", ","));
          _cRisk = float.Parse(_put["IIRevenuP"].ToString().Replace(".", ","));
          _indemAt1 = float.Parse(_put["IARevenuP"].ToString().Replace(".", ","));
          _indemAt2 = float.Parse(_put["IURevenuP"].ToString().Replace(".", ","));

          _valeur = _put["AutreInd4"].ToString();
          _valeur = string.IsNullOrEmpty(_valeur) ? "0" : _valeur;

          _indemAt3 = float.Parse(_valeur.Replace(".", ","));

          _valeur = _put["AutreInd5"].ToString();
          _valeur = string.IsNullOrEmpty(_valeur) ? "0" : _valeur;

          _indemAt4 = float.Parse(_valeur.ToString().Replace(".", ","));
          // LoadAutresEncours is called after the allowance fields are set and before three of
          // them are shown, so the boxes below show whatever _cLog, _roulage and _cResp hold once
          // it returns.
          LoadAutresEncours(_codePerio);
          tbRevenuIdL.Text = _cLog.ToString();
          tbRevenuIdT.Text = _roulage.ToString();
          tbRevenuIdR.Text = _cResp.ToString();
          float _hs = 0;
          _HS1 = float.Parse(_put["HS1RevenuP"].ToString().Replace(".", ","));
          _HS2 = float.Parse(_put["HS2RevenuP"].ToString().Replace(".", ","));
          _HS3 = float.Parse(_put["HS3RevenuP"].ToString().Replace(".", ","));
          _HS4 = float.Parse(_put["HS4RevenuP"].ToString().Replace(".", ","));

          // The overtime total is the plain sum of the four amounts; for example 1000, 500, 0 and
          // 250 give 1750.
          _hs = _HS1 + _HS2 + _HS3 + _HS4;
          tbRevenuHeureSup.Text = _hs.ToString();
          tbRevenuIdHS1.Text = _HS1.ToString();
          tbRevenuIdHS2.Text = _HS2.ToString();
          tbRevenuIdHS3.Text = _HS3.ToString();
          tbRevenuIdHS4.Text = _HS4.ToString();

          float _autreAvan1;
          float _autreAvan2;
          float _autreAvan3;
          _autreAvan1 = !string.IsNullOrEmpty(_put["Av1RevenuP"].ToString()) ? float.Parse(_put["Av1RevenuP"].ToString().Replace(".", ",")) : 0;
          tbRevenuAutreAvan1.Text = _autreAvan1.ToString();

          _autreAvan2 = !string.IsNullOrEmpty(_put["Av2RevenuP"].ToString()) ? float.Parse(_put["Av2RevenuP"].ToString().Replace(".", ",")) : 0;
          tbRevenuAutreAvan2.Text = _autreAvan2.ToString();
          _autreAvan3 = !string.IsNullOrEmpty(_put["AutreAvan3"].ToString()) ? float.Parse(_put["AutreAvan3"].ToString().Replace(".", ",")) : 0;
          tbRevenuAutreAvan3.Text = _autreAvan3.ToString();
          _avNature = !string.IsNullOrEmpty(_put["AvNature"].ToString()) ? float.Parse(_put["AvNature"].ToString().Replace(".", ",")) : 0;
          // The benefits box also adds _sBAutIdVar, a class field not set in this method, so its
          // value comes from earlier code.
          tbRevenuAutreAvan.Text = (_autreAvan1 + _autreAvan2 + _autreAvan3 + _avNature + _sBAutIdVar).ToString();

          // Each contribution slot fills base, rate and amount boxes from the row, then parses the
          // amount back and rewrites it in the current culture's format, turning an empty value
          // into 0; these parsed amounts feed the totals. The fourth slot reads columns
          // TauxCotizSal4, CotizSal4, TauxCotizPat4 and CotizPat4 instead of names ending in P.
          tbBaseCotiz.Text = _put["CBaseP"].ToString();
          tbTauxCotizEmp.Text = _put["CTauxEmpP"].ToString();
          tbRetenuCotizEmp.Text = _put["CRetenuEmpP"].ToString();
          float _retCotEmp = string.IsNullOrEmpty(tbRetenuCotizEmp.Text) ? 0 : float.Parse(tbRetenuCotizEmp.Text.Replace(".", ","));
          tbRetenuCotizEmp.Text = _retCotEmp.ToString();
          tbTauxCotizPat.Text = _put["CTauxPatP"].ToString();
          tbRetenuCotizPat.Text = _put["CRetenuPatP"].ToString();
          float _retCotPat = string.IsNullOrEmpty(tbRetenuCotizPat.Text) ? 0 : float.Parse(tbRetenuCotizPat.Text.Replace(".", ","));
          tbRetenuCotizPat.Text = _retCotPat.ToString();

          tbBaseCotiz2.Text = _put["CBaseP2"].ToString();
          tbTauxCotizEmp2.Text = _put["CTauxEmpP2"].ToString();
          tbRetenuCotizEmp2.Text = _put["CRetenuEmpP2"].ToString();
          float _retCotEmp2 = string.IsNullOrEmpty(tbRetenuCotizEmp2.Text) ? 0 : float.Parse(tbRetenuCotizEmp2.Text.Replace(".", ","));
          tbRetenuCotizEmp2.Text = _retCotEmp2.ToString();
          tbTauxCotizPat2.Text = _put["CTauxPatP2"].ToString();
          tbRetenuCotizPat2.Text = _put["CRetenuPatP2"].ToString();
          float _retCotPat2 = string.IsNullOrEmpty(tbRetenuCotizPat2.Text) ? 0 : float.Parse(tbRetenuCotizPat2.Text.Replace(".", ","));
          tbRetenuCotizPat2.Text = _retCotPat2.ToString();

          tbBaseCotiz3.Text = _put["CBaseP3"].ToString();
          tbTauxCotizEmp3.Text = _put["CTauxEmpP3"].ToString();
          tbRetenuCotizEmp3.Text = _put["CRetenuEmpP3"].ToString();
          float _retCotEmp3 = string.IsNullOrEmpty(tbRetenuCotizEmp3.Text) ? 0 : float.Parse(tbRetenuCotizEmp3.Text.Replace(".", ","));
          tbRetenuCotizEmp3.Text = _retCotEmp3.ToString();
          tbTauxCotizPat3.Text = _put["CTauxPatP3"].ToString();
          tbRetenuCotizPat3.Text = _put["CRetenuPatP3"].ToString();
          float _retCotPat3 = string.IsNullOrEmpty(tbRetenuCotizPat3.Text) ? 0 : float.Parse(tbRetenuCotizPat3.Text.Replace(".", ","));
          tbRetenuCotizPat3.Text = _retCotPat3.ToString();

          tbBaseCotiz4.Text = _put["CBaseP4"].ToString();
          tbTauxCotizEmp4.Text = _put["TauxCotizSal4"].ToString();
          tbRetenuCotizEmp4.Text = _put["CotizSal4"].ToString();
          float _retCotEmp4 = string.IsNullOrEmpty(tbRetenuCotizEmp4.Text) ? 0 : float.Parse(tbRetenuCotizEmp4.Text.Replace(".", ","));
          tbRetenuCotizEmp4.Text = _retCotEmp4.ToString();

          tbTauxCotizPat4.Text = _put["TauxCotizPat4"].ToString();
          tbRetenuCotizPat4.Text = _put["CotizPat4"].ToString();
          float _retCotPat4 = string.IsNullOrEmpty(tbRetenuCotizPat4.Text) ? 0 : float.Parse(tbRetenuCotizPat4.Text.Replace(".", ","));
          tbRetenuCotizPat4.Text = _retCotPat4.ToString();


          // Totals of the four employee and the four employer amounts; with 5000, 2000, 0 and 0
          // the employee total is 7000.
          tbRetenuCotizEmpTot.Text = (_retCotEmp + _retCotEmp2 + _retCotEmp3 + _retCotEmp4).ToString();
          tbRetenuCotizPatTot.Text = (_retCotPat + _retCotPat2 + _retCotPat3 + _retCotPat4).ToString();

          // Three tax slots use the same fill, parse and rewrite pattern as the contributions; the
          // total below adds only these three, and no fourth tax slot is read here although
          // Calcul_IUTS can write tbBaseImpot4.
          tbBaseImpot.Text = _put["ITSBaseP"].ToString();
          tbTauxAbatCharge.Text = _put["ITSTauxP"].ToString();
          tbRetenuImpot.Text = _put["ITSRetenuEmpP"].ToString();
          float _retImp = string.IsNullOrEmpty(tbRetenuImpot.Text) ? 0 : float.Parse(tbRetenuImpot.Text.Replace(".", ","));
          tbRetenuImpot.Text = _retImp.ToString();

          tbBaseImpot2.Text = _put["ITSBaseP2"].ToString();
          tbTauxAbatCharge2.Text = _put["ITSTauxP2"].ToString();
          tbRetenuImpot2.Text = _put["ITSRetenuEmpP2"].ToString();
          float _retImp2 = string.IsNullOrEmpty(tbRetenuImpot2.Text) ? 0 : float.Parse(tbRetenuImpot2.Text.Replace(".", ","));
          tbRetenuImpot2.Text = _retImp2.ToString();

          tbBaseImpot3.Text = _put["ITSBaseP3"].ToString();
          tbTauxAbatCharge3.Text = _put["ITSTauxP3"].ToString();
          tbRetenuImpot3.Text = _put["ITSRetenuEmpP3"].ToString();
          float _retImp3 = string.IsNullOrEmpty(tbRetenuImpot3.Text) ? 0 : float.Parse(tbRetenuImpot3.Text.Replace(".", ","));
          tbRetenuImpot3.Text = _retImp3.ToString();

          tbRetenuImpotTot.Text = (_retImp + _retImp2 + _retImp3).ToString();

          tbBaseAvance.Text = _put["ABaseP"].ToString();
          // The advance rate is shown as text with "." replaced by "," and is not parsed, so an
          // empty value stays empty.
          tbTauxRemAvance.Text = _put["ATauxRemP"].ToString().Replace(".", ",");
          float _retAv;
          // Each deduction defaults to 0 when its column is empty, so only unparsable text throws.
          _valeur = !string.IsNullOrEmpty(_put["ARetenuP"].ToString()) ? _put["ARetenuP"].ToString().Replace(".", ",") : "0";
          _retAv = float.Parse(_valeur);
          tbRetenuAvance.Text = _retAv.ToString();

          float _retAutr1;
          float _retAutr2;
          float _retAutr3;
          float _retAssur;
          _valeur = !string.IsNullOrEmpty(_put["Autre1RetenuP"].ToString()) ? _put["Autre1RetenuP"].ToString().Replace(".", ",") : "0";
          _retAutr1 = float.Parse(_valeur);
          tbRetenuAutreRetenu1.Text = _retAutr1.ToString();
          _valeur = !string.IsNullOrEmpty(_put["Autre2RetenuP"].ToString()) ? _put["Autre2RetenuP"].ToString().Replace(".", ",") : "0";
          _retAutr2 = float.Parse(_valeur);
          tbRetenuAutreRetenu2.Text = _retAutr2.ToString();
          _valeur = !string.IsNullOrEmpty(_put["AutreRetenu3"].ToString()) ? _put["AutreRetenu3"].ToString().Replace(".", ",") : "0";
          _retAutr3 = float.Parse(_valeur);
          tbRetenuAutreRetenu3.Text = _retAutr3.ToString();
          _valeur = !string.IsNullOrEmpty(_put["AssurRetenuP"].ToString()) ? _put["AssurRetenuP"].ToString().Replace(".", ",") : "0";
          _retAssur = float.Parse(_valeur);
          tbRetenuAssuranceP.Text = _retAssur.ToString();
          // _avNature first holds AvNature for the benefits total above; here RetNature replaces
          // it when present and otherwise it keeps the AvNature value, so an empty RetNature makes
          // the in-kind deduction equal the in-kind benefit. For example AvNature 5000 with
          // RetNature empty shows 5000 in both places.
          _avNature = !string.IsNullOrEmpty(_put["RetNature"].ToString()) ? float.Parse(_put["RetNature"].ToString().Replace(".", ",")) : _avNature;
          tbRetenuRetNature.Text = _avNature.ToString();
          _Absence = !string.IsNullOrEmpty(_put["RetAbsence"].ToString()) ? float.Parse(_put["RetAbsence"].ToString().Replace(".", ",")) : 0;
          tbRetenuRetAbsence.Text = _Absence.ToString();
          // The deduction total also adds _RtAutAll, a class field not set in this method.
          tbTRetenue.Text = (_retAv + _retAutr1 + _retAutr2 + _retAutr3 + _retAssur + _avNature + _Absence + _RtAutAll).ToString();

          // The period totals are copied as stored text; only the overtime total has "." replaced
          // by ",". The year-to-date step at the end parses these boxes, so they must hold
          // numbers.
          tbCoutTotalP.Text = _put["CoutTotalP"].ToString();
          tbChargePatP.Text = _put["ChargePatP"].ToString();
          tbSalaireBruteP.Text = _put["SalaireBrutP"].ToString();
          tbChargeEmpP.Text = _put["ChargeEmpP"].ToString();
          tbImpotP.Text = _put["ImpotEmpP"].ToString();
          tbHeureSupP.Text = _put["HeureSupP"].ToString().Replace(".", ",");
          tbNetP.Text = _put["NetPaieP"].ToString();


          #region Calcul du temps de travail de la periode en cours
          // Calc Temps encours
          try {
            // Errors in this block are swallowed so a bad CouvertureTemps does not abort the load;
            // an empty value sets the coverage index to 1, and the value is parsed without the "."
            // replacement used elsewhere. If parsing throws, _jourToWork is already set and
            // _indexWorkedBis keeps its previous value.
            _jourToWork = _put["TempsApaier"].ToString();
            string _worked = _put["CouvertureTemps"].ToString();
            _indexWorkedBis = string.IsNullOrEmpty(_worked) ? 1 : float.Parse(_worked);
          }
          catch (Exception) { }

          #endregion

        }

        // Every career row is read and each overwrites the fields, so the last row wins; the rows
        // are not filtered by employee here. With no rows the fields keep their previous values,
        // which are then shown below.
        foreach (DataRow _em in carrierEmp.AsEnumerable()) {
          _Matricule = _em["NumMatricule"].ToString();
          _Secu = _em["NumSecu"].ToString();
          _Catg = _em["CategorieEmp"].ToString();
          _Statut = _em["StatutEmp"].ToString();
          _Fonction = _em["FonctionEmp"].ToString();
          _DeptEmp = _em["DepartementEmp"].ToString();
          // Charge les heures supplementaires a cliver si necessaire

          _CoutHS1 = float.Parse(_em["CoutHS1"].ToString());
          // These overtime cost values, like CoutHS1 above, are parsed without the "."
          // replacement, so they must already use the current culture's decimal format; an empty
          // value throws.
          _CoutHS2 = float.Parse(_em["CoutHS2"].ToString());
          _CoutHS3 = float.Parse(_em["CoutHS3"].ToString());
          _CoutHS4 = float.Parse(_em["CoutHS4"].ToString());

        }
        // The career fields reach the boxes only after the loop, so they show the last row read.
        tbMatricule.Text = _Matricule;
        tbSecu.Text = _Secu;
        tbCatg.Text = _Catg;
        tbStatut.Text = _Statut;
        tbFonction.Text = _Fonction;
        tbDeptEmp.Text = _DeptEmp;

        #region Calcul des Cumuls
        // CumulAnneeEncours picks runs by _codeEmp and the year of laDate_periode, not by the
        // loaded row, and excluding _codePerio is what keeps the run added below from being
        // counted twice.
        CumulAnneeEncours();
        // The year-to-date value is the sum of the year's other stored runs plus the run now
        // displayed. This step must run after the loop above has filled the current-period text
        // boxes.
        tbCoutTotalC.Text = (_cou + float.Parse(tbCoutTotalP.Text.Replace(".", ","))).ToString();
        // Example: _chargP 45000 and tbChargePatP "15000" give 60000. An empty period box makes
        // float.Parse throw, which lands in the catch below.
        tbChargePatC.Text = (_chargP + float.Parse(tbChargePatP.Text.Replace(".", ","))).ToString();
        tbSalaireBruteC.Text = (_salBrut + float.Parse(tbSalaireBruteP.Text.Replace(".", ","))).ToString();
        tbChargeEmpC.Text = (_chargE + float.Parse(tbChargeEmpP.Text.Replace(".", ","))).ToString();
        tbImpotC.Text = (_impotS + float.Parse(tbImpotP.Text.Replace(".", ","))).ToString();
        tbHeureSupC.Text = (_heurSup + float.Parse(tbHeureSupP.Text.Replace(".", ","))).ToString();
        tbNetC.Text = (_salNet + float.Parse(tbNetP.Text.Replace(".", ","))).ToString();
        #endregion
      }
      catch (Exception ex) {
        // Any exception ends the load here; boxes already filled keep their new values while later
        // ones keep old ones, and the message puts the exception text before the fixed notice.
        MessageBox.Show(ex.Message + "Erreur survenue lors du chargement de votre traitement de salaire. \nVérifiez que vos données sont correctes", "Salaire+ : Traitement salaire", MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }
    #endregion

    #region // Calcul IUTS mensuel

    // Le calcul 
    public int Calcul_IUTS(float _salaireAbat, int NbrCF, bool _expat, int _codBase) {
      // Returns the tax as an int: the income is reduced by an expatriate abatement (Niger only)
      // and a professional charge rate, rounded down to thousands, reduced by a dependant rate and
      // run through a progressive bracket table. Side effects: _abatPro is set and one pair of
      // base and rate boxes is written according to _codBase.
      float _impot = 0;
      float _cotisationSSSalariale = 0;
      float _cotisationSSSalariale2 = 0;
      float _cotisationSSSalariale3 = 0;
      float _chargType = 0;
      float _abatExpat = 0;
      float _abatSal = 0;
      float _abatCharge0 = 0;
      float _abatCharge1 = 0;
      float _abatCharge2 = 0;
      float _abatCharge3 = 0;
      float _abatCharge4 = 0;
      float _abatCharge5 = 0;
      float _abatCharge6 = 0;
      float _abatCharge7 = 0;
      int _valCot = 0;
      float _valCot1 = 0;
      // Bracket ceilings and rates are loaded in table order into arrays of 20, so more than 20
      // rows throw IndexOutOfRangeException; only the first ten entries are used below and
      // unfilled entries stay 0. Rows need ascending ceilings for the bracket search to match the
      // cumulative sums.
      int[] _tabSalIutsNig = new int[20];
      float[] _tabTauxIuts = new float[20];
      int k = 0;

      foreach (DataRow _mesTIUTS in mesTauxImp.AsEnumerable()) {
        _tabSalIutsNig[k] = int.Parse(_mesTIUTS[1].ToString());
        _tabTauxIuts[k] = float.Parse(_mesTIUTS[2].ToString());
        k++;
      }

      // Each config row overwrites the rates, so the last row's values are used; with no rows they
      // all stay 0. The expatriate rate is read only when _expat is true.
      foreach (DataRow _mesConf in mesConfig.AsEnumerable()) {
        _cotisationSSSalariale = float.Parse(_mesConf["TauxCotizSal"].ToString());
        _cotisationSSSalariale2 = float.Parse(_mesConf["TauxCotizSal2"].ToString());
        _cotisationSSSalariale3 = float.Parse(_mesConf["TauxCotizSal3"].ToString());
        _chargType = float.Parse(_mesConf["ChargeProf"].ToString());
        _abatExpat = _expat ? float.Parse(_mesConf["AbatExpat"].ToString()) : 0;

        _abatCharge0 = float.Parse(_mesConf["AbatCharge0"].ToString());
        _abatCharge1 = float.Parse(_mesConf["AbatCharge1"].ToString());
        _abatCharge2 = float.Parse(_mesConf["AbatCharge2"].ToString());
        _abatCharge3 = float.Parse(_mesConf["AbatCharge3"].ToString());
        _abatCharge4 = float.Parse(_mesConf["AbatCharge4"].ToString());
        _abatCharge5 = float.Parse(_mesConf["AbatCharge5"].ToString());
        _abatCharge6 = float.Parse(_mesConf["AbatCharge6"].ToString());
        _abatCharge7 = float.Parse(_mesConf["AbatCharge7"].ToString());
      }



      // Only "Niger" changes the income here; "Togo" and any other country leave it unchanged.
      switch (_lePays) {
        // Abattement pour les expatries
        case "Niger":
          if (_expat == true) {
            // Builds a base from _salaire, plus _prime when tbNomPrime starts with "Sur", keeps
            // the configured rate only when _idemExpat exceeds 39% of that base, then applies it
            // to base plus _idemExpat. Example: _salaire 200000, no prime, _idemExpat 100000 >
            // 78000, rate 20: (200000 + 100000) × 20 / 100 = 60000 is subtracted.
            float _varExpat;
            _varExpat = float.Parse(_salaire);
            _varExpat += tbNomPrime.Text.StartsWith("Sur") ? float.Parse(_prime) : 0;
            _abatExpat = _idemExpat > (_varExpat * 39 / 100) ? _abatExpat : 0;
            _varExpat += _idemExpat;
            _varExpat *= _abatExpat / 100;
            _salaireAbat -= _varExpat;
          }
          break;
        case "Togo":
          break;
      }

      // _abatPro is a class field, so the professional-charge deduction stays readable after the
      // call; 300000 at a rate of 20 gives 60000, leaving 240000.
      _abatPro = _salaireAbat * _chargType / 100;
      _salaireAbat -= _abatPro;

      // Abatement Pour les cotisations de sce Soscial    
      _salaireAbat -= (_salaireAbat * _abatSal / 100); // abatement pour Cotis.SS

      // The cast truncates toward zero, then the thousands digits plus "000" rebuild a multiple of
      // 1000: 123456.7 becomes 123456, then 123, then 123000.
      _valCot = (int)_salaireAbat;

      int _entierArondi = _valCot / 1000;
      _valCot = int.Parse(_entierArondi + "000");

      // Dependant counts 0 to 6 pick AbatCharge0 to AbatCharge6; any other count, including 7 or
      // more and negatives, picks AbatCharge7.
      switch (NbrCF) {
        case 6:
          _valCot1 = _abatCharge6;
          break;
        case 5:
          _valCot1 = _abatCharge5;
          break;
        case 4:
          _valCot1 = _abatCharge4;
          break;
        case 3:
          _valCot1 = _abatCharge3;
          break;
        case 2:
          _valCot1 = _abatCharge2;
          break;
        case 1:
          _valCot1 = _abatCharge1;
          break;
        case 0:
          _valCot1 = _abatCharge0;
          break;
        default:
          _valCot1 = _abatCharge7;
          break;
      }

      _abatSal = _valCot1;
      // Only _codBase 0 to 3 write a base and rate box pair; other values write nothing. The base
      // shown is taken before the dependant rate is applied.
      switch (_codBase) { case 0: tbBaseImpot.Text = _valCot.ToString(); tbTauxAbatCharge.Text = _abatSal.ToString(); break; case 1: tbBaseImpot2.Text = _valCot.ToString(); tbTauxAbatCharge2.Text = _abatSal.ToString(); break; case 2: tbBaseImpot3.Text = _valCot.ToString(); tbTauxAbatCharge3.Text = _abatSal.ToString(); break; case 3: tbBaseImpot4.Text = _valCot.ToString(); tbTauxAbatCharge4.Text = _abatSal.ToString(); break; }
      // The product is truncated to int before the integer division by 100: 123000 at 10 gives
      // 1230000 / 100 = 12300, leaving 110700.
      _valCot = _valCot - (int)(_abatSal * _valCot) / 100;

      // Picks the first bracket whose ceiling is at least the amount; anything above the ninth
      // ceiling falls in bracket 9.
      int indiceSal = _valCot <= _tabSalIutsNig[0] ? 0 : _valCot <= _tabSalIutsNig[1] ? 1 : _valCot <= _tabSalIutsNig[2] ? 2 :
          _valCot <= _tabSalIutsNig[3] ? 3 : _valCot <= _tabSalIutsNig[4] ? 4 : _valCot <= _tabSalIutsNig[5] ? 5 :
          _valCot <= _tabSalIutsNig[6] ? 6 : _valCot <= _tabSalIutsNig[7] ? 7 : _valCot <= _tabSalIutsNig[8] ? 8 : 9;

      // Each case adds the full tax of every lower bracket to the found bracket's rate applied to
      // the part above the previous ceiling. Example with ceilings 30000 and 50000 at rates 0 and
      // 10: 40000 gives 0 + (40000 − 30000) × 10 / 100 = 1000.
      switch (indiceSal) {
        case 0:
          _impot = _valCot * _tabTauxIuts[0] / 100;
          break;
        case 1:
          var _imp1 = _tabSalIutsNig[0] * _tabTauxIuts[0] / 100;
          _impot = _imp1 + ((_valCot - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100;
          break;
        case 2:
          var _imp2 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100);
          _impot = _imp2 + ((_valCot - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100;
          break;
        case 3:
          var _imp3 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100);
          _impot = _imp3 + ((_valCot - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100;
          break;
        case 4:
          var _imp4 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100) + (((_tabSalIutsNig[3] - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100);
          _impot = _imp4 + ((_valCot - _tabSalIutsNig[3]) * _tabTauxIuts[4]) / 100;
          break;
        case 5:
          var _imp5 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100) + (((_tabSalIutsNig[3] - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100) + (((_tabSalIutsNig[4] - _tabSalIutsNig[3]) * _tabTauxIuts[4]) / 100);
          _impot = _imp5 + ((_valCot - _tabSalIutsNig[4]) * _tabTauxIuts[5]) / 100;
          break;
        case 6:
          var _imp6 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100) + (((_tabSalIutsNig[3] - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100) + (((_tabSalIutsNig[4] - _tabSalIutsNig[3]) * _tabTauxIuts[4]) / 100) + (((_tabSalIutsNig[5] - _tabSalIutsNig[4]) * _tabTauxIuts[5]) / 100);
          _impot = _imp6 + ((_valCot - _tabSalIutsNig[5]) * _tabTauxIuts[6]) / 100;
          break;
        case 7:
          var _imp7 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100) + (((_tabSalIutsNig[3] - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100) + (((_tabSalIutsNig[4] - _tabSalIutsNig[3]) * _tabTauxIuts[4]) / 100) + (((_tabSalIutsNig[5] - _tabSalIutsNig[4]) * _tabTauxIuts[5]) / 100) + (((_tabSalIutsNig[6] - _tabSalIutsNig[5]) * _tabTauxIuts[6]) / 100);
          _impot = _imp7 + ((_valCot - _tabSalIutsNig[6]) * _tabTauxIuts[7]) / 100;
          break;
        case 8:
          var _imp8 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100) + (((_tabSalIutsNig[3] - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100) + (((_tabSalIutsNig[4] - _tabSalIutsNig[3]) * _tabTauxIuts[4]) / 100) + (((_tabSalIutsNig[5] - _tabSalIutsNig[4]) * _tabTauxIuts[5]) / 100) + (((_tabSalIutsNig[6] - _tabSalIutsNig[5]) * _tabTauxIuts[6]) / 100) + (((_tabSalIutsNig[7] - _tabSalIutsNig[6]) * _tabTauxIuts[7]) / 100);
          _impot = _imp8 + ((_valCot - _tabSalIutsNig[7]) * _tabTauxIuts[8]) / 100;
          break;
        case 9:
          var _imp9 = ((_tabSalIutsNig[0] * _tabTauxIuts[0]) / 100) + (((_tabSalIutsNig[1] - _tabSalIutsNig[0]) * _tabTauxIuts[1]) / 100) + (((_tabSalIutsNig[2] - _tabSalIutsNig[1]) * _tabTauxIuts[2]) / 100) + (((_tabSalIutsNig[3] - _tabSalIutsNig[2]) * _tabTauxIuts[3]) / 100) + (((_tabSalIutsNig[4] - _tabSalIutsNig[3]) * _tabTauxIuts[4]) / 100) + (((_tabSalIutsNig[5] - _tabSalIutsNig[4]) * _tabTauxIuts[5]) / 100) + (((_tabSalIutsNig[6] - _tabSalIutsNig[5]) * _tabTauxIuts[6]) / 100) + (((_tabSalIutsNig[7] - _tabSalIutsNig[6]) * _tabTauxIuts[7]) / 100) + (((_tabSalIutsNig[8] - _tabSalIutsNig[7]) * _tabTauxIuts[8]) / 100);
          _impot = _imp9 + ((_valCot - _tabSalIutsNig[8]) * _tabTauxIuts[9]) / 100;
          break;
      }
      // The cast drops the fraction: a computed 1000.9 returns 1000.
      return (int)_impot;
    }
    #endregion
    #region Variables

    /// <summary>
    /// While false, loadEncours shows its notice for each loaded row; a bool field starts as false.
    /// </summary>
    bool isReche;
    #endregion FIN
  }
}
