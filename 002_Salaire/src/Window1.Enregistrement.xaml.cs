/*
 * Writes one employee of the payroll database, or several selected employees, in a single OleDb
 * transaction on the shared Conn connection. A one-letter code chooses the operation: delete,
 * insert, update or bulk update. ManipEmp reads the form controls and turns each value into a SQL
 * literal: quoted text with doubled quotes, invariant numbers through ValeurNumeriqueSql, and
 * quoted dates or null. It then sends the statements for the dependent tables and keeps the tb_Emp
 * statement in chaineManip, which runs last, just before the commit. On an update it also logs
 * each changed pay amount to tb_SuiviModif under a key made of ticks plus a random_num suffix. The
 * outcome is reported through msgfAjout and message boxes, not a return value.
 */
#region Usings

using System;
using System.Data;
using System.Data.OleDb;
using System.DirectoryServices;
using System.Globalization;
using System.Linq;
using System.Reflection; // pour faciliter la déclartion des valeurs du detail des éléments du salaire
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
#endregion Usings


namespace Salaire_
{
    public partial class Window1
    {


        /// <summary>
        /// laManip picks the operation. 'D' deletes the employee whose code is in tbCode, 'I'
        /// inserts it, 'U' updates it from the whole form, and 'M' copies the job and pay fields to
        /// every row selected in dgListe. Any other letter builds no statement, so chaineManip is
        /// still empty at the final execute. Nothing is returned: success leaves a message in
        /// msgfAjout, and failure replaces it and shows a box.
        /// </summary>
        public void ManipEmp(char laManip)
        {
            try
            {
                // The connection string is set again on every call, which needs Conn to be closed
                // at this point; both the normal end and the catch close it.
                Conn.ConnectionString = StrConn;

                Conn.Open();
                // Every command below is created with this transaction, so all deletes, inserts,
                // updates and log rows commit together at the end, or none of them is committed if
                // an exception skips the Commit.
                OleDbTransaction tr = Conn.BeginTransaction();

                //Variable pour controle sur chaque employé.
                string chaineManip = "";
                // The employee key becomes a quoted SQL literal with each single quote doubled;
                // for example, tbCode AB'12 gives 'AB''12'. This literal is pasted into every
                // WHERE and VALUES clause that follows.
                string numIdent = "'" + tbCode.Text.Replace("'", "''") + "'";

                // keypers joins varsGlobe.l_nomUser and l_preUser with a space. It is stamped into
                // CreatedPar or ModifiedPar and into each tb_SuiviModif row.
                string keypers = varsGlobe.l_nomUser + " " + varsGlobe.l_preUser;


                #region Suppression employés

                #region DELETE

                // Deletion clears the dependent tables first. The tb_Emp row itself is removed
                // only by the final execute of chaineManip, after all of these.
                if (laManip == 'D')
                {
                    chaineManip = "delete from tb_Emp where NumIdent =" + numIdent;

                    //Table repartition des jours employés
                    string chaineTableRepart = "delete from tb_RepartJours where CodeEmp =" + numIdent;
                    // tb_RepartJours, tb_Planning and tb_VariableData hold the key in CodeEmp, and
                    // the other tables hold it in NumIdent. A table with no matching row simply
                    // deletes nothing and does not stop the sequence.
                    var manageTR = new OleDbCommand(chaineTableRepart, Conn, tr);
                    manageTR.ExecuteNonQuery();

                    //Table ccout des employés
                    string chaineTableCCout = "delete from t_ccout where NumIdent =" + numIdent;
                    var manageTCC = new OleDbCommand(chaineTableCCout, Conn, tr);
                    manageTCC.ExecuteNonQuery();

                    //Table Autres valeurs deduites des employés
                    string chaineTableIndEmp = "delete from tb_autreIndemEmp where NumIdent =" + numIdent;
                    var manageTIE = new OleDbCommand(chaineTableIndEmp, Conn, tr);
                    manageTIE.ExecuteNonQuery();

                    //Table Autres retenues des employés
                    string chaineTableRetEmp = "delete from tb_autreRetenuEmp where NumIdent =" + numIdent;
                    var manageTRE = new OleDbCommand(chaineTableRetEmp, Conn, tr);
                    manageTRE.ExecuteNonQuery();

                    //Table Date Fin des retenues des employés
                    string chaineTableDFR = "delete from tb_DateFinRetenue where NumIdent =" + numIdent;
                    var manageDFR = new OleDbCommand(chaineTableDFR, Conn, tr);
                    manageDFR.ExecuteNonQuery();

                    //Table enfant des employés
                    string chaineTableEnfant = "delete from tb_Enfant where NumIdent =" + numIdent;
                    var manageTEnfant = new OleDbCommand(chaineTableEnfant, Conn, tr);
                    manageTEnfant.ExecuteNonQuery();

                    //Table Planning des employés
                    string chaineTablePlanning = "delete from tb_Planning where CodeEmp =" + numIdent;
                    var manageTP = new OleDbCommand(chaineTablePlanning, Conn, tr);
                    manageTP.ExecuteNonQuery();

                    //Table Variable des employés
                    string chaineTableVarData = "delete from tb_VariableData where CodeEmp =" + numIdent;
                    var manageTVD = new OleDbCommand(chaineTableVarData, Conn, tr);
                    manageTVD.ExecuteNonQuery();
                }
                #endregion

                #endregion Suppression employés

                #region Insertion et Mise à jour

                #region Traitement et ajout ou modification dans la base de données
                else
                {

                    // A blank matricule gives the literal '' and falls back to the employee key
                    // literal, so NumMatricule then stores the same value as NumIdent.
                    string numMatricule = "'" + tbMatricule.Text.Replace("'", "''") + "'";
                    numMatricule = (numMatricule != "''") ? numMatricule : numIdent;
                    string numSecu = "'" + tbSecu.Text.Replace("'", "''") + "'";
                    string nomEmp = "'" + tbNom.Text.Replace("'", "''") + "'";
                    string prenomEmp = "'" + tbPrenomEmp.Text.Replace("'", "''") + "'";
                    // nomEmployee joins surname and first name before quoting; for example, "N"
                    // and "P" give 'N P'. @tbNom is the same identifier as tbNom. This value goes
                    // only to tb_VariableData.
                    string nomEmployee = @tbNom.Text + " " + tbPrenomEmp.Text;
                    nomEmployee = "'" + nomEmployee.Replace("'", "''") + "'";
                    string identiteEmp = "'" + tbIdentite.Text.Replace("'", "''") + "'";

                    // A DateTime? with no value concatenates as an empty string, so an unpicked
                    // date yields '' and is replaced by the SQL keyword null. A picked date is
                    // written inside quotes in the current culture's date format. The same test is
                    // repeated for every date below.
                    string dateVilidID = "'" + dpDateVilidID.SelectedDate + "'";
                    dateVilidID = (dateVilidID != "''") ? dateVilidID : "null";
                    string dateNaissance = "'" + dpDateNaissEmp.SelectedDate + "'";
                    dateNaissance = (dateNaissance != "''") ? dateNaissance : "null";
                    string sexeEmp = "'" + tbSex.Text.Replace("'", "''") + "'";
                    string villeEmp = "'" + tbVille.Text.Replace("'", "''") + "'";
                    string paysEmp = "'" + tbPays.Text.Replace("'", "''") + "'";
                    string etatCivil = "'" + cbEtatCivil.Text.Replace("'", "''") + "'";
                    string adresseEmp = "'" + tbAdresse.Text.Replace("'", "''") + "'";
                    string contactEmp = "'" + tbContact.Text.Replace("'", "''") + "'";
                    string emailEmp = "'" + tbEmail.Text.Replace("'", "''") + "'";
                    string cvEmp = "'" + tbCV.Text.Replace("'", "''") + "'";
                    string dateEntreEmp = "'" + dpDateEntree.SelectedDate + "'";
                    dateEntreEmp = (dateEntreEmp != "''") ? dateEntreEmp : "null";
                    string dateSortieEmp = "'" + dpDateSortie.SelectedDate + "'";
                    // With no exit date but a birth date, the exit date becomes the birth date
                    // plus _retraite years; for example, a birth on 1 March 1970 with _retraite 60
                    // gives 1 March 2030. The picker and cbMotif are changed on screen too, and
                    // cbMotif is set before motifEmp reads it below.
                    if (dateSortieEmp == "''")
                    {
                        dateSortieEmp = "null";
                        //si l'employé a une date de naissance on defini une date de retraite
                        if (dateNaissance != "null")
                        {
                            // The cast relies on the birth-date check just above; without a birth
                            // date SelectedDate would be null and the cast would throw.
                            dpDateSortie.SelectedDate = ((DateTime)dpDateNaissEmp.SelectedDate).AddYears(_retraite);
                            cbMotif.Text="Retraite";
                            dateSortieEmp = "'" + dpDateSortie.SelectedDate + "'";
                        }
                    }
                    string motifEmp = "'" + cbMotif.Text.Replace("'", "''") + "'";
                    string fonctionEmp = "'" + cbFonction.Text.Replace("'", "''") + "'";
                    string gradeEmp = "'" + tbGrade.Text.Replace("'", "''") + "'";
                    string departementEmp = "'" + cbDep.Text.Replace("'", "''") + "'";
                    // departementDefault is used only for the cost-centre row created on insert,
                    // where an empty department gives 'WV'. tb_Emp still receives the empty
                    // departementEmp.
                    string departementDefault = (departementEmp != "''") ? departementEmp : "'WV'";
                    string statutEmp = "'" + cbStatut.Text.Replace("'", "''") + "'";
                    string categorieEmp = "'" + cbCatg.Text.Replace("'", "''") + "'";
                    // The base salary has no "0" default, so an empty tbSalaireBase makes
                    // decimal.Parse throw. The whole operation then ends in the outer catch with
                    // nothing committed.
                    string salaireBaseEmp = ValeurNumeriqueSql(tbSalaireBase.Text.Replace(",", "."));

                    // Each allowance box gets commas turned into points and defaults to "0" when
                    // empty; for example, "12,5" becomes 12.5 and "" becomes 0. Text that is not a
                    // number still throws.
                    string primeEmp = tbPrime.Text.Replace(",", ".");
                    primeEmp = ValeurNumeriqueSql((primeEmp != "") ? primeEmp : "0");
                    string primeLog = tbPrimeLog.Text.Replace(",", ".");
                    primeLog = ValeurNumeriqueSql((primeLog != "") ? primeLog : "0");
                    string primeTransp = tbPrimeTransp.Text.Replace(",", ".");
                    primeTransp = ValeurNumeriqueSql((primeTransp != "") ? primeTransp : "0");
                    string primeExpat = tbPrimeExpat.Text.Replace(",", ".");
                    primeExpat = ValeurNumeriqueSql((primeExpat != "") ? primeExpat : "0");
                    string primeResp = tbPrimeResp.Text.Replace(",", ".");
                    primeResp = ValeurNumeriqueSql((primeResp != "") ? primeResp : "0");
                    string avNat = tbNature.Text.Replace(",", ".");
                    avNat = ValeurNumeriqueSql((avNat != "") ? avNat : "0");

                    string autreInd1 = tbAutre1.Text.Replace(",", ".");
                    autreInd1 = ValeurNumeriqueSql((autreInd1 != "") ? autreInd1 : "0");
                    string autreInd2 = tbAutre2.Text.Replace(",", ".");
                    autreInd2 = ValeurNumeriqueSql((autreInd2 != "") ? autreInd2 : "0");
                    string autreInd3 = tbAutre3.Text.Replace(",", ".");
                    autreInd3 = ValeurNumeriqueSql((autreInd3 != "") ? autreInd3 : "0");
                    string autreInd4 = tbAutre4.Text.Replace(",", ".");
                    autreInd4 = ValeurNumeriqueSql((autreInd4 != "") ? autreInd4 : "0");
                    string autreInd5 = tbAutre5.Text.Replace(",", ".");
                    autreInd5 = ValeurNumeriqueSql((autreInd5 != "") ? autreInd5 : "0");

                    string avanceMontant = tbMantantAvance.Text.Replace(",", ".");
                    avanceMontant = ValeurNumeriqueSql((avanceMontant != "") ? avanceMontant : "0");

                    string dateAvance = "'" + dpDateAvance.SelectedDate + "'";
                    dateAvance = (dateAvance != "''") ? dateAvance : "null";

                    // Check boxes are written as 1 or 0. An unchecked or indeterminate box
                    // (IsChecked false or null) gives 0.
                    string regMaAvance = (ckbSolde.IsChecked == true) ? "1" : "0";
                    string tauxRemAvance = tbTauxRem.Text.Replace(",", ".");
                    tauxRemAvance = ValeurNumeriqueSql((tauxRemAvance != "") ? tauxRemAvance : "0");
                    string resteARemAvance = tbReste.Text.Replace(",", ".");
                    resteARemAvance = ValeurNumeriqueSql((resteARemAvance != "") ? resteARemAvance : "0");
                    string frequenceRemAvance = "'" + cbFrequence.Text.Replace("'", "''") + "'";
                    string assuranceEmp = "'" + tbAssurance.Text.Replace("'", "''") + "'";
                    string photoEmp = "'" + tbPhotoEmp.Text.Replace("'", "''") + "'";
                    string prenomConjEmp = "'" + tbPrenomConj.Text.Replace("'", "''") + "'";
                    string conjointSalE = (ckbSalarie.IsChecked == true) ? "1" : "0";
                    string isfemme1mut = (ckbisFemme1Mut.IsChecked == true) ? "1" : "0";
                    string dateMariage = "'" + dpDateMariage.SelectedDate + "'";
                    dateMariage = (dateMariage != "''") ? dateMariage : "null";
                    string acteMariage = "'" + tbActe.Text.Replace("'", "''") + "'";
                    string nationEmp = "'" + tbNation.Text.Replace("'", "''") + "'";
                    // An empty nationality takes the already quoted country literal.
                    nationEmp = (nationEmp != "''") ? nationEmp : paysEmp;
                    string serviceEmp = "'" + tbService.Text.Replace("'", "''") + "'";
                    string natServiceEmp = "'" + tbNatService.Text.Replace("'", "''") + "'";
                    string localEmp = "'" + tbLocal.Text.Replace("'", "''") + "'";
                    string echelonEmp = "'" + tbEchelon.Text.Replace("'", "''") + "'";
                    string posiEmp = "'" + tbPosition.Text.Replace("'", "''") + "'";
                    string datePosiEmp = "'" + dpDatePosition.SelectedDate + "'";
                    datePosiEmp = (datePosiEmp != "''") ? datePosiEmp : "null";
                    string dateAvanceEmp = "'" + dpDateAvancement.SelectedDate + "'";
                    dateAvanceEmp = (dateAvanceEmp != "''") ? dateAvanceEmp : "null";
                    string dateReclasEmp = "'" + dpDateReclassement.SelectedDate + "'";
                    dateReclasEmp = (dateReclasEmp != "''") ? dateReclasEmp : "null";

                    string formationEmp = "'" + tbFormation.Text.Replace("'", "''") + "'";
                    string ecolFormationEmp = "'" + tbEcoleFormation.Text.Replace("'", "''") + "'";
                    string diplomeFormEmp = "'" + tbDiplomeFormation.Text.Replace("'", "''") + "'";
                    string rangEmp = "'" + tbRangFormation.Text.Replace("'", "''") + "'";
                    string medailleEmp = "'" + tbMedaille.Text.Replace("'", "''") + "'";

                    string conge = "'" + tbJoursConges.Text.Replace("'", "''") + "'";
                    // var50 is kept only if IsNumeric accepts it, otherwise it becomes "0". It is
                    // then stored as quoted text, unlike the numeric fields above.
                    string var50 = tbDeducJoursConges.Text;
                    var50 = IsNumeric(var50) ? var50 : "0";
                    var50 = "'" + var50.Replace("'", "''") + "'";

                    string dateConge = "'" + dpDateConge.SelectedDate + "'";
                    // An empty leave date defaults to the entry date plus one year; for example,
                    // entry on 15 January 2020 gives 15 January 2021. With no entry date either,
                    // it is null.
                    dateConge = (dateConge != "''") ? dateConge : (dpDateEntree.SelectedDate != null ? "'" + ((DateTime)dpDateEntree.SelectedDate).AddYears(1) + "'" : "null");

                    string compte1 = "'" + tbCmptBank1.Text.Replace("'", "''") + "'";
                    string compte2 = "'" + tbCmptBank2.Text.Replace("'", "''") + "'";
                    string compte3 = "'" + tbCmptBank3.Text.Replace("'", "''") + "'";

                    // The affiliation has every space removed and is upper-cased; for example, "ab
                    // 12 c" gives 'AB12C'.
                    string affiliatEmp = "'" + tbAffiliation.Text.Replace(" ", "").Replace("'", "''").ToUpper() + "'";
                    string syndicatEmp = "'" + tbSyndicat.Text.Replace("'", "''") + "'";
                    string indiceSB = "'" + tbIndiceSB.Text.Replace("'", "''") + "'";

                    string prenomConj2 = "'" + tbPrenomConj2.Text.Replace("'", "''") + "'";
                    string dateMariage2 = "'" + dpDateMariage2.SelectedDate + "'";
                    dateMariage2 = (dateMariage2 != "''") ? dateMariage2 : "null";
                    string acteMariage2 = "'" + tbActe2.Text.Replace("'", "''") + "'";
                    string conjSal2 = (ckbSalarie2.IsChecked == true) ? "1" : "0";
                    string isfemme2mut = (ckbisFemme2Mut.IsChecked == true) ? "1" : "0";

                    string prenomConj3 = "'" + tbPrenomConj3.Text.Replace("'", "''") + "'";
                    string dateMariage3 = "'" + dpDateMariage3.SelectedDate + "'";
                    dateMariage3 = (dateMariage3 != "''") ? dateMariage3 : "null";
                    string acteMariage3 = "'" + tbActe3.Text.Replace("'", "''") + "'";
                    string conjSal3 = (ckbSalarie3.IsChecked == true) ? "1" : "0";
                    string isfemme3mut = (ckbisFemme3Mut.IsChecked == true) ? "1" : "0";

                    string prenomConj4 = "'" + tbPrenomConj4.Text.Replace("'", "''") + "'";
                    string dateMariage4 = "'" + dpDateMariage4.SelectedDate + "'";
                    dateMariage4 = (dateMariage4 != "''") ? dateMariage4 : "null";
                    string acteMariage4 = "'" + tbActe4.Text.Replace("'", "''") + "'";
                    string conjSal4 = (ckbSalarie4.IsChecked == true) ? "1" : "0";
                    string isfemme4mut = (ckbisFemme4Mut.IsChecked == true) ? "1" : "0";

                    string refContrat = "'" + tbContrat.Text.Replace("'", "''") + "'";

                    // createdPar gets an insert stamp or a modification stamp further down, each
                    // built from keypers and the current time.
                    var createdPar = "";
                    string contactUrgence = "'" + tbContactUrgence.Text.Replace("'", "''") + "'";
                    string persoUrgence = "'" + tbPersoUrgence.Text.Replace("'", "''") + "'";

                    #region INSERT INTO

                    // On insert the dependent rows are added first, in the same transaction. The
                    // tb_Emp row is inserted only by the final execute of chaineManip.
                    if (laManip == 'I')
                    {
                        // The stamp is the text 'Creé Par : ' then keypers, then ', Le : ' and
                        // DateTime.Now in the current culture, with any quote in the name doubled.
                        createdPar = "'Creé Par : " + keypers.Replace("'", "''") + ", Le : " + DateTime.Now + "'";

                        // Values are positional, so each literal must stay in the same slot as its
                        // column; EmailEmp is last here. The trailing constants, seven 1,0 pairs
                        // then four zeros, give each ...Soumi column 1 and each Defaut... column,
                        // DefautCotizP1 to P4 included, 0.
                        chaineManip = "insert into tb_Emp(NumMatricule,NumSecu,NumIdent,NomEmp,PrenomEmp,IdentiteEmp,DateVilidID,"
                                     + "DateNaissEmp,SexeEmp,VilleEmp,PaysEmp,EtatCivilEmp,AdresseEmp,ContactEmp,"
                                     + "CVEmp,DateEntreEmp,DateSortieEmp,MotifSortieEmp,"
                                     + "FonctionEmp,GradeEmp,DepartementEmp,StatutEmp,CategorieEmp,SalaireBaseEmp,"
                                     + "PrimeEmp,IndLogEmp,IndTransEmp,IndExpatEmp,IndRespEmp,AvNature,AutreInd1,AutreInd2,AutreInd3,AutreInd4,AutreInd5,"
                                     + "AvanceMontant,DateAvance,EtatSoldeAvance,TauxRemAvance,ResteARemAvance,FrequenceRemAvance,"
                                     + "Assurance,PhotoEmp,PrenomConjointEmp,ConjointSalarie,isFemme1Mut,DateMariage,ActeMariage,NationEmp,ServiceEmp,NatServiceEmp,LocalEmp,EchelonEmp,PositionEmp,DatePositionEmp,"
                                     + "DateAvancementEmp,DateReclassementEmp,FormationEmp,EcoleFormationEmp,DiplomeFormationEmp,RangEmp,MedailleEmp,"
                                     + "JoursCongesEmp, var50, DateCongeEmp, CmptBank1Emp, CmptBank2Emp,CmptBank3Emp, AffiliationEmp, SyndicatEmp, IndiceSB,"
                                     + "PrenomConjoint2Emp,DateMariage2,ActeMariage2,ConjointSalarie2,isFemme2Mut,"
                                     + "PrenomConjoint3Emp,DateMariage3,ActeMariage3,ConjointSalarie3,isFemme3Mut,"
                                     + "PrenomConjoint4Emp,DateMariage4,ActeMariage4,ConjointSalarie4,isFemme4Mut,ContratEmp,ContactUrgence,PersoUrgence,"
                                     +"isImpot1Soumi,DefautImpot1,isImpot2Soumi,DefautImpot2,"
                                     +"isImpot3Soumi,DefautImpot3,isCotiz1Soumi,DefautCotiz1,"
                                     +"isCotiz2Soumi,DefautCotiz2,isCotiz3Soumi,DefautCotiz3,"
                                     +"isCotiz4Soumi,DefautCotiz4,DefautCotizP1,DefautCotizP2,DefautCotizP3,DefautCotizP4,CreatedPar,EmailEmp" 
                                     + " ) values (" + numMatricule + "," + numSecu + "," + numIdent + "," + nomEmp + "," + prenomEmp + ","
                                     + identiteEmp + "," + dateVilidID + "," + dateNaissance + "," + sexeEmp + "," + villeEmp + ","
                                     + paysEmp + "," + etatCivil + "," + adresseEmp + "," + contactEmp + "," + cvEmp + "," + dateEntreEmp + ","
                                     + dateSortieEmp + "," + motifEmp + "," + fonctionEmp + ","
                                     + gradeEmp + "," + departementEmp + "," + statutEmp + "," + categorieEmp + ","
                                     + salaireBaseEmp + "," + primeEmp + "," + primeLog + "," + primeTransp + "," + primeExpat + "," + primeResp + "," + avNat + "," + autreInd1 + "," + autreInd2 + "," + autreInd3 + "," + autreInd4 + "," + autreInd5 + "," + avanceMontant + "," + dateAvance + ","
                                     + regMaAvance + "," + tauxRemAvance + "," + resteARemAvance + "," + frequenceRemAvance + ","
                                     + assuranceEmp + "," + photoEmp + "," + prenomConjEmp + "," + conjointSalE + "," + isfemme1mut + "," +  dateMariage + "," + acteMariage + "," + nationEmp + "," + serviceEmp + "," + natServiceEmp + "," + localEmp + "," + echelonEmp + "," + posiEmp + "," + datePosiEmp + ","
                                     + dateAvanceEmp + "," + dateReclasEmp + "," + formationEmp + "," + ecolFormationEmp + "," + diplomeFormEmp + "," + rangEmp + "," + medailleEmp + ","
                                     + conge + "," + var50 + "," + dateConge + "," + compte1 + "," + compte2 + "," + compte3 + "," + affiliatEmp + "," + syndicatEmp + "," + indiceSB + ","
                                     + prenomConj2 + "," + dateMariage2 + "," + acteMariage2 + "," + conjSal2 + "," + isfemme2mut + ","
                                     + prenomConj3 + "," + dateMariage3 + "," + acteMariage3 + "," + conjSal3 + "," + isfemme3mut + ","
                                     + prenomConj4 + "," + dateMariage4 + "," + acteMariage4 + "," + conjSal4 + "," + isfemme4mut + "," + refContrat + "," + contactUrgence + "," + persoUrgence + ",1,0,1,0,1,0,1,0,1,0,1,0,1,0,0,0,0,0,"+ createdPar + "," + emailEmp + ")";




                        #region Répartition des jours et centre de coût

                        // Creates one tb_RepartJours row with only CodeEmp set.
                        var manageCNA = "insert into tb_RepartJours (CodeEmp) values (" + numIdent + ");";
                        var manageAIE = new OleDbCommand(manageCNA, Conn, tr);
                        manageAIE.ExecuteNonQuery();

                        // Creates one t_ccout row that gives 100 to departementDefault.
                        manageCNA = "insert into t_ccout (NumIdent, Projet_Depart, Pourcentage) values (" + numIdent + ", " + departementDefault + ", 100);";
                        manageAIE = new OleDbCommand(manageCNA, Conn, tr);
                        manageAIE.ExecuteNonQuery();


                        #endregion

                        #region AUTRES INDEMNITES  insert des autres indemnités

                        // ReccupereData is called before _autresIndem, _varIndem, _autresRetenu,
                        // _varRetenu, _autresDatFin and _varDatFin are read. The loops below index
                        // each column array with the same i as its value array, so every column
                        // array must be at least as long as its value array.
                        ReccupereData();


                        int nb2 = _autresIndem.Length;
                        // Builds the column list and the values list in step. With two entries the
                        // columns become (NumIdent,c0,c1) and the values ('key',v0,v1). With none,
                        // both lists close right after the key, so a row holding only NumIdent is
                        // still inserted.
                        string moin2 = nb2 > 0 ? "(" + numIdent + "," : "(" + numIdent + ")";
                        string moin3 = nb2 > 0 ? "(NumIdent," : "(NumIdent)";
                        string soist2 = "";

                        for (int i = 0; i < nb2; i++)
                        {
                            moin2 += _autresIndem[i];
                            moin2 += ((i == (nb2 - 1)) ? ")" : ",");

                            moin3 += _varIndem[i];
                            moin3 += ((i == (nb2 - 1)) ? ")" : ",");
                        }
                        soist2 = "insert into tb_autreIndemEmp " + moin3 + " values " + moin2;
                        var manageAIE2 = new OleDbCommand(soist2, Conn, tr);
                        manageAIE2.ExecuteNonQuery();
                        #endregion

                        #region AUTRES RETENUES  insert des autres retenues

                        // The retention count also drives the end-date lists, so tb_DateFinRetenue
                        // gets one column for each retention.
                        nb2 = _autresRetenu.Length;
                        moin2 = nb2 > 0 ? "(" + numIdent + "," : "(" + numIdent + ")";
                        moin3 = nb2 > 0 ? "(NumIdent," : "(NumIdent)";
                        // moin4 and moin5 are copied before the loop, so the end-date row starts
                        // with the same key and NumIdent column. The _autresDatFin values and
                        // _varDatFin columns are then appended to them.
                        string moin4 = moin2;
                        string moin5 = moin3;

                        for (int i = 0; i < nb2; i++)
                        {
                            moin2 += _autresRetenu[i];
                            moin2 += ((i == (nb2 - 1)) ? ")" : ",");

                            moin3 += _varRetenu[i];
                            moin3 += ((i == (nb2 - 1)) ? ")" : ",");

                            moin4 += _autresDatFin[i];
                            moin4 += ((i == (nb2 - 1)) ? ")" : ",");

                            moin5 += _varDatFin[i];
                            moin5 += ((i == (nb2 - 1)) ? ")" : ",");
                        }

                        soist2 = "insert into tb_autreRetenuEmp " + moin3 + " values " + moin2;
                        var manageAIE3 = new OleDbCommand(soist2, Conn, tr);
                        manageAIE3.ExecuteNonQuery();

                        // As with the allowances, when there are no retentions both
                        // tb_autreRetenuEmp and tb_DateFinRetenue receive a row holding only the
                        // key.
                        soist2 = "insert into tb_DateFinRetenue " + moin5 + " values " + moin4;
                        var manageAIE4 = new OleDbCommand(soist2, Conn, tr);
                        manageAIE4.ExecuteNonQuery();

                        #endregion

                        // tb_VariableData gets the key, the combined name and the exit date, which
                        // may be the computed retirement date or null.
                        soist2 = "insert into tb_VariableData(CodeEmp, NomEmp, DateSortieEmp) values (" + numIdent + ", " + nomEmployee + ", " + dateSortieEmp + ")";
                        var manageAIE5 = new OleDbCommand(soist2, Conn, tr);
                        manageAIE5.ExecuteNonQuery();

                        msgfAjout = "Employé creé et ajouté avec succès...";
                    }

                    #endregion

                    #region UPDATE
                    // The update sets the tb_Emp columns from the form and finds the row by the
                    // current tbCode literal, so NumIdent is set to the same value it is matched
                    // on.
                    if (laManip == 'U')
                    {
                        createdPar = "'Dernière modification Par : " + keypers.Replace("'", "''") + ", Le : " + DateTime.Now + "'";

                        // Columns are named here, so their order is free, unlike in the insert.
                        // The ...Soumi and Defaut... columns and CreatedPar are not in this
                        // statement, and the stamp goes to ModifiedPar instead.
                        chaineManip = "update tb_Emp set NumMatricule =" + numMatricule + ", NumSecu =" + numSecu + ", NumIdent =" + numIdent + ", NomEmp =" + nomEmp + ", PrenomEmp =" + prenomEmp + ", IdentiteEmp =" + identiteEmp + ", DateVilidID =" + dateVilidID + ", "
                                     + "DateNaissEmp =" + dateNaissance + ", SexeEmp =" + sexeEmp + ", VilleEmp =" + villeEmp + ", PaysEmp =" + paysEmp + ", EtatCivilEmp =" + etatCivil + ", "
                                     + "AdresseEmp =" + adresseEmp + ", ContactEmp =" + contactEmp + ", EmailEmp =" + emailEmp + ", CVEmp =" + cvEmp + ","
                                     + "DateEntreEmp =" + dateEntreEmp + ", DateSortieEmp =" + dateSortieEmp + ", MotifSortieEmp =" + motifEmp + ","
                                     + "FonctionEmp =" + fonctionEmp + ", GradeEmp =" + gradeEmp + ", DepartementEmp =" + departementEmp + ", StatutEmp =" + statutEmp + ", CategorieEmp =" + categorieEmp + ","
                                     + "SalaireBaseEmp =" + salaireBaseEmp + ", PrimeEmp =" + primeEmp + ", IndLogEmp =" + primeLog + ", IndTransEmp =" + primeTransp + ",IndExpatEmp =" + primeExpat + ", IndRespEmp =" + primeResp + ",AvNature =" + avNat + ",AutreInd1 =" + autreInd1 + ",AutreInd2 =" + autreInd2 + ",AutreInd3 =" + autreInd3 + "," + "AutreInd4 =" + autreInd4 + ",AutreInd5 =" + autreInd5 + ","
                                     + "AvanceMontant =" + avanceMontant + ", DateAvance =" + dateAvance + ", EtatSoldeAvance =" + regMaAvance + ", TauxRemAvance =" + tauxRemAvance + ", ResteARemAvance =" + resteARemAvance + ", FrequenceRemAvance =" + frequenceRemAvance + ", "
                                     + "Assurance =" + assuranceEmp + ", PhotoEmp =" + photoEmp + ", PrenomConjointEmp =" + prenomConjEmp + ", ConjointSalarie =" + conjointSalE + ", isFemme1Mut =" + isfemme1mut + ","
                                     + "DateMariage =" + dateMariage + ", ActeMariage =" + acteMariage + ",NationEmp=" + nationEmp + ",ServiceEmp=" + serviceEmp + ",NatServiceEmp=" + natServiceEmp + ",LocalEmp=" + localEmp + ",EchelonEmp=" + echelonEmp + ",PositionEmp=" + posiEmp + ",DatePositionEmp=" + datePosiEmp + "," +
                                     "DateAvancementEmp=" + dateAvanceEmp + ",DateReclassementEmp=" + dateReclasEmp + ",FormationEmp=" + formationEmp + ",EcoleFormationEmp=" + ecolFormationEmp + ",DiplomeFormationEmp=" + diplomeFormEmp + ",RangEmp=" + rangEmp + ",MedailleEmp=" + medailleEmp + "," +
                                     "JoursCongesEmp=" + conge + ",var50=" + var50 + ",DateCongeEmp=" + dateConge + ",CmptBank1Emp=" + compte1 + ",CmptBank2Emp=" + compte2 + ",CmptBank3Emp=" + compte3 + ",AffiliationEmp=" + affiliatEmp + ",SyndicatEmp=" + syndicatEmp + ",IndiceSB=" + indiceSB + "," +
                                     "PrenomConjoint2Emp=" + prenomConj2 + ",DateMariage2=" + dateMariage2 + ",ActeMariage2=" + acteMariage2 + ",ConjointSalarie2=" + conjSal2 + ",isFemme2Mut=" + isfemme2mut + "," +
                                     "PrenomConjoint3Emp=" + prenomConj3 + ",DateMariage3=" + dateMariage3 + ",ActeMariage3=" + acteMariage3 + ",ConjointSalarie3=" + conjSal3 + ",isFemme3Mut=" + isfemme3mut + "," +
                                     "PrenomConjoint4Emp=" + prenomConj4 + ",DateMariage4=" + dateMariage4 + ",ActeMariage4=" + acteMariage4 + ",ConjointSalarie4=" + conjSal4 + ",isFemme4Mut=" + isfemme4mut + "," +
                                     "ModifiedPar =" + createdPar + ", ContactUrgence =" + contactUrgence + ", PersoUrgence =" + persoUrgence + ", ContratEmp =" + refContrat + " where NumIdent =" + numIdent;


                        #region AUTRES INDEMNITES  MAJ des autres indemnités

                        // Unlike the insert path, an empty _autresIndem leaves tb_autreIndemEmp
                        // untouched. An employee with no row there is simply not matched. With two
                        // entries the SET clause reads c0=v0,c1=v1.
                        ReccupereData();

                        int nb2 = _autresIndem.Length;

                        if (nb2 > 0)
                        {
                            string soA = "";
                            string soA2 = "";
                            for (int i = 0; i < nb2; i++)
                            {
                                soA += _varIndem[i] + "=" + _autresIndem[i];
                                soA += ((i == (nb2 - 1)) ? "" : ",");
                            }

                            soA2 = "update tb_autreIndemEmp set " + soA + " where NumIdent=" + numIdent;

                            var manageAIE = new OleDbCommand(soA2, Conn, tr);
                            manageAIE.ExecuteNonQuery();
                        }
                        #endregion

                        #region AUTRES RETENUES  MAJ des autres retenues ainsi que leur DATE EXP

                        nb2 = _autresRetenu.Length;

                        // Retentions and their end dates are updated only when at least one
                        // retention exists, each value next to its column in tb_autreRetenuEmp and
                        // tb_DateFinRetenue.
                        if (nb2 > 0)
                        {
                            string soA = "", soA3 = "";
                            string soA2 = "", soA4 = "";
                            for (int i = 0; i < nb2; i++)
                            {
                                soA += _varRetenu[i] + "=" + _autresRetenu[i];
                                soA += ((i == (nb2 - 1)) ? "" : ",");

                                soA3 += _varDatFin[i] + "=" + _autresDatFin[i];
                                soA3 += ((i == (nb2 - 1)) ? "" : ",");
                            }

                            soA2 = "update tb_autreRetenuEmp set " + soA + " where NumIdent=" + numIdent;
                            var manageAIE = new OleDbCommand(soA2, Conn, tr);
                            manageAIE.ExecuteNonQuery();

                            soA4 = "update tb_DateFinRetenue set " + soA3 + " where NumIdent=" + numIdent;
                            var manageAIE2 = new OleDbCommand(soA4, Conn, tr);
                            manageAIE2.ExecuteNonQuery();
                        }

                        #endregion


                        #region Table Variable- gestion_vacance( ...) // demande de conge


                        // Keeps the name and exit date in tb_VariableData in step with tb_Emp.
                        string soVariable = "update tb_VariableData set NomEmp =" + nomEmployee + ", DateSortieEmp = " + dateSortieEmp + " where CodeEmp=" + numIdent;

                        var manageVDEC = new OleDbCommand(soVariable, Conn, tr);
                        manageVDEC.ExecuteNonQuery();


                        #endregion

                        msgfAjout = "Modification effectuée avec succès...";
                    }
                    #endregion

                    #region Update multiple employé...
                    // The bulk update copies only the job, pay, service, position, affiliation and
                    // IndiceSB fields to each selected row. Identity, dates and family fields stay
                    // as they were.
                    if (laManip == 'M')
                    {
                        createdPar = "'Dernière modification Par : " + keypers.Replace("'", "''") + ", Le : " + DateTime.Now + "'";

                        int ireq = 0;
                        string soA = "";
                        foreach (DataRowView laLigne in dgListe.SelectedItems)
                        {
                            // numIdent is overwritten with each grid row's NumIdent, quotes
                            // doubled, so the key from tbCode is not used here.
                            numIdent = "'" + laLigne["NumIdent"].ToString().Replace("'", "''") + "'";
                            chaineManip = "update tb_Emp set FonctionEmp =" + fonctionEmp + ", "
                            + "GradeEmp =" + gradeEmp + ", DepartementEmp =" + departementEmp + ", StatutEmp =" + statutEmp + ", CategorieEmp =" + categorieEmp + ","
                            + "SalaireBaseEmp =" + salaireBaseEmp + ", PrimeEmp =" + primeEmp + ", IndLogEmp =" + primeLog + ", IndTransEmp =" + primeTransp + ",IndExpatEmp =" + primeExpat + ", IndRespEmp =" + primeResp + ",AvNature =" + avNat + ",AutreInd1 =" + autreInd1 + ",AutreInd2 =" + autreInd2 + ",AutreInd3 =" + autreInd3 + "," + "AutreInd4 =" + autreInd4 + ",AutreInd5 =" + autreInd5 + ","
                            + "ServiceEmp=" + serviceEmp + ",NatServiceEmp=" + natServiceEmp + ",LocalEmp=" + localEmp + ",EchelonEmp=" + echelonEmp + ",PositionEmp=" + posiEmp + ",AffiliationEmp=" + affiliatEmp + ",IndiceSB=" + indiceSB + ",ModifiedPar =" + createdPar +
                            " where NumIdent =" + numIdent;

                            #region AUTRES INDEMNITES  MAJ des autres indemnités

                            // ireq doubles as a flag. ReccupereData runs for the first row and its
                            // count is reused for the following rows. If that count is 0,
                            // ReccupereData runs again for every row and no allowance update is
                            // sent.
                            if (ireq == 0)
                            {
                                ReccupereData();
                                ireq = _autresIndem.Length;
                            }
                            if (ireq > 0)
                            {
                                string soA2 = "";
                                for (int i = 0; i < ireq; i++)
                                {
                                    soA2 += _varIndem[i] + "=" + _autresIndem[i];
                                    soA2 += ((i == (ireq - 1)) ? "" : ",");
                                }
                                soA = "update tb_autreIndemEmp set " + soA2 + " where NumIdent=" + numIdent;

                                var manageAIE = new OleDbCommand(soA, Conn, tr);
                                manageAIE.ExecuteNonQuery();
                            }
                            #endregion

                            //Mise à jour globale des champ sélectionnées

                            var manageM = new OleDbCommand(chaineManip, Conn, tr);
                            // Each selected row's tb_Emp update runs here, inside the loop. After
                            // the loop chaineManip still holds the last row's statement, which the
                            // final execute runs once more. With no row selected chaineManip stays
                            // empty, and that execute has no command text and throws into the
                            // outer catch.
                            manageM.ExecuteNonQuery();
                        }
                        msgfAjout = "Modification effectuée avec succès...";
                    }
                    #endregion
                }


                #endregion

                #region Setup de modif de salaire
                // This inner try guards only the change log. A failure here shows an alert and
                // execution continues, so the tb_Emp statement still runs and is committed,
                // together with any log rows inserted before the failure.
                try
                {
                    // _vlFiniMfied captures the raw text of the twelve pay boxes; its last three
                    // slots are null and are not compared. Each slot is compared with the same
                    // slot of _vlInitMfied and labelled with _nomModified.
                    if (laManip == 'U')
                    {
                        //On sauvegarde les nouvelles données
                        _vlFiniMfied = new string[] { tbSalaireBase.Text, tbPrime.Text, tbPrimeLog.Text, tbPrimeTransp.Text, tbPrimeExpat.Text, tbPrimeResp.Text, tbNature.Text, tbAutre1.Text, tbAutre2.Text, tbAutre3.Text, tbAutre4.Text, tbAutre5.Text, null, null, null };
                        float val1, val2;

                        string idNumberModif = "";
                        // The employee label in the log is name, first name and matricule in
                        // brackets, for example 'N P [M01]'.
                        string nomEmpModif = tbNom.Text + " " + tbPrenomEmp.Text + " [" + tbMatricule.Text + "]";
                        string qttgf = "";
                        for (int i = 0; i < 12; i++) // On ne prend pas en compte Prime assurance
                        {
                            // float.Parse uses the current culture, unlike ValeurNumeriqueSql, and
                            // throws on an empty box or a null entry; the catch then ends the log
                            // at that slot. In a comma culture "1500" and "1500,0" compare equal
                            // and are not logged.
                            val1 = float.Parse(_vlInitMfied[i]);
                            val2 = float.Parse(_vlFiniMfied[i]);
                            if (val1 != val2)
                            {
                                // The log key is the current ticks followed by random_num(100);
                                // for example, ticks 123 and suffix 7 give '1237'. The amounts are
                                // written with InvariantCulture, so they use a point. The insert
                                // has no column list, so the values must follow the table's column
                                // order.
                                idNumberModif = "'" + DateTime.Now.Ticks + "" + random_num(100) + "'";
                                qttgf = "insert into tb_SuiviModif values(" + idNumberModif + ", '" + keypers.Replace("'", "''") + "','" + DateTime.Now + "','" + nomEmpModif.Replace("'", "''") + "','" + _nomModified[i] + "'," + val1.ToString(CultureInfo.InvariantCulture) + "," + val2.ToString(CultureInfo.InvariantCulture) + ",1,0,0,0,0,0,'')";
                                var manageMSM = new OleDbCommand(qttgf, Conn, tr);
                                manageMSM.ExecuteNonQuery();
                            }
                        }
                    }
                }
                catch (Exception _pb)
                {
                    MessageBox.Show("Alerte Modification données \n" + _pb.Message);
                }
                #endregion Setup de modif de salaire

                // The tb_Emp statement runs last, after the dependent deletes, inserts or updates
                // and after the change log.
                var manage = new OleDbCommand(chaineManip, Conn, tr);
                manage.ExecuteNonQuery();
                // Commit and Close are reached only when every statement above succeeded;
                // otherwise the outer catch closes the connection.
                tr.Commit();
                Conn.Close();
                #endregion

            }
            catch (Exception ptsObs)
            {
                // Closing without Commit leaves the transaction uncommitted, so none of the
                // statements above are kept. msgfAjout is replaced with a hint about data types.
                Conn.Close();
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                // The exception message is joined to the text without any separator.
                MessageBox.Show(ptsObs.Message
                 + "Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...",
                "Salaire+ : Mise à jour base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Normalises a number already written with a point. NumberStyles.Float allows surrounding
        /// spaces, a leading sign, a decimal point and an exponent, but no thousands separator; for
        /// example, " -12.50 " gives -12.50 and "1e3" gives 1000. An empty or non-numeric string
        /// throws FormatException. The invariant output keeps the point whatever the machine
        /// culture.
        /// </summary>
        private static string ValeurNumeriqueSql(string texte)
        {
            return decimal.Parse(texte, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Random suffix, from 0 to max - 1, added to the ticks of a tb_SuiviModif key.
        /// </summary>
        private int random_num(int max)
        {
            // With 100 as max, the suffix adds one or two digits to the tb_SuiviModif key.
            return _aleat.Next(max);
        }








    }
}
