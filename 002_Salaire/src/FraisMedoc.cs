/*
 * Builds the medical-expense tracking window's data from an OLE DB database into DataTables and
 * binds them to its grids and labels. ChargerSuiviFrais loads employees, children, company
 * parameters, year configuration, tracking rows, natures and providers. It also sets the shared
 * fields the other methods read: _CovEmpForFrais (the employee coverage condition), _AnnSuivi (the
 * tracked year), _budget and the company fields. ChargerSuiviForSuivi turns up to three filter
 * combo/textbox pairs into a WHERE clause for the report grid and totals it. ReLoadSuivi refreshes
 * the tracking table, ReLoadGlobal builds per-employee and per-location summaries for the year,
 * and LierParam shows the logo and company details, so ChargerSuiviFrais has to run before any of
 * them.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;

namespace Salaire_
{
    public partial class FraisMedoc : Window
    {
        #region "Fonctions acesseoires"
        #region ""
        /// <summary>
        /// With _filtr false, fills the three filter combos and queries the tracked year only. With
        /// _filtr true, each combo text is mapped to a column, an operator and a formatted value;
        /// the three conditions are joined, wrapped and ANDed with the coverage restriction. The
        /// result fills dsRapp, is bound to dgAllForRapport, and the Facture and Remboursé columns
        /// are summed into labels.
        /// </summary>
        private void ChargerSuiviForSuivi(Boolean _filtr)
        {
            try
            {

                // filtr holds the first condition and ends up as the whole WHERE clause; filtr1
                // and filtr2 hold the second and third conditions, each carrying its own leading
                // connector.
                string filtr = ""; string filtr1 = ""; string filtr2 = "";
                string reqSql = "";
                // lechp* receive column names, lechpOp* first hold the combo text and later the
                // SQL operator, and lechpVal* hold the formatted value.
                String lechp = "", lechp1 = "", lechp2 = "";
                String lechpOp = "", lechpOp1 = "", lechpOp2 = "";
                String lechpVal = "", lechpVal1 = "", lechpVal2 = "";

                // Initial load path: the combo lists are rebuilt, and the query is limited to the
                // current year through a parameter.
                if (!_filtr)
                {
                    //filtrage par exercice -- au chargerment de la fenetre de recherche
                    cbVariableFiltre.Items.Clear(); cbVariableFiltre.Items.Add("Tous"); cbVariableFiltre.Items.Add("Employé"); cbVariableFiltre.Items.Add("Localisation"); cbVariableFiltre.Items.Add("Date"); cbVariableFiltre.Items.Add("Référence"); cbVariableFiltre.Items.Add("Nature"); cbVariableFiltre.Items.Add("Montant"); cbVariableFiltre.Items.Add("Bénéficiaire"); cbVariableFiltre.Items.Add("Lien Parenté"); cbVariableFiltre.Items.Add("Prestataire"); cbVariableFiltre.Items.Add("Payé"); cbVariableFiltre.Items.Add("Observationns"); cbVariableFiltre.Items.Add("Date Début"); cbVariableFiltre.Items.Add("Date Fin"); cbVariableFiltre.Items.Add("Date création"); cbVariableFiltre.Items.Add("Exercice");
                    // Items in the second and third combos carry an "et" or "ou" prefix that
                    // becomes " and " or " or " in the clause; "Date Début" and "Date Fin" have no
                    // prefix here, and for date texts only an "ou" prefix yields or, so they are
                    // joined with and.
                    cbVariableFiltre1.Items.Clear(); cbVariableFiltre1.Items.Add("et Employé"); cbVariableFiltre1.Items.Add("et Localisation"); cbVariableFiltre1.Items.Add("et Date"); cbVariableFiltre1.Items.Add("et Référence"); cbVariableFiltre1.Items.Add("et Nature"); cbVariableFiltre1.Items.Add("et Montant"); cbVariableFiltre1.Items.Add("et Bénéficiaire"); cbVariableFiltre1.Items.Add("et Lien Parenté"); cbVariableFiltre1.Items.Add("et Prestataire"); cbVariableFiltre1.Items.Add("et Payé"); cbVariableFiltre1.Items.Add("et Observationns"); cbVariableFiltre1.Items.Add("et Date création"); cbVariableFiltre1.Items.Add("Date Début"); cbVariableFiltre1.Items.Add("Date Fin");

                    cbVariableFiltre1.Items.Add("ou Employé"); cbVariableFiltre1.Items.Add("ou Localisation"); cbVariableFiltre1.Items.Add("ou Date"); cbVariableFiltre1.Items.Add("ou Référence"); cbVariableFiltre1.Items.Add("ou Nature"); cbVariableFiltre1.Items.Add("ou Montant"); cbVariableFiltre1.Items.Add("ou Bénéficiaire"); cbVariableFiltre1.Items.Add("ou Lien Parenté"); cbVariableFiltre1.Items.Add("ou Prestataire"); cbVariableFiltre1.Items.Add("ou Payé"); cbVariableFiltre1.Items.Add("ou Observationns"); cbVariableFiltre1.Items.Add("ou Date création"); cbVariableFiltre1.Items.Add("ou Exercice");
                    cbVariableFiltre2.Items.Clear(); cbVariableFiltre2.Items.Add("et Employé"); cbVariableFiltre2.Items.Add("et Localisation"); cbVariableFiltre2.Items.Add("et Date"); cbVariableFiltre2.Items.Add("et Référence"); cbVariableFiltre2.Items.Add("et Nature"); cbVariableFiltre2.Items.Add("et Montant"); cbVariableFiltre2.Items.Add("et Bénéficiaire"); cbVariableFiltre2.Items.Add("et Lien Parenté"); cbVariableFiltre2.Items.Add("et Prestataire"); cbVariableFiltre2.Items.Add("et Payé"); cbVariableFiltre2.Items.Add("et Observationns"); cbVariableFiltre2.Items.Add("et Date création"); cbVariableFiltre2.Items.Add("Date Début"); cbVariableFiltre2.Items.Add("Date Fin");
                    cbVariableFiltre2.Items.Add("ou Employé"); cbVariableFiltre2.Items.Add("ou Localisation"); cbVariableFiltre2.Items.Add("ou Date"); cbVariableFiltre2.Items.Add("ou Référence"); cbVariableFiltre2.Items.Add("ou Nature"); cbVariableFiltre2.Items.Add("ou Montant"); cbVariableFiltre2.Items.Add("ou Bénéficiaire"); cbVariableFiltre2.Items.Add("ou Lien Parenté"); cbVariableFiltre2.Items.Add("ou Prestataire"); cbVariableFiltre2.Items.Add("ou Payé"); cbVariableFiltre2.Items.Add("ou Observationns"); cbVariableFiltre2.Items.Add("ou Date création"); cbVariableFiltre2.Items.Add("ou Exercice");

                    // The "?" placeholder is bound to _AnnSuivi further down, and only in this
                    // branch, because the filtered branch inlines its values instead.
                    filtr = " where AnneeSuivi = ?";
                }
                else
                {
                    //filtrage par var emp en premier plan
                    filtr = ""; filtr1 = ""; filtr2 = "";

                    //variables de conditions globales
                    lechpOp = cbVariableFiltre.Text; lechpOp1 = cbVariableFiltre1.Text; lechpOp2 = cbVariableFiltre2.Text;
                    // Values are lowercased and single quotes doubled so they can sit inside
                    // quoted SQL literals. The following lines map combo text to a column, for
                    // example "Localisation" to GradeEmp or "Montant" to MontantRembours. "Date
                    // création" is tested before other Date texts so it maps to DateCreation
                    // rather than DateRembours. For slots 2 and 3, an Employé choice yields
                    // "(NumMatricule" with an open parenthesis that the name-search condition
                    // closes later.
                    lechpVal = tbValeurFiltre.Text.ToLower().Replace("'", "''"); lechpVal1 = tbValeurFiltre1.Text.ToLower().Replace("'", "''"); lechpVal2 = tbValeurFiltre2.Text.ToLower().Replace("'", "''");

                    //variable transformation du champz 1
                    lechp = lechpOp == "Employé" ? "NumMatricule" : lechpOp == "Localisation" ? "GradeEmp" : lechpOp.EndsWith("création") ? "DateCreation" : lechpOp.StartsWith("Date") ? "DateRembours" : lechpOp == "Référence" ? "LaReference" : lechpOp.StartsWith("Nature") ? "NatureRembours" : lechpOp.StartsWith("Montant") ? "MontantRembours" : lechpOp.StartsWith("Bénéf") ? "Beneficiaire" : lechpOp.EndsWith("Parenté") ? "LienEmploye" : lechpOp.StartsWith("Presta") ? "Prestataire" : lechpOp.EndsWith("Payé") ? "isValide" : lechpOp.StartsWith("Obser") ? "Observations" : lechpOp.StartsWith("Exerc") ? "AnneeSuivi" : "";

                    //variable transformation du champ 2
                    lechp1 = lechpOp1.EndsWith("Employé") ? lechpOp1.StartsWith("et") ? " and (NumMatricule" : " or (NumMatricule" : lechpOp1.EndsWith("Localisation") ? lechpOp1.StartsWith("et") ? " and GradeEmp" : " or GradeEmp" : lechpOp1.EndsWith("création") ? lechpOp1.StartsWith("et") ? " and DateCreation" : " or DateCreation" : lechpOp1.Contains("Date") ? lechpOp1.StartsWith("ou") ? " or DateRembours" : " and DateRembours" : lechpOp1.Contains("Référ") ? lechpOp1.StartsWith("et") ? " and LaReference" : " or LaReference" : lechpOp1.Contains("Nature") ? lechpOp1.StartsWith("et") ? " and NatureRembours" : " or NatureRembours" : lechpOp1.Contains("Montant") ? lechpOp1.StartsWith("et") ? " and MontantRembours" : " or MontantRembours" : lechpOp1.Contains("Bénéf") ? lechpOp1.StartsWith("et") ? " and Beneficiaire" : " or Beneficiaire" : lechpOp1.Contains("Parenté") ? lechpOp1.StartsWith("et") ? " and LienEmploye" : " or LienEmploye" : lechpOp1.Contains("Presta") ? lechpOp1.StartsWith("et") ? " and Prestataire" : " or Prestataire" : lechpOp1.Contains("Payé") ? lechpOp1.StartsWith("et") ? " and isValide" : " or isValide" : lechpOp1.Contains("Obser") ? lechpOp1.StartsWith("et") ? " and Observations" : " or Observations" : lechpOp1.Contains("Exerc") ? lechpOp1.StartsWith("et") ? " and AnneeSuivi" : " or AnneeSuivi" : "";

                    //variable transformation du chmap 3
                    lechp2 = lechpOp2.EndsWith("Employé") ? lechpOp2.StartsWith("et") ? " and (NumMatricule" : " or (NumMatricule" : lechpOp2.EndsWith("Localisation") ? lechpOp2.StartsWith("et") ? " and GradeEmp" : " or GradeEmp" : lechpOp2.EndsWith("création") ? lechpOp2.StartsWith("et") ? " and DateCreation" : " or DateCreation" : lechpOp2.Contains("Date") ? lechpOp2.StartsWith("ou") ? " or DateRembours" : " and DateRembours" : lechpOp2.Contains("Référ") ? lechpOp2.StartsWith("et") ? " and LaReference" : " or LaReference" : lechpOp2.Contains("Nature") ? lechpOp2.StartsWith("et") ? " and NatureRembours" : " or NatureRembours" : lechpOp2.Contains("Montant") ? lechpOp2.StartsWith("et") ? " and MontantRembours" : " or MontantRembours" : lechpOp2.Contains("Bénéf") ? lechpOp2.StartsWith("et") ? " and Beneficiaire" : " or Beneficiaire" : lechpOp2.Contains("Parenté") ? lechpOp2.StartsWith("et") ? " and LienEmploye" : " or LienEmploye" : lechpOp2.Contains("Presta") ? lechpOp2.StartsWith("et") ? " and Prestataire" : " or Prestataire" : lechpOp2.Contains("Payé") ? lechpOp2.StartsWith("et") ? " and isValide" : " or isValide" : lechpOp2.Contains("Obser") ? lechpOp2.StartsWith("et") ? " and Observations" : " or Observations" : lechpOp2.Contains("Exerc") ? lechpOp2.StartsWith("et") ? " and AnneeSuivi" : " or AnneeSuivi" : "";

                    //variable transformation valeur 1
                    if (lechpOp.StartsWith("Date"))
                    {
                        // Date values default to today. A text of two characters or fewer is taken
                        // as a month number alone, so "3" becomes #3/<today's day>/<today's
                        // year>#. A longer text is parsed as a full date.
                        DateTime ladateen = DateTime.Today; string lemois = lechpVal;
                        if (lechpVal.Length > 2)
                        {
                            // A text that cannot be parsed is ignored, so ladateen stays today and
                            // the literal uses today's month, day and year.
                            try { ladateen = DateTime.Parse(lechpVal); }
                            catch (Exception) { }
                            lemois = ladateen.Month.ToString();
                        }
                        // The value is emitted as a #month/day/year# literal without quotes, in
                        // the same order whatever the date text's own format was.
                        lechpVal = "#" + lemois + "/" + ladateen.Day + "/" + ladateen.Year + "#";
                    }
                    else lechpVal = lechp.EndsWith("GradeEmp") || lechp.EndsWith("NatureRembours") || lechp.EndsWith("Beneficiaire") || lechp.Contains("Lien") || lechp.EndsWith("Prestataire") || lechp.EndsWith("Observations") ? "'%" + lechpVal + "%'" : lechp.EndsWith("MontantRembours") ? NettoyerNombre(lechpVal) : "'" + lechpVal + "'";

                    //variable transformation valeur 2
                    if (lechpOp1.Contains("Date"))
                    {
                        // Slots 2 and 3 test Contains("Date") because their texts start with "et "
                        // or "ou ". "et Date création" also matches, so its value is formatted as
                        // a date literal too.
                        DateTime ladateen = DateTime.Today; string lemois = lechpVal1;
                        if (lechpVal1.Length > 2)
                        {
                            // A parse failure is swallowed, as in the first slot, so the date
                            // falls back to today.
                            try { ladateen = DateTime.Parse(lechpVal1); }
                            catch (Exception) { }
                            lemois = ladateen.Month.ToString();
                        }
                        lechpVal1 = "#" + lemois + "/" + ladateen.Day + "/" + ladateen.Year + "#";
                    }
                    else lechpVal1 = lechp1.EndsWith("GradeEmp") || lechp1.EndsWith("NatureRembours") || lechp1.EndsWith("Beneficiaire") || lechp1.Contains("Lien") || lechp1.EndsWith("Prestataire") || lechp1.EndsWith("Observations") ? "'%" + lechpVal1 + "%'" : lechp1.EndsWith("MontantRembours") ? NettoyerNombre(lechpVal1) : "'" + lechpVal1 + "'";

                    //variable transformation valeur 3
                    if (lechpOp2.Contains("Date"))
                    {
                        // Same date handling for the third slot: a short text is a month with
                        // today's day and year, a longer one is parsed.
                        DateTime ladateen = DateTime.Today; string lemois = lechpVal2;
                        if (lechpVal2.Length > 2)
                        {
                            try { ladateen = DateTime.Parse(lechpVal2); }
                            catch (Exception) { }
                            lemois = ladateen.Month.ToString();
                        }
                        // The third slot's date is written as the same unquoted #month/day/year#
                        // literal.
                        lechpVal2 = "#" + lemois + "/" + ladateen.Day + "/" + ladateen.Year + "#";
                    }
                    else lechpVal2 = lechp2.EndsWith("GradeEmp") || lechp2.EndsWith("NatureRembours") || lechp2.EndsWith("Beneficiaire") || lechp2.Contains("Lien") || lechp2.EndsWith("Prestataire") || lechp2.EndsWith("Observations") ? "'%" + lechpVal2 + "%'" : lechp2.EndsWith("MontantRembours") ? NettoyerNombre(lechpVal2) : "'" + lechpVal2 + "'";


                    //variable transformation des valeurs booléennes
                    lechpVal = lechp.EndsWith("isValide") ? (tbValeurFiltre.Text.ToLower() == "oui" || tbValeurFiltre.Text.ToLower() == "true" || tbValeurFiltre.Text.ToLower() == "1" || tbValeurFiltre.Text.ToLower() == "yes" || tbValeurFiltre.Text.ToLower() == "ok") ? "true" : "0" : lechpVal;
                    // For the Payé column (isValide), the earlier quoted value is replaced. Typed
                    // text of oui, true, 1, yes or ok, in any case, gives "true"; anything else,
                    // including an empty box, gives "0". The first slot's line above does the
                    // same.
                    lechpVal1 = lechp1.EndsWith("isValide") ? (tbValeurFiltre1.Text.ToLower() == "oui" || tbValeurFiltre1.Text.ToLower() == "true" || tbValeurFiltre1.Text.ToLower() == "1" || tbValeurFiltre1.Text.ToLower() == "yes" || tbValeurFiltre1.Text.ToLower() == "ok") ? "true" : "0" : lechpVal1;
                    lechpVal2 = lechp2.EndsWith("isValide") ? (tbValeurFiltre2.Text.ToLower() == "oui" || tbValeurFiltre2.Text.ToLower() == "true" || tbValeurFiltre2.Text.ToLower() == "1" || tbValeurFiltre2.Text.ToLower() == "yes" || tbValeurFiltre2.Text.ToLower() == "ok") ? "true" : "0" : lechpVal2;

                    //transformation des operateurs
                    lechpOp = lechpOp.StartsWith("Date") ? lechpOp.EndsWith("Fin") ? "<=" : lechpOp.EndsWith("Début") ? ">=" : " like " : lechpVal.Contains("%") ? " like " : "=";
                    // Date columns compare with <= for a "Fin" choice, >= for "Début" and like
                    // otherwise. Other columns use like when the formatted value contains '%',
                    // which the text columns get from their %…% wrapping; otherwise they use =. A
                    // '%' typed into an =-type value also switches it to like.
                    lechpOp1 = lechpOp1.Contains("Date") ? lechpOp1.EndsWith("Fin") ? "<=" : lechpOp1.EndsWith("Début") ? ">=" : " like " : lechpVal1.Contains("%") ? " like " : "=";
                    lechpOp2 = lechpOp2.Contains("Date") ? lechpOp2.EndsWith("Fin") ? "<=" : lechpOp2.EndsWith("Début") ? ">=" : " like " : lechpVal2.Contains("%") ? " like " : "=";

                    //transformation finale du fitre 1 2 et 3
                    filtr = " where " + lechp + lechpOp + lechpVal;
                    // lechp1 already begins with " and " or " or ", so these strings read as " and
                    // Column=Value" and can be appended directly to filtr.
                    filtr1 = " " + lechp1 + lechpOp1 + lechpVal1;
                    filtr2 = " " + lechp2 + lechpOp2 + lechpVal2;

                    //transformation final des filtres 2 et 3 en cas de recherche par selection d'employé
                    //condition sur filtre 1
                    filtr = lechp == "NumMatricule" ? " where (NumMatricule like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%' or NomEmp like '%" + tbValeurFiltre.Text.Replace("'", "''") + "%')" : filtr;
                    //conditions sur filtre 2
                    filtr1 = lechp1.EndsWith("NumMatricule") ? lechp1 + " like '%" + tbValeurFiltre1.Text.Replace("'", "''") + "%' or NomEmp like '%" + tbValeurFiltre1.Text.Replace("'", "''") + "%')" : filtr1;
                    //conditions sur filtre 3
                    filtr2 = lechp2.EndsWith("NumMatricule") ? lechp2 + " like '%" + tbValeurFiltre2.Text.Replace("'", "''") + "%' or NomEmp like '%" + tbValeurFiltre2.Text.Replace("'", "''") + "%')" : filtr2;

                    //Suppression du contour de filtre quand champs non selectionne
                    //supression de "where NumMatricule =" si aucun emplye selectionne
                    filtr = (lechp != "" && lechp != "Tous") ? filtr : "";
                    // A slot is dropped when its combo mapped to no column. lechpVal1 and
                    // lechpVal2 can only be empty here when a Montant value had no digit, dot,
                    // comma or minus left after NettoyerNombre. For slot 1, "Tous" maps to an
                    // empty column and so removes the condition.
                    filtr1 = (lechp1 != "" && lechpVal1 != "") ? filtr1 : "";
                    filtr2 = (lechp2 != "" && lechpVal2 != "") ? filtr2 : "";

                    // If the first slot is empty but the second is not, the second becomes the
                    // WHERE clause; removing " and " occurrences strips its leading and-connector.
                    if (string.IsNullOrEmpty(filtr) && !string.IsNullOrEmpty(filtr1))
                    {
                        // " where " is prefixed again here because filtr1 only carries a
                        // connector, not the keyword.
                        filtr = " where " + filtr1.Replace(" and ", "");
                        filtr1 = "";
                    }
                    //filtr1
                    filtr += (!string.IsNullOrEmpty(filtr) && !string.IsNullOrEmpty(filtr1)) ? filtr1 : "";
                    // Same promotion for the third slot when neither of the first two produced a
                    // condition.
                    if (string.IsNullOrEmpty(filtr) && !string.IsNullOrEmpty(filtr2))
                    {
                        filtr = " where " + filtr2.Replace(" and ", "");
                        filtr2 = "";
                    }
                    //filtr2
                    filtr += (!string.IsNullOrEmpty(filtr) && !string.IsNullOrEmpty(filtr2)) ? filtr2 : "";
                }

                //Restriction sur la covrture des employé affecté à l'utilisateur
                if (string.IsNullOrEmpty(filtr))
                    filtr += "where " + _CovEmpForFrais;
                else
                {
                    //reinitialisation du debut de where pour inclure les restrictions des filtres sous condition 1
                    filtr = filtr.Insert(7, "(") + ")";
                    // The Insert(7, "(") above opens a parenthesis right after the seven
                    // characters of " where ", so user conditions joined with or stay grouped
                    // before the coverage test. For example, " where A or B" becomes " where (A or
                    // B) and NumIdent in (…)". With no filter, "where " plus the coverage
                    // condition is used alone.
                    filtr += " and " + _CovEmpForFrais;
                }
                _frTime = false;
                // The aliases Facture and Remboursé are read by name in the totals loop below, so
                // renaming them breaks that loop. Rows come newest DateCreation first.
                reqSql = "select NumMatricule as Matricule, NomEmp as [Nom Prénom], GradeEmp as Localisation, BudgetAnnInd as [Budget Annuel], LaReference as Référence, DateRembours as [Date Remboursé], NatureRembours as Nature, MontantFacture as Facture, LeTaux, ProvisionInd as Plafond, MontantRembours as Remboursé, Beneficiaire, LienEmploye, Prestataire, isValide, DateCreation, Observations from tb_SuiviFraisMedoc " + filtr + " order by DateCreation DESC;";
                //affcetation de la propriété de connection
                Conn.ConnectionString = StrConn;
                // Conn is a shared connection that each loader opens with StrConn and closes
                // itself, including in its catch block.
                Conn.Open();
                // Clearing dsRapp first makes Fill replace the previous result instead of
                // appending to it.
                dsRapp.Clear();
                //adapter de récupération
                MyAdapter1.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql, Conn);
                // Only the unfiltered query contains a "?" placeholder, so the year parameter is
                // added only in that case.
                if (!_filtr)
                    MyAdapter1.SelectCommand.Parameters.AddWithValue("?", _AnnSuivi);
                //récupération des données
                MyAdapter1.Fill(dsRapp, "tb_Rapport"); mesRapports = dsRapp.Tables["tb_Rapport"];
                //fermeture de la connextion
                Conn.Close();

                //liaison avec la base de données
                dgAllForRapport.ItemsSource = mesRapports.AsDataView();

                //calcul du total des frais
                double total = 0, totalr = 0;
                // Each amount's "." is replaced by "," before double.Parse, which parses with the
                // current culture. An empty amount makes Parse throw, and the catch below reports
                // it.
                foreach (DataRowView rowview in dgAllForRapport.ItemsSource)
                {
                    total += double.Parse(rowview["Facture"].ToString().Replace(".", ","));
                    totalr += double.Parse(rowview["Remboursé"].ToString().Replace(".", ","));
                }

                // Row count of the fetched table, shown next to the two formatted totals.
                lbEnreg.Content = mesRapports.Rows.Count + " enregistrement(s)";
                // format receives the total's text and 0 and returns the format string passed to
                // ToString.
                leformat = format(total.ToString(), 0); lbLeTotalFactureRap.Content = total.ToString(leformat);
                leformat = format(totalr.ToString(), 0); lbLeTotalRembourRap.Content = totalr.ToString(leformat);
            }
            catch (Exception err)
            {
                // Closing here lets the next call open Conn again after a failed query.
                Conn.Close();
                MessageBox.Show(err.Message + "\nErreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Keeps only digits, '.', ',' and '-', so "1 500,50 F" becomes "1500,50". The result is
        /// inserted unquoted into the SQL, and it is an empty string when nothing numeric was
        /// typed.
        /// </summary>
        private static string NettoyerNombre(string valeur)
        {
            //seuls les caractères numériques sont conservés dans la requête
            return new string(valeur.Where(c => char.IsDigit(c) || c == '.' || c == ',' || c == '-').ToArray());
        }

        /// <summary>
        /// Sets _CovEmpForFrais from varsGlobe._CovEmp, fetches seven tables over one open
        /// connection and binds the employee list. It then reads the first employee's personal
        /// fields, the year configuration and the company parameters into fields, and enables the
        /// write buttons according to the user's frais write right.
        /// </summary>
        public void ChargerSuiviFrais()
        {
            try
            {
                //initialisation des variables de convertures
                _CovEmpForFrais = "NumIdent in (select NumIdent from tb_Emp where " + varsGlobe._CovEmp + ")";

                //requete sql
                string reqSql = "select * from tb_Emp where " + varsGlobe._CovEmp + " order by NumControle; ";
                //liste des employés de la configuration
                //informations de l'entreprise"
                string reqSql1 = "select * from tb_Param; ";

                //informations du suivi des frais médicaux
                string reqSql2 = "select * from tb_SuiviFraisMedoc where " + _CovEmpForFrais;

                //nature de remb
                string reqSql3 = "select * from tb_NatureRembours; ";
                //prestataire médicale
                string reqSql4 = "select * from tb_Prestataire; ";
                //configuration exercice"
                string reqSql5 = "select * from tb_ConfFMedoc; ";

                //Enfants de l'employé
                string reqSql6 = "select * from tb_Enfant where " + _CovEmpForFrais;

                //affcetation de la propriété de connection
                Conn.ConnectionString = StrConn;
                // One open connection serves all seven fills below; it is closed once they finish.
                Conn.Open();
                //nettoyage des dataset avant les requette
                dsEmp.Clear(); dsSuivi.Clear();

                //preparation des requities sql
                MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql, Conn);
                // dsEmp holds the employee, child, parameter, configuration, nature and provider
                // tables. The tracking rows go to dsSuivi, so ReLoadSuivi can clear and refill
                // that table alone.
                MyAdapter.Fill(dsEmp, "tb_Employe"); mesEmp = dsEmp.Tables["tb_Employe"];

                //liste des enfant de l'employé
                MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql6, Conn);
                // Children are limited by the same coverage condition as the tracking rows.
                MyAdapter.Fill(dsEmp, "tb_Enfant"); mesEnf = dsEmp.Tables["tb_Enfant"];

                MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql1, Conn);
                MyAdapter.Fill(dsEmp, "tb_Param"); mesParam = dsEmp.Tables["tb_Param"];

                //configuration exercice"
                MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql5, Conn);
                MyAdapter.Fill(dsEmp, "tb_Config"); mesCfigFM = dsEmp.Tables["tb_Config"];

                // The tracking table is filled through MyAdapter1, the adapter the other loaders
                // reuse for their queries.
                MyAdapter1.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql2, Conn);
                MyAdapter1.Fill(dsSuivi, "tb_Suivi"); mesSuiviFrais = dsSuivi.Tables["tb_Suivi"];

                MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql3, Conn);
                MyAdapter.Fill(dsEmp, "tb_Type"); mesTypeRemb = dsEmp.Tables["tb_Type"];

                MyAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql4, Conn);
                MyAdapter.Fill(dsEmp, "tb_Presta"); mesPresta = dsEmp.Tables["tb_Presta"];

                //fermeture de la connextion
                Conn.Close();

                //liaison avec la base de données
                dgListe.ItemsSource = mesEmp.AsDataView();
                //personalisation de la source de données
                myNav = CollectionViewSource.GetDefaultView(dgListe.ItemsSource);

                // The personal-info panel's DataContext is assigned only on the first call;
                // _isFirst is then cleared.
                if (_isFirst)
                {
                    wpInfoPerso.DataContext = dgListe.ItemsSource;
                    _isFirst = false;
                }


                //chargement des info perso
                foreach (DataRow rowview in mesEmp.AsEnumerable())
                {
                    // The loop breaks after one row, so these boxes show the first employee in
                    // NumControle order. With no employee, they keep their previous text.
                    tbNomN.Text = rowview["NomEmp"].ToString(); tbNomP.Text = rowview["PrenomEmp"].ToString(); tbNomS.Text = rowview["EtatCivilEmp"].ToString();
                    tbSex.Text = rowview["SexeEmp"].ToString(); tbPhoto.Text = rowview["PhotoEmp"].ToString(); tbDateEntree.Text = rowview["DateEntreEmp"].ToString();
                    break;
                }

                //chargement des configuration
                foreach (DataRow rowview in mesCfigFM.AsEnumerable())
                {
                    //chragement des budget
                    _AnnSuivi = rowview["AnneeSuivi"].ToString();
                    // The loop does not break, so with several configuration rows the last one
                    // sets the year, budget and provisions. An empty budget becomes "0".
                    _budget = rowview["BudgetAnnee"].ToString();
                    _budget = string.IsNullOrEmpty(_budget) ? "0" : _budget;
                    // When _ProvMens already holds a non-zero value, only the annual provision is
                    // recomputed as twelve times it, so "2500" gives "30000". Otherwise both are
                    // read from the configuration row.
                    if (_ProvMens == "0" || _ProvMens == "")
                    {
                        _ProvAnn = rowview["ProvisionIndAnneeP"].ToString();
                        _ProvMens = rowview["ProvisionIndAnneeM"].ToString();
                    }
                    else _ProvAnn = (float.Parse(_ProvMens) * 12).ToString();
                    // Empty provisions are normalised to "0" so later numeric parsing of them has
                    // a value to read.
                    _ProvAnn = string.IsNullOrEmpty(_ProvAnn) ? "0" : _ProvAnn;
                    _ProvMens = string.IsNullOrEmpty(_ProvMens) ? "0" : _ProvMens;

                    //affectation des bennéficiaire réelle
                    isBenefReel = !string.IsNullOrEmpty(rowview["isBenefReel"].ToString()) ? bool.Parse(rowview["isBenefReel"].ToString()) : false;
                }

                //chargement des paramétres
                foreach (DataRow rowview in mesParam.AsEnumerable())
                {
                    // tb_Param is read by column position. 0 and 1 are name and legal form, 2 is
                    // the logo path (the previous path is kept if empty) and 3 is the address.
                    // Columns 4 to 6 combine as "4 5 - 6" into _Boite, and column 9, when present,
                    // is appended to the phone from column 7 as ", Fax : …".
                    _chLogo = rowview[2].ToString() != "" ? rowview[2].ToString() : _chLogo; _nomS = rowview[0].ToString(); _raisonS = rowview[1].ToString(); _AdressS = rowview[3].ToString(); _Boite = rowview[4].ToString(); _Boite += " " + rowview[5].ToString(); _Boite += " - " + rowview[6].ToString(); _TelS = rowview[7].ToString(); _TelS = rowview[9].ToString() != "" ? _TelS + ", Fax : " + rowview[9].ToString() : _TelS;
                    // Registration, tax and social security numbers come from columns 13, 14 and
                    // 16; the last parameter row wins.
                    _rccm = rowview[13].ToString(); _nif = rowview[14].ToString(); _numSecu = rowview[16].ToString();
                }

                //chargerment de l'année
                lbPrecSuiv.Content = _AnnSuivi;

                //contrôle des boutons
                btNouveau.IsEnabled = _Lutilisateur._AcesFraisEcri; btSupprimer.IsEnabled = _Lutilisateur._AcesFraisEcri; btValider.IsEnabled = _Lutilisateur._AcesFraisEcri;
            }
            catch (Exception) { Conn.Close(); MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Refills only the tracking table from the database using the coverage condition set by
        /// ChargerSuiviFrais. It then collapses _blocFormation, clears _typOp and calls LoadInfoEmp
        /// to redisplay the selected employee.
        /// </summary>
        private void ReLoadSuivi()
        {
            try
            {
                //requete sql
                string reqSql = "select * from tb_SuiviFraisMedoc  where " + _CovEmpForFrais;

                //affcetation de la propriété de connection
                Conn.ConnectionString = StrConn;
                Conn.Open();
                //nettoyage des dataset avant les requette
                dsSuivi.Clear();

                //informations du suivi des frais médicaux
                MyAdapter1.SelectCommand = new System.Data.OleDb.OleDbCommand(reqSql, Conn);
                MyAdapter1.Fill(dsSuivi, "tb_Suivi"); mesSuiviFrais = dsSuivi.Tables["tb_Suivi"];
                //fermeture de la connextion
                Conn.Close();

                //contourne des filtres
                _blocFormation.Visibility = Visibility.Collapsed;
                //rapppel du contour
                _typOp = "";
                // Called after the connection is closed, so LoadInfoEmp reads the refreshed
                // mesSuiviFrais.
                LoadInfoEmp();
            }
            catch (Exception) { Conn.Close(); MessageBox.Show("Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Builds the yearly summary: reimbursed totals grouped by employee and by location. Each
        /// employee row is completed from that employee's most recent tracking row, and budget,
        /// reimbursed and remaining totals are computed overall and against the configured yearly
        /// budget.
        /// </summary>
        private void ReLoadGlobal()
        {
            try
            {
                //string variables
                string sql = "", sql1 = ""; string vMat;
                // Per-employee values are floats; the accumulated totals are doubles.
                float vProvision, vprovAnuelle, vReliquat; double total, totalBud, totalReliquat, tCumulRemb;

                // NumMatricule is repeated under the aliases Nom Prénom, Localisation, Provision
                // Annuelle and Reliquat only to create those grid columns; the loop below
                // overwrites their values.
                _isGlob = true;
                //requete sql
                sql = "select NumMatricule, NumMatricule as [Nom Prénom], NumMatricule as Localisation, NumMatricule as [Provision Annuelle], sum(MontantRembours) as [Total Remboursé], NumMatricule as Reliquat from tb_SuiviFraisMedoc  where AnneeSuivi = ? and " + _CovEmpForFrais + " group by NumMatricule; ";
                //pour les recapitulatifs par localisation
                sql1 = "select GradeEmp as Localisation, sum(MontantRembours) as [Cumul Rembourse] from tb_SuiviFraisMedoc where AnneeSuivi = ? and " + _CovEmpForFrais + " group by GradeEmp; ";

                //affcetation de la propriété de connection
                Conn.ConnectionString = StrConn;
                //nettoyage des dataset avant les requette
                dsGlobe.Clear();



                //informations du suivi des frais médicaux
                MyAdapter1.SelectCommand = new System.Data.OleDb.OleDbCommand(sql, Conn);
                // Each query has its own "?" placeholder, so each new command gets its own
                // _AnnSuivi parameter.
                MyAdapter1.SelectCommand.Parameters.AddWithValue("?", _AnnSuivi);
                // Conn is not opened here; DbDataAdapter.Fill opens a closed connection itself and
                // closes it again afterwards.
                MyAdapter1.Fill(dsGlobe, "tb_ParEmp"); mesParEmp = dsGlobe.Tables["tb_ParEmp"];
                MyAdapter1.SelectCommand = new System.Data.OleDb.OleDbCommand(sql1, Conn);
                MyAdapter1.SelectCommand.Parameters.AddWithValue("?", _AnnSuivi);
                MyAdapter1.Fill(dsGlobe, "tb_Local"); mesLocal = dsGlobe.Tables["tb_Local"];
                //fermeture de la connextion
                Conn.Close();

                //liaison avec la base de données
                dgLocal.ItemsSource = mesLocal.AsDataView();
                // Both grids are bound before the loops below, which read their rows back through
                // ItemsSource.
                dgParPerso.ItemsSource = mesParEmp.AsDataView();


                //chargement des statistiques
                vMat = "";
                // These values are reset once before the loop, not per employee.
                vProvision = 0;
                vprovAnuelle = 0; vReliquat = 0;
                total = 0; totalBud = 0; totalReliquat = 0;
                // For each grouped employee, vProvision is that employee's total reimbursed amount
                // for the year.
                foreach (DataRowView rowview in dgParPerso.ItemsSource)
                {
                    //récupération des informations par employé
                    vMat = rowview["NumMatricule"].ToString(); vProvision = float.Parse(rowview["Total Remboursé"].ToString().Replace(".", ","));
                    // Tracking rows for this matricule and year are ordered newest first, and the
                    // break keeps only the newest, which supplies name, location and the
                    // individual annual budget.
                    foreach (DataRow itemrow in mesSuiviFrais.AsEnumerable().Where(_info => _info.Field<string>("NumMatricule") == vMat && _info.Field<string>("AnneeSuivi") == _AnnSuivi).OrderByDescending(_info => _info.Field<DateTime>("DateCreation")))
                    {
                        //chragendemetn du nom prénom et de la localisation
                        rowview["Nom Prénom"] = itemrow["NomEmp"]; rowview["Localisation"] = itemrow["GradeEmp"];
                        //lecture du provison annuel et affcetation de la provison annuelle
                        vprovAnuelle = float.Parse(itemrow["BudgetAnnInd"].ToString().Replace(".", ","));
                        rowview["Provision Annuelle"] = vprovAnuelle.ToString();
                        //calcul et affectation du reliquat
                        vReliquat = vprovAnuelle - vProvision;
                        // Reliquat is the annual budget minus the amount reimbursed, so 500000 −
                        // 120000 gives 380000; it is stored through float_to_int.
                        rowview["Reliquat"] = float_to_int(vReliquat);
                        break;
                    }

                    //incrementation des info du récap.
                    total += vProvision;
                    // Running totals feed the three summary labels: reimbursed, budget and
                    // remaining.
                    totalBud += vprovAnuelle;
                    totalReliquat += vReliquat;
                }

                //affectation pour le total
                leformat = format(totalBud.ToString(), 0); lblebud.Content = totalBud.ToString(leformat);
                leformat = format(total.ToString(), 0); lbLetot.Content = total.ToString(leformat);
                leformat = format(totalReliquat.ToString(), 0); lblereliq.Content = totalReliquat.ToString(leformat);


                //chargement des statistiques par localité
                //recupperation des cumuls des frais
                tCumulRemb = 0;
                // Sums the per-location cumulative reimbursements for the location summary label.
                foreach (DataRowView rowview in dgLocal.ItemsSource)
                {
                    tCumulRemb += float.Parse(rowview["Cumul Rembourse"].ToString().Replace(".", ","));
                }

                leformat = format(tCumulRemb.ToString(), 0); lbLetotcum.Content = tCumulRemb.ToString(leformat);
                // _budget is the configured yearly budget loaded by ChargerSuiviFrais, shown with
                // the same formatting helper.
                leformat = format(_budget, 0); lblebudPrev.Content = double.Parse(_budget.Replace(".", ",")).ToString(leformat);
                // The reimbursed total shown in the per-employee summary is reused in the budget
                // comparison.
                lbLetotRemb.Content = lbLetot.Content;
                // The projected remainder is the yearly budget minus everything reimbursed to the
                // listed employees: 10000000 − 7500000 gives 2500000.
                totalReliquat = double.Parse(_budget) - total;
                leformat = format(totalReliquat.ToString(), 0); lblereliqPrevi.Content = totalReliquat.ToString(leformat);
            }
            catch (Exception err)
            {
                // Closed in case the failure happened while a query held it open.
                Conn.Close();
                MessageBox.Show(err.Message + "\nErreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the logo and company details from fields set by ChargerSuiviFrais. If building the
        /// logo image throws, a bundled placeholder image is used and the user is told to set the
        /// new path in the settings.
        /// </summary>
        private void LierParam()
        {
            //chargement du logo
            try { imgLogoS.Source = new BitmapImage(new Uri(_chLogo, UriKind.RelativeOrAbsolute)); }
            catch (Exception) { imgLogoS.Source = new BitmapImage(new Uri("Resources\\logoToReplace.png", UriKind.RelativeOrAbsolute)); MessageBox.Show("Votre logo a été deplacé, indiquez le nouvel emplacement dans les paramètres.", "Salaire+ : Paramètres", MessageBoxButton.OK, MessageBoxImage.Information); }
            //chargement des informations de l'entreprise
            try
            {
                // A non-empty legal form is cut to its first four characters, so "ABCDEF" gives
                // "ABCD". The NIF and social security labels use +=, so each call appends to their
                // current content, and any exception here is ignored.
                imgLogoS.ToolTip = _nomS.ToUpper() + " " + _raisonS.ToUpper(); lbNomSociete.Content = _raisonS != "" ? _nomS + " " + _raisonS.Substring(0, Math.Min(4, _raisonS.Length)) : _nomS; lbNomSociete.Content += ", " + _AdressS; lbAdresse.Content = "BP : " + _Boite; lbContact.Content = "Tel : " + _TelS; lbRCCM.Content = "RC N° : " + _rccm; lbNIF.Content += _nif; lbNumSSS.Content += _numSecu;
            }
            catch (Exception) { }
        }
        #endregion

        #endregion

    }
}
