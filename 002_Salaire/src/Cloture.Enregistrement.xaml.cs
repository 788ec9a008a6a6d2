/*
 * Creates, changes or deletes one employee's payslip for one pay period in an OLE DB database,
 * inside a single transaction on the shared Conn. ManipTrait turns form fields and class fields
 * into ready-made SQL literals, with VerifNombre rejecting numeric text that does not parse. The
 * laManip code picks the path. 'D' removes the dependent rows and returns the withheld advance.
 * 'I' writes the extra allowance and deduction rows, a career row, one cost-share row per mesCcout
 * row, and updates the counters. 'U' rewrites most tb_Traitment columns. The main tb_Traitment
 * statement is kept in TraitBulletin and run last, just before the commit, and msgfAjout carries
 * the outcome text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Imaging;
using System.Windows.Threading;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Controls.Primitives;
using System.Data;
using System.Globalization;

namespace Salaire_
{
    public partial class Cloture : Window 
    {
        /// <summary>
        /// Checks that a string already converted to dot decimals is a number, and returns that
        /// same string so it can go straight into SQL text. TryParse with the invariant culture
        /// fails on an empty string, so callers put "0" in place of empty boxes before calling.
        /// Where they do not (the three autreAvan values and heureSup), an empty box throws here.
        /// </summary>
        private static string VerifNombre(string valeur)
        {
            decimal nombre;
            // NumberStyles.Float accepts a sign, surrounding spaces, a dot and an exponent, but no
            // thousands separator. So "12.5" and "1e3" pass, while "1,000" or "12,5" throw a
            // FormatException, and the catch in ManipTrait shows its message.
            if (!decimal.TryParse(valeur, NumberStyles.Float, CultureInfo.InvariantCulture, out nombre))
                throw new FormatException("Valeur numérique incorrecte : " + valeur);
            // The parsed decimal is thrown away; the text is returned unchanged, so "007.50" goes
            // into the query as written.
            return valeur;
        }

        /// <summary>
        /// Runs one payslip operation chosen by laManip: 'D' deletes, 'I' inserts and 'U' updates;
        /// any code other than 'D' takes the insert/update branch. Every statement is built as text
        /// and runs on the same transaction, so either the commit at the end applies all of them or
        /// the catch reports the error.
        /// </summary>
        public void ManipTrait(char laManip)
        {
            try
            {
                // on ouvre la base de donnée à utiliser 
                Conn.ConnectionString = StrConn;
                // The connection string is set again from StrConn on every call, so ManipTrait
                // needs Conn to be closed when it is called. Both the normal path and the catch
                // close it again.
                Conn.Open();
                // on démarre une transaction pour effectuer plusieurs changements dans les tables
                OleDbTransaction transact = Conn.BeginTransaction();
                #region...... Les variables
                // Holds the tb_Traitment statement chosen by the branch below. It is run only
                // after all the other statements have been run.
                string TraitBulletin = "";
                // Text identifiers become quoted SQL literals with each apostrophe doubled, so a
                // code like O'B becomes 'O''B' and the quote does not end the literal early.
                string code1 = "'" + _codeEmp.Replace("'", "''") + "'";
                // Convert.ToString turns a null label content into an empty string, so the period
                // literal is then ''.
                string codePeriode = "'" + Convert.ToString(lbCodePeriode.Content).Replace("'", "''") + "'";
                // Kept as a quoted literal: it is written as-is into ARetenuP on insert, and
                // comparing it to "''" below tests whether the advance box is empty.
                string theRetenuAvance = "'" + tbRetenuAvance.Text.Replace("'", "''") + "'";
                #endregion

                if (laManip == 'D')  // Suppression
                {
                    // The advance text has its dots turned into commas and is parsed in the
                    // current culture; an empty box gives 0. The result goes back to SQL with its
                    // comma turned back into a dot, so 150,5 becomes 150.5.
                    float theResteEmp = theRetenuAvance != "''" ? float.Parse(tbRetenuAvance.Text.Replace(".", ",")) : 0;
                    // Adds back the advance that the insert path subtracted from ResteARemAvance,
                    // so deleting a payslip with 150 withheld raises the employee's remaining
                    // balance by 150.
                    if (theResteEmp > 0)
                    {
                        string reqRestREMa = "update tb_Emp set ResteARemAvance = (ResteARemAvance +" + theResteEmp.ToString().Replace(",", ".") + ") where NumIdent =" + code1;
                        OleDbCommand comRestREMa = new OleDbCommand(reqRestREMa, Conn, transact);
                        comRestREMa.ExecuteNonQuery();
                    }

                    // Rows that hang off the payslip for this employee and period are deleted
                    // first; the tb_Traitment delete itself is kept in TraitBulletin and runs
                    // after all of them.
                    OleDbCommand commandeEpInCarreer = new OleDbCommand("delete from tb_CarriereEmp where NumIdent =" + code1 + " and CodePeriode=" + codePeriode, Conn, transact);
                    commandeEpInCarreer.ExecuteNonQuery();

                    // The cost-share table keys on NumIdent and Periode, not CodeEmp and
                    // CodePeriode as the other tables do.
                    OleDbCommand commandeEpInTraitCout = new OleDbCommand("delete from t_Rapart_ccout where NumIdent =" + code1 + " and Periode=" + codePeriode, Conn, transact);
                    commandeEpInTraitCout.ExecuteNonQuery();

                    OleDbCommand commandeEpInAutreIndemTrait = new OleDbCommand("delete from tb_autreIndemTrait where CodeEmp =" + code1 + " and CodePeriode=" + codePeriode, Conn, transact);
                    commandeEpInAutreIndemTrait.ExecuteNonQuery();

                    OleDbCommand commandeEpInAutreRetenuTrait = new OleDbCommand("delete from tb_autreRetenuTrait where CodeEmp =" + code1 + " and CodePeriode=" + codePeriode, Conn, transact);
                    commandeEpInAutreRetenuTrait.ExecuteNonQuery();

                    // Not run here: it runs after the branch, together with the insert and update
                    // statements.
                    TraitBulletin = "delete from tb_Traitment where CodeEmp =" + code1 + " and CodePeriode=" + codePeriode;
                }
                else
                {
                    #region..........traitement des champs vides
                    // DebutP and FinP are always written as SQL NULL, both on insert and on
                    // update.
                    string debutP = "null";
                    string finP = "null";
                    string apostrophe = "'";
                    // When no date is picked, the nullable date's ToString gives "", so the value
                    // is "''" and the next line swaps it for the SQL keyword null.
                    string datePaie = apostrophe + dpDatePaie.SelectedDate.ToString() + apostrophe;
                    datePaie = datePaie != "''" ? datePaie : "null";
                    string observation = "'" + tbObservation.Text.Replace("'", "''") + "'";
                    string typePaie = "'" + cbType.Text.Replace("'", "''") + "'";
                    string salaireBase = tbSalaireBase.Text.Replace(",", ".");
                    // Numeric boxes follow one pattern: commas become dots, an empty box becomes
                    // "0", and anything else must pass VerifNombre. For example, "1250,75" is
                    // written as 1250.75.
                    salaireBase = salaireBase != "" ? VerifNombre(salaireBase) : "0";
                    // _ubi is the amount the premium rate applies to: the premium revenue counts
                    // only when the premium name starts with "Sur", and the base salary is always
                    // added. For example, 200 + 1000 gives 1200. The field is used again for the
                    // cost shares in the insert path.
                    _ubi = tbNomPrime.Text.StartsWith("Sur") ? float.Parse(tbRevenuPR.Text) : 0;
                    _ubi += string.IsNullOrEmpty(tbSalaireBase.Text) ? 0 : float.Parse(tbSalaireBase.Text);
                    // Writes "0" back into an empty rate box so the float.Parse on the next line
                    // does not throw.
                    tbTauxMajoration.Text = string.IsNullOrEmpty(tbTauxMajoration.Text) ? "0" : tbTauxMajoration.Text;
                    // With _ubi 1200 and a rate of 10, valprime is 120.
                    float valprime = _ubi * float.Parse(tbTauxMajoration.Text) / 100;
                    // When _PDecimal is empty, the amount goes through float_to_int; otherwise it
                    // keeps its decimals with a dot separator, for example 120.5.
                    string sTaux = _PDecimal == "" ? float_to_int(valprime) : valprime.ToString().Replace(",", ".");
                    sTaux = sTaux != "" ? sTaux : "0";
                    string revenuSB = tbRevenuSB.Text.Replace(",", ".");
                    revenuSB = revenuSB != "" ? VerifNombre(revenuSB) : "0";
                    // Unlike the numeric fields, the premium base and rate are written as quoted
                    // text literals.
                    string basePrime = "'" + tbBasePrime.Text.Replace(",", ".").Replace("'", "''") + "'";
                    string tauxPrime = "'" + tbTauxMajoration.Text.Replace(",", ".") + "'";
                    tauxPrime = tauxPrime != "" ? tauxPrime : "0";
                    string revenuPrime = tbRevenuPR.Text.Replace(",", ".");
                    revenuPrime = revenuPrime != "" ? VerifNombre(revenuPrime) : "0";
                    // The amount fields are formatted in the current culture, then any comma is
                    // swapped for a dot so SQL reads them as decimals: 35,5 is written as 35.5.
                    string cLog = _cLog.ToString().Replace(",", ".");
                    string roulage = _roulage.ToString().Replace(",", ".");
                    string cResp = _cResp.ToString().Replace(",", ".");
                    string cRisk = _cRisk.ToString().Replace(",", ".");
                    string idemExpat = _idemExpat.ToString().Replace(",", ".");
                    string indemAt1 = _indemAt1.ToString().Replace(",", ".");
                    string indemAt2 = _indemAt2.ToString().Replace(",", ".");
                    string indemAt3 = _indemAt3.ToString().Replace(",", ".");
                    string indemAt4 = _indemAt4.ToString().Replace(",", ".");
                    string hs1 = _HS1.ToString().Replace(",", ".");
                    string hs2 = _HS2.ToString().Replace(",", ".");
                    string hs3 = _HS3.ToString().Replace(",", ".");
                    string hs4 = _HS4.ToString().Replace(",", ".");
                    // These three and heureSup below skip the empty-to-"0" step, so an empty box
                    // here stops the whole operation in VerifNombre.
                    string autreAvan1 = VerifNombre(tbRevenuAutreAvan1.Text.Replace(",", "."));
                    string autreAvan2 = VerifNombre(tbRevenuAutreAvan2.Text.Replace(",", "."));
                    string autreAvan3 = VerifNombre(tbRevenuAutreAvan3.Text.Replace(",", "."));
                    string baseCotiz = tbBaseCotiz.Text.Replace(",", ".");
                    baseCotiz = baseCotiz != "" ? VerifNombre(baseCotiz) : "0";
                    string tauxCotizEmp = tbTauxCotizEmp.Text.Replace(",", ".");
                    tauxCotizEmp = tauxCotizEmp != "" ? VerifNombre(tauxCotizEmp) : "0";
                    string retenuCotizEmp = tbRetenuCotizEmp.Text.Replace(",", ".");
                    retenuCotizEmp = retenuCotizEmp != "" ? VerifNombre(retenuCotizEmp) : "0";
                    string tauxCotizPat = tbTauxCotizPat.Text.Replace(",", ".");
                    tauxCotizPat = tauxCotizPat != "" ? VerifNombre(tauxCotizPat) : "0";
                    string retenuCotizPat = tbRetenuCotizPat.Text.Replace(",", ".");
                    retenuCotizPat = retenuCotizPat != "" ? VerifNombre(retenuCotizPat) : "0";
                    string baseCotiz2 = tbBaseCotiz2.Text.Replace(",", ".");
                    baseCotiz2 = baseCotiz2 != "" ? VerifNombre(baseCotiz2) : "0";
                    string tauxCotizEmp2 = tbTauxCotizEmp2.Text.Replace(",", ".");
                    tauxCotizEmp2 = tauxCotizEmp2 != "" ? VerifNombre(tauxCotizEmp2) : "0";
                    string retenuCotizEmp2 = tbRetenuCotizEmp2.Text.Replace(",", ".");
                    retenuCotizEmp2 = retenuCotizEmp2 != "" ? VerifNombre(retenuCotizEmp2) : "0";
                    string tauxCotizPat2 = tbTauxCotizPat2.Text.Replace(",", ".");
                    tauxCotizPat2 = tauxCotizPat2 != "" ? VerifNombre(tauxCotizPat2) : "0";
                    string retenuCotizPat2 = tbRetenuCotizPat2.Text.Replace(",", ".");
                    retenuCotizPat2 = retenuCotizPat2 != "" ? VerifNombre(retenuCotizPat2) : "0";
                    string baseCotiz3 = tbBaseCotiz3.Text.Replace(",", ".");
                    baseCotiz3 = baseCotiz3 != "" ? VerifNombre(baseCotiz3) : "0";
                    string tauxCotizEmp3 = tbTauxCotizEmp3.Text.Replace(",", ".");
                    tauxCotizEmp3 = tauxCotizEmp3 != "" ? VerifNombre(tauxCotizEmp3) : "0";
                    string retenuCotizEmp3 = tbRetenuCotizEmp3.Text.Replace(",", ".");
                    retenuCotizEmp3 = retenuCotizEmp3 != "" ? VerifNombre(retenuCotizEmp3) : "0";
                    string tauxCotizPat3 = tbTauxCotizPat3.Text.Replace(",", ".");
                    tauxCotizPat3 = tauxCotizPat3 != "" ? VerifNombre(tauxCotizPat3) : "0";
                    string retenuCotizPat3 = tbRetenuCotizPat3.Text.Replace(",", ".");
                    retenuCotizPat3 = retenuCotizPat3 != "" ? VerifNombre(retenuCotizPat3) : "0";
                    string baseCotiz4 = tbBaseCotiz4.Text.Replace(",", ".");
                    baseCotiz4 = baseCotiz4 != "" ? VerifNombre(baseCotiz4) : "0";
                    string tauxCotizEmp4 = tbTauxCotizEmp4.Text.Replace(",", ".");
                    tauxCotizEmp4 = tauxCotizEmp4 != "" ? VerifNombre(tauxCotizEmp4) : "0";
                    string retenuCotizEmp4 = tbRetenuCotizEmp4.Text.Replace(",", ".");
                    retenuCotizEmp4 = retenuCotizEmp4 != "" ? VerifNombre(retenuCotizEmp4) : "0";
                    string tauxCotizPat4 = tbTauxCotizPat4.Text.Replace(",", ".");
                    tauxCotizPat4 = tauxCotizPat4 != "" ? VerifNombre(tauxCotizPat4) : "0";
                    string retenuCotizPat4 = tbRetenuCotizPat4.Text.Replace(",", ".");
                    retenuCotizPat4 = retenuCotizPat4 != "" ? VerifNombre(retenuCotizPat4) : "0";
                    string baseImpot = tbBaseImpot.Text.Replace(",", ".");
                    baseImpot = baseImpot != "" ? VerifNombre(baseImpot) : "0";
                    string tauxAbatCharge = tbTauxAbatCharge.Text.Replace(",", ".");
                    tauxAbatCharge = tauxAbatCharge != "" ? VerifNombre(tauxAbatCharge) : "0";
                    string retenuImpot = tbRetenuImpot.Text.Replace(",", ".");
                    retenuImpot = retenuImpot != "" ? VerifNombre(retenuImpot) : "0";
                    string baseImpot2 = tbBaseImpot2.Text.Replace(",", ".");
                    baseImpot2 = baseImpot2 != "" ? VerifNombre(baseImpot2) : "0";
                    string tauxAbatCharge2 = tbTauxAbatCharge2.Text.Replace(",", ".");
                    tauxAbatCharge2 = tauxAbatCharge2 != "" ? VerifNombre(tauxAbatCharge2) : "0";
                    string retenuImpot2 = tbRetenuImpot2.Text.Replace(",", ".");
                    retenuImpot2 = retenuImpot2 != "" ? VerifNombre(retenuImpot2) : "0";
                    string baseImpot3 = tbBaseImpot3.Text.Replace(",", ".");
                    baseImpot3 = baseImpot3 != "" ? VerifNombre(baseImpot3) : "0";
                    string tauxAbatCharge3 = tbTauxAbatCharge3.Text.Replace(",", ".");
                    tauxAbatCharge3 = tauxAbatCharge3 != "" ? VerifNombre(tauxAbatCharge3) : "0";
                    string retenuImpot3 = tbRetenuImpot3.Text.Replace(",", ".");
                    retenuImpot3 = retenuImpot3 != "" ? VerifNombre(retenuImpot3) : "0";
                    // The advance base and rate, two other deductions and the insurance deduction
                    // are sent as quoted text rather than checked numbers.
                    string baseAvance = "'" + tbBaseAvance.Text.Replace("'", "''") + "'";
                    string tauxRemAvance = "'" + tbTauxRemAvance.Text.Replace("'", "''") + "'";
                    string autreRetenu1 = "'" + tbRetenuAutreRetenu1.Text.Replace("'", "''") + "'";
                    string autreRetenu2 = "'" + tbRetenuAutreRetenu2.Text.Replace("'", "''") + "'";
                    string autreRetenu3 = tbRetenuAutreRetenu3.Text.Replace(",", ".");
                    autreRetenu3 = autreRetenu3 != "" ? VerifNombre(autreRetenu3) : "0";
                    string retenuAssurance = "'" + tbRetenuAssuranceP.Text.Replace("'", "''") + "'";
                    // The total deduction is not checked or defaulted here; it is used only when
                    // parsed for the cost shares in the insert path.
                    string totalRetenue = tbTRetenue.Text.Replace(",", ".");
                    string coutTotal = tbCoutTotalP.Text.Replace(",", ".");
                    coutTotal = coutTotal != "" ? VerifNombre(coutTotal) : "0";
                    string chargePatronale = tbChargePatP.Text.Replace(",", ".");
                    chargePatronale = chargePatronale != "" ? VerifNombre(chargePatronale) : "0";
                    string salaireBrut = tbSalaireBruteP.Text.Replace(",", ".");
                    salaireBrut = salaireBrut != "" ? VerifNombre(salaireBrut) : "0";
                    string chargeEmp = tbChargeEmpP.Text.Replace(",", ".");
                    chargeEmp = chargeEmp != "" ? VerifNombre(chargeEmp) : "0";
                    string impot = tbImpotP.Text.Replace(",", ".");
                    impot = impot != "" ? VerifNombre(impot) : "0";
                    string heureSup = VerifNombre(tbHeureSupP.Text.Replace(",", "."));
                    string netAPayer = tbNetP.Text.Replace(",", ".");
                    netAPayer = netAPayer != "" ? VerifNombre(netAPayer) : "0";
                    string lenomEmp = "'" + tbNom.Text.Replace("'", "''") + "'";
                    string anciennete = "'" + tbAnciennete.Text.Replace("'", "''") + "'";
                    string nbrCharge = "'" + tbNbrCharge.Text.Replace("'", "''") + "'";
                    string compteBank = "'" + tbNumBank.Text.Replace("'", "''") + "'";
                    // The four overtime cost values and avNature always end up as "0", which is
                    // what gets written to the CoutHS columns of tb_CarriereEmp and tb_Emp and to
                    // AvNature.
                    string coutHS1 = ""; coutHS1 = coutHS1 != "" ? coutHS1 : "0";
                    string coutHS2 = ""; coutHS2 = coutHS2 != "" ? coutHS2 : "0";
                    string coutHS3 = ""; coutHS3 = coutHS3 != "" ? coutHS3 : "0";
                    string coutHS4 = ""; coutHS4 = coutHS4 != "" ? coutHS4 : "0";
                    string avNature = ""; avNature = avNature != "" ? avNature : "0";
                    string retNature = tbRetenuRetNature.Text.Replace(",", ".");
                    retNature = retNature != "" ? VerifNombre(retNature) : "0";
                    string retAbsence = tbRetenuRetAbsence.Text.Replace(",", ".");
                    retAbsence = retAbsence != "" ? VerifNombre(retAbsence) : "0";
                    string localEmp = "'" + _local.Replace("'", "''") + "'";
                    // The user's name and the current time, in the current culture's format, form
                    // the text stored in the career row's Observation column.
                    string nbunut = varsGlobe.l_nomUser + " " + varsGlobe.l_preUser;
                    string reqDatEmp = "'Le : " + DateTime.Now + " > Bulletin creé Par : " + nbunut.Replace("'", "''") + "'";
                    string leDepartement = "'" + _LeDepartement.Replace("'", "''") + "'";
                    string leService = "'" + _LeService.Replace("'", "''") + "'";
                    string laPosition = "'" + _LaPosition.Replace("'", "''") + "'";
                    string laFonction = "'" + _Fonction.Replace("'", "''") + "'";
                    string affiliation = "'" + _Affil.Replace("'", "''") + "'";
                    string abatPro = _abatPro.ToString().Replace(",", ".");
                    // The days-to-pay and time-coverage values are wrapped in quotes without
                    // doubling apostrophes.
                    string jourATAppliquer = "'" + _jourToWork + "'";
                    string couvertureTemps = "'" + _indexWorkedBis + "'";
                    #endregion

                    // Called here, before _codPlus, posiCNG, posi13M, posiGRT and the
                    // _autresIndem, _varIndem, _autresRetenu and _varRetenu arrays are read below.
                    ReccupereData();
                    // For each code found in _codPlus that has a valid slot, the base salary is
                    // moved into that slot of _autresIndem and zeroed in the main row. Because
                    // salaireBase is zeroed after the first match, only the first matching code
                    // (CNG, then 13M, then GRT) gets the real amount. With "CNG13M" and base 1000,
                    // the CNG slot gets 1000 and the 13M slot gets "0".
                    if (_codPlus != "")
                    {
                        if (_codPlus.Contains("CNG") && posiCNG >= 0)
                        {
                            _autresIndem[posiCNG] = salaireBase;
                            salaireBase = "0"; revenuSB = "0";
                        }
                        if (_codPlus.Contains("13M") && posi13M >= 0)
                        {
                            _autresIndem[posi13M] = salaireBase;
                            salaireBase = "0"; revenuSB = "0";
                        }

                        if (_codPlus.Contains("GRT") && posiGRT >= 0)
                        {
                            _autresIndem[posiGRT] = salaireBase;
                            salaireBase = "0"; revenuSB = "0";
                        }
                    }

                    // The column list and the value list must stay in the same order; adding a
                    // column means adding its value at the same position. retAbsence is the one
                    // numeric value wrapped in quotes here.
                    if (laManip == 'I') // Insertion
                    {
                        TraitBulletin = "insert into tb_Traitment(CodeEmp,NumMatricule,CodePeriode,DebutP,FinP,DatePaieP,ObservationP,TypePaieP," +
                            "SBaseP,STauxP,SRevenuP,PBaseP,PTauxP,PRevenuP,ILRevenuP,ITRevenuP,IRRevenuP,IIRevenuP,IERevenuP,IARevenuP,IURevenuP," +
                            "AutreInd4,AutreInd5,HS1RevenuP,HS2RevenuP,HS3RevenuP,HS4RevenuP," +
                            "Av1RevenuP,Av2RevenuP,AutreAvan3,CBaseP,CBaseP2,CBaseP3,CBaseP4,CTauxEmpP,CRetenuEmpP,CTauxPatP,CRetenuPatP,CTauxEmpP2,CRetenuEmpP2,CTauxPatP2,CRetenuPatP2,CTauxEmpP3,CRetenuEmpP3,CTauxPatP3,CRetenuPatP3,TauxCotizSal4,CotizSal4,TauxCotizPat4," +
                            "CotizPat4,ITSBaseP,ITSTauxP,ITSRetenuEmpP,ITSBaseP2,ITSTauxP2,ITSRetenuEmpP2,ITSBaseP3,ITSTauxP3,ITSRetenuEmpP3,ABaseP,ATauxRemP,ARetenuP,Autre1RetenuP,Autre2RetenuP,AutreRetenu3,AssurRetenuP,CoutTotalP,ChargePatP,SalaireBrutP,ChargeEmpP," +
                            "ImpotEmpP,HeureSupP,NetPaieP,NomEmp,Anciennete,NbrCharge,NumSecu,CompteBank,AvNature,RetNature,RetAbsence,LeDepartement,LeService,LaPosition,LaFonction,Affiliation,AbatPro,TempsApaier,CouvertureTemps,LocalEmp) values (" +
                            code1 + ",'" + _Matricule + "'," + codePeriode + "," + debutP + "," + finP + "," +
                            datePaie + "," + observation + "," + typePaie + "," +
                            salaireBase + "," + sTaux + "," + revenuSB + "," + basePrime + "," + tauxPrime + "," + revenuPrime + "," +
                            cLog + "," + roulage + "," + cResp + "," + cRisk + "," + idemExpat + "," + indemAt1 + "," + indemAt2 + "," +
                            indemAt3 + "," + indemAt4 + "," + hs1 + "," + hs2 + "," + hs3 + "," + hs4 + "," +
                            autreAvan1 + "," + autreAvan2 + "," + autreAvan3 + "," + baseCotiz + "," + baseCotiz2 + "," + baseCotiz3 + "," + baseCotiz4 + "," +
                            tauxCotizEmp + "," + retenuCotizEmp + "," + tauxCotizPat + "," + retenuCotizPat + "," +
                            tauxCotizEmp2 + "," + retenuCotizEmp2 + "," + tauxCotizPat2 + "," + retenuCotizPat2 + "," +
                            tauxCotizEmp3 + "," + retenuCotizEmp3 + "," + tauxCotizPat3 + "," + retenuCotizPat3 + "," +
                            tauxCotizEmp4 + "," + retenuCotizEmp4 + "," + tauxCotizPat4 + "," + retenuCotizPat4 + "," +
                            baseImpot + "," + tauxAbatCharge + "," + retenuImpot + "," + baseImpot2 + "," + tauxAbatCharge2 + "," + retenuImpot2 + "," +
                            baseImpot3 + "," + tauxAbatCharge3 + "," + retenuImpot3 + "," +
                            baseAvance + "," + tauxRemAvance + "," + theRetenuAvance + "," + autreRetenu1 + "," + autreRetenu2 + "," + autreRetenu3 + "," + retenuAssurance + "," +
                            coutTotal + "," + chargePatronale + "," + salaireBrut + "," + chargeEmp + "," + impot + "," + heureSup + "," + netAPayer + "," +
                            lenomEmp + "," + anciennete + "," + nbrCharge + ",'" + _Secu + "'," + compteBank + "," + avNature + "," + retNature + ",'" + retAbsence + "'," +
                            leDepartement + "," + leService + "," + laPosition + "," + laFonction + "," +
                            affiliation + "," + abatPro + "," + jourATAppliquer + "," + couvertureTemps + "," + localEmp + ")";
                        // This text is replaced by the generic error text if any later statement
                        // throws.
                        msgfAjout = "Bulletin de salaire creé et ajouté avec succès...";

                        #region....................... Le Les insertions ............
                        // Mirror of the delete path: the withheld advance is subtracted from the
                        // employee's remaining balance, so 150 withheld lowers ResteARemAvance by
                        // 150.
                        float theResteEmp1 = theRetenuAvance != "''" ? float.Parse(tbRetenuAvance.Text.Replace(".", ",")) : 0;
                        if (theResteEmp1 > 0)
                        {
                            string reqRestREMa = "update tb_Emp set ResteARemAvance = (ResteARemAvance -" + theResteEmp1.ToString().Replace(",", ".") + ") where NumIdent =" + code1;
                            OleDbCommand comRestREMa = new OleDbCommand(reqRestREMa, Conn, transact);
                            comRestREMa.ExecuteNonQuery();
                        }

                        // Builds the column list and the value list side by side, so _varIndem
                        // must hold a column name for each index of _autresIndem. With two entries
                        // A=10 and B=20, the statement is (CodeEmp,CodePeriode,A,B) values
                        // ('E1','P1',10,20). Values are appended raw, so each entry must already
                        // be a SQL literal.
                        int lst1 = _autresIndem.Length;
                        string reqAutrCout = lst1 > 0 ? "(" + code1 + "," + codePeriode + "," : "(" + code1 + "," + codePeriode + ")";
                        string theVAR = lst1 > 0 ? "(CodeEmp,CodePeriode," : "(CodeEmp,CodePeriode)";

                        // The last entry closes both lists with ")"; every other entry adds a
                        // comma.
                        for (int i = 0; i < lst1; i++)
                        {
                            reqAutrCout += _autresIndem[i];
                            reqAutrCout += i == lst1 - 1 ? ")" : ",";
                            theVAR += _varIndem[i];
                            theVAR += i == lst1 - 1 ? ")" : ",";
                        }

                        string reqAutrCout1 = "insert into tb_autreIndemTrait" + theVAR + " values " + reqAutrCout;
                        OleDbCommand commandeEpInAutreInd1 = new OleDbCommand(reqAutrCout1, Conn, transact);
                        commandeEpInAutreInd1.ExecuteNonQuery();

                        // Same construction for the extra deductions, using _autresRetenu for the
                        // values and _varRetenu for the column names.
                        lst1 = _autresRetenu.Length;
                        string reqRetenu = lst1 > 0 ? "(" + code1 + "," + codePeriode + "," : "(" + code1 + "," + codePeriode + ")";
                        string theVAR1 = lst1 > 0 ? "(CodeEmp,CodePeriode," : "(CodeEmp,CodePeriode)";

                        for (int i = 0; i < lst1; i++)
                        {
                            reqRetenu += _autresRetenu[i];
                            reqRetenu += i == lst1 - 1 ? ")" : ",";
                            theVAR1 += _varRetenu[i];
                            theVAR1 += i == lst1 - 1 ? ")" : ",";
                        }

                        string reqRetenu1 = "insert into tb_autreRetenuTrait" + theVAR1 + "  values " + reqRetenu;
                        OleDbCommand commandeEpInRetenu1 = new OleDbCommand(reqRetenu1, Conn, transact);
                        commandeEpInRetenu1.ExecuteNonQuery();

                        // On ajoute la ligne dans le carrière de l'employé (Car il s'agit du traitement du salaire) 
                        string reqCarrereIn = "insert into tb_CarriereEmp(CodePeriode,NumMatricule,NumSecu,NumIdent,EtatCivilEmp,FonctionEmp," +
                            "LeService,LaPosition,leGrade,lEchelon,DepartementEmp,StatutEmp,CategorieEmp,VilleFonction,Observation,CoutHS1,CoutHS2," +
                            "CoutHS3,CoutHS4) values (" + codePeriode + ", '" + _Matricule.Replace("'", "''") + "', '" + _Secu.Replace("'", "''") + "', " + code1 + ", '" + _etatCiv.Replace("'", "''") + "', " + laFonction +
                            ", " + leService + ", " + laPosition + ", '" + _leGrade.Replace("'", "''") + "', '" + _lEchelo.Replace("'", "''") + "', '" + _DeptEmp.Replace("'", "''") + "', '" + _Statut.Replace("'", "''") + "', '" + 
                            _Catg.Replace("'", "''") + "', " + localEmp + ", " + reqDatEmp + ", " + coutHS1 + ", " + coutHS2 + ", " + coutHS3 + ", " + coutHS4 + ")";

                        // Inserts one career row per payslip, storing the period's function,
                        // service, grade and department with the creation note as Observation.
                        OleDbCommand commandeCarree = new OleDbCommand(reqCarrereIn, Conn, transact);
                        commandeCarree.ExecuteNonQuery();
                        #endregion

                        string matricule = "'" + _Matricule + "'";
                        // Drops the quotes from the pay date and keeps its first 10 characters.
                        // When the current culture writes dd/MM/yyyy HH:mm:ss, only the dd/MM/yyyy
                        // part is kept.
                        string dateCcout = datePaie == "null" ? "null" : "'" + datePaie.Replace("'", "").Substring(0, 10) + "'";
                        // A premium whose name contains "famil" in any case is added on top of
                        // _ubi for the cost split.
                        float primeFamille = tbNomPrime.Text.ToLower().Contains("famil") ? float.Parse(tbRevenuPR.Text) : 0;
                        // Writes one cost-share row per mesCcout row. Each row's Pourcentage
                        // scales every amount, and an empty percentage gives a row of zeros.
                        foreach (DataRow dr_ in mesCcout.AsEnumerable())
                        {
                            string descriptP = "'" + dr_["Projet_Depart"].ToString().Replace("'", "''") + "'";
                            float pourcentage = string.IsNullOrEmpty(dr_["Pourcentage"].ToString()) ? 0 : float.Parse(dr_["Pourcentage"].ToString());
                            string varC = "'" + dr_["T0"].ToString().Replace("'", "''") + "'";
                            string varC1 = "'" + dr_["T1"].ToString().Replace("'", "''") + "'";
                            string varC2 = "'" + dr_["T2"].ToString().Replace("'", "''") + "'";
                            string varC3 = "'" + dr_["T3"].ToString().Replace("'", "''") + "'";
                            string varC4 = "'" + dr_["T4"].ToString().Replace("'", "''") + "'";
                            string varC5 = "'" + dr_["T5"].ToString().Replace("'", "''") + "'";
                            string varC6 = "'" + dr_["T6"].ToString().Replace("'", "''") + "'";
                            string varC7 = "'" + dr_["T7"].ToString().Replace("'", "''") + "'";
                            string varC8 = "'" + dr_["T8"].ToString().Replace("'", "''") + "'";
                            string varC9 = "'" + dr_["T9"].ToString().Replace("'", "''") + "'";

                            // Each share is the amount times pourcentage / 100. With _ubi 1200, no
                            // family premium and 25 percent, coutPart is 300. The other amounts
                            // are turned back from dot to comma text and parsed in the current
                            // culture before scaling.
                            string coutPart = ((_ubi + primeFamille) * pourcentage / 100).ToString().Replace(",", ".");
                            // The employer share of the third contribution line adds both employee
                            // and employer amounts of that line before scaling.
                            string cotisationPatPart = (float.Parse(chargePatronale.Replace(".", ",")) * pourcentage / 100).ToString().Replace(",", ".");
                            string anpePatPart = ((float.Parse(retenuCotizEmp3.Replace(".", ",")) + float.Parse(retenuCotizPat3.Replace(".", ","))) * pourcentage / 100).ToString().Replace(",", ".");
                            string salaireBrutPart = (float.Parse(salaireBrut.Replace(".", ",")) * pourcentage / 100).ToString().Replace(",", ".");
                            string impotPart = (float.Parse(impot.Replace(".", ",")) * pourcentage / 100).ToString().Replace(",", ".");
                            string cotisationPart = (float.Parse(chargeEmp.Replace(".", ",")) * pourcentage / 100).ToString().Replace(",", ".");
                            string retenuEmployeurPart = (float.Parse(totalRetenue.Replace(".", ",")) * pourcentage / 100).ToString().Replace(",", ".");
                            string salaireNetPart = (float.Parse(netAPayer.Replace(".", ",")) * pourcentage / 100).ToString().Replace(",", ".");
                            // Uses the same rule as sTaux: when _PDecimal is empty, every share
                            // goes through float_to_int before being written.
                            if (_PDecimal == "")
                            {
                                coutPart = float_to_int(float.Parse(coutPart.Replace(".", ",")));
                                cotisationPatPart = float_to_int(float.Parse(cotisationPatPart.Replace(".", ",")));
                                anpePatPart = float_to_int(float.Parse(anpePatPart.Replace(".", ",")));
                                salaireBrutPart = float_to_int(float.Parse(salaireBrutPart.Replace(".", ",")));
                                impotPart = float_to_int(float.Parse(impotPart.Replace(".", ",")));
                                cotisationPart = float_to_int(float.Parse(cotisationPart.Replace(".", ",")));
                                retenuEmployeurPart = float_to_int(float.Parse(retenuEmployeurPart.Replace(".", ",")));
                                salaireNetPart = float_to_int(float.Parse(salaireNetPart.Replace(".", ",")));
                            }

                            // The description comes from the function box with apostrophes
                            // removed, not doubled.
                            string reqCcout = "insert into t_Rapart_ccout (NumIdent,Matricule,Nom_Prenom,LaDate,Periode,Description,Projet_Depart,Pourcentage,Cout_total,Cotisation_Patronale,Anpe_Patronale,SalaireBrut,Impot,Cotisation,RetenuEmployeur,SalaireNet,T0,T1,T2,T3,T4,T5,T6,T7,T8,T9) values ("
                                + code1 + ", " + matricule + ", " + lenomEmp + ", " + dateCcout + ", " + codePeriode + ", '"
                                + tbFonction.Text.Replace("'", "") + "', " + descriptP + ", " + pourcentage.ToString().Replace(",", ".") + ", " + coutPart +
                                ", " + cotisationPatPart + ", " + anpePatPart + ", " + salaireBrutPart +
                                ", " + impotPart + ", " + cotisationPart + ", " + retenuEmployeurPart + ", " + salaireNetPart + ", " + varC + ", " + varC1 + ", " + varC2 + ", " + varC3 + ", " + varC4 + ", " + varC5 + ", " + varC6 + ", "
                                + varC7 + ", " + varC8 + ", " + varC9 + ")";

                            OleDbCommand commandeCCoutIn = new OleDbCommand(reqCcout, Conn, transact);
                            commandeCCoutIn.ExecuteNonQuery();
                        }

                        // The in-memory _larechage is lowered by 5 before the statements run, and
                        // the same value is then written to both tables for the row whose
                        // NumControle is the fixed key.
                        _larechage = _larechage - 5;
                        string reqRecharge = "update tb_galdevelLicence set Credit =" + _larechage + " where NumControle ='galdevel'";
                        OleDbCommand commandeRecharge2 = new OleDbCommand(reqRecharge, Conn, transact);
                        commandeRecharge2.ExecuteNonQuery();
                        string reqRecharge1 = "update _ set Credit =" + _larechage + " where NumControle ='galdevel'";
                        OleDbCommand commandeRecharge21 = new OleDbCommand(reqRecharge1, Conn, transact);
                        commandeRecharge21.ExecuteNonQuery();

                        // Only when _Pasdedans is set, the iteration counter is incremented and
                        // the period code is added to table _P, in the same transaction.
                        if (_Pasdedans)
                        {
                            _iterEcheance++;
                            string reqUpEcheance = "update _ set IterationEchaeance =" + _iterEcheance + " where NumControle ='galdevel'";
                            OleDbCommand comUpEcheance = new OleDbCommand(reqUpEcheance, Conn, transact);
                            comUpEcheance.ExecuteNonQuery();
                            string reqPeriodePaiu = "insert into _P values('" + Convert.ToString(lbCodePeriode.Content).Replace("'", "''") + "');";
                            OleDbCommand comPeriodePaiu = new OleDbCommand(reqPeriodePaiu, Conn, transact);
                            comPeriodePaiu.ExecuteNonQuery();
                        }

                    }

                    // Rewrites the main row in place. The ILRevenuP to AutreInd5 indemnities, the
                    // second and third tax lines, AutreAvan3, ABaseP, ATauxRemP, ARetenuP,
                    // AutreRetenu3 and the assurance columns are not in the SET list, so they keep
                    // their earlier values. The extra allowance, deduction, career and cost-share
                    // rows are not touched either.
                    if (laManip == 'U') // Modification
                    {
                        TraitBulletin = "update tb_Traitment set DebutP=" + debutP +
                        ", FinP=" + finP +
                        ", DatePaieP=" + datePaie +
                        ", ObservationP=" + observation +
                        ", TypePaieP=" + typePaie +
                        ", SBaseP=" + salaireBase +
                        ", STauxP=" + sTaux +
                        ", SRevenuP=" + revenuSB +
                        ", PBaseP=" + basePrime +
                        ", PTauxP=" + tauxPrime +
                        ", PRevenuP=" + revenuPrime +
                        ", HS1RevenuP=" + hs1 +
                        ", HS2RevenuP=" + hs2 +
                        ", HS3RevenuP=" + hs3 +
                        ", HS4RevenuP=" + hs4 +
                        ", Av1RevenuP=" + autreAvan1 +
                        ", Av2RevenuP=" + autreAvan2 +
                        ", CBaseP=" + baseCotiz +
                        ", CBaseP2=" + baseCotiz2 +
                        ", CBaseP3=" + baseCotiz3 +
                        ", CBaseP4=" + baseCotiz4 +
                        ", CTauxEmpP=" + tauxCotizEmp +
                        ", CRetenuEmpP=" + retenuCotizEmp +
                        ", CTauxPatP=" + tauxCotizPat +
                        ", CRetenuPatP=" + retenuCotizPat +
                        ", CTauxEmpP2=" + tauxCotizEmp2 +
                        ", CRetenuEmpP2=" + retenuCotizEmp2 +
                        ", CTauxPatP2=" + tauxCotizPat2 +
                        ", CRetenuPatP2=" + retenuCotizPat2 +
                        ", CTauxEmpP3=" + tauxCotizEmp3 +
                        ", CRetenuEmpP3=" + retenuCotizEmp3 +
                        ", CTauxPatP3=" + tauxCotizPat3 +
                        ", CRetenuPatP3=" + retenuCotizPat3 +
                        ", TauxCotizSal4=" + tauxCotizEmp4 +
                        ", CotizSal4=" + retenuCotizEmp4 +
                        ", TauxCotizPat4=" + tauxCotizPat4 +
                        ", CotizPat4=" + retenuCotizPat4 +
                        ", ITSBaseP=" + baseImpot +
                        ", ITSTauxP=" + tauxAbatCharge +
                        ", ITSRetenuEmpP=" + retenuImpot +
                        ", Autre1RetenuP=" + autreRetenu1 +
                        ", Autre2RetenuP=" + autreRetenu2 +
                        ", CoutTotalP=" + coutTotal +
                        ", ChargePatP=" + chargePatronale +
                        ", SalaireBrutP=" + salaireBrut +
                        ", ChargeEmpP=" + chargeEmp +
                        ", ImpotEmpP=" + impot +
                        ", HeureSupP=" + heureSup +
                        ", NetPaieP=" + netAPayer +
                        ", NomEmp=" + lenomEmp +
                        ", NbrCharge=" + nbrCharge +
                        ", NumSecu='" + _Secu +
                        "', AvNature=" + avNature +
                        ", RetNature=" + retNature +
                        ", RetAbsence=" + retAbsence +
                        ", LocalEmp=" + localEmp +
                        ", LeDepartement=" + leDepartement +
                        ", LeService=" + leService +
                        ", LaPosition=" + laPosition +
                        ", LaFonction=" + laFonction +
                        ", CompteBank=" + compteBank +
                        " where CodeEmp =" + code1 + " and CodePeriode=" + codePeriode;
                        // Like the insert message, this one is replaced if a later statement
                        // throws.
                        msgfAjout = "Modification effectuée avec succès...";
                    }
                    // Runs for every non-delete call, after the branch-specific statements: it
                    // copies the bank account to the employee and sets the four CoutHS columns
                    // from the values that are "0".
                    string reqAvtr = "update tb_Emp set CompteBank=" + compteBank + ", CoutHS1 =" + coutHS1 + ", CoutHS2 =" + coutHS2 + ", CoutHS3 =" + coutHS3 + ", CoutHS4 =" + coutHS4 + " where NumIdent =" + code1;
                    OleDbCommand commandeRAsec = new OleDbCommand(reqAvtr, Conn, transact);
                    commandeRAsec.ExecuteNonQuery();
                }

                // The main tb_Traitment statement runs last on every path: a delete runs after its
                // dependent rows are gone, and an insert runs after its extra rows are written.
                // Commit then applies all statements of the call together.
                OleDbCommand commandeEp = new OleDbCommand(TraitBulletin, Conn, transact);
                commandeEp.ExecuteNonQuery();
                transact.Commit();
                Conn.Close();
            }
            catch (Exception e1)
            {
                // Any failure from parsing, VerifNombre or a SQL statement lands here. The
                // connection is closed, msgfAjout gets a generic data-type hint for the caller,
                // and the exception text is shown in front of the French error message.
                Conn.Close();
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show(e1.Message + "Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }                   
    }
}
