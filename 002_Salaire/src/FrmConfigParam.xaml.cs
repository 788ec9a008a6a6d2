/*
 * Saves one tab of the configuration window to the OLE DB database. ManipConfig reads that tab's
 * controls, turns them into SQL literals and writes them through one transaction on the shared
 * connection Conn. Each tab number writes its own tables, such as tb_Param, tb_Config_GRH,
 * tb_TauxImpot, tb_Employe, tb_Nomenclature, tb_ConfFMedoc and tb_AutresParam. Some tabs run extra
 * statements right away and leave their last statement in _requete. The shared flag _newOn picks
 * insert or update on tabs 1, 3 and 5, and makes tab 2 skip its tax brackets. The message for the
 * user is left in msgfAjout on success and on failure, and two varsGlobe flags are refreshed after
 * a successful commit.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Data.OleDb;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Data;
using Winforms = System.Drawing;


namespace Salaire_
{
	public partial class ConfigParam : Window
    {
		#region Manip général sur la configuration par tab
		/// <summary>
		/// Writes the controls of tab _tab (0 to 6) to the database. Each value becomes part of a
		/// SQL text. Text fields are wrapped in single quotes with every quote doubled, so O'Neil
		/// becomes 'O''Neil'. Numeric fields only have their comma changed into a dot, so 12,5
		/// becomes 12.5, and they go in unquoted. A numeric box left empty or holding letters
		/// therefore yields invalid SQL and ends in the catch below. Any other _tab value leaves
		/// _requete empty; the final ExecuteNonQuery then throws, which also ends in the catch.
		/// </summary>
		public void ManipConfig(int _tab)
		{
			// Everything runs in one try, so any failure, from an SQL error to a checkbox state,
			// closes the connection. The failure becomes a message in msgfAjout instead of
			// reaching the caller.
			try
			{
				// Conn is a shared field: its connection string is set again and it is opened on
				// each call, so it must have been closed when the previous call ended, which both
				// the success path and the catch do. The transaction _trans is passed to every
				// command below, and all statements of one call become durable together at Commit.
				Conn.ConnectionString = StrConn; Conn.Open(); OleDbTransaction _trans = Conn.BeginTransaction();
				// _requete holds the statement the tab wants run last. Tabs that need several
				// statements execute the earlier ones at once and leave only the last one here.
				String _requete = "";
				///PLUSIEURS REQUETES PASSEES SUIVANT LE TABITEM SELECTIONNE
				/// AU CAS OU ILY A BESOIN D'AVOIR PLSIEURS TABITEM
				/// SANS ALLER A LA LIGNE, JE DECLENCHE UN INDIQUE QUI VA DIRE SI _REQUETE 
				/// N'EST PAS VIDE ON ajotue UNE , SINON ON NE LA CHARGE PAS. 
				/// ON DECLARE UNE REQUTE DYNAMIQUE
				/// 
				/// 
				/// 
				/// TAB 0
					if (_tab == 0)
					{
						// Tab 0 is a single update of the company identity, contacts, bank
						// accounts, signatories and logo paths. Every column is written as quoted
						// text. The where clause targets the tb_Param row whose FactureInitiale is
						// 'FC000', the same row that tab 6 updates.
						_requete = _requete + "update tb_Param set " 
							+ "NomSociete='" + tbNomSociete.Text.Replace("'", "''") + "'"
							+ ", RaisonSocial='" + cbRaisonSociale.Text.Replace("'", "''") + "'"
							+ ", LogoSociete='" + tbCheminLogo.Text.Replace("'", "''") + "'"
							+ ", AdresseSociete='" + tbAdresse.Text.Replace("'", "''") + "'"
							+ ", BPSociete='" + tbBP.Text.Replace("'", "''") + "'"
							+ ", VilleSociete='" + tbVille.Text.Replace("'", "''") + "'"
							+ ", PaysSociete='" + tbPays.Text.Replace("'", "''") + "'"
							+ ", Tel1Societe='" + tbTel1.Text.Replace("'", "''") + "'"
							+ ", Tel2Societe='" + tbTel2.Text.Replace("'", "''") + "'"
							+ ", FaxSociete='" + tbFax.Text.Replace("'", "''") + "'"
							+ ", GSMSociete='" + tbGSM.Text.Replace("'", "''") + "'"
							+ ", EmailSociete='" + tbEmail.Text.Replace("'", "''") + "'"
							+ ", SiteWebSociete='" + tbSite.Text.Replace("'", "''") + "'"
							+ ", RegistreComSociete='" + tbRCCM.Text.Replace("'", "''") + "'"
							+ ", NifSociete='" + tbNif.Text.Replace("'", "''") + "'"
							+ ", CompteBankSociete='" + tbCompteBank.Text.Replace("'", "''") + "'"
							+ ", CompteBank2='" + tbCompteBank2.Text.Replace("'", "''") + "'"
							+ ", CompteBank3='" + tbCompteBank3.Text.Replace("'", "''") + "'"
							+ ", CompteBank4='" + tbCompteBank4.Text.Replace("'", "''") + "'"
							+ ", TextVirement='" + tbTextVirement.Text.Replace("'", "''") + "'"
							+ ", PreparePar='" + tbPreparePar.Text.Replace("'", "''") + "'"
							+ ", StPreparePar='" + tbStPreparePar.Text.Replace("'", "''") + "'"
							+ ", SignPreparePar='" + tbSignPreparePar.Text.Replace("'", "''") + "'"
							+ ", RevuPar='" + tbRevuPar.Text.Replace("'", "''") + "'"
							+ ", StRevuPar='" + tbStRevuPar.Text.Replace("'", "''") + "'"
							+ ", SignRevuPar='" + tbSignRevuPar.Text.Replace("'", "''") + "'"
							+ ", AprouvPar1='" + tbAprouvPar1.Text.Replace("'", "''") + "'"
							+ ", StAprouvPar1='" + tbStAprouvPar1.Text.Replace("'", "''") + "'"
							+ ", SignAprouvPar1='" + tbSignAprouvPar1.Text.Replace("'", "''") + "'"
							+ ", AprouvPar2='" + tbAprouvPar2.Text.Replace("'", "''") + "'"
							+ ", StAprouvPar2='" + tbStAprouvPar2.Text.Replace("'", "''") + "'"
							+ ", SignAprouvPar2='" + tbSignAprouvPar2.Text.Replace("'", "''") + "'"
							///PREPARER 			StPreparePar -- SignPreparePar 
							///VERIFIER			StRevuPar -- SignRevuPar

							///APPROUVER 1 		StAprouvPar1 --
							///APPROUVER 2			StAprouvPar2  
							+ ", logoDGI='" + tblogoDGI.Text.Replace("'", "''") + "'"
							+ ", LogoCNSS='" + tbLogoCNSS.Text.Replace("'", "''") + "'"
							+ ", LogoPays='" + tbLogoPays.Text.Replace("'", "''") + "'"
							+ ", SecuSociete='" + tbSecu.Text.Replace("'", "''")
							+ "' where FactureInitiale ='FC000'";
							// msgfAjout is a shared field read after the call. If a later step of
							// this call fails, the catch replaces this text with the error.
							msgfAjout = "Les infos sur votre société sont validées avec succès";
					}
				/// TAB 1
					if (_tab == 1)
					{
						// Tab 1 prepares each value as a ready SQL literal: text quoted and
						// escaped, flags as 1 or 0, numbers with a dot decimal. The insert and
						// update below then only concatenate them.
						String Exercice = "'" + tbExercice.Text.Replace("'", "''") + "'";
						/// DEMILITER DUREE EXO SUIVANT MOIS OU ANNEE
						String duree = tbDureeExo.Text;
						// The date pickers' displayed text is stored as quoted text, in whatever
						// format the pickers show it.
						String dateDebutExo = "'" + dPDebutExo.Text.Replace("'", "''") + "'";
						String dateFinExo = "'" + dPFinExo.Text.Replace("'", "''") + "'";
						String pays = "'" + cbPays.Text.Replace("'", "''") + "'";
						String CompteSB = "'" + tbCompteSB.Text.Replace("'", "''") + "'";
						String ComptePrime = "'" + tbComptePrime.Text.Replace("'", "''") + "'";
						String CompteIndem = "'" + tbCompteIndem.Text.Replace("'", "''") + "'";
						String CompteHeure = "'" + tbCompteHeure.Text.Replace("'", "''") + "'";
						String CompteAutreAvan = "'" + tbCompteAutreAvan.Text.Replace("'", "''") + "'";
						String CompteAvance = "'" + tbCompteAvance.Text.Replace("'", "''") + "'";
						String CompteSecu = "'" + tbCompteSecu.Text.Replace("'", "''") + "'";
						String CompteImpot = "'" + tbCompteImpot.Text.Replace("'", "''") + "'";
						String NomSB = "'" + tbNomSB.Text.Replace("'", "''") + "'";
						// IsChecked is a nullable bool. Comparing it with true maps both false and
						// the undetermined state to 0.
						String isPrimeAnc = ckbisPrimeAnc.IsChecked == true ? "1" : "0";
						// Rates and amounts go in unquoted, with only the comma replaced. An empty
						// box leaves nothing between two commas of the statement, and the command
						// then fails.
						String TauxMajoration = tbTauxMajoration.Text.Replace(",", ".");
						String NomPrime = "'" + tbNomPrime.Text.Replace("'", "''") + "'";
						String isImpPrime = ckbisImpPrime.IsChecked == true ? "1" : "0";
						String isCtzPrime = ckbisCtzPrime.IsChecked == true ? "1" : "0";
						String NomIndemL = "'" + tbNomIndemL.Text.Replace("'", "''") + "'";
						String isImpIdemL = ckbisImpIdemL.IsChecked == true ? "1" : "0";
						String isCtzIdemL = ckbisCtzIdemL.IsChecked == true ? "1" : "0";
						String NomIndemT = "'" + tbNomIndemT.Text.Replace("'", "''") + "'";
						String isImpIdemT = ckbisImpIdemT.IsChecked == true ? "1" : "0";
						String isCtzIdemT = ckbisCtzIdemT.IsChecked == true ? "1" : "0";
						String NomIndemR = "'" + tbNomIndemR.Text.Replace("'", "''") + "'";
						String isImpIdemR = ckbisImpIdemR.IsChecked == true ? "1" : "0";
						String isCtzIdemR = ckbisCtzIdemR.IsChecked == true ? "1" : "0";
						String NomIndemI = "'" + tbNomIndemI.Text.Replace("'", "''") + "'";
						String isImpIdemI = ckbisImpIdemI.IsChecked == true ? "1" : "0";
						String isCtzIdemI = ckbisCtzIdemI.IsChecked == true ? "1" : "0";
						String NomIndemE = "'" + tbNomIndemE.Text.Replace("'", "''") + "'";
						String isImpIdemE = ckbisImpIdemE.IsChecked == true ? "1" : "0";
						String isCtzIdemE = ckbisCtzIdemE.IsChecked == true ? "1" : "0";
						String NomIndemA = "'" + tbNomIndemA.Text.Replace("'", "''") + "'";
						String isImpIdemA = ckbisImpIdemA.IsChecked == true ? "1" : "0";
						String isCtzIdemA = ckbisCtzIdemA.IsChecked == true ? "1" : "0";
						String NomIndemU = "'" + tbNomIndemU.Text.Replace("'", "''") + "'";
						String isImpIdemU = ckbisImpIdemU.IsChecked == true ? "1" : "0";
						String isCtzIdemU = ckbisCtzIdemU.IsChecked == true ? "1" : "0";
						String NomHeureSup1 = "'" + tbNomHeureSup1.Text.Replace("'", "''") + "'";
						String isImpHeureSup = ckbisImpHeureSup.IsChecked == true ? "1" : "0";
						String isCtzHeureSup = ckbisCtzHeureSup.IsChecked == true ? "1" : "0";
						String NomHeureSup2 = "'" + tbNomHeureSup2.Text.Replace("'", "''") + "'";
						String NomHeureSup3 = "'" + tbNomHeureSup3.Text.Replace("'", "''") + "'";
						String NomHeureSup4 = "'" + tbNomHeureSup4.Text.Replace("'", "''") + "'";
						String NomAutreAvan1 = "'" + tbNomAutreAvan1.Text.Replace("'", "''") + "'";
						String isImpAvan1 = ckbisImpAvan1.IsChecked == true ? "1" : "0";
						String isCtzAvan1 = ckbisCtzAvan1.IsChecked == true ? "1" : "0";
						String NomAutreAvan2 = "'" + tbNomAutreAvan2.Text.Replace("'", "''") + "'";
						String isImpAvan2 = ckbisImpAvan2.IsChecked == true ? "1" : "0";
						String isCtzAvan2 = ckbisCtzAvan2.IsChecked == true ? "1" : "0";
						String NomAvance = "'" + tbNomAvance.Text.Replace("'", "''") + "'";
						String NomAutreRetenu1 = "'" + tbNomAutreRetenu1.Text.Replace("'", "''") + "'";
						String NomAutreRetenu2 = "'" + tbNomAutreRetenu2.Text.Replace("'", "''") + "'";
						String NomCotiz = "'" + tbNomCotiz.Text.Replace("'", "''") + "'";
						String NomImpo = "'" + tbNomImpo.Text.Replace("'", "''") + "'";
						String TauxCotizSal = tbTauxCotizSal.Text.Replace(",", ".");
						String TauxCotizPat = tbTauxCotizPat.Text.Replace(",", ".");
						String MonantCotizMax = tbMonantCotizMax.Text.Replace(",", ".");
						String NomCotiz2 = "'" + tbNomCotiz2.Text.Replace("'", "''") + "'";
						String NomImpo2 = "'" + tbNomImpo2.Text.Replace("'", "''") + "'";
						String TauxCotizSal2 = tbTauxCotizSal2.Text.Replace(",", ".");
						String TauxCotizPat2 = tbTauxCotizPat2.Text.Replace(",", ".");
						String MonantCotizMax2 = tbMonantCotizMax2.Text.Replace(",", ".");
						String NomCotiz3 = "'" + tbNomCotiz3.Text.Replace("'", "''") + "'";
						String NomImpo3 = "'" + tbNomImpo3.Text.Replace("'", "''") + "'";
						String TauxCotizSal3 = tbTauxCotizSal3.Text.Replace(",", ".");
						String TauxCotizPat3 = tbTauxCotizPat3.Text.Replace(",", ".");
						String MonantCotizMax3 = tbMonantCotizMax3.Text.Replace(",", ".");
						String ChargeProf = tbChargeProf.Text.Replace(",", ".");
						String AbatExpat = tbAbatExpat.Text.Replace(",", ".");
						String AbatCharge0 = tbAbatCharge0.Text.Replace(",", ".");
						String AbatCharge1 = tbAbatCharge1.Text.Replace(",", ".");
						String AbatCharge2 = tbAbatCharge2.Text.Replace(",", ".");
						String AbatCharge3 = tbAbatCharge3.Text.Replace(",", ".");
						String AbatCharge4 = tbAbatCharge4.Text.Replace(",", ".");
						String AbatCharge5 = tbAbatCharge5.Text.Replace(",", ".");
						String AbatCharge6 = tbAbatCharge6.Text.Replace(",", ".");
						String AbatCharge7 = tbAbatCharge7.Text.Replace(",", ".");
						String AbatCharge8 = tbAbatCharge8.Text.Replace(",", ".");
						String AbatCharge9 = tbAbatCharge9.Text.Replace(",", ".");
						String AbatCharge10 = tbAbatCharge10.Text.Replace(",", ".");
						String AbatCharge11 = tbAbatCharge11.Text.Replace(",", ".");
						// The number of decimals is put in exactly as typed, with no quoting or
						// comma replacement.
						String PDecimal = tbDecimal.Text;
						// isLSalAbsent is always the empty text literal '' in this statement.
						String isLSalAbsent = "''";
						// The pay day text is replaced by what GoodJourPaie returns and written
						// back into the box before quoting, so the screen shows the saved value.
						tbDatePaie.Text = GoodJourPaie(tbDatePaie.Text);
						String DatePaie = "'" + tbDatePaie.Text + "'";
						String isImprAuto = ckbisImprAuto.IsChecked == true ? "1" : "0";
						String isSalCatg = ckbisSalCatg.IsChecked == true ? "1" : "0";
						String NomIndem3 = "'" + tbNomIndem3.Text.Replace("'", "''") + "'";
						String isImpIdem3 = ckbisImpIdem3.IsChecked == true ? "1" : "0";
						String isCtzIdem3 = ckbisCtzIdem3.IsChecked == true ? "1" : "0";
						String NomIndem4 = "'" + tbNomIndem4.Text.Replace("'", "''") + "'";
						String isImpIdem4 = ckbisImpIdem4.IsChecked == true ? "1" : "0";
						String isCtzIdem4 = ckbisCtzIdem4.IsChecked == true ? "1" : "0";
						String NomAutreAvan3 = "'" + tbNomAutreAvan3.Text.Replace("'", "''") + "'";
						String isImpAvan3 = ckbisImpAvan3.IsChecked == true ? "1" : "0";
						String isCtzAvan3 = ckbisCtzAvan3.IsChecked == true ? "1" : "0";
						String NomAutreRetenu3 = "'" + tbNomAutreRetenu3.Text.Replace("'", "''") + "'";
						String isCotiz1Deduc = ckbisCotiz1Deduc.IsChecked == true ? "1" : "0";
						String isCotiz2Deduc = ckbisCotiz2Deduc.IsChecked == true ? "1" : "0";
						String isCotiz3Deduc = ckbisCotiz3Deduc.IsChecked == true ? "1" : "0";
						String NomCotiz4 = "'" + tbNomCotiz4.Text.Replace("'", "''") + "'";
						String TauxCotizSal4 = tbTauxCotizSal4.Text.Replace(",", ".");
						// For the fourth contribution, an empty salary rate, employer rate or
						// ceiling becomes 0, so these optional boxes can stay blank without
						// breaking the statement.
						TauxCotizSal4 = string.IsNullOrEmpty(TauxCotizSal4) ? "0" : TauxCotizSal4;
						String TauxCotizPat4 = tbTauxCotizPat4.Text.Replace(",", ".");
						TauxCotizPat4 = string.IsNullOrEmpty(TauxCotizPat4) ? "0" : TauxCotizPat4;
						String MonantCotizMax4 = tbMonantCotizMax4.Text.Replace(",", ".");
						MonantCotizMax4 = string.IsNullOrEmpty(MonantCotizMax4) ? "0" : MonantCotizMax4;
						String isCotiz4Deduc = ckbisCotiz4Deduc.IsChecked == true ? "1" : "0";
						String isIndiceCtz1 = ckbisIndiceCtz1.IsChecked == true ? "1" : "0";
						String isIndiceCtz2 = ckbisIndiceCtz2.IsChecked == true ? "1" : "0";
						String isIndiceCtz3 = ckbisIndiceCtz3.IsChecked == true ? "1" : "0";
						String isIndiceCtz4 = ckbisIndiceCtz4.IsChecked == true ? "1" : "0";
						// The retirement value loses spaces, commas and dots before quoting, so 1
						// 960 and 1.960 are both stored as '1960'.
						String Retraite = "'" + tbRetraite.Text.Replace(" ", "").Replace(",", "").Replace(".", "") + "'";
						// Commas and dots are removed from the working days choice before it is
						// quoted.
						String JourToWork = "'" + cbJourToWork.Text.Replace(",", "").Replace(".", "") + "'";
						String isProrata = ckbisProrata.IsChecked == true ? "1" : "0";
						String isAbsOnNet = ckbisAbsOnNet.IsChecked == true ? "1" : "0";
						String affichData = ckbaffichData.IsChecked == true ? "1" : "0";
						String Autre3 = "''";
						// _newOn decides between inserting a new tb_Config_GRH row and updating
						// the row of the loaded exercise.
						if (_newOn)
						{
							// The flag is cleared before the statement even runs, so the next save
							// of this tab builds an update. If this save fails, the catch may set
							// it back.
							_newOn = false;
							// The insert lists no columns, so values are matched by position. This
							// order must follow the column order of tb_Config_GRH exactly, and
							// adding or moving a column in the table means changing this list too.
							// isLSalAbsent and Autre3 are filled with empty text.
							_requete = "insert into tb_Config_GRH values (" +
							Exercice + ", " + duree + ", " + dateDebutExo + ", " + dateFinExo + ", " + pays + ", " + CompteSB + ", " + ComptePrime + ", " + CompteIndem + ", " + CompteHeure + ", " + CompteAutreAvan + ", " + CompteAvance + ", " + CompteSecu + ", " + CompteImpot + ", " + NomSB + ", " + isPrimeAnc + ", " + TauxMajoration + ", " + NomPrime + ", " + isImpPrime + ", " + isCtzPrime + ", " + NomIndemL + ", " + isImpIdemL + ", " + isCtzIdemL + ", " + NomIndemT + ", " + isImpIdemT + ", " + isCtzIdemT + ", " + NomIndemR + ", " + isImpIdemR + ", " + isCtzIdemR + ", " + NomIndemI + ", " + isImpIdemI + ", " + isCtzIdemI + ", " + NomIndemE + ", " + isImpIdemE + ", " +	isCtzIdemE + ", " + NomIndemA + ", " + isImpIdemA + ", " + isCtzIdemA + ", " + NomIndemU + ", " + isImpIdemU + ", " + isCtzIdemU + ", " + NomHeureSup1 + ", " + isImpHeureSup + ", " + isCtzHeureSup + ", " + NomHeureSup2 + ", " + NomHeureSup3 + ", " + NomHeureSup4 + ", " + NomAutreAvan1 + ", " + isImpAvan1 + ", " + isCtzAvan1 + ", " + NomAutreAvan2 + ", " + isImpAvan2 + ", " + isCtzAvan2 + ", " +
							NomAvance + ", " + NomAutreRetenu1 + ", " +	NomAutreRetenu2 + ", " +	NomCotiz + ", " + NomImpo + ", " + TauxCotizSal + ", " +
							TauxCotizPat + ", " + MonantCotizMax + ", " + ChargeProf + ", " + AbatExpat + ", " + AbatCharge0 + ", " + AbatCharge1 + ", " + AbatCharge2 + ", " + AbatCharge3 + ", " + AbatCharge4 + ", " + AbatCharge5 + ", " + AbatCharge6 + ", " + AbatCharge7 + ", " + AbatCharge8 + ", " +
							AbatCharge9 + ", " + AbatCharge10 + ", " + AbatCharge11 + ", " + isImprAuto + ", " + PDecimal + ", " + isLSalAbsent + ", " + DatePaie + ", " +
							NomCotiz2 + ", " + NomImpo2 + ", " + TauxCotizSal2 + ", " + TauxCotizPat2 + ", " + MonantCotizMax2 + ", " +
							NomCotiz3 + ", " + NomImpo3 + ", " + TauxCotizSal3 + ", " + TauxCotizPat3 + ", " + MonantCotizMax3 + ", " +
							isSalCatg + ", " + NomIndem3 + ", " + isImpIdem3 + ", " + isCtzIdem3 + ", " +
							NomIndem4 + ", " + isImpIdem4 + ", " +	isCtzIdem4 + ", " + NomAutreAvan3 + ", " + isImpAvan3 + ", " +
							isCtzAvan3 + ", " +	NomAutreRetenu3 + ", " + isCotiz1Deduc + ", " + isCotiz2Deduc + ", " + isCotiz3Deduc + ", " +
							NomCotiz4 + ", " +	TauxCotizSal4 + ", " + TauxCotizPat4 + ", " + MonantCotizMax4 + ", " + isCotiz4Deduc + ", " +
							isIndiceCtz1 + ", " + isIndiceCtz2 + ", " +	isIndiceCtz3 + ", " +	isIndiceCtz4 + ", " + Retraite + ", " +
							JourToWork + ", " +	isProrata + ", " + isAbsOnNet + ", " + affichData + ", " + Autre3 + ") ";
						}
						else{
							// The update keys on _Exo, the exercise loaded in the form, not on the
							// Exercice box, so editing the box renames the loaded row. It writes
							// the same tab 1 values as the insert, except the twelve AbatCharge
							// amounts, PDecimal, isImprAuto, isSalCatg, the retirement and working
							// day fields, isProrata, isAbsOnNet and affichData, which tab 2 saves.
							// In this branch the pay day is written into Autre3.
							_requete = "update tb_Config_GRH set " +
							"Exercice=" + Exercice + ", DureeExo=" + duree + ", DebutExo=" + dateDebutExo +
							", FinExo=" + dateFinExo + ", Pays=" + pays + ", CompteSB=" + CompteSB + ", ComptePrime=" + ComptePrime +
							", CompteIndem=" + CompteIndem + ", CompteHeure=" + CompteHeure + ", CompteAutreAvan=" + CompteAutreAvan + ", CompteAvance=" + CompteAvance +
							", CompteSecu=" + CompteSecu + ", CompteImpot=" + CompteImpot + ", NomSB=" + NomSB + ", isPrimeAnc=" + isPrimeAnc +
							", TauxMajoration=" + TauxMajoration + ", NomPrime=" + NomPrime + ", isImpPrime=" + isImpPrime + ", isCtzPrime=" + isCtzPrime +
							", NomIndemL=" + NomIndemL + ", isImpIdemL=" + isImpIdemL + ", isCtzIdemL=" + isCtzIdemL + ", NomIndemT=" + NomIndemT +
							", isImpIdemT=" + isImpIdemT + ", isCtzIdemT=" + isCtzIdemT + ", NomIndemR=" + NomIndemR + ", isImpIdemR=" + isImpIdemR +
							", isCtzIdemR=" + isCtzIdemR + ", NomIndemI=" + NomIndemI + ", isImpIdemI=" + isImpIdemI + ", isCtzIdemI=" + isCtzIdemI +
							", NomIndemE=" + NomIndemE + ", isImpIdemE=" + isImpIdemE + ", isCtzIdemE=" + isCtzIdemE + ", NomIndemA=" + NomIndemA +
							", isImpIdemA=" + isImpIdemA + ", isCtzIdemA=" + isCtzIdemA + ", NomIndemU=" + NomIndemU + ", isImpIdemU=" + isImpIdemU +
							", isCtzIdemU=" + isCtzIdemU + ", NomHeureSup1=" + NomHeureSup1 + ", isImpHeureSup=" + isImpHeureSup + ", isCtzHeureSup=" + isCtzHeureSup +
							", NomHeureSup2=" + NomHeureSup2 + ", NomHeureSup3=" + NomHeureSup3 + ", NomHeureSup4=" + NomHeureSup4 + ", NomAutreAvan1=" +
							NomAutreAvan1 + ", isImpAvan1=" + isImpAvan1 + ", isCtzAvan1=" + isCtzAvan1 + ", NomAutreAvan2=" + NomAutreAvan2 + ", isImpAvan2=" + isImpAvan2 +
							", isCtzAvan2=" + isCtzAvan2 + ", NomAvance=" + NomAvance + ", NomAutreRetenu1=" + NomAutreRetenu1 + ", NomAutreRetenu2=" +
							NomAutreRetenu2 + ", NomCotiz=" + NomCotiz + ", NomImpo=" + NomImpo + ", TauxCotizSal=" + TauxCotizSal + ", TauxCotizPat=" + TauxCotizPat +
							", MonantCotizMax=" + MonantCotizMax + ", NomCotiz2=" + NomCotiz2 + ", NomImpo2=" + NomImpo2 + ", TauxCotizSal2=" + TauxCotizSal2 +
							", TauxCotizPat2=" + TauxCotizPat2 + ", MonantCotizMax2=" + MonantCotizMax2 + ", NomCotiz3=" + NomCotiz3 + ", NomImpo3=" + NomImpo3 +
							", TauxCotizSal3=" + TauxCotizSal3 + ", TauxCotizPat3=" + TauxCotizPat3 + ", MonantCotizMax3=" + MonantCotizMax3 + ", ChargeProf=" + ChargeProf +
							", NomIndem3=" + NomIndem3 + ", isImpIdem3=" + isImpIdem3 + ", isCtzIdem3=" + isCtzIdem3 +
							", NomIndem4=" + NomIndem4 + ", isImpIdem4=" + isImpIdem4 + ", isCtzIdem4=" + isCtzIdem4 + ", NomAutreAvan3=" + NomAutreAvan3 +
							", isImpAvan3=" + isImpAvan3 + ", isCtzAvan3=" + isCtzAvan3 + ", NomAutreRetenu3=" + NomAutreRetenu3 + ", isCotiz1Deduc=" + isCotiz1Deduc +
							", isCotiz2Deduc=" + isCotiz2Deduc + ", isCotiz3Deduc=" + isCotiz3Deduc + ", NomCotiz4=" + NomCotiz4 + ", TauxCotizSal4=" + TauxCotizSal4 +
							", TauxCotizPat4=" + TauxCotizPat4 + ", MonantCotizMax4=" + MonantCotizMax4 + ", isCotiz4Deduc=" + isCotiz4Deduc + ", isIndiceCtz1=" + isIndiceCtz1 +
							", isIndiceCtz2=" + isIndiceCtz2 + ", isIndiceCtz3=" + isIndiceCtz3 + ", isIndiceCtz4=" + isIndiceCtz4 + ", Autre3=" + DatePaie +
							", AbatExpat=" + AbatExpat + " where Exercice='" + _Exo + "'";
						}
						// The statement is only built here; it runs after all tab blocks, at the
						// shared ExecuteNonQuery near the end.
						msgfAjout = "Les paramètres sont validés avec succès";
					}

				/// TAB 2
						if (_tab == 2)
						{
							// Tab 2 updates the ten income tax brackets only when the form is not
							// in new mode. In new mode the bracket rows are left unchanged.
							if (!_newOn)
							{
								#region Tranche - Validation
								// i runs from 1 to 10 and picks the start, end and rate boxes of
								// bracket i. Bracket 3, for example, uses tbDT3, tbFT3 and tbTT3
								// and ends in where Code='3'.
								for (int i = 1; i < 11; i++)
								{
									// Any i not matched by the first nine tests falls through to
									// the tenth box, which the loop bound reaches only at i = 10.
									string DT = (i == 1) ? tbDT1.Text : (i == 2) ? tbDT2.Text : (i == 3) ? tbDT3.Text : (i == 4) ? tbDT4.Text : (i == 5) ? tbDT5.Text : (i == 6) ? tbDT6.Text : (i == 7) ? tbDT7.Text : (i == 8) ? tbDT8.Text : (i == 9) ? tbDT9.Text : tbDT10.Text;
									string FT = (i == 1) ? tbFT1.Text : (i == 2) ? tbFT2.Text : (i == 3) ? tbFT3.Text : (i == 4) ? tbFT4.Text : (i == 5) ? tbFT5.Text : (i == 6) ? tbFT6.Text : (i == 7) ? tbFT7.Text : (i == 8) ? tbFT8.Text : (i == 9) ? tbFT9.Text : tbFT10.Text;
									string IT = (i == 1) ? tbTT1.Text : (i == 2) ? tbTT2.Text : (i == 3) ? tbTT3.Text : (i == 4) ? tbTT4.Text : (i == 5) ? tbTT5.Text : (i == 6) ? tbTT6.Text : (i == 7) ? tbTT7.Text : (i == 8) ? tbTT8.Text : (i == 9) ? tbTT9.Text : tbTT10.Text;
									_requete = "update tb_TauxImpot set "
									+ " TrancheDebut =" + DT.Replace(",", ".") + ","
									+ " TrancheFin =" + FT.Replace(",", ".") + ","
									+ " TauxImpot =" + IT.Replace(",", ".")
									+ " where Code='" + i + "'";
									// Each bracket statement runs at once inside the transaction.
									// If any bracket fails, the remaining brackets and the commit
									// are skipped, and the catch closes the connection with the
									// work uncommitted.
									OleDbCommand cdl_enrego_fact = new OleDbCommand(_requete, Conn, _trans); cdl_enrego_fact.ExecuteNonQuery();
								}
							#endregion
							}
							#region Construction de la requete de validation
							// The tab 2 columns of tb_Config_GRH are read from the same boxes as
							// in tab 1, with the same quoting and comma rules.
							string AbatCharge0 = tbAbatCharge0.Text.Replace(",", ".");
							string AbatCharge1 = tbAbatCharge1.Text.Replace(",", ".");
							string AbatCharge2 = tbAbatCharge2.Text.Replace(",", ".");
							string AbatCharge3 = tbAbatCharge3.Text.Replace(",", ".");
							string AbatCharge4 = tbAbatCharge4.Text.Replace(",", ".");
							string AbatCharge5 = tbAbatCharge5.Text.Replace(",", ".");
							string AbatCharge6 = tbAbatCharge6.Text.Replace(",", ".");
							string AbatCharge7 = tbAbatCharge7.Text.Replace(",", ".");
							string AbatCharge8 = tbAbatCharge8.Text.Replace(",", ".");
							string AbatCharge9 = tbAbatCharge9.Text.Replace(",", ".");
							string AbatCharge10 = tbAbatCharge10.Text.Replace(",", ".");
							string AbatCharge11 = tbAbatCharge11.Text.Replace(",", ".");
							string PDecimal = tbDecimal.Text;
							String isLSalAbsent = "''";
							String isImprAuto = ckbisImprAuto.IsChecked == true ? "1" : "0";
							String isSalCatg = ckbisSalCatg.IsChecked == true ? "1" : "0";
							string Retraite = "'" + tbRetraite.Text.Replace(" ", "").Replace(",", "").Replace(".", "") + "'";
							string JourToWork = "'" + cbJourToWork.Text.Replace(",", "").Replace(".", "") + "'";
							String isProrata = ckbisProrata.IsChecked == true ? "1" : "0";
							String isAbsOnNet = ckbisAbsOnNet.IsChecked == true ? "1" : "0";
							String affichData = ckbaffichData.IsChecked == true ? "1" : "0";
							// The sort choice is saved as its index in quotes. With nothing
							// selected, SelectedIndex is -1 and '-1' is stored.
							string datasort = "" + "'" + cbDataSort.SelectedIndex + "'";
							// The global sort order is assigned before any statement of this call
							// runs, so it holds the new choice even if the save then fails.
							varsGlobe._lsortData = _getFonct.OrdreRHdata(cbDataSort.SelectedIndex);
							// The update is keyed on _Exo like the tab 1 update, and it sets
							// Autre3 to empty text.
							_requete = "update tb_Config_GRH set "
							+ "AbatCharge0=" + AbatCharge0 + ", AbatCharge1=" + AbatCharge1 + ", AbatCharge2=" + AbatCharge2 + ", "
							+ "AbatCharge3=" + AbatCharge3 + ", AbatCharge4=" + AbatCharge4 + ", AbatCharge5=" + AbatCharge5 + ", "
							+ "AbatCharge6=" + AbatCharge6 + ", AbatCharge7=" + AbatCharge7 + ", AbatCharge8=" + AbatCharge8 + ", "
							+ "AbatCharge9=" + AbatCharge9 + ", AbatCharge10=" + AbatCharge10 + ", AbatCharge11=" + AbatCharge11 + ", "
							+ "isImprAuto=" + isImprAuto + ", isSalCatg=" + isSalCatg + ", AnneeRetraite=" + Retraite + ", "
							+ "JourToWork=" + JourToWork + ", isProrata=" + isProrata + ", isAbsOnNet=" + isAbsOnNet + ", affichData=" + affichData + ", "
							+ "autParam=" + datasort + ", PDecimal=" + PDecimal + ", Autre3=" + isLSalAbsent + " where Exercice='" + _Exo + "'";
							#endregion
							msgfAjout = "Les données sont validés avec succès";
						}
				/// TAB 3
						if (_tab == 3)
						{
								// Tab 3 saves one user account together with its access rights.
								String Nom = "'" + tbNomUtilisateur.Text.Replace("'", "''") + "'";
								String Prenom = "'" + tbPrenom.Text.Replace("'", "''") + "'";
								String Login = "'" + tbLogin.Text.Replace("'", "''") + "'";
								// The password comes from the password box, else from the plain
								// text box, else from a fixed literal.
								String Password = !string.IsNullOrEmpty(tbPasseWord.Password.ToString()) ? tbPasseWord.Password.ToString() : !string.IsNullOrEmpty(tbPass.Text) ? tbPass.Text : "<default-password>";
								///VERIFIE SI LE PASSWORD A DEJA ETE CRYPTER
								if (Password.Length < 30)
								{
									// A value shorter than 30 characters is taken as plain text
									// and hashed. The 16-byte hash is written by BitConverter as
									// 47 characters like 0A-1B-…, and removing the dashes leaves
									// 32 uppercase hex digits. A stored hash shown in the box has
									// 32 characters, so saving again does not hash it twice, while
									// a typed password of 30 or more characters is stored as
									// typed.
									MD5 md5 = new MD5CryptoServiceProvider();
									// The bytes come from Encoding.Default, so a password with
									// non-ASCII letters gives the same hash only under the same
									// encoding.
									byte[] originalBytes = System.Text.Encoding.Default.GetBytes(Password);
									byte[] encodedBytes = md5.ComputeHash(originalBytes);
									Password = BitConverter.ToString(encodedBytes).Replace("-", "");
								}						
								// The final value, hashed or not, is then quoted with its quotes
								// doubled.
								Password = "'" + Password.Replace("'", "''") + "'";
								String Privilege = "'" + cbPrivilege.Text.Replace("'", "''") + "'";
								String AcesConf = ckbConf.IsChecked == true ? "1" : "0";
								String AcesPriv = ckbPrivi.IsChecked == true ? "1" : "0";
								String AcesGesP = ckbGesPaie.IsChecked == true ? "1" : "0";
								String AcesTraitS = ckbTraitS.IsChecked == true ? "1" : "0";
								String AcesContrat = ckbContrat.IsChecked == true ? "1" : "0";
								String AcesCV = ckbCV.IsChecked == true ? "1" : "0";
								String AcesSuivi = ckbSuivi.IsChecked == true ? "1" : "0";
								String AcesSalaire = ckbSalaire.IsChecked == true ? "1" : "0";
								String AcesAvantage = ckbAvantage.IsChecked == true ? "1" : "0";
								String AcesAvance = ckbAvance.IsChecked == true ? "1" : "0";
								String AcesFraisEcri = ckbFraisEcri.IsChecked == true ? "1" : "0";
								String AcesFraisLect = ckbFraisLect.IsChecked == true ? "1" : "0";
								String AcesAjoutP = ckbAjout.IsChecked == true ? "1" : "0";
								String AcesModifP = ckbModif.IsChecked == true ? "1" : "0";
								String AcesImpoP = ckbToast.IsChecked == true ? "1" : "0";
								// sticker2 keeps the raw filter text, quoted; sticker1 becomes the
								// SQL condition derived from it.
								String sticker2 = "'" + tbTypeData.Text.Replace("'", "''") + "'";
								String sticker1 = "";
								// When the filter box is empty, sticker1 stays empty and is stored
								// as ''.
								if (!string.IsNullOrEmpty(tbTypeData.Text))
								{
									// A privilege text starting with Aut takes the filter text
									// exactly as typed, as a ready condition.
									if (cbPrivilege.Text.StartsWith("Aut"))
									{
										sticker1 = tbTypeData.Text;
									}else{
										// For Cod, Mat, Loc, Dep and Cat the text becomes a LIKE
										// on the matching employee column. A leading ! turns it
										// into NOT LIKE, and every ! in the text is removed. With
										// a Dep… privilege and the text !DG%, the result is
										// DepartementEmp not like 'DG%'. Any other privilege
										// prefix leaves sticker1 empty.
										if (cbPrivilege.Text.StartsWith("Cod"))
										{
											sticker1 = !tbTypeData.Text.StartsWith("!") ? "NumIdent like '" + tbTypeData.Text + "'" : "NumIdent not like '" + tbTypeData.Text.Replace("!", "") + "'";
										}
										if (cbPrivilege.Text.StartsWith("Mat"))
										{
											sticker1 = !tbTypeData.Text.StartsWith("!") ? "NumMatricule like '" + tbTypeData.Text + "'" : "NumMatricule not like '" + tbTypeData.Text.Replace("!", "") + "'";
										}
										if (cbPrivilege.Text.StartsWith("Loc"))
										{
											sticker1 = !tbTypeData.Text.StartsWith("!") ? "LocalEmp like '" + tbTypeData.Text + "'" : "LocalEmp not like '" + tbTypeData.Text.Replace("!", "") + "'";
										}
										if (cbPrivilege.Text.StartsWith("Dep"))
										{
											sticker1 = !tbTypeData.Text.StartsWith("!") ? "DepartementEmp like '" + tbTypeData.Text + "'" : "DepartementEmp not like '" + tbTypeData.Text.Replace("!", "") + "'";
										}
										if (cbPrivilege.Text.StartsWith("Cat"))
										{
											sticker1 = !tbTypeData.Text.StartsWith("!") ? "CategorieEmp like '" + tbTypeData.Text + "'" : "CategorieEmp not like '" + tbTypeData.Text.Replace("!", "") + "'";
										}
									}								}
								// The whole condition is escaped as one text literal: 'DG%' inside
								// it is stored as ''DG%'' within the outer quotes, and the column
								// gives back the plain condition.
								sticker1 = "'" + sticker1.Replace("'", "''") + "'";
								// _newOn again picks between insert and update; an insert clears
								// it, so the next save updates.
								if (_newOn)
								{
										_newOn = false;
										// The insert names its columns, so the values only need to
										// follow this list. The value of ckbToast goes into column
										// AcesCA.
										_requete = "insert into tb_Employe( NomEmploye, PrenomEmploye, LoginEmploye, PassEmploye, PrivilegeEmploye, AcesConf, AcesPriv, AcesGesP, AcesTraitS, AcesContrat, AcesCV, AcesSuivi, AcesSalaire, AcesAvantage, AcesFraisEcri, AcesFraisLect, AcesAjoutP, AcesModifP, AcesCA, Sticker1, Sticker2, AcesAvance  ) values ("
												 + Nom + ", " +	Prenom + ", " +	Login + ", " +	Password + ", " +	Privilege + ", " +	AcesConf + ", " + AcesPriv + ", " + AcesGesP + ", " + AcesTraitS + ", " + AcesContrat + ", " +
												 AcesCV + ", " + AcesSuivi + ", " +	AcesSalaire + ", " + AcesAvantage + ", " + AcesFraisEcri + ", " + AcesFraisLect + ", " + AcesAjoutP + ", " + AcesModifP + ", " + AcesImpoP + ", " +
												 sticker1 + ", " + sticker2 + ", " + AcesAvance +
												  ") ";
									}else{
										// The row is found by the login typed in the form.
										// Changing the login of an existing user therefore matches
										// no row and updates nothing.
										_requete = "update tb_Employe set "
										+ "NomEmploye=" + Nom + ", PrenomEmploye=" + Prenom + ", LoginEmploye=" + Login + ", PassEmploye=" + Password + ", PrivilegeEmploye=" + Privilege + ", "
										+ "AcesConf=" + AcesConf + ", AcesPriv=" + AcesPriv + ", AcesGesP=" + AcesGesP + ", AcesTraitS=" + AcesTraitS + ", AcesContrat=" + AcesContrat + ", AcesCV=" + AcesCV + ", AcesSuivi=" + AcesSuivi + ", AcesSalaire=" + AcesSalaire + ", AcesAvantage=" + AcesAvantage + ", "
										+ "AcesFraisEcri=" + AcesFraisEcri + ", AcesFraisLect=" + AcesFraisLect + ", AcesAjoutP=" + AcesAjoutP + ", AcesModifP=" + AcesModifP + ", AcesCA=" + AcesImpoP + ", "
										+ "Sticker1=" + sticker1 + ", Sticker2=" + sticker2 + ", AcesAvance=" + AcesAvance
										+ " where LoginEmploye=" + Login + "";
									}
								msgfAjout = "Les privilèges des utilisateurs sont validés avec succès";
					}
				/// TAB 4
						if (_tab == 4)
						{
							// Tab 4 first writes the convention text to the loaded exercise row.
							// This runs at once, inside the transaction.
							String Convention = "'" + tbConvention.Text.Replace("'", "''") + "'";
							String _requete4 = "update tb_Config_GRH set Convention=" + Convention + " where Exercice='" + _Exo + "'";
							OleDbCommand _cd4 = new OleDbCommand(_requete4, Conn, _trans);_cd4.ExecuteNonQuery();
							#region Nomenclature du projet
							// The cost nomenclature update has its own try. An error there is
							// shown in a message box, and the method goes on to the next statement
							// instead of leaving through the outer catch, so msgfAjout still
							// reports success.
							try
							{
								#region Nomenclautre
								// Every value, including Pourcentage, is saved as quoted text. The
								// target is the row whose CodeNomenc is 'NYB'.
								_requete = "update tb_ccoutNomenc set "
									+ "Projet= '" + tbProjet.Text.Replace("'", "''") + "'"
									+ ", Pourcentage= '" + tbPourcentage.Text.Replace("'", "''") + "'"
									+ ", Code0= '" + tbCode0.Text.Replace("'", "''") + "'"
									+ ", Code1= '" + tbCode1.Text.Replace("'", "''") + "'"
									+ ", Code2= '" + tbCode2.Text.Replace("'", "''") + "'"
									+ ", Code3= '" + tbCode3.Text.Replace("'", "''") + "'"
									+ ", Code4= '" + tbCode4.Text.Replace("'", "''") + "'"
									+ ", Code5= '" + tbCode5.Text.Replace("'", "''") + "'"
									+ ", Code6= '" + tbCode6.Text.Replace("'", "''") + "'"
									+ ", Code7= '" + tbCode7.Text.Replace("'", "''") + "'"
									+ ", Code8= '" + tbCode8.Text.Replace("'", "''") + "'"
									+ ", Code9= '" + tbCode9.Text.Replace("'", "''")
									+ "' where CodeNomenc='NYB'";
								#endregion
								// This command still runs on the shared connection and
								// transaction, so it is committed or dropped with the rest.
								OleDbCommand _cd400 = new OleDbCommand(_requete, Conn, _trans);_cd400.ExecuteNonQuery();
							}catch (Exception EDB) { MessageBox.Show(EDB.Message); }
							#endregion
							#region Params pour Edition et autres occurence
							////03/10/2014 NOUS ALLONS ENGLOBER TOUTES LES AUTRES REQUETES DE L'AUTRE
							/// CCB_RHAUTRE_CONFIG_TOUCH ICI PARCE QUE LE BOUTON D'ENREGISTREMENT
							/// OCCASIONNE LE MANIP_GENERALE(), ET TOUT SE TROUVE AU MÊME ENDROIT
							_requete = "update tb_Nomenclature set AffSecu='" + tbAffSecu.Text.Replace("'", "''")
								+ "', AffPrime='" + tbAffPrime.Text.Replace("'", "''")
								+ "', AffIndemL='" + tbAffIndemL.Text.Replace("'", "''")
								+ "', AffIndemT='" + tbAffIndemT.Text.Replace("'", "''")
								+ "', AffIndemR='" + tbAffIndemR.Text.Replace("'", "''")
								+ "', AffIndemI='" + tbAffIndemI.Text.Replace("'", "''")
								+ "', AffIndemE='" + tbAffIndemE.Text.Replace("'", "''")
								+ "', AffIndemA='" + tbAffIndemA.Text.Replace("'", "''")
								+ "', AffIndemU='" + tbAffIndemU.Text.Replace("'", "''")
								+ "', AffHeureSup1='" + tbAffHeureSup1.Text.Replace("'", "''")
								+ "', AffHeureSup2='" + tbAffHeureSup2.Text.Replace("'", "''")
								+ "', AffHeureSup3='" + tbAffHeureSup3.Text.Replace("'", "''")
								+ "', AffHeureSup4='" + tbAffHeureSup4.Text.Replace("'", "''")
								+ "', AffAutreAvan1='" + tbAffAutreAvan1.Text.Replace("'", "''")
								+ "', AffAutreAvan2='" + tbAffAutreAvan2.Text.Replace("'", "''")
								+ "', AffAvance='" + tbAffAvance.Text.Replace("'", "''")
								+ "', AffAutreRetenu1='" + tbAffAutreRetenu1.Text.Replace("'", "''")
								+ "', AffAutreRetenu2='" + tbAffAutreRetenu2.Text.Replace("'", "''")
								+ "', AffAssurance='" + tbAffAssurance.Text.Replace("'", "''")
								+ "', AffCTauxEmpP1='" + tbAffCTauxEmpP1.Text.Replace("'", "''")
								+ "', AffCTauxEmpP2='" + tbAffCTauxEmpP2.Text.Replace("'", "''")
								+ "', AffCTauxEmpP3='" + tbAffCTauxEmpP3.Text.Replace("'", "''")
								+ "', AffCRetenuEmpP1='" + tbAffCRetenuEmpP1.Text.Replace("'", "''")
								+ "', AffCRetenuEmpP2='" + tbAffCRetenuEmpP2.Text.Replace("'", "''")
								+ "', AffCRetenuEmpP3='" + tbAffCRetenuEmpP3.Text.Replace("'", "''")
								+ "', AffCTauxPatP1='" + tbAffCTauxPatP1.Text.Replace("'", "''")
								+ "', AffCTauxPatP2='" + tbAffCTauxPatP2.Text.Replace("'", "''")
								+ "', AffCTauxPatP3='" + tbAffCTauxPatP3.Text.Replace("'", "''")
								+ "', AffCRetenuPatP1='" + tbAffCRetenuPatP1.Text.Replace("'", "''")
								+ "', AffCRetenuPatP2='" + tbAffCRetenuPatP2.Text.Replace("'", "''")
								+ "', AffCRetenuPatP3='" + tbAffCRetenuPatP3.Text.Replace("'", "''")
								+ "', AffITSTauxP1='" + tbAffITSTauxP1.Text.Replace("'", "''")
								+ "', AffITSRetenuEmpP1='" + tbAffITSRetenuEmpP1.Text.Replace("'", "''")
								+ "', AffITSTauxP2='" + tbAffITSTauxP2.Text.Replace("'", "''")
								+ "', AffITSRetenuEmpP2='" + tbAffITSRetenuEmpP2.Text.Replace("'", "''")
								+ "', AffITSTauxP3='" + tbAffITSTauxP3.Text.Replace("'", "''")
								+ "', AffITSRetenuEmpP3='" + tbAffITSRetenuEmpP3.Text.Replace("'", "''")
								+ "', AffAutre1=''"
								+ ", AffIndem3='" + tbAffIndem3.Text.Replace("'", "''")
								+ "', AffIndem4='" + tbAffIndem4.Text.Replace("'", "''")
								+ "', AffAutreAvan3='" + tbAffAutreAvan3.Text.Replace("'", "''")
								+ "', AffAutreRetenu3='" + tbAffAutreRetenu3.Text.Replace("'", "''")
								+ "', AffAutreRetenu4='" + tbAffAutreRetenu4.Text.Replace("'", "''")
								+ "', AffCRetenuEmpP4='" + tbAffCRetenuEmpP4.Text.Replace("'", "''")
								+ "', AffCTauxEmpP4='" + tbAffCTauxEmpP4.Text.Replace("'", "''")
								+ "', AffCRetenuPatP4='" + tbAffCRetenuPatP4.Text.Replace("'", "''")
								+ "', AffCTauxPatP4='" + tbAffCTauxPatP4.Text.Replace("'", "''")
								+ "', AffAutre2=''"
								+ ", AffAutre3=''"
								+ ";";
							// The tb_Nomenclature update left in _requete has no where clause, so
							// it applies to every row, and it fills AffAutre1, AffAutre2 and
							// AffAutre3 with empty text. It runs after the two earlier tab 4
							// statements.
							msgfAjout = "Les autres données sont validés avec succès";
							#endregion
						}
				/// TAB 5
						if (_tab == 5)
						{
							// Tab 5 keeps any message already held in msgfAjout and uses the
							// default text only when it is empty.
							msgfAjout = string.IsNullOrEmpty(msgfAjout) ? "Les données sont validés avec succès" : msgfAjout;
							String isBenefReel = ckbisBenefReel.IsChecked == true ? "1" : "0";
							String BudgetAnnee = tbBudgetAnnee.Text.Replace(",", ".");
							// An empty budget or provision becomes 0, so the unquoted value still
							// forms valid SQL.
							BudgetAnnee = BudgetAnnee != "" ? BudgetAnnee : "0";
							String ProvisionIndAnneeP = tbProvisionIndAnneeP.Text.Replace(",", ".");
							ProvisionIndAnneeP = ProvisionIndAnneeP != "" ? ProvisionIndAnneeP : "0";
							String ProvisionIndAnneeM = tbProvisionIndAnneeM.Text.Replace(",", ".");
							ProvisionIndAnneeM = ProvisionIndAnneeM != "" ? ProvisionIndAnneeM : "0";
							// The year code is escaped here and quoted when the statement is
							// built.
							String CodeAnnee = tbCodeAnnee.Text.Replace("'", "''");
							if (_newOn)
							{
								_newOn = false;
								// The insert names its five columns; the budget and the two
								// provisions go in unquoted, and the flag as 1 or 0.
								_requete = "insert into tb_ConfFMedoc(AnneeSuivi, BudgetAnnee, ProvisionIndAnneeP, ProvisionIndAnneeM, isBenefReel) values ('" + CodeAnnee + "', "
								 + BudgetAnnee + ", " + ProvisionIndAnneeP + ", " + ProvisionIndAnneeM + ", " + isBenefReel + ")";
							}
							else{
								// The update has no where clause, so it writes these values to
								// every row of tb_ConfFMedoc.
								_requete = "update tb_ConfFMedoc set AnneeSuivi = '" + CodeAnnee + "', BudgetAnnee = " + BudgetAnnee + ", ProvisionIndAnneeP = " + ProvisionIndAnneeP + ", ProvisionIndAnneeM = " + ProvisionIndAnneeM + ", isBenefReel =" + isBenefReel;
							}
						}
				/// TAB 6
						if (_tab == 6)
						{
							// Tab 6 takes the sender password from the password box, else the text
							// box, else a fixed literal. It is stored escaped but not hashed.
							string PassSender = !string.IsNullOrEmpty(pbPassSender.Password.ToString()) ? pbPassSender.Password.ToString() : !string.IsNullOrEmpty(tbPassSender.Text) ? tbPassSender.Text : "<smtp-password>";
							// The cast to bool needs each checkbox in this tab to be checked or
							// unchecked. A null IsChecked throws and the save ends in the catch.
							String isImpPreavis = (bool)ckbisImpPreavis.IsChecked ? "1" : "0";
							String isCtzPreavis = (bool)ckbisCtzPreavis.IsChecked ? "1" : "0";
							String isImpCongesNonPris = (bool)ckbisImpCongesNonPris.IsChecked ? "1" : "0";
							String isCtzCongesNonPris = (bool)ckbisCtzCongesNonPris.IsChecked ? "1" : "0";
							String isImp0a5ans = (bool)ckbisImp0a5ans.IsChecked ? "1" : "0";
							String isCtz0a5ans = (bool)ckbisCtz0a5ans.IsChecked ? "1" : "0";
							String isImp5a10ans = (bool)ckbisImp5a10ans.IsChecked ? "1" : "0";
							String isCtz5a10ans = (bool)ckbisCtz5a10ans.IsChecked ? "1" : "0";
							String isImpSup10ans = (bool)ckbisImpSup10ans.IsChecked ? "1" : "0";
							String isCtzSup10ans = (bool)ckbisCtzSup10ans.IsChecked ? "1" : "0";
							String isImpSpecialEco = (bool)ckbisImpSpecialEco.IsChecked ? "1" : "0";
							String isCtzSpecialEco = (bool)ckbisCtzSpecialEco.IsChecked ? "1" : "0";
							String isImpPrimeDepart = (bool)ckbisImpPrimeDepart.IsChecked ? "1" : "0";
							String isCtzPrimeDepart = (bool)ckbisCtzPrimeDepart.IsChecked ? "1" : "0";
							String isImpAvNatDepart = (bool)ckbisImpAvNatDepart.IsChecked ? "1" : "0";
							String isCtzAvNatDepart = (bool)ckbisCtzAvNatDepart.IsChecked ? "1" : "0";
							String isImpBonusDepart = (bool)ckbisImpBonusDepart.IsChecked ? "1" : "0";
							String isCtzBonusDepart = (bool)ckbisCtzBonusDepart.IsChecked ? "1" : "0";
							String isRefBrut = (bool)ckbisRefBrut.IsChecked ? "1" : "0";
							String isDetayRubrq = (bool)ckbisDetayRubrq.IsChecked ? "1" : "0";
							// The tb_AutresParam row is the one whose CodeNewParam is 'NYB'. Every
							// numeric box goes in unquoted and must hold a number: notice default,
							// maximum leave days, rates, maximum amounts and the SMTP port.
							_requete = "update tb_AutresParam set "
								+ "NomPreavis='" + tbNomPreavis.Text.Replace("'", "''") + "', DefautPreavis=" + tbDefautPreavis.Text.Replace(",", ".") + ", isImpPreavis=" + isImpPreavis + ", isCtzPreavis=" + isCtzPreavis + ", "
								+ "NomCongesNonPris='" + tbNomCongesNonPris.Text.Replace("'", "''") + "', MaxJrsCong=" + tbMaxJrsCong.Text.Replace(",", ".") + ", isImpCongesNonPris=" + isImpCongesNonPris + ", isCtzCongesNonPris=" + isCtzCongesNonPris + ", "
								+ "Nom0a5ans='" + tbNom0a5ans.Text.Replace("'", "''") + "', Taux0a5ans=" + tbTaux0a5ans.Text.Replace(",", ".") + ", isImp0a5ans=" + isImp0a5ans + ", isCtz0a5ans=" + isCtz0a5ans + ", "
								+ "Nom5a10ans='" + tbNom5a10ans.Text.Replace("'", "''") + "', Taux5a10ans=" + tbTaux5a10ans.Text.Replace(",", ".") + ", isImp5a10ans=" + isImp5a10ans + ", isCtz5a10ans=" + isCtz5a10ans + ", "
								+ "NomSup10ans='" + tbNomSup10ans.Text.Replace("'", "''") + "', TauxSup10ans=" + tbTauxSup10ans.Text.Replace(",", ".") + ", isImpSup10ans=" + isImpSup10ans + ", isCtzSup10ans=" + isCtzSup10ans + ", "
								+ "NomSpecialEco='" + tbNomSpecialEco.Text.Replace("'", "''") + "', TauxSpecialEco=" + tbTauxSpecialEco.Text.Replace(",", ".") + ", isImpSpecialEco=" + isImpSpecialEco + ", isCtzSpecialEco=" + isCtzSpecialEco + ", "
								+ "NomPrimeDepart='" + tbNomPrimeDepart.Text.Replace("'", "''") + "', MaxPrimeDepart=" + tbMaxPrimeDepart.Text.Replace(",", ".") + ", isImpPrimeDepart=" + isImpPrimeDepart + ", isCtzPrimeDepart=" + isCtzPrimeDepart + ", "
								+ "NomAvNatDepart='" + tbNomAvNatDepart.Text.Replace("'", "''") + "', MaxAvNatDepart=" + tbMaxAvNatDepart.Text.Replace(",", ".") + ", isImpAvNatDepart=" + isImpAvNatDepart + ", isCtzAvNatDepart=" + isCtzAvNatDepart + ", "
								+ "NomBonusDepart='" + tbNomBonusDepart.Text.Replace("'", "''") + "', MaxBonusDepart=" + tbMaxBonusDepart.Text.Replace(",", ".") + ", isImpBonusDepart=" + isImpBonusDepart + ", isCtzBonusDepart=" + isCtzBonusDepart + ", "
								+ "isRefBrut=" + isRefBrut + ", isDetayRubrq=" + isDetayRubrq + ", "
								+ "SvrSMTP='" + tbSvrSMTP.Text.Replace("'", "''") + "', PortSMTP=" + tbPortSMTP.Text.Replace(",", ".") + ", MailSender='" + tbMailSender.Text.Replace("'", "''") + "', " +
								"NomSender='" + tbNomSender.Text.Replace("'", "''") + "', PassSender='" + PassSender.Replace("'", "''") + "', "
								+ "CCMailSender='" + tbCCMailSender.Text.Replace("'", "''") + "', "
								+ "ReplayMailSender='" + tbReplayMailSender.Text.Replace("'", "''") + "', "
								+ "PathAttach='" + tbPathAttach.Text.Replace("'", "''") + "' where CodeNewParam ='NYB'";
							// The tb_Param part of this tab uses defaults: an empty exemption
							// ceiling becomes 0, and empty monthly leave days become 2.5.
							String plafondExonLicen = tbplafondExonLicen.Text.Replace(",", ".");
							plafondExonLicen = string.IsNullOrEmpty(plafondExonLicen) ? "0" : plafondExonLicen;
							String JrCongMois = tbJrCongMois.Text.Replace(",", ".");
							JrCongMois = string.IsNullOrEmpty(JrCongMois) ? "2.5" : JrCongMois;
							// isNormSal is stored as the text '1' or '0' in column AutreVar1.
							String isNormSal = ckbisNormSal.IsChecked == true ? "1" : "0";
							String _requete7 = "update tb_Param set plafondExonLicen=" + plafondExonLicen + ", JrCongMois=" + JrCongMois + ", QuelBulletin='" + tbQuelBulletin.Text.Replace("'", "''") + "', QuelEtat='" + tbQuelEtat.Text.Replace("'", "''") + "', AutreVar1='" + isNormSal + "' where FactureInitiale ='FC000'";
							// This tb_Param update runs now, before the tb_AutresParam statement
							// left in _requete. It targets the same FactureInitiale 'FC000' row as
							// tab 0.
							OleDbCommand _cd7 = new OleDbCommand(_requete7, Conn, _trans);_cd7.ExecuteNonQuery().ToString();
							msgfAjout = "Les autres paramètres sont validées avec succès";
						}/// FIN TAB CONFIGURATION DU TAB6
				// Runs the statement the chosen tab left in _requete; for tabs 2, 4 and 6 this
				// comes after the statements they already ran.
				OleDbCommand cdl_enrego = new OleDbCommand(_requete, Conn, _trans);

				cdl_enrego.ExecuteNonQuery();

				// Commit makes every statement of this call durable together. Until this line, a
				// failure leaves all of them uncommitted.
				_trans.Commit();
				// The connection is closed so the next call can set its string and open it again.
				Conn.Close();
				// Both globals are refreshed from their checkboxes after every successful save,
				// whichever tab was saved. The casts throw if either box is undetermined, which
				// sends control to the catch after the commit has already happened.
				varsGlobe._ccAfter = (bool)ckbisDetayRubrq.IsChecked;
				varsGlobe._normSal = (bool)ckbisNormSal.IsChecked;
				}
			catch (Exception ex)
			{
				// Closing the connection while the transaction is still pending rolls it back, so
				// a failed call keeps none of its statements. The catch does not rethrow; the
				// caller sees the outcome only through msgfAjout.
				Conn.Close();
				// The error text plus a hint about wrong data types replaces any success message
				// set earlier in the call.
				msgfAjout = ex.Message + "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
				// When a tab 1 save fails with a message ending in INSERT INTO., _newOn is set
				// back to true, because the insert branch had already cleared it. The next attempt
				// then builds the insert again, and the user is told to validate the charges in
				// the software parameters first.
				if(_tab==1 && ex.Message.EndsWith("INSERT INTO."))
				{_newOn = true;
				/// POUR PASSER EN INSERT ON A METTE _NEWON IVI VRAI SI ON PASSE ICI
				/// AU PREAMBLE PAS DE STOCKPROCEDURE, ON DECLARE DIRECTEMENT LA REQUETE
					MessageBox.Show("Validez les charges dans les paramètres logiciels d'abord", "Salaire+ : Configuration du logiciel", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
			
		}
		#endregion
    }
}
