/*
 * Loads pay records into the GestionPaie grid, optionally narrowed by up to three filter rows. It
 * also lists employees not yet paid this month, and builds, previews or prints report documents
 * and the cost split. ChargerTrait turns each filled filter row into an SQL condition with
 * positional OleDb parameters. It runs one wide select over tb_Traitment joined to the extra
 * allowance and deduction tables, and stores the result in mesTrait for the grid. The shared Conn,
 * MyAdapter and dsTrait fields are opened, used and closed inside ChargerTrait and NonPayerMJ.
 * Preview and print both go through documentChoisi, which reads tbAnnee and tbValeurFiltre at the
 * moment of the click.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Salaire_
{
    public partial class GestionPaie
    {
        #region Chargement des traitements

        /// <summary>
        /// Loads the pay records (tb_Traitment) of the covered employees into mesTrait, one row per
        /// employee and period, under the aliases LoaderAlias prepared, and shows them in dgTrait.
        /// false loads everything the user covers and fills the filter lists; true applies the
        /// three filter boxes, each value going in as a parameter.
        /// </summary>
        public void ChargerTrait(Boolean _filtr)
        {
            // One catch covers the whole load: parse errors in filter values, SQL errors and
            // connection errors. Each of them ends in the same message box, and mesTrait and the
            // grid keep their previous contents.
            try
            {
                // The command is built before the where clause, so the filter loop can append
                // parameters to it. OleDb binds "?" by position, so parameters must be added in
                // the same order as their placeholders appear in _where.
                OleDbCommand _cmd = new OleDbCommand();
                string _where = "";
                if (!_filtr)
                {
                    // The unfiltered path rebuilds the three variable lists and adds no condition,
                    // so _where stays empty.
                    fillLesCombo();
                }
                else
                {
                    ComboBox[] _lesVar = { cbVariableFiltre, cbVariableFiltre1, cbVariableFiltre2 };
                    TextBox[] _lesVal = { tbValeurFiltre, tbValeurFiltre1, tbValeurFiltre2 };
                    // The rows are read in order 0 to 2, so the parameter order follows the order
                    // of the conditions. For example, Employé in row 0 and "et Mois" 2024-03 in
                    // row 2 give four parameters: two LIKE patterns, then month 3, then year 2024.
                    for (int i = 0; i < 3; i++)
                    {
                        string _var = _lesVar[i].Text, _val = _lesVal[i].Text;
                        // A row counts only when it has both a variable and a value, and the
                        // variable is not "Tous". A skipped row adds neither a condition nor a
                        // parameter, so positions stay aligned.
                        if (string.IsNullOrEmpty(_var) || _var == "Tous" || string.IsNullOrEmpty(_val)) continue;
                        // The first condition opens the where; the next ones join with "ou" or "et".
                        string _andor = (_where == "") ? " where " : _var.StartsWith("ou ") ? " or " : " and ";
                        // Strips the three-character prefix, so "ou Mois" becomes "Mois" and can
                        // be matched by the tests below. "Date Début" and "Date Fin" carry no
                        // prefix and stay as they are.
                        _var = (_var.StartsWith("et ") || _var.StartsWith("ou ")) ? _var.Substring(3) : _var;
                        string _cond = "";
                        if (_var == "Employé")
                        {
                            // One value searches both matricule and name, so it needs two
                            // identical parameters, one per "?". The % marks make this a
                            // contains-match.
                            _cond = "(tr.NumMatricule like ? or tr.NomEmp like ?)";
                            _cmd.Parameters.AddWithValue("?", "%" + _val + "%");
                            _cmd.Parameters.AddWithValue("?", "%" + _val + "%");
                        }
                        else if (_var.StartsWith("Loca"))
                        {
                            _cond = "tr.LocalEmp like ?";
                            _cmd.Parameters.AddWithValue("?", "%" + _val + "%");
                        }
                        else if (_var.EndsWith("riode"))
                        {
                            _cond = "tr.CodePeriode = ?";
                            _cmd.Parameters.AddWithValue("?", _val);
                        }
                        else if (_var == "Mois")
                        {
                            // "2024-03" (or "2024/03") gives March 2024; a bare number is the month of any year.
                            string _mois = _val.Replace("/", "-");
                            // "2024/03" is first turned into "2024-03". The text after the last
                            // dash, "03", gives month 3, and the text before the first dash,
                            // "2024", gives the year. A non-numeric part makes int.Parse throw,
                            // which the outer catch reports.
                            if (_mois.Contains("-"))
                            {
                                _cond = "(Month(tr.DebutP) = ? and Year(tr.DebutP) = ?)";
                                _cmd.Parameters.AddWithValue("?", int.Parse(_mois.Substring(_mois.LastIndexOf("-") + 1)));
                                _cmd.Parameters.AddWithValue("?", int.Parse(_mois.Substring(0, _mois.IndexOf("-"))));
                            }
                            else
                            {
                                _cond = "Month(tr.DebutP) = ?";
                                _cmd.Parameters.AddWithValue("?", int.Parse(_mois));
                            }
                        }
                        else if (_var == "Date Paie")
                        {
                            // A half-open range from midnight to the next midnight matches every
                            // time of day on that date. DateTime.Parse reads the value in the
                            // current culture.
                            _cond = "(tr.DatePaieP >= ? and tr.DatePaieP < ?)";
                            _cmd.Parameters.AddWithValue("?", DateTime.Parse(_val).Date);
                            _cmd.Parameters.AddWithValue("?", DateTime.Parse(_val).Date.AddDays(1));
                        }
                        else if (_var.Contains("Début"))
                        {
                            _cond = "tr.DebutP >= ?";
                            _cmd.Parameters.AddWithValue("?", DateTime.Parse(_val).Date);
                        }
                        else if (_var.Contains("Fin"))
                        {
                            _cond = "tr.FinP <= ?";
                            _cmd.Parameters.AddWithValue("?", DateTime.Parse(_val).Date);
                        }
                        // A variable that matches no branch leaves _cond empty and appends
                        // nothing. Its _andor is simply discarded.
                        _where += (_cond != "") ? _andor + _cond : "";
                    }
                }

                // Wide form read by the summaries, the declarations and the reconciliation: the
                // nomenclature labels as aliases, the other allowances (ai.) and deductions (ar.),
                // then the columns the report variants read under their own names.
                string _select = "select tr.CodeEmp as Code, tr.NumMatricule as Matricule, tr.NomEmp as Employé, tr.LaFonction as Fonction, tr.CodePeriode as Période, "
                    + "Format(tr.DebutP,'dd/mm/yyyy') as [Date du], Format(tr.DatePaieP,'dd/mm/yyyy') as [Date Paie], tr.NumSecu as " + Numero_Secu + ", tr.Affiliation, "
                    + "tr.SBaseP as [Salaire Base], tr.STauxP as [Prime Anc], tr.PRevenuP as " + Prime_Fnct + ", tr.ILRevenuP as " + Idem_Log + ", tr.ITRevenuP as " + Idem_Trans
                    + ", tr.IRRevenuP as " + Idem_Resp + ", tr.IIRevenuP as " + Idem_Risq + ", tr.IERevenuP as " + Idem_Expat + ", tr.IARevenuP as " + Idem_Autre1
                    + ", tr.IURevenuP as " + Idem_Autre2 + ", tr.AutreInd4 as " + Idem_Autre3 + ", tr.AutreInd5 as " + Idem_Autre4 + ", " + _autrIdFix + _autrIdVar
                    + "tr.HS1RevenuP as " + Heure_supp1 + ", tr.HS2RevenuP as " + Heure_supp2 + ", tr.HS3RevenuP as " + Heure_supp3 + ", tr.HS4RevenuP as " + Heure_supp4
                    + ", tr.AvNature as [Avtg Nature], tr.Av1RevenuP as " + Autre_Avant1 + ", tr.Av2RevenuP as " + Autre_Avant2 + ", tr.AutreAvan3 as " + Autre_Avant3
                    + ", tr.SalaireBrutP as [Salaire brut], tr.CBaseP as " + BaseCotiz + ", tr.CBaseP2 as [Base Cotisation 2], tr.CBaseP3 as [Base Cotisation 3], tr.CBaseP4 as [Base Cotisation 4], "
                    + "tr.CTauxEmpP as " + CTauxEmpP1 + ", tr.CRetenuEmpP as " + CRetenuEmpP1 + ", tr.CTauxEmpP2 as " + CTauxEmpP2 + ", tr.CRetenuEmpP2 as " + CRetenuEmpP2
                    + ", tr.CTauxEmpP3 as " + CTauxEmpP3 + ", tr.CRetenuEmpP3 as " + CRetenuEmpP3 + ", tr.TauxCotizSal4 as " + CTauxEmpP4 + ", tr.CotizSal4 as " + CRetenuEmpP4
                    + ", tr.CTauxPatP as " + CTauxPatP1 + ", tr.CRetenuPatP as " + CRetenuPatP1 + ", tr.CTauxPatP2 as " + CTauxPatP2 + ", tr.CRetenuPatP2 as " + CRetenuPatP2
                    + ", tr.CTauxPatP3 as " + CTauxPatP3 + ", tr.CRetenuPatP3 as " + CRetenuPatP3 + ", tr.TauxCotizPat4 as " + CTauxPatP4 + ", tr.CotizPat4 as " + CRetenuPatP4
                    + ", tr.AbatPro as [Abat Pro], tr.ITSBaseP as " + BaseImpot1 + ", tr.ITSTauxP as " + ITSTauxP1 + ", tr.ITSRetenuEmpP as " + ITSRetenuEmpP1
                    + ", tr.ITSBaseP2 as " + BaseImpot2 + ", tr.ITSTauxP2 as " + ITSTauxP2 + ", tr.ITSRetenuEmpP2 as " + ITSRetenuEmpP2
                    + ", tr.ITSBaseP3 as " + BaseImpot3 + ", tr.ITSTauxP3 as " + ITSTauxP3 + ", tr.ITSRetenuEmpP3 as " + ITSRetenuEmpP3
                    + ", tr.ARetenuP as " + Ret_Avance + ", tr.Autre1RetenuP as " + Autre_Ret1 + ", tr.Autre2RetenuP as " + Autre_Ret2 + ", tr.AutreRetenu3 as " + Autre_Ret3 + ", " + _autrReten
                    + "tr.RetNature as [Retenue Avtg Nature], tr.RetAbsence as Absence, tr.AssurRetenuP as " + Assurance + ", tr.NbrCharge as [Nbr Chrg], tr.CouvertureTemps as [Couverture Temps], "
                    + "tr.CoutTotalP as [Coût total], tr.NetPaieP as [Net à payer], tr.LeDepartement as Département, tr.LocalEmp as Localisation, "
                    + "Format(tr.DatePaieP,'dd/mm/yyyy') as Date_Paie, tr.CodePeriode as PeriodePaie, CLng(IIf(tr.DebutP is null, 0, Month(tr.DebutP))) as Mois, CLng(IIf(tr.DebutP is null, 0, Year(tr.DebutP))) as Annee, Format(tr.DebutP,'yyyy') as Année, "
                    + "Format(tr.DebutP,'m') as Mois_Trait, 'Prime' as Type_Maj, CLng(4) as NoLigne, 'False' as [Cotisation Payée], 'False' as [Impôt Payé] "
                    + "from ((select * from tb_Traitment where " + _CovEmpForTrait + ") as tr left join tb_autreIndemTrait ai on (tr.CodeEmp = ai.CodeEmp and tr.CodePeriode = ai.CodePeriode)) "
                    + "left join tb_autreRetenuTrait ar on (tr.CodeEmp = ar.CodeEmp and tr.CodePeriode = ar.CodePeriode)" + _where + " order by tr.CodePeriode desc, tr.NumMatricule";

                // Conn and MyAdapter are shared fields. The connection is opened only for the fill
                // and closed right after.
                Conn.ConnectionString = StrConn;
                Conn.Open();
                // Clearing first stops rows from an earlier load from being kept, since Fill adds
                // rows into the existing "tb_Trait" table.
                dsTrait.Clear();
                _cmd.CommandText = _select;
                _cmd.Connection = Conn;
                MyAdapter.SelectCommand = _cmd;
                MyAdapter.Fill(dsTrait, "tb_Trait");
                // mesTrait is pointed again at the table inside dsTrait, which the summaries and
                // declarations read after a load.
                mesTrait = dsTrait.Tables["tb_Trait"];
                Conn.Close();

                dgTrait.ItemsSource = mesTrait.AsDataView();
                // isLoaded becomes true only after a load that succeeds. A failed load never
                // resets it.
                isLoaded = true;
            }
            catch (Exception exc)
            {
                // Close is called again here because the exception may have left the connection
                // open. Closing an already closed OleDbConnection does nothing.
                Conn.Close();
                MessageBox.Show(exc.Message + "Erreur survenue lors de la connexion à la base de données. \nVérifiez si elle n'est pas ouverte ailleurs ou un accès concurrentiel réseau", "Salaire+ : Connexion à la base",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Lists the active covered employees who have no payslip for the current month's period
        /// code ("yyyy-MM").
        /// </summary>
        private void NonPayerMJ()
        {
            try
            {
                // An employee counts as active when the exit date is today or later, or when there
                // is none. The employee's NumIdent is compared with CodeEmp in tb_Traitment.
                string _sql = "select NumMatricule, NomEmp, PrenomEmp from tb_Emp where (" + varsGlobe._CovEmp + ") and (DateSortieEmp >= Date() or DateSortieEmp is null) "
                    + "and NumIdent not in (select CodeEmp from tb_Traitment where CodePeriode = ?) order by NumMatricule";
                Conn.ConnectionString = StrConn;
                Conn.Open();
                OleDbCommand _cmd = new OleDbCommand(_sql, Conn);
                // The period code comes from the local date. In March 2024 it is "2024-03", so
                // records for any other month do not count.
                _cmd.Parameters.AddWithValue("?", DateTime.Today.ToString("yyyy-MM"));
                DataTable mesNonPayer = new DataTable();
                MyAdapter.SelectCommand = _cmd;
                MyAdapter.Fill(mesNonPayer);
                Conn.Close();

                // The list is cleared first, so repeated calls replace its contents rather than
                // adding to them.
                ltbNonPayer.Items.Clear();
                foreach (DataRow item in mesNonPayer.AsEnumerable())
                {
                    ltbNonPayer.Items.Add(item["NumMatricule"] + " - " + item["NomEmp"] + " " + item["PrenomEmp"]);
                }
            }
            catch (Exception exc)
            {
                Conn.Close();
                MessageBox.Show(exc.Message, "Salaire+ : Employés non payés", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fills the three filter lists. The second and third join with "et"/"ou"; "Date Début"
        /// and "Date Fin" have no prefix and always join with "et".
        /// </summary>
        private void fillLesCombo()
        {
            // Only the first list offers "Tous", which the filter button treats as "load
            // everything".
            cbVariableFiltre.Items.Clear(); cbVariableFiltre.Items.Add("Tous"); cbVariableFiltre.Items.Add("Employé"); cbVariableFiltre.Items.Add("Localisation"); cbVariableFiltre.Items.Add("Période"); cbVariableFiltre.Items.Add("Mois"); cbVariableFiltre.Items.Add("Date Paie"); cbVariableFiltre.Items.Add("Date Début"); cbVariableFiltre.Items.Add("Date Fin");
            cbVariableFiltre1.Items.Clear(); cbVariableFiltre1.Items.Add("et Employé"); cbVariableFiltre1.Items.Add("et Localisation"); cbVariableFiltre1.Items.Add("et Période"); cbVariableFiltre1.Items.Add("et Mois"); cbVariableFiltre1.Items.Add("et Date Paie"); cbVariableFiltre1.Items.Add("Date Début"); cbVariableFiltre1.Items.Add("Date Fin");
            // The "ou" items come after the "et" items. ChargerTrait reads the selected text, not
            // its position, so the order here affects nothing else.
            cbVariableFiltre1.Items.Add("ou Employé"); cbVariableFiltre1.Items.Add("ou Localisation"); cbVariableFiltre1.Items.Add("ou Période"); cbVariableFiltre1.Items.Add("ou Mois"); cbVariableFiltre1.Items.Add("ou Date Paie");
            cbVariableFiltre2.Items.Clear(); cbVariableFiltre2.Items.Add("et Employé"); cbVariableFiltre2.Items.Add("et Localisation"); cbVariableFiltre2.Items.Add("et Période"); cbVariableFiltre2.Items.Add("et Mois"); cbVariableFiltre2.Items.Add("et Date Paie"); cbVariableFiltre2.Items.Add("Date Début"); cbVariableFiltre2.Items.Add("Date Fin");
            cbVariableFiltre2.Items.Add("ou Employé"); cbVariableFiltre2.Items.Add("ou Localisation"); cbVariableFiltre2.Items.Add("ou Période"); cbVariableFiltre2.Items.Add("ou Mois"); cbVariableFiltre2.Items.Add("ou Date Paie");
        }

        private void btFiltrer_Click(object sender, RoutedEventArgs e)
        {
            // Any value other than "Tous" runs the filtered load, which also applies the second
            // and third rows. "Tous" reloads everything and rebuilds the three lists.
            if (cbVariableFiltre.Text != "Tous")
            {
                ChargerTrait(true);
            }
            else { ChargerTrait(false); }
        }

        /// <summary>
        /// The month as the text of the "Mois" column (Month of the period start, a number).
        /// </summary>
        private string mois(int _lemois)
        {
            // Returns just the month number as text; month 3 gives "3".
            return _lemois.ToString();
        }

        #endregion

        #region Etats et déclarations

        /// <summary>
        /// The document of the report button pressed (its name ends with Etat, DGI or CNSS). The
        /// summary variant follows the choice saved in tb_Param.QuelEtat, the CNSS form follows the
        /// configured country, and the year comes from tbAnnee (the current year when empty).
        /// </summary>
        private FlowDocument documentChoisi(string _nomBt)
        {
            // When tbAnnee is empty or fails IsNumeric, the current year is used, for example
            // 2024.
            string _annee = IsNumeric(tbAnnee.Text) ? tbAnnee.Text : DateTime.Today.Year.ToString();
            // The declarations are chosen from the end of the button name and return before
            // QuelEtat is read. On this path _whichYear is not updated.
            if (_nomBt.EndsWith("DGI")) return documentDGI_DAR(_annee);
            // "Mauritanie" and "Burkina" have their own CNSS forms. Any other country value gets
            // documentCNSS.
            if (_nomBt.EndsWith("CNSS")) return (_lePays == "Mauritanie") ? documentCNSSM() : (_lePays == "Burkina") ? documentCNSSB() : documentCNSS();

            string _quelEtat = "";
            try
            {
                // When there are several rows, the last one wins. If reading fails, _quelEtat
                // stays empty and the default summary is used.
                foreach (DataRow mesLignes in mesParam.AsEnumerable()) { _quelEtat = mesLignes["QuelEtat"].ToString().ToUpper(); }
            }
            catch (Exception) { }
            // Set just before the summary builders run. Because _annee already passed IsNumeric or
            // is the current year, the parse normally succeeds.
            _whichYear = int.Parse(_annee);
            // The checks are substring tests in this order: SAM, then WVMRT, then WORLD, then the
            // default. A value that contains two of the keys gets the earlier one.
            return _quelEtat.Contains("SAM") ? documentEtatSAM(tbValeurFiltre.Text) : _quelEtat.Contains("WVMRT") ? documentEtatWVMRT(tbValeurFiltre.Text)
                : _quelEtat.Contains("WORLD") ? documentEtatWORLD(tbValeurFiltre.Text) : documentEtat(tbValeurFiltre.Text);
        }

        private void btApercu_Click(object sender, RoutedEventArgs e)
        {
            // Show does not block, so the preview stays open while the filters change. It keeps
            // the document built at the moment of the click.
            var lafenetre = new Apercu(documentChoisi(((Button)sender).Name));
            lafenetre.Show();
        }

        private void btImprimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.PrintDialog printDlg = new System.Windows.Controls.PrintDialog();
                // The job name is the button name without "btImprimer", plus the filter value. For
                // example, btImprimerDGI with 2024-03 gives "DGI_2024-03".
                string _nomEtat = ((Button)sender).Name.Replace("btImprimer", "");
                string msg = "Voulez vous imprimer ce document ?";
                MessageBoxResult result = MessageBox.Show(msg, "Salaire+ : Impression", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // The document is built only once both the question and the print dialog are
                    // accepted, so cancelling at either step builds nothing.
                    if (printDlg.ShowDialog() == true)
                    {
                        FlowDocument doc = documentChoisi(((Button)sender).Name);
                        doc.Name = "EtatImprime";
                        // The FlowDocument is passed to the printer through its paginator.
                        IDocumentPaginatorSource idpSource = doc;
                        printDlg.PrintDocument(idpSource.DocumentPaginator, _nomEtat + "_" + tbValeurFiltre.Text);
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion

        /// <summary>
        /// Opens the cost-centre split for the chosen filter and value when the filter is the
        /// period ("Période": a period code, "Mois": a month); any other filter gives the current month.
        /// </summary>
        private void btRepartCout_Click(object sender, RoutedEventArgs e)
        {
            // Only "Période" and "Mois" in the first list pass the filter through. Any other
            // choice sends two empty strings.
            bool _parPeriode = cbVariableFiltre.Text == "Période" || cbVariableFiltre.Text == "Mois";
            // The window is kept in _newRepartCout, replacing the earlier reference. It receives
            // the other-deduction columns and lesRet along with the filter.
            _newRepartCout = new RepartCout(_parPeriode ? cbVariableFiltre.Text : "", _parPeriode ? tbValeurFiltre.Text : "", _autrReten, lesRet);
            _newRepartCout.Show();
        }
    }
}
