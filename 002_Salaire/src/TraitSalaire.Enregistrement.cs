/*
 * Saves or deletes one employee's payslip for one period in an OleDb database, using the values
 * shown in the TraitSalaire window. ManipTrait takes a one-letter code. 'D' deletes the payslip
 * with its career, cost-split, extra-allowance and extra-deduction rows, and adds the advance
 * deduction back to the employee's remaining advance. 'I' inserts all of those rows and subtracts
 * the advance. 'U' rewrites the existing payslip row, and both 'I' and 'U' also refresh the
 * employee's bank account and overtime costs. Field values are spliced into SQL text as literals,
 * with numeric ones checked first by LitteralNum. Every statement runs on the shared Conn inside
 * one transaction, which is committed only after the final tb_Traitment statement succeeds.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Salaire_
{
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Checks that a field's text parses as an invariant-culture number and returns the same
        /// text unchanged, so it can be pasted into SQL as a bare numeric literal.
        /// NumberStyles.Float allows a sign, a point and an exponent but no thousands separator. So
        /// "1234.5" passes, while "1,5", "1 234" and "" all throw FormatException. That exception
        /// aborts ManipTrait through its catch. This is why callers first turn commas into points
        /// and replace empty text with "0".
        /// </summary>
        private static string LitteralNum(string valeur)
        {
            double d;
            if (!double.TryParse(valeur, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                throw new FormatException("Valeur numérique incorrecte : " + valeur);
            return valeur;
        }

        /// <summary>
        /// Builds and runs the SQL for one payslip according to laManip: 'D' deletes, 'I' inserts
        /// and 'U' updates. The tb_Traitment statement is built into varReq and run last, at the
        /// end of the method. All dependent rows (advance balance, child tables, career, cost
        /// split, counters, employee record) are written first on the same transaction. So if any
        /// statement or any parse fails, nothing is committed.
        /// </summary>
        public void ManipTrait(char laManip)
        {
        try
        {
            // DEBUT ONGLET MANIPULATION ENREGISTREMENT A SAUVEGARDER //
            // la connection a la BD
            Conn.ConnectionString = StrConn;
            // Conn is a shared field that is opened here and closed on both the success path and
            // the error path. If it is already open when this method is called, Open throws and
            // control goes straight to the catch.
            Conn.Open();
            //(6) Begin: Démarrage de la transaction.  
            OleDbTransaction transaction = Conn.BeginTransaction();
            //(7) Command: Sauvegarder dans la table des diverses Opérations  
            string varReq = "";
            //
            string varCodeEmp = "'" + _codeEmp.Replace("'", "''") + "'";
            // Text values are quoted by hand and embedded quotes are doubled, so that O'Brien
            // becomes 'O''Brien'. The employee code and the period code are used this way as keys
            // in every WHERE clause and insert below.
            string varCodePeriode = "'" + Convert.ToString(lbCodePeriode.Content).Replace("'", "''") + "'";            
            // After quoting, an empty advance box gives exactly "''". The later checks against
            // "''" therefore mean "the advance field was left blank".
            string varRetAvance = "'" + tbRetenuAvance.Text.Replace("'", "''") + "'";

            // Delete path. It reverses what the insert path did, then removes the child rows for
            // this employee and period. The tb_Traitment row itself is deleted last, through
            // varReq.
            if (laManip == 'D')
            {
                // Points are turned into commas before float.Parse, which uses the current
                // culture. The amount therefore parses as intended only where the comma is the
                // decimal separator.
                float vAv = varRetAvance != "''" ? float.Parse(tbRetenuAvance.Text.Replace(".", ",")) : 0;

                if (vAv > 0)
                {
                    // Adds the deducted advance back to ResteARemAvance, undoing the subtraction
                    // the insert path makes. For example, a payslip that held back 5000 gives
                    // those 5000 back to the employee's remaining balance.
                    string req_ = "update tb_Emp set ResteARemAvance = (ResteARemAvance +" + vAv.ToString(CultureInfo.InvariantCulture) + ") where NumIdent =" + varCodeEmp;
                    OleDbCommand rqq = new OleDbCommand(req_, Conn, transaction);
                    rqq.ExecuteNonQuery();
                }

                ////
                string req = "delete from tb_CarriereEmp where NumIdent =" + varCodeEmp + " and CodePeriode=" + varCodePeriode;
                // tb_CarriereEmp and t_Rapart_ccout key the employee on NumIdent, while the two
                // trait tables use CodeEmp. The same quoted employee code is matched against each
                // of these columns.
                OleDbCommand rq = new OleDbCommand(req, Conn, transaction);
                rq.ExecuteNonQuery();

                ////
                req = "delete from t_Rapart_ccout where NumIdent =" + varCodeEmp + " and Periode=" + varCodePeriode;
                rq = new OleDbCommand(req, Conn, transaction);
                rq.ExecuteNonQuery();

                ////
                req = "delete from tb_autreIndemTrait where CodeEmp =" + varCodeEmp + " and CodePeriode=" + varCodePeriode;
                rq = new OleDbCommand(req, Conn, transaction);
                rq.ExecuteNonQuery();

                ////
                req = "delete from tb_autreRetenuTrait where CodeEmp =" + varCodeEmp + " and CodePeriode=" + varCodePeriode;
                rq = new OleDbCommand(req, Conn, transaction);
                rq.ExecuteNonQuery();
                // Only builds the text here. The statement runs at the end of the method, after
                // the child deletes, still inside the transaction.
                varReq = "delete from tb_Traitment where CodeEmp =" + varCodeEmp + " and CodePeriode=" + varCodePeriode;
            }
            else
            {
                // les valeurs
                string varDateD = dpDateDu.SelectedDate != null ? "'" + dpDateDu.SelectedDate.ToString() + "'" : "null";
                // Each date becomes either the quoted SelectedDate.ToString() text, which is in
                // the current culture's format, or the bare SQL keyword null when no date is
                // picked.
                string varDateA = dpDateAu.SelectedDate != null ? "'" + dpDateAu.SelectedDate.ToString() + "'" : "null";
                string varDatePaieP = dpDatePaie.SelectedDate != null ? "'" + dpDatePaie.SelectedDate.ToString() + "'" : "null";
                string varObservation = "'" + tbObservation.Text.Replace("'", "''") + "'";
                string varPaieType = "'" + cbType.Text.Replace("'", "''") + "'";


                //sur fix
                string varSBaseP = tbSalaireBase.Text.Replace(",", ".");
                // This is the pattern used for most numeric fields: commas become points, empty
                // text becomes "0", and LitteralNum rejects anything else that is not a number.
                // For example, "2500,50" is stored as 2500.50, and a blank box is stored as 0.
                varSBaseP = LitteralNum(varSBaseP != "" ? varSBaseP : "0");
                ////
                _ubi = tbNomPrime.Text.StartsWith("Sur") ? float.Parse(tbRevenuPR.Text) : 0;

                // _ubi is the base salary, plus the prime revenue only when the prime name starts
                // with "Sur". Both values are parsed with the current culture, and this parse has
                // no empty-text fallback.
                _ubi += float.Parse(tbSalaireBase.Text);
                // Writes "0" back into the rate box when it is blank, so the visible form changes
                // as a side effect.
                tbTauxMajoration.Text = string.IsNullOrEmpty(tbTauxMajoration.Text) ? "0" : tbTauxMajoration.Text;

                float lp = _ubi * float.Parse(tbTauxMajoration.Text) / 100;
                // This is the majoration amount. With base 100000, a "Sur..." prime of 20000 and a
                // rate of 10, _ubi is 120000 and lp is 12000. When _PDecimal is empty the amount
                // goes through float_to_int; otherwise it is written with a point as the decimal
                // mark.
                string varSRevenuP = _PDecimal == "" ? float_to_int(lp) : lp.ToString().Replace(",", ".");
                varSRevenuP = varSRevenuP != "" ? varSRevenuP : "0";
                ////
                string varILRevenuP = tbRevenuSB.Text.Replace(",", ".");
                varILRevenuP = LitteralNum(varILRevenuP != "" ? varILRevenuP : "0");
                ////
                string varPBaseP = "'" + tbBasePrime.Text.Replace(",", ".").Replace("'", "''") + "'";
                ////
                string varPTauxP = "'" + tbTauxMajoration.Text.Replace(",", ".").Replace("'", "''") + "'";
                varPTauxP = varPTauxP != "" ? varPTauxP : "0";
                ////
                string varPRevenuP = tbRevenuPR.Text.Replace(",", ".");
                varPRevenuP = LitteralNum(varPRevenuP != "" ? varPRevenuP : "0");
                ////
                string varITRevenuP = _cLog.ToString().Replace(",", ".");
                ////
                string varIRRevenuP = _roulage.ToString().Replace(",", ".");
                ////
                string varIIRevenuP = _cResp.ToString().Replace(",", ".");
                ////
                string varIERevenuP = _cRisk.ToString().Replace(",", ".");
                ////
                string varIARevenuP = _idemExpat.ToString().Replace(",", ".");


                // These allowance and overtime amounts come from fields, not text boxes. They only
                // have their comma changed to a point and are not checked by LitteralNum.
                string varAutreInd1 = _indemAt1.ToString().Replace(",", ".");
                string varAutreInd2 = _indemAt2.ToString().Replace(",", ".");
                string varAutreInd3 = _indemAt3.ToString().Replace(",", ".");
                string varAutreInd4 = _indemAt4.ToString().Replace(",", ".");
                string varHS1RevenuP = _HS1.ToString().Replace(",", ".");
                string varHS2RevenuP = _HS2.ToString().Replace(",", ".");
                string varHS3RevenuP = _HS3.ToString().Replace(",", ".");
                string varHS4RevenuP = _HS4.ToString().Replace(",", ".");

                ////
                string varAv1RevenuP = LitteralNum(tbRevenuAutreAvan1.Text != "" ? tbRevenuAutreAvan1.Text.Replace(",", ".") : "0");
                ////
                string varAv2RevenuP = LitteralNum(tbRevenuAutreAvan2.Text != "" ? tbRevenuAutreAvan2.Text.Replace(",", ".") : "0");
                ////
                string varAutreAvan3 = LitteralNum(tbRevenuAutreAvan3.Text != "" ? tbRevenuAutreAvan3.Text.Replace(",", ".") : "0");
                ////
                string varCBaseP = tbBaseCotiz.Text.Replace(",", ".");
                varCBaseP = LitteralNum(varCBaseP != "" ? varCBaseP : "0");
                ////
                string varCTauxEmpP = tbTauxCotizEmp.Text.Replace(",", ".");
                varCTauxEmpP = LitteralNum(varCTauxEmpP != "" ? varCTauxEmpP : "0");
                ////
                string varCRetenuEmpP = tbRetenuCotizEmp.Text.Replace(",", ".");
                varCRetenuEmpP = LitteralNum(varCRetenuEmpP != "" ? varCRetenuEmpP : "0");
                ////
                string varCTauxPatP = tbTauxCotizPat.Text.Replace(",", ".");
                varCTauxPatP = LitteralNum(varCTauxPatP != "" ? varCTauxPatP : "0");
                ////
                string varCRetenuPatP = tbRetenuCotizPat.Text.Replace(",", ".");
                varCRetenuPatP = LitteralNum(varCRetenuPatP != "" ? varCRetenuPatP : "0");
                ////
                string varCBaseP2 = tbBaseCotiz2.Text.Replace(",", ".");
                varCBaseP2 = LitteralNum(varCBaseP2 != "" ? varCBaseP2 : "0");
                ////
                string varCTauxEmpP2 = tbTauxCotizEmp2.Text.Replace(",", ".");
                varCTauxEmpP2 = LitteralNum(varCTauxEmpP2 != "" ? varCTauxEmpP2 : "0");
                ////
                string varCRetenuEmpP2 = tbRetenuCotizEmp2.Text.Replace(",", ".");
                varCRetenuEmpP2 = LitteralNum(varCRetenuEmpP2 != "" ? varCRetenuEmpP2 : "0");
                ////
                string varCTauxPatP2 = tbTauxCotizPat2.Text.Replace(",", ".");
                varCTauxPatP2 = LitteralNum(varCTauxPatP2 != "" ? varCTauxPatP2 : "0");
                ////
                string varCRetenuPatP2 = tbRetenuCotizPat2.Text.Replace(",", ".");
                varCRetenuPatP2 = LitteralNum(varCRetenuPatP2 != "" ? varCRetenuPatP2 : "0");
                ////
                string varCBaseP3 = tbBaseCotiz3.Text.Replace(",", ".");
                varCBaseP3 = LitteralNum(varCBaseP3 != "" ? varCBaseP3 : "0");
                ////
                string varCTauxEmpP3 = tbTauxCotizEmp3.Text.Replace(",", ".");
                varCTauxEmpP3 = LitteralNum(varCTauxEmpP3 != "" ? varCTauxEmpP3 : "0");
                ////
                string varCRetenuEmpP3 = tbRetenuCotizEmp3.Text.Replace(",", ".");
                varCRetenuEmpP3 = LitteralNum(varCRetenuEmpP3 != "" ? varCRetenuEmpP3 : "0");
                ////
                string varCTauxPatP3 = tbTauxCotizPat3.Text.Replace(",", ".");
                varCTauxPatP3 = LitteralNum(varCTauxPatP3 != "" ? varCTauxPatP3 : "0");
                ////
                string varCRetenuPatP3 = tbRetenuCotizPat3.Text.Replace(",", ".");
                varCRetenuPatP3 = LitteralNum(varCRetenuPatP3 != "" ? varCRetenuPatP3 : "0");
                ////
                string varCBaseP4 = tbBaseCotiz4.Text.Replace(",", ".");
                varCBaseP4 = LitteralNum(varCBaseP4 != "" ? varCBaseP4 : "0");
                ////
                string varCTauxEmpP4 = tbTauxCotizEmp4.Text.Replace(",", ".");
                varCTauxEmpP4 = LitteralNum(varCTauxEmpP4 != "" ? varCTauxEmpP4 : "0");
                ////
                string varCRetenuEmpP4 = tbRetenuCotizEmp4.Text.Replace(",", ".");
                varCRetenuEmpP4 = LitteralNum(varCRetenuEmpP4 != "" ? varCRetenuEmpP4 : "0");
                ////
                string varCTauxPatP4 = tbTauxCotizPat4.Text.Replace(",", ".");
                varCTauxPatP4 = LitteralNum(varCTauxPatP4 != "" ? varCTauxPatP4 : "0");
                ////
                string varCRetenuPatP4 = tbRetenuCotizPat4.Text.Replace(",", ".");
                varCRetenuPatP4 = LitteralNum(varCRetenuPatP4 != "" ? varCRetenuPatP4 : "0");
                ////
                string varITSBaseP = tbBaseImpot.Text.Replace(",", ".");
                varITSBaseP = LitteralNum(varITSBaseP != "" ? varITSBaseP : "0");
                ////
                string varITSTauxP = tbTauxAbatCharge.Text.Replace(",", ".");
                varITSTauxP = LitteralNum(varITSTauxP != "" ? varITSTauxP : "0");
                ////
                string varITSRetenuEmpP = tbRetenuImpot.Text.Replace(",", ".");
                varITSRetenuEmpP = LitteralNum(varITSRetenuEmpP != "" ? varITSRetenuEmpP : "0");
                ////
                string varITSBaseP2 = tbBaseImpot2.Text.Replace(",", ".");
                varITSBaseP2 = LitteralNum(varITSBaseP2 != "" ? varITSBaseP2 : "0");
                ////
                string varITSTauxP2 = tbTauxAbatCharge2.Text.Replace(",", ".");
                varITSTauxP2 = LitteralNum(varITSTauxP2 != "" ? varITSTauxP2 : "0");
                ////
                string varITSRetenuEmpP2 = tbRetenuImpot2.Text.Replace(",", ".");
                varITSRetenuEmpP2 = LitteralNum(varITSRetenuEmpP2 != "" ? varITSRetenuEmpP2 : "0");
                ////
                string varITSBaseP3 = tbBaseImpot3.Text.Replace(",", ".");
                varITSBaseP3 = LitteralNum(varITSBaseP3 != "" ? varITSBaseP3 : "0");
                ////
                string varITSTauxP3 = tbTauxAbatCharge3.Text.Replace(",", ".");
                varITSTauxP3 = LitteralNum(varITSTauxP3 != "" ? varITSTauxP3 : "0");
                ////
                string varITSRetenuEmpP3 = tbRetenuImpot3.Text.Replace(",", ".");
                varITSRetenuEmpP3 = LitteralNum(varITSRetenuEmpP3 != "" ? varITSRetenuEmpP3 : "0");
                ////
                string varABaseP = "'" + tbBaseAvance.Text.Replace("'", "''") + "'";
                ////
                string varATauxRemP = "'" + tbTauxRemAvance.Text.Replace("'", "''") + "'";
                ////
                string varAutre1RetenuP = "'" + tbRetenuAutreRetenu1.Text.Replace("'", "''") + "'";
                // These deduction, advance and premium-base values are stored as quoted text
                // literals, not validated numbers, so whatever is typed is kept as is.
                string varAutre2RetenuP = "'" + tbRetenuAutreRetenu2.Text.Replace("'", "''") + "'";
                ////
                string varAutre3RetenuP = tbRetenuAutreRetenu3.Text.Replace(",", ".");
                varAutre3RetenuP = LitteralNum(varAutre3RetenuP != "" ? varAutre3RetenuP : "0");
                ////
                string varAssurRetenuP = "'" + tbRetenuAssuranceP.Text.Replace("'", "''") + "'";
                ////
                string varTRetenueP = tbTRetenue.Text.Replace(",", ".");
        
                ////
                string varCoutTotalP = tbCoutTotalP.Text.Replace(",", ".");
                varCoutTotalP = LitteralNum(varCoutTotalP != "" ? varCoutTotalP : "0");
                ////
                string varChargePatP = tbChargePatP.Text.Replace(",", ".");
                varChargePatP = LitteralNum(varChargePatP != "" ? varChargePatP : "0");
                ////
                string varSalaireBrutP = tbSalaireBruteP.Text.Replace(",", ".");
                varSalaireBrutP = LitteralNum(varSalaireBrutP != "" ? varSalaireBrutP : "0");
                ////
                string varChargeEmpP = tbChargeEmpP.Text.Replace(",", ".");
                varChargeEmpP = LitteralNum(varChargeEmpP != "" ? varChargeEmpP : "0");
                ////
                string varImpotEmpP = tbImpotP.Text.Replace(",", ".");
                varImpotEmpP = LitteralNum(varImpotEmpP != "" ? varImpotEmpP : "0");
                ////
                string varHeureSupP = LitteralNum(tbHeureSupP.Text.Replace(",", "."));
                ////
                string varNetPaieP = tbNetP.Text.Replace(",", ".");
                varNetPaieP = LitteralNum(varNetPaieP != "" ? varNetPaieP : "0");
                ////
                string varNom = "'" + tbNom.Text.Replace("'", "''") + "'";
                ////
                string varAnciennete = "'" + tbAnciennete.Text.Replace("'", "''") + "'";
                ////
                string varNbrCharge = "'" + tbNbrCharge.Text.Replace("'", "''") + "'";
                ////
                string varNumBank = "'" + tbNumBank.Text.Replace("'", "''") + "'";
                ////
                string varCoutHS1 = tbCoutHS1.Text.Replace(" ", "").Replace(",", ".");
                // Overtime costs also have their spaces removed before validation, so that "1
                // 500,75" becomes 1500.75 instead of failing in LitteralNum.
                varCoutHS1 = LitteralNum(varCoutHS1 != "" ? varCoutHS1 : "0");
                ////
                string varCoutHS2 = tbCoutHS2.Text.Replace(" ", "").Replace(",", ".");
                varCoutHS2 = LitteralNum(varCoutHS2 != "" ? varCoutHS2 : "0");
                ////
                string varCoutHS3 = tbCoutHS3.Text.Replace(" ", "").Replace(",", ".");
                varCoutHS3 = LitteralNum(varCoutHS3 != "" ? varCoutHS3 : "0");
                ////
                string varCoutHS4 = tbCoutHS4.Text.Replace(" ", "").Replace(",", ".");
                varCoutHS4 = LitteralNum(varCoutHS4 != "" ? varCoutHS4 : "0");
                ////
                string varAvNat = tbRevenuAvNature.Text.Replace(",", ".");
                varAvNat = LitteralNum(varAvNat != "" ? varAvNat : "0");
                ////
                string varRetNat = tbRetenuRetNature.Text.Replace(",", ".");
                varRetNat = LitteralNum(varRetNat != "" ? varRetNat : "0");
                ////
                string varAbsRet = tbRetenuRetAbsence.Text.Replace(",", ".");
                varAbsRet = LitteralNum(varAbsRet != "" ? varAbsRet : "0");
                ////
                string varLoc = "'" + _local.Replace("'", "''") + "'";

                string leUser = varsGlobe.l_nomUser + " " + varsGlobe.l_preUser;
                // Audit text giving the current time and the user's name. It is stored in the
                // Observation column of the career row inserted below.
                string varts = "'Le : " + DateTime.Now + " > Bulletin creé Par : " + leUser.Replace("'", "''") + "'";

                string varDeprtEmp_ = "'" + _LeDepartement.Replace("'", "''") + "'";
                string varService_ = "'" + _LeService.Replace("'", "''") + "'";
                string varLaPosition_ = "'" + _LaPosition.Replace("'", "''") + "'";
                string varLaFonction_ = "'" + _Fonction.Replace("'", "''") + "'";
                string varAffiliation_ = "'" + _Affil.Replace("'", "''") + "'";
                string varAbatPro_ = _abatPro.ToString().Replace(",", ".");
                // The two day-count values are quoted without doubling any quote characters they
                // may contain.
                string varJourToWord = "'" + _jourToWork + "'";
                string varJourToWordBis = "'" + _indexWorkedBis + "'";

                ///////// Recupere CP
                ReccupereData();

                // This block runs after ReccupereData. When _codPlus contains one of the listed
                // codes and its position index is set (0 or more), the base salary is moved into
                // that slot of _autresIndem, and the main row's base and majoration are zeroed.
                // For example, with "13M" at posi13M = 2 and a base of 150000, _autresIndem[2]
                // becomes "150000" and SBaseP is written as 0.
                if (_codPlus != ""){
                    //Chercher l'éveltuelle
                    if (_codPlus.Contains("CNG") && posiCNG >= 0){ _autresIndem[posiCNG] = varSBaseP; varSBaseP = "0"; varSRevenuP = "0"; }
                    // The checks are sequential. If two codes match, the second slot receives "0",
                    // because varSBaseP was already zeroed by the first match.
                    if (_codPlus.Contains("13M") && posi13M >= 0){ _autresIndem[posi13M] = varSBaseP; varSBaseP = "0"; varSRevenuP = "0"; }
                    if (_codPlus.Contains("GRT") && posiGRT >= 0){ _autresIndem[posiGRT] = varSBaseP; varSBaseP = "0"; varSRevenuP = "0";}
                }
                /////////

                if (laManip == 'I')
                {
                    // The values are positional, and the value names are offset from the column
                    // names. STauxP receives varSRevenuP, SRevenuP receives varILRevenuP,
                    // ILRevenuP receives varITRevenuP, and so on up to AutreInd5, which receives
                    // varAutreInd4. The update statement further down uses the same pairing, so
                    // any new column must be added at the same place in the column list, the value
                    // list and the update.
                    varReq = "insert into tb_Traitment(CodeEmp,NumMatricule,CodePeriode,DebutP,FinP,DatePaieP,ObservationP,TypePaieP,SBaseP,STauxP,SRevenuP,PBaseP,PTauxP,PRevenuP,ILRevenuP,ITRevenuP,IRRevenuP,IIRevenuP,IERevenuP,IARevenuP,IURevenuP,AutreInd4,AutreInd5,HS1RevenuP,HS2RevenuP,HS3RevenuP,HS4RevenuP,Av1RevenuP,Av2RevenuP,AutreAvan3,CBaseP,CBaseP2,CBaseP3,CBaseP4,CTauxEmpP,CRetenuEmpP,CTauxPatP,CRetenuPatP,CTauxEmpP2,CRetenuEmpP2,CTauxPatP2,CRetenuPatP2,CTauxEmpP3,CRetenuEmpP3,CTauxPatP3,CRetenuPatP3,TauxCotizSal4,CotizSal4,TauxCotizPat4,CotizPat4,ITSBaseP,ITSTauxP,ITSRetenuEmpP,ITSBaseP2,ITSTauxP2,ITSRetenuEmpP2,ITSBaseP3,ITSTauxP3,ITSRetenuEmpP3,ABaseP,ATauxRemP,ARetenuP,Autre1RetenuP,Autre2RetenuP,AutreRetenu3,AssurRetenuP,CoutTotalP,ChargePatP,SalaireBrutP,ChargeEmpP,ImpotEmpP,HeureSupP,NetPaieP,NomEmp,Anciennete,NbrCharge,NumSecu,CompteBank,AvNature,RetNature,RetAbsence,LeDepartement,LeService,LaPosition,LaFonction,Affiliation,AbatPro,TempsApaier,CouvertureTemps,LocalEmp) values (" + varCodeEmp + ",'" + _Matricule + "'," + varCodePeriode + "," + varDateD + "," + varDateA + "," + varDatePaieP + "," + varObservation + "," + varPaieType + "," + varSBaseP + "," + varSRevenuP + "," + varILRevenuP + "," + varPBaseP + "," + varPTauxP + "," + varPRevenuP + "," + varITRevenuP + "," + varIRRevenuP + "," + varIIRevenuP + "," + varIERevenuP + "," + varIARevenuP + "," + varAutreInd1 + "," + varAutreInd2 + "," + varAutreInd3 + "," + varAutreInd4 + "," + varHS1RevenuP + "," + varHS2RevenuP + "," + varHS3RevenuP + "," + varHS4RevenuP + "," + varAv1RevenuP + "," + varAv2RevenuP + "," + varAutreAvan3 + "," + varCBaseP + "," + varCBaseP2 + "," + varCBaseP3 + "," + varCBaseP4 + "," + varCTauxEmpP + "," + varCRetenuEmpP + "," + varCTauxPatP + "," + varCRetenuPatP + "," + varCTauxEmpP2 + "," + varCRetenuEmpP2 + "," + varCTauxPatP2 + "," + varCRetenuPatP2 + "," + varCTauxEmpP3 + "," + varCRetenuEmpP3 + "," + varCTauxPatP3 + "," + varCRetenuPatP3 + "," + varCTauxEmpP4 + "," + varCRetenuEmpP4 + "," + varCTauxPatP4 + "," + varCRetenuPatP4 + "," + varITSBaseP + "," + varITSTauxP + "," + varITSRetenuEmpP + "," + varITSBaseP2 + "," + varITSTauxP2 + "," + varITSRetenuEmpP2 + "," + varITSBaseP3 + "," + varITSTauxP3 + "," + varITSRetenuEmpP3 + "," + varABaseP + "," + varATauxRemP + "," + varRetAvance + "," + varAutre1RetenuP + "," + varAutre2RetenuP + "," + varAutre3RetenuP + "," + varAssurRetenuP + "," + varCoutTotalP + "," + varChargePatP + "," + varSalaireBrutP + "," + varChargeEmpP + "," + varImpotEmpP + "," + varHeureSupP + "," + varNetPaieP + "," + varNom + "," + varAnciennete + "," + varNbrCharge + ",'" + _Secu + "'," + varNumBank + "," + varAvNat + "," + varRetNat + ",'" + varAbsRet + "'," + varDeprtEmp_ + "," + varService_ + "," + varLaPosition_ + "," + varLaFonction_ + "," + varAffiliation_ + "," + varAbatPro_ + "," + varJourToWord + "," + varJourToWordBis + "," + varLoc + ")";
                    // This success message is set before execution. The catch overwrites it if any
                    // later statement fails.
                    msgfAjout = "Bulletin de salaire creé et ajouté avec succès...";
                    /// DEBUT INSERTION AUTRES INDEMS
                    float vAvan = varRetAvance != "''" ? float.Parse(tbRetenuAvance.Text.Replace(".", ",")) : 0;
                    // Subtracts the advance held back on this payslip from the employee's
                    // remaining balance. The delete path adds it back.
                    if (vAvan > 0)
                    {
                        string req_ = "update tb_Emp set ResteARemAvance = (ResteARemAvance -" + vAvan.ToString(CultureInfo.InvariantCulture) + ") where NumIdent =" + varCodeEmp;
                        OleDbCommand rqq = new OleDbCommand(req_, Conn, transaction);
                        rqq.ExecuteNonQuery();
                    }

                    // Builds an insert whose column names come from _varIndem and whose values
                    // come from _autresIndem, matched by index. For example, with two entries A=10
                    // and B=20 the result is "(CodeEmp,CodePeriode,A,B) values
                    // (emp,period,10,20)". With no entries only the two keys are inserted. The
                    // values are pasted in raw, so each one must already be valid SQL literal
                    // text.
                    int i = _autresIndem.Length;
                    string pi = i > 0 ? "(" + varCodeEmp + "," + varCodePeriode + "," : "(" + varCodeEmp + "," + varCodePeriode + ")";
                    string varLesValeurs = "";
                    string varIndemTrait = i > 0 ? "(CodeEmp,CodePeriode,":"(CodeEmp,CodePeriode)";
                    for (var t = 0; t < i; t++)
                    {
                        // The last element closes the parenthesis and every other element adds a
                        // comma. This keeps the column list and the value list the same length.
                        pi += _autresIndem[t].ToString();
                        pi += t == i - 1 ? ")" : ",";
                        varIndemTrait += _varIndem[t].ToString();
                        varIndemTrait += t == i - 1 ? ")" : ",";
                    }
                    varLesValeurs = "insert into tb_autreIndemTrait" + varIndemTrait + " values " + pi;
                    
                    OleDbCommand requ = new OleDbCommand(varLesValeurs, Conn, transaction);
                    requ.ExecuteNonQuery();
                    // The same construction is used for extra deductions, with _varRetenu naming
                    // the columns and _autresRetenu giving the values.
                    i = _autresRetenu.Length;
                    string ki = i > 0 ? "(" + varCodeEmp + "," + varCodePeriode + "," : "(" + varCodeEmp + "," + varCodePeriode + ")";
                    string varRetenuTrait = i > 0 ? "(CodeEmp,CodePeriode,":"(CodeEmp,CodePeriode)";
                    for (var t = 0; t < i; t++)
                    {
                        ki += _autresRetenu[t].ToString();
                        ki += t == i - 1 ? ")" : ",";
                        varRetenuTrait += _varRetenu[t].ToString();
                        varRetenuTrait += t == i - 1 ? ")" : ",";
                    }
                    varLesValeurs = "insert into tb_autreRetenuTrait" + varRetenuTrait + "  values " + ki;
                    
                    requ = new OleDbCommand(varLesValeurs, Conn, transaction);
                    requ.ExecuteNonQuery();
                    /// FIN INSERTION AUTRES INDEMS

                    /// debut CARRIERE
                    string varInsert1 = "insert into tb_CarriereEmp(CodePeriode,NumMatricule,NumSecu,NumIdent,EtatCivilEmp,FonctionEmp,";
                    varInsert1 += "LeService,LaPosition,leGrade,lEchelon,DepartementEmp,StatutEmp,CategorieEmp,VilleFonction,Observation,";
                    varInsert1 += "CoutHS1,CoutHS2,CoutHS3,CoutHS4) values (" + varCodePeriode + ", '" + _Matricule.Replace("'", "''") + "', '" + _Secu.Replace("'", "''") + "', ";
                    // The career row snapshots the employee's status, grade, department, location
                    // and overtime costs for this period. It also stores the audit text from
                    // varts.
                    varInsert1 += varCodeEmp + ", '" + _etatCiv.Replace("'", "''") + "', " + varLaFonction_ + ", "+varService_+", "+varLaPosition_+", '" + _leGrade.Replace("'", "''") + "', '" + _lEchelo.Replace("'", "''") + "', '" + _DeptEmp.Replace("'", "''") + "', '" + _Statut.Replace("'", "''") + "', '" + _Catg.Replace("'", "''") + "', " + varLoc + ", " + varts + ","+varCoutHS1+", "+varCoutHS2+", "+varCoutHS3+", "+varCoutHS4+")";
                    OleDbCommand requete4 = new OleDbCommand(varInsert1, Conn, transaction);
                    requete4.ExecuteNonQuery();
                    /// fin CARRIERE

                    ////// DEBUT CA_____CO___NOUVELLE DEMANDE 17/03/2016
                    if (!varsGlobe._ccAfter)
                    {
                        // The cost split runs only when varsGlobe._ccAfter is false. It writes one
                        // t_Rapart_ccout row per row of mesCcout, each one scaled by that row's
                        // percentage.
                        string varCCresultat = "";
                        string varProjetnDepart = "";
                        float varpourcentage = 0;
                        string varT0_ = "";
                        string varT1_ = "";
                        string varT2_ = "";
                        string varT3_ = "";
                        string varT4_ = "";
                        string varT5_ = "";
                        string varT6_ = "";
                        string varT7_ = "";
                        string varT8_ = "";
                        string varT9_ = "";
                        string nVarMatri = "'" + _Matricule + "'";
                        // Keeps the first ten characters of the end date's text. If no end date is
                        // picked, varDateA is the four-letter null, so Substring(0, 10) throws and
                        // the whole operation is abandoned.
                        string nLaDate = "'" + varDateA.Replace("'", "").Substring(0, 10) + "'";
                        string nCoutTotalP = "0";
                        string nChargepatP = "0";
                        string nRetenueE = "0";
                        string nSalaireBrut = "0";
                        string nImpotP = "0";
                        string nRetenueEmplo = "0";
                        string nTRetenue = "0";
                        string nNetP = "0";

                        // A prime is added to the cost base only when its name contains "famil",
                        // ignoring case.
                        float varRevPrime = tbNomPrime.Text.ToLower().Contains("famil") ? float.Parse(tbRevenuPR.Text) : 0;
                        foreach (DataRow dr in mesCcout.AsEnumerable())
                        {
                            varProjetnDepart = "'" + dr["Projet_Depart"].ToString() + "'";
                            // A blank percentage counts as 0, so that row is still inserted but
                            // every amount in it is zero.
                            varpourcentage = string.IsNullOrEmpty(dr["Pourcentage"].ToString()) ? 0 : float.Parse(dr["Pourcentage"].ToString());
                            varT0_ = "'" + dr["T0"].ToString() + "'";
                            varT1_ = "'" + dr["T1"].ToString() + "'";
                            varT2_ = "'" + dr["T2"].ToString() + "'";
                            varT3_ = "'" + dr["T3"].ToString() + "'";
                            varT4_ = "'" + dr["T4"].ToString() + "'";
                            varT5_ = "'" + dr["T5"].ToString() + "'";
                            varT6_ = "'" + dr["T6"].ToString() + "'";
                            varT7_ = "'" + dr["T7"].ToString() + "'";
                            varT8_ = "'" + dr["T8"].ToString() + "'";
                            varT9_ = "'" + dr["T9"].ToString() + "'";
                            // Total cost is (_ubi + family prime) × percentage / 100. For example,
                            // with _ubi 120000, no family prime and 25 %, the result is 30000.
                            nCoutTotalP = (((_ubi + varRevPrime) * varpourcentage) / 100).ToString().Replace(",", ".");
                            // Each share is parsed back from the point-formatted SQL literals by
                            // turning points into commas, then written again with points. Employer
                            // contribution share = (first employer contribution + second employer
                            // contribution) × percentage / 100. The third employer contribution is
                            // split on its own.
                            nChargepatP = (((float.Parse(varCRetenuPatP.Replace(".", ",")) + float.Parse(varCRetenuPatP2.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");
                            nRetenueE = (((float.Parse(varCRetenuPatP3.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");
                            nSalaireBrut = (((float.Parse(varSalaireBrutP.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");
                            nImpotP = (((float.Parse(varImpotEmpP.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");
                            nRetenueEmplo = (((float.Parse(varChargeEmpP.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");
                            // varTRetenueP is not passed through LitteralNum and has no "0"
                            // fallback, so a blank total-deduction box makes float.Parse throw
                            // here.
                            nTRetenue = (((float.Parse(varTRetenueP.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");
                            nNetP = (((float.Parse(varNetPaieP.Replace(".", ","))) * varpourcentage) / 100).ToString().Replace(",", ".");

                            // Uses the same rounding rule as the majoration: with no decimal
                            // setting, every share goes through float_to_int.
                            if (_PDecimal == "")
                            {
                                nCoutTotalP = float_to_int(float.Parse(nCoutTotalP.Replace(".",",")));
                                nChargepatP = float_to_int(float.Parse(nChargepatP.Replace(".",",")));
                                nRetenueE = float_to_int(float.Parse(nRetenueE.Replace(".",",")));
                                nSalaireBrut = float_to_int(float.Parse(nSalaireBrut.Replace(".",",")));
                                nImpotP = float_to_int(float.Parse(nImpotP.Replace(".",",")));
                                nRetenueEmplo = float_to_int(float.Parse(nRetenueEmplo.Replace(".",",")));
                                nTRetenue = float_to_int(float.Parse(nTRetenue.Replace(".",",")));
                                nNetP = float_to_int(float.Parse(nNetP.Replace(".",",")));
                            }

                            // The columns pair with the computed shares in order: Anpe_Patronale
                            // receives the third employer contribution, Cotisation the employee
                            // charges, RetenuEmployeur the total deductions and SalaireNet the net
                            // pay.
                            varCCresultat = "insert into t_Rapart_ccout (NumIdent,Matricule,Nom_Prenom,LaDate,Periode,Description,Projet_Depart,Pourcentage,Cout_total,Cotisation_Patronale,Anpe_Patronale,SalaireBrut,Impot,Cotisation,RetenuEmployeur,SalaireNet,T0,T1,T2,T3,T4,T5,T6,T7,T8,T9) values (";
                            varCCresultat += varCodeEmp + ", "+nVarMatri+", "+varNom+", "+nLaDate+", "+varCodePeriode+", '"+tbFonction.Text.Replace("'","")+"', "+varProjetnDepart+", "+varpourcentage.ToString().Replace(",",".")+", "+nCoutTotalP+", "+nChargepatP+", "+nRetenueE+", "+nSalaireBrut+", "+nImpotP+", "+nRetenueEmplo+", "+nTRetenue+", "+nNetP+", "+varT0_+", "+varT1_+", "+varT2_+", "+varT3_+", "+varT4_+", "+varT5_+", "+varT6_+", "+varT7_+", "+varT8_+", "+varT9_+")";
                            requete4 = new OleDbCommand(varCCresultat, Conn, transaction);
                            requete4.ExecuteNonQuery();
                        }
                    }
                    
                    /// FIN CA_____CO___NOUVELLE DEMANDE 17/03/2016

                    ////// Mise a jour du nbr de credit
                    _larechage = _larechage - 5;
                    // Subtracts 5 from _larechage on each insert and stores the new value in the
                    // Credit column of two tables.
                    string varMajCr = "update tb_galdevelLicence set Credit =" + _larechage + " where NumControle ='galdevel'";
                    OleDbCommand reqMaj = new OleDbCommand(varMajCr, Conn, transaction);
                    reqMaj.ExecuteNonQuery();
                    // mise a jour de la base
                    string varMajCrBis = "update _ set Credit =" + _larechage + " where NumControle ='galdevel'";
                    OleDbCommand reqMajBis = new OleDbCommand(varMajCrBis, Conn, transaction);
                    reqMajBis.ExecuteNonQuery();
                    ////// Mise a jour du nbr de credit

                    ////// Insert iteration pour echeance
                    if (_Pasdedans)
                    {
                        // Only when _Pasdedans is true, the iteration counter is incremented,
                        // saved, and the current period code is inserted into _P.
                        _iterEcheance++;
                        string nvarMajCrBis = "update _ set IterationEchaeance =" + _iterEcheance + " where NumControle ='galdevel'";
                        OleDbCommand nreqMajBis = new OleDbCommand(nvarMajCrBis, Conn, transaction);
                        nreqMajBis.ExecuteNonQuery();

                        string nreqMajEcheance = "insert into _P values('"+Convert.ToString(lbCodePeriode.Content).Replace("'", "''")+"');";
                        OleDbCommand nreqMEcheacne = new OleDbCommand(nreqMajEcheance, Conn, transaction);
                        nreqMEcheacne.ExecuteNonQuery();
                    }
                    ////// Insert iteration pour echeance
                }
                // déclaration du type de commande

                if (laManip == 'U')
                {
                    // Uses the same value-to-column pairing as the insert. Only the tb_Traitment
                    // row is rewritten; the child, career and cost-split rows written at insert
                    // time are left unchanged.
                    varReq = "update tb_Traitment set DebutP=" + varDateD + ", FinP=" + varDateA + ", DatePaieP=" + varDatePaieP + ", ObservationP=" + varObservation + ", TypePaieP=" + varPaieType + ", STauxP=" + varSRevenuP + ", SRevenuP=" + varILRevenuP + ", PBaseP=" + varPBaseP + ", PTauxP=" + varPTauxP + ", PRevenuP=" + varPRevenuP + ", HS1RevenuP=" + varHS1RevenuP + ", HS2RevenuP=" + varHS2RevenuP + ", HS3RevenuP=" + varHS3RevenuP + ", HS4RevenuP=" + varHS4RevenuP + ", Av1RevenuP=" + varAv1RevenuP + ", Av2RevenuP=" + varAv2RevenuP + ", CBaseP=" + varCBaseP + ", CBaseP2=" + varCBaseP2 + ", CBaseP3=" + varCBaseP3 + ", CTauxEmpP=" + varCTauxEmpP + ", CRetenuEmpP=" + varCRetenuEmpP + ", CTauxPatP=" + varCTauxPatP + ", CRetenuPatP=" + varCRetenuPatP + ", CTauxEmpP2=" + varCTauxEmpP2 + ", CRetenuEmpP2=" + varCRetenuEmpP2 + ", CTauxPatP2=" + varCTauxPatP2 + ", CRetenuPatP2=" + varCRetenuPatP2 + ", CTauxEmpP3=" + varCTauxEmpP3 + ", CRetenuEmpP3=" + varCRetenuEmpP3 + ", CTauxPatP3=" + varCTauxPatP3 + ", CRetenuPatP3=" + varCRetenuPatP3 + ", ITSBaseP=" + varITSBaseP + ", ITSTauxP=" + varITSTauxP + ", ITSRetenuEmpP=" + varITSRetenuEmpP + ", Autre1RetenuP=" + varAutre1RetenuP + ", Autre2RetenuP=" + varAutre2RetenuP + ", CoutTotalP=" + varCoutTotalP + ", ChargePatP=" + varChargePatP + ", SalaireBrutP=" + varSalaireBrutP + ", ChargeEmpP=" + varChargeEmpP + ", ImpotEmpP=" + varImpotEmpP + ", HeureSupP=" + varHeureSupP + ", NetPaieP=" + varNetPaieP + ", NomEmp=" + varNom + ", NbrCharge=" + varNbrCharge + ", NumSecu='" + _Secu + "', AvNature=" + varAvNat + ", RetNature=" + varRetNat + ", RetAbsence=" + varAbsRet + ", LocalEmp="+varLoc+", LeDepartement="+varDeprtEmp_+", LeService="+varService_+", LaPosition="+varLaPosition_+", LaFonction="+varLaFonction_+", CompteBank="+varNumBank+", SBaseP=" + varSBaseP + ", ILRevenuP=" + varITRevenuP + ", ITRevenuP=" + varIRRevenuP + ", IRRevenuP=" + varIIRevenuP + ", IIRevenuP=" + varIERevenuP + ", IERevenuP=" + varIARevenuP + ", IARevenuP=" + varAutreInd1 + ", IURevenuP=" + varAutreInd2 + ", AutreInd4=" + varAutreInd3 + ", AutreInd5=" + varAutreInd4 + ", AutreAvan3=" + varAutreAvan3 + ", CBaseP4=" + varCBaseP4 + ", TauxCotizSal4=" + varCTauxEmpP4 + ", CotizSal4=" + varCRetenuEmpP4 + ", TauxCotizPat4=" + varCTauxPatP4 + ", CotizPat4=" + varCRetenuPatP4 + ", ITSBaseP2=" + varITSBaseP2 + ", ITSTauxP2=" + varITSTauxP2 + ", ITSRetenuEmpP2=" + varITSRetenuEmpP2 + ", ITSBaseP3=" + varITSBaseP3 + ", ITSTauxP3=" + varITSTauxP3 + ", ITSRetenuEmpP3=" + varITSRetenuEmpP3 + ", ABaseP=" + varABaseP + ", ATauxRemP=" + varATauxRemP + ", ARetenuP=" + varRetAvance + ", AutreRetenu3=" + varAutre3RetenuP + ", AssurRetenuP=" + varAssurRetenuP + ", Anciennete=" + varAnciennete + ", Affiliation=" + varAffiliation_ + ", AbatPro=" + varAbatPro_ + ", TempsApaier=" + varJourToWord + ", CouvertureTemps=" + varJourToWordBis + " where CodeEmp =" + varCodeEmp + " and CodePeriode=" + varCodePeriode;
                    msgfAjout = "Modification effectuée avec succès...";
                }

                // Runs for every code other than 'D'. It stores the bank account and the four
                // overtime costs on the employee record, so later payslips use the same values.
                string rempNum = "update tb_Emp set CompteBank=" + varNumBank + ", CoutHS1 =" + varCoutHS1 + ", CoutHS2 =" + varCoutHS2 + ", CoutHS3 =" + varCoutHS3 + ", CoutHS4 =" + varCoutHS4 + " where NumIdent =" + varCodeEmp;
                OleDbCommand varCoutHS = new OleDbCommand(rempNum, Conn, transaction);
                varCoutHS.ExecuteNonQuery();

                ////// Mise a jour numbank                
            }
            // Runs the main tb_Traitment delete, insert or update last. Commit comes only after
            // this, so a failure here also discards every earlier statement.
            OleDbCommand rs = new OleDbCommand(varReq, Conn, transaction);
            rs.ExecuteNonQuery();
            transaction.Commit();
            Conn.Close();
            }
            
            catch (Exception ers)
            {
                // Closing the connection without committing discards the pending transaction. No
                // partial payslip, advance change or counter change remains.
                Conn.Close();
                // The user sees the exception text together with a generic hint. msgfAjout now
                // holds the data-type hint instead of any success text set earlier.
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show(ers.Message + "Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
