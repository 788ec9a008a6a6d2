/*
 * Manages the yearly medical-expense reimbursement records of the employee selected in dgListe.
 * Selecting an employee moves myNav and calls LoadInfoEmp. LoadInfoEmp filters mesSuiviFrais by
 * identifier and followed year, binds the rows to dgRembours, totals them and computes the
 * remaining credit. When isBenefReel is set, it also builds the _charge list of dependants.
 * btManip_Click opens the edit panel and sets _typOp to "new", "upd" or "del". btValider_Click
 * checks the amounts, then ManipSuivi writes the change through OleDb inside a transaction and
 * reloads. Handlers share state through fields such as _plafonPrestaR, _ancMontant, _bnfSelIndex
 * and _isReadOnly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data.OleDb;
using System.DirectoryServices;
using System.Security.Principal;
using Microsoft.Win32;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour FraisMedoc.xaml
    /// </summary>
    public partial class FraisMedoc : Window
    {
        /// <summary>
        /// Reads the employee fields that the bindings already show for the current myNav position,
        /// so it must run after the navigator moves. Any exception, such as an unparsable entry
        /// date or amount, lands in the outer catch.
        /// </summary>
        private void LoadInfoEmp ()
        {
            try
            {
                // An empty tbSex gives "Aucun employé" with no title. "M" gives "Mr ". Any other
                // value gives "Mlle " when the marital status is "Célibataire", and "Mme "
                // otherwise.
                String _sex = tbSex.Text != "" ? tbSex.Text == "M" ? "Mr " : tbNomS.Text == "Célibataire" ? "Mlle " : "Mme " : "Aucun employé";
                tbNom.Text = _sex + tbNomN.Text + " " + tbNomP.Text;
                // The spouse flags are reset on every load so the previous employee's flags never
                // reach the link logic in ManipSuivi; only the isBenefReel branch sets them again.
                _isFemm1 = _isFemm2 = _isFemm3 = _isFemm4 = false;
                // If building the image from tbPhoto throws, the bundled placeholder picture is
                // shown instead.
                try { imgPhotoEmploye.Source = new BitmapImage(new Uri(tbPhoto.Text, UriKind.RelativeOrAbsolute)); }
                catch (Exception) { imgPhotoEmploye.Source = new BitmapImage(new Uri("Resources\\photoEmploye.png", UriKind.RelativeOrAbsolute)); }
                // An empty _ProvAnn means the module has no yearly provision set; the else branch
                // only shows a message and loads nothing.
                if (!string.IsNullOrEmpty(_ProvAnn))
                {
                    DateTime _dd = DateTime.Parse(tbDateEntree.Text);
                    tbAnnee.Text = _AnnSuivi;
                    // In the hiring year the provision is prorated over the months left, counting
                    // the entry month. For example, entry in October gives 13 - 10 = 3 months;
                    // with a monthly provision of 1000.5 that is 3001.5, which float_to_int rounds
                    // to "3002". Dots are turned into commas, so parsing expects a comma decimal
                    // separator.
                    tbProvisionInd.Text = _dd.Year == DateTime.Today.Year ? float_to_int((13 - _dd.Month) * float.Parse(_ProvMens.Replace(".", ","))) : _ProvAnn.Replace(".", ",");
                    float _pi = float.Parse(tbProvisionInd.Text);
                    leformat = format(_pi.ToString(), 0); tbProvisionInd.Text = _pi.ToString(leformat);
                    // Keeps the rows of this employee for the year in tbAnnee. The query is
                    // deferred, so AsDataView and Count each enumerate it again.
                    var rst = from _info in mesSuiviFrais.AsEnumerable()
                              where _info.Field<String>("NumIdent") == tbNumID.Text
                              && _info.Field<String>("AnneeSuivi") == tbAnnee.Text
                              select _info;
                    dgRembours.ItemsSource = rst.AsDataView();
                    _nbrRow = rst.Count();
                    // Modify and delete are enabled only when the year already has at least one
                    // record.
                    btModifer.IsEnabled = _nbrRow > 0 ? true : false;
                    btSupprimer.IsEnabled = _nbrRow > 0 ? true : false;

                    // myNav2 is the current-row tracker of this view; wpFormation uses the same
                    // view as its DataContext, so the edit fields follow the row that
                    // dgRembours_SelectionChanged selects.
                    myNav2 = CollectionViewSource.GetDefaultView(dgRembours.ItemsSource);
                    wpFormation.DataContext = dgRembours.ItemsSource;
                    float _mf = 0; float _mr = 0; int _nro = 1;
                    // Sums both amounts and renumbers NumOrdre as 1..n in view order. The writes
                    // go through DataRowView into the underlying mesSuiviFrais rows.
                    foreach (DataRowView _dr in dgRembours.ItemsSource)
                    {
                        _mf += float.Parse(_dr["MontantFacture"].ToString().Replace(".", ","));
                        _mr += float.Parse(_dr["MontantRembours"].ToString().Replace(".", ","));
                        _dr["NumOrdre"] = _nro;
                        _nro ++;
                    }
                    leformat = format(_mf.ToString(), 0); lbLeTotalFacture.Content = _mf.ToString(leformat);
                    leformat = format(_mr.ToString(), 0); lbLeTotalRembour.Content = _mr.ToString(leformat);

                    // Remaining credit is the individual provision minus everything reimbursed
                    // this year, e.g. 3002 - 1200 = 1802. btValider_Click compares against this
                    // text.
                    float _cr = float.Parse(tbProvisionInd.Text.Replace(".", ",")) - _mr;
                    leformat = format(_cr.ToString(), 0); tbCreditRestant.Text = _cr.ToString(leformat);
                    // Recomputes the amount to reimburse for whichever row the bindings now show.
                    ChargeAncPlafond();

                    if (isBenefReel)
                    {
                        var _ici = from _em in mesEmp.AsEnumerable()
                                   where _em.Field<String>("NumIdent") == tbNumID.Text
                                   select _em;
                        var _icib = from _ef in mesEnf.AsEnumerable()
                                   where _ef.Field<String>("NumIdent") == tbNumID.Text
                                   select _ef;
                        // Room for four spouse slots plus every child. Index counts the names
                        // actually stored, and _tail is set to that count afterwards, so readers
                        // see only filled entries.
                        _tail = 4 + _icib.Count();
                        int index = 0; _charge = new String[_tail];
                        String _cc = ""; bool _bf = false;
                        // Each of the four spouse slots is added in slot order when that spouse is
                        // not salaried and has a first name, and the matching _isFemmN flag is
                        // set. Spouses are therefore packed at the front of _charge, before any
                        // child. A flag text that is not True/False makes bool.Parse throw into
                        // the outer catch.
                        foreach (DataRow _dr in _ici)
                        {
                            _bf = bool.Parse(_dr["ConjointSalarie"].ToString());
                            if (!_bf && !string.IsNullOrEmpty(_dr["PrenomConjointEmp"].ToString())) { _cc = _dr["PrenomConjointEmp"].ToString(); _charge[index] = _cc; _isFemm1 = true; index++; }
                            _bf = bool.Parse(_dr["ConjointSalarie2"].ToString());
                            if (!_bf && !string.IsNullOrEmpty(_dr["PrenomConjoint2Emp"].ToString())) { _cc = _dr["PrenomConjoint2Emp"].ToString(); _charge[index] = _cc; _isFemm2 = true; index++; }
                            _bf = bool.Parse(_dr["ConjointSalarie3"].ToString());
                            if (!_bf && !string.IsNullOrEmpty(_dr["PrenomConjoint3Emp"].ToString())) { _cc = _dr["PrenomConjoint3Emp"].ToString(); _charge[index] = _cc; _isFemm3 = true; index++; }
                            _bf = bool.Parse(_dr["ConjointSalarie4"].ToString());
                            if (!_bf && !string.IsNullOrEmpty(_dr["PrenomConjoint4Emp"].ToString())) { _cc = _dr["PrenomConjoint4Emp"].ToString(); _charge[index] = _cc; _isFemm4 = true; index++; }
                        }
                        // Age is taken from the calendar years only. A child counts if under 15,
                        // or aged up to 21 and single, or up to 25, single and a student, or
                        // single and infirm at any age. For example, age 23, single and a student
                        // qualifies; age 23 and single only does not. Children with no birth date
                        // are skipped.
                        foreach (DataRow _dr in _icib)
                        {
                            _cc = _dr["DateNaissEnf"].ToString();
                            _bf = false;
                            if (!string.IsNullOrEmpty(_cc))
                            {
                                int _age = DateTime.Today.Year - DateTime.Parse(_cc).Year;
                                _bf = _age < 15 ? true : (_age <= 21 && bool.Parse(_dr["CelibataireEnf"].ToString())) || (_age <= 25 && bool.Parse(_dr["CelibataireEnf"].ToString()) && bool.Parse(_dr["EtudiantEnf"].ToString())) || (bool.Parse(_dr["CelibataireEnf"].ToString()) && bool.Parse(_dr["InfirmeEnf"].ToString())) ? true : false;
                            }
                            if (_bf) { _cc = _dr["PrenomEnf"].ToString(); _charge [index] = _cc; index++; }
                        }
                        _tail = index;
                    }
                }
                else MessageBox.Show("Vous devez paramétrer le module des frais médicaux d'abord !!!", "Salaire+ : Info Employé", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception err)
            {
                // The message adds a hint pointing to the settings, since most failures here come
                // from unparsable configured or stored values.
                MessageBox.Show(err.Message + "\nVerifiez votre configuration dans les paramètres !!!", "Salaire+ : Info Employé", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rounds to a whole number from the first two decimals and returns it as text. A fraction
        /// below .46 rounds down and one above .54 rounds up; from .46 to .54 it goes to the even
        /// neighbour. Examples: 12.50 -&gt; 12, 13.50 -&gt; 14, 12.55 -&gt; 13. Negative inputs are
        /// only truncated toward zero, since _rf is then negative.
        /// </summary>
        private String float_to_int (float _lefloat)
        {
            int _res = (int)_lefloat;
            try
            {
                float _rf = (_lefloat - (float)_res) * 100f;
                // Tie band: an even integer part stays, an odd one moves up one.
                _res += _rf < 46f ? 0 : _rf > 54f ? 1 : _res % 2 == 0 ? 0 : 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "Erreur survenue lors de le l'arrondi", "Salaire+ : Construction format affichage", MessageBoxButton.OK, MessageBoxImage.Error); 
            }
            return _res.ToString();
        }
        
        /// <summary>
        /// True only when the whole string parses as an int in the current culture; text outside
        /// the int range also gives false.
        /// </summary>
        public bool IsNumeric(string leString)
        {
            try 
	        {
                int _n = int.Parse(leString);
                return true;
	        }
	        catch (Exception)
	        {
                return false;
	        }
        }
        /// <summary>
        /// Parses with the current culture; callers use it to guard amounts before arithmetic.
        /// </summary>
        public bool IsFloat(string leString)
        {
            try
            {
                float _f = float.Parse(leString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Adds one while keeping the width through a zero-filled pattern: "0041" -&gt; "0042". A
        /// longer result is never cut, so "999" -&gt; "1000". For mixed text, every non-digit
        /// counts toward the prefix length: "AB007" -&gt; "AB" + 8 padded to three digits =
        /// "AB008". With "A1B2", parsing "B2" throws, so the message shows and "" is returned.
        /// </summary>
        public String IncrementNum(String lenum)
        {
            String _t = ""; String _z = "";
            try
            {
                if (IsNumeric(lenum))
                {
                    for (int _i = 0; _i < lenum.Length; _i++) _z += "0";
                    int _d = int.Parse(lenum) + 1;
                    _t = _d.ToString(_z);
                }
                else
                {
                    int _li = 0; int _le = lenum.Length;
                    foreach (char _lc in lenum) if (!Char.IsDigit(_lc)) _li++;
                    for (int i = 0; i < lenum.Length - _li; i++) _z += "0";
                    _t = lenum.Substring(0, _li) + (int.Parse(lenum.Substring(_li, _le - _li)) + 1).ToString(_z);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Vous ne pouvez pas avoir des numéros automatiques avec ce type de numéro...\n--------------\nDésactivez cela dans les paramètres", "Salaire+ : Numéro automatique", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return _t;
        }

        /// <summary>
        /// Writes one tb_SuiviFraisMedoc record in a transaction on the shared Conn. _manip selects
        /// insert, update or delete. The key is NumIdent + AnneeSuivi + LaReference, and the year
        /// comes from lbLannee as set in btManip_Click.
        /// </summary>
        private void ManipSuivi(String _manip)
        {
            try
            {
                Conn.ConnectionString = StrConn;
                Conn.Open();
                OleDbTransaction _transaction = Conn.BeginTransaction();
                
                String _sql = "";
                List<object> _valeurs = new List<object>();
                String _numICond = tbNumID.Text;
                String _annéeCond = Convert.ToString(lbLannee.Content);
                String _refCond = tbReference.Text;
                //Matricule du salarié
                String _matEmpCond = tbMatricule.Text;
                //Nom du salarié
                String _nomEmpCond = tbNom.Text;
                //Grade salarié
                String _gradeEmpCond = tbGradeEmp.Text;
                //Provision PrestaR de l'exercice
                String _provPrestaCond = tbProvisionPresta.Text.Replace(",", ".");
                //Provision individuelle de l'exercice
                String _provIndivCond = tbProvisionInd.Text.Replace(",", ".").Replace(" ","");
                //Date Remboursement
                object _dateRembCond = dpDateRembours.SelectedDate.HasValue ? (object)dpDateRembours.SelectedDate.Value : DBNull.Value;
                //Nature du remboursement
                String _natureRembCond = tbNatureRembours.Text;
                //Montant frais
                String _montantFactCond = tbMontantFacture.Text.Replace(",", ".");
                //Le taux
                String _tauxRembCond = tbTaux.Text.Replace(",", ".");
                //Le montant remboursé
                String _montRembCond = tbMontantRembours.Text.Replace(",", ".");
                //Beneficiaire
                String _beneficCond = tbBeneficiaire.Text;

                //Lien employé
                if (_bnfSelIndex != -1)
                {
                    // Index 0 is always the employee ("Lui même" / "Elle même"). Without
                    // isBenefReel, the link is simply the chosen text, such as "Père". With
                    // _bnfSelIndex at -1, tbLien keeps its current text.
                    if (_bnfSelIndex == 0) tbLien.Text = _luiElle;
                    else if (isBenefReel)
                    {
                        // Beneficiary index 0 is always the employee. Filled spouse slots come
                        // first and packed, so indexes 1 up to the number of filled slots are a
                        // spouse; any other index falls back to "Enfant".
                        int _nbConj = (_isFemm1 ? 1 : 0) + (_isFemm2 ? 1 : 0) + (_isFemm3 ? 1 : 0) + (_isFemm4 ? 1 : 0);
                        tbLien.Text = _bnfSelIndex <= _nbConj ? _conjoint : "Enfant";
                    }
                    else tbLien.Text = tbBeneficiaire.Text;
                }
                String _lienCond = tbLien.Text;
                //Prestataire
                String _prestaCond = tbPrestataire.Text;
                //Statut validation
                String _ckbCond = ckbisValide.IsChecked == true ? "1" : "0";
                //Observations
                String _user = varsGlobe.l_nomUser + " " + varsGlobe.l_preUser;
                // Observations get the acting user appended, so each save records who created or
                // changed the row.
                String _observCond = "";
                DateTime _datetTime = DateTime.Today;
                if (_manip == "new")
                {
                    _observCond = tbObservations.Text + " || Créé Par : " + _user;
                    // OleDb binds "?" by position, not by name, so _valeurs must list values in
                    // exactly this column order. isValide is written inline as 1 or 0 from the
                    // checkbox. Amount strings had commas changed to dots so VersNombre can parse
                    // them invariantly.
                    _sql = "insert into tb_SuiviFraisMedoc(NumIdent,AnneeSuivi,LaReference,NumMatricule,NomEmp,GradeEmp,ProvisionInd,BudgetAnnInd,DateRembours,NatureRembours,MontantFacture,LeTaux,MontantRembours,Beneficiaire,LienEmploye,Prestataire,isValide,Observations,DateCreation) "
                           + "values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?," + _ckbCond + ",?,?)";
                    _valeurs.AddRange(new object[] { _numICond, _annéeCond, _refCond, _matEmpCond, _nomEmpCond, _gradeEmpCond, VersNombre(_provPrestaCond), VersNombre(_provIndivCond), _dateRembCond, _natureRembCond, VersNombre(_montantFactCond), VersNombre(_tauxRembCond), VersNombre(_montRembCond), _beneficCond, _lienCond, _prestaCond, _observCond, _datetTime });
                    msgfAjout = "Suivi creé et ajouté avec succès...";
                }
                if (_manip == "upd")
                {
                    _observCond = tbObservations.Text + " || Modifié Par : " + _user;
                    // The key values come last to match the where clause; DateCreation is
                    // overwritten with today's date.
                    _sql = "update tb_SuiviFraisMedoc set NumMatricule=?, NomEmp=?, GradeEmp=?, ProvisionInd=?, BudgetAnnInd=?, DateRembours=?, NatureRembours=?, MontantFacture=?, LeTaux=?, MontantRembours=?, Beneficiaire=?, LienEmploye=?, Prestataire=?, isValide=" + _ckbCond + ", Observations=?, DateCreation=? where NumIdent =? and AnneeSuivi =? and LaReference = ?";
                    _valeurs.AddRange(new object[] { _matEmpCond, _nomEmpCond, _gradeEmpCond, VersNombre(_provPrestaCond), VersNombre(_provIndivCond), _dateRembCond, _natureRembCond, VersNombre(_montantFactCond), VersNombre(_tauxRembCond), VersNombre(_montRembCond), _beneficCond, _lienCond, _prestaCond, _observCond, _datetTime, _numICond, _annéeCond, _refCond });
                    msgfAjout = "Modification effectuée avec succès...";
                }
                if (_manip == "del")
                {
                    // A delete needs only the key triple.
                    _sql = "delete from tb_SuiviFraisMedoc where NumIdent =? and AnneeSuivi =? and LaReference = ?";
                    _valeurs.AddRange(new object[] { _numICond, _annéeCond, _refCond });
                    msgfAjout = "Suppression effectuée avec succès...";
                }

                // Every parameter is added under the name "?", in list order, which is what the
                // positional binding relies on.
                OleDbCommand _LafoCommand = new OleDbCommand(_sql, Conn, _transaction);
                foreach (object _valeur in _valeurs) _LafoCommand.Parameters.AddWithValue("?", _valeur);
                _LafoCommand.ExecuteNonQuery();
                // After the commit, _bnfSelIndex is reset so the link is recomputed only after a
                // new beneficiary choice. ReLoadSuivi then refreshes the data.
                _transaction.Commit();
                Conn.Close();
                _bnfSelIndex = -1;
                ReLoadSuivi();
            }
            catch (Exception)
            {
                // On failure the connection is closed and msgfAjout is replaced by a hint.
                // btValider_Click shows that hint after this error box.
                Conn.Close();
                msgfAjout = "Cela peut arriver si un type de données n'est pas correct..\nUn caractère à la place d'un entier par exemple";
                MessageBox.Show("Erreur survenue lors de la mise jour de la base de données. \nVérifiez vos données...", "Salaire+ : Mise à jour base suivi", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Uses the invariant culture so the dot-decimal strings built in ManipSuivi parse the same
        /// under any UI culture: "1200.5" -&gt; 1200.5.
        /// </summary>
        private double VersNombre(String _valeur)
        {
            return double.Parse(_valeur, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The amount to reimburse is rate% of the invoice, capped by the PrestaR ceiling when that
        /// ceiling is positive. For example, rate 80 on 15000 gives 12000, or 10000 under a 10000
        /// ceiling. The ceiling is read back from tbProvisionPresta. Parse errors, such as an empty
        /// rate, are ignored and leave the field unchanged.
        /// </summary>
        private void ChargeAncPlafond()
        {
            try
            {
                if (!string.IsNullOrEmpty(tbMontantFacture.Text))
                {
                    float tauxR = float.Parse(tbTaux.Text) * float.Parse(tbMontantFacture.Text) / 100;
                    _plafonPrestaR = float.Parse(tbProvisionPresta.Text);
                    if (_plafonPrestaR > 0) tauxR = tauxR > _plafonPrestaR ? _plafonPrestaR : tauxR;
                    tbMontantARembours.Text = float_to_int(tauxR);
                }
            }
            catch (Exception) { }
        }
        /*CLICK*/
        private void btQuitF_Click(object sender, RoutedEventArgs e)
        {
            // Clearing _typOp means a later validation matches none of the save branches in
            // btValider_Click.
            _blocFormation.Visibility = Visibility.Hidden;
            _typOp = "";
        }
        /// <summary>
        /// A single handler serves three buttons, told apart by Name: "Nouveau" means add and
        /// clears the form, "Supprim" means delete, and anything else means update. For update and
        /// delete, the form shows the bound grid row, and _isReadOnly keeps its validated flag so
        /// btValider_Click can refuse changes.
        /// </summary>
        private void btManip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button _manip = sender as Button;
                if (_manip.Name.Contains("Nouveau"))
                {
                    lbTitre.Content = "Ajout pour : " + tbNom.Text; lbTitre.Foreground = Brushes.Green; _typOp = "new"; lbTitreBis.Content = "";
                    tbReference.Text = ""; tbNatureRembours.SelectedIndex = -1; tbNatureRembours.Text = "";
                    tbTaux.Text = "";
                    tbMontantFacture.Text = "";
                    tbMontantARembours.Text = "";
                    tbProvisionPresta.Text = "";
                    tbBeneficiaire.Text = "";
                    tbMontantRembours.Text = "";
                    tbPrestataire.Text = "";
                    ckbisValide.IsChecked = false;
                    tbObservations.Text = "";
                }
                else if (_manip.Name.Contains("Supprim")) { lbTitre.Content = "Suppression de remboursement REF : "; lbTitre.Foreground = Brushes.Red; _typOp = "del"; ChargeAncPlafond(); _isReadOnly = ckbisValide.IsChecked.Value; }
                else { lbTitre.Content = "Modification de remboursement REF : "; lbTitre.Foreground = Brushes.Blue; _typOp = "upd"; ChargeAncPlafond(); _isReadOnly = ckbisValide.IsChecked.Value; }
                // lbLannee is the year ManipSuivi saves under and uses as part of the key.
                lbLannee.Content = tbAnnee.Text;
                // Lets the next focus on tbMontantRembours capture the saved amount again for this
                // opening.
                _ancMontantPris = false;
                _blocFormation.Visibility = Visibility.Visible;
                tbReference.Focus();
            }
            catch (Exception err) { MessageBox.Show(err.Message, "Erreur", MessageBoxButton.OK); }
        }
        /*LOST*/
        private void tbMontantFacture_GotFocus(object sender, RoutedEventArgs e)
        {
            // Sends the user back to the nature field until a nature is chosen.
            try
            {
                if (string.IsNullOrEmpty(tbNatureRembours.Text)) tbNatureRembours.Focus();
            }
            catch 
            {
            }   
        }
        private void tbNatureRembours_LostFocus(object sender, RoutedEventArgs e)
        {
            try { if (!string.IsNullOrEmpty(tbNatureRembours.Text) && !string.IsNullOrEmpty(tbMontantFacture.Text)) tbMontantFacture.Focus(); }
            catch { }
        }
        private void tbRempli_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shared by three combo boxes, told apart by name suffix. Items are rebuilt on
                // every focus.
                ComboBox _tb = sender as ComboBox;
                _tb.Items.Clear();
                if (_tb.Name.EndsWith("Rembours"))
                {
                    int _taille = mesTypeRemb.Rows.Count;
                    // Parallel arrays in the same order as the combo items, so
                    // tbNatureRembours_SelectionChanged can look up rate and ceilings by
                    // SelectedIndex. An empty value becomes 0.
                    _RembTaux = new float[_taille + 1]; _RembPlaR = new float[_taille + 1]; _RembPlaA = new float[_taille + 1];
                    int i = 0;
                    foreach (DataRow _ligne in mesTypeRemb.AsEnumerable())
                    {
                        _tb.Items.Add(_ligne["NomAbrege"].ToString());
                        _RembTaux[i] = !string.IsNullOrEmpty(_ligne["LePourcentage"].ToString()) ? float.Parse(_ligne["LePourcentage"].ToString().Replace(".",",")) : 0;
                        _RembPlaR[i] = !string.IsNullOrEmpty(_ligne["PlafondPresta"].ToString()) ? float.Parse(_ligne["PlafondPresta"].ToString().Replace(".", ",")) : 0;
                        _RembPlaA[i] = !string.IsNullOrEmpty(_ligne["PlafondAnnuel"].ToString()) ? float.Parse(_ligne["PlafondAnnuel"].ToString().Replace(".", ",")) : 0;
                        i++;
                    }
                }
                if (_tb.Name.EndsWith("ficiaire"))
                {
                    // The employee always comes first. With isBenefReel, the _charge names follow
                    // (spouses, then children), which is the index order ManipSuivi relies on for
                    // the link.
                    _luiElle = tbSex.Text == "F" ? "Elle même" : "Lui même";
                    _conjoint = tbSex.Text == "F" ? "Epoux" : "Epouse";
                    _tb.Items.Add(_luiElle);
                    if (isBenefReel)
                    {
                        for (int _i = 0; _i < _tail; _i++)
                        {
                            if (!string.IsNullOrEmpty(_charge[_i])) _tb.Items.Add(_charge[_i]);
                        }
                    }
                    else
                    {
                        _tb.Items.Add(_conjoint);//Item2
                        _tb.Items.Add("Enfant");//Item3
                        _tb.Items.Add("Père");//Item4
                        _tb.Items.Add("Mère");//Item5
                        _tb.Items.Add("Autres");//Item6
                    }
                }
                if (_tb.Name.EndsWith("tataire"))
                {
                    // Each provider is listed as its short name plus its location.
                    foreach (DataRow _ligne in mesPresta.AsEnumerable()) _tb.Items.Add(_ligne["NomAbregePresta"].ToString() + " " + _ligne["LocalisationPresta"].ToString());
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same capped calculation as ChargeAncPlafond, but it uses _plafonPrestaR as set by the
        /// nature selection and also pre-fills the reimbursed amount. The field turns red only when
        /// a nature is chosen and the numbers don't parse.
        /// </summary>
        private void tbMontantFacture_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                float tauxR = 0;
                if (IsFloat(tbTaux.Text) && IsFloat(tbMontantFacture.Text))
                {
                    tauxR = float.Parse(tbTaux.Text) * float.Parse(tbMontantFacture.Text) / 100;
                    if (_plafonPrestaR > 0) tauxR = tauxR > _plafonPrestaR ? _plafonPrestaR : tauxR;
                    tbMontantARembours.Text = float_to_int(tauxR);
                    tbMontantRembours.Text = tbMontantARembours.Text;
                    tbMontantFacture.Background = Brushes.White;
                }
                else if (!string.IsNullOrEmpty(tbNatureRembours.Text)) tbMontantFacture.Background = Brushes.Red;
            }
            catch { }
        }
        private void tbBeneficiaire_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stored here so ManipSuivi can work out the link from the position of the choice.
                _bnfSelIndex = tbBeneficiaire.SelectedIndex;
            }
            catch { }
        }
        private void dgListe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            try
            {
                // The navigator moves first so the bound employee fields change before LoadInfoEmp
                // reads them.
                dgListeSelectedIndex = dgListe.SelectedIndex;
                myNav.MoveCurrentToPosition(dgListeSelectedIndex);
                LoadInfoEmp ();
            }
            catch (Exception) { }
        }
        private void tbReference_LostFocus(object sender, RoutedEventArgs e)
        {
            tbReference.Background = string.IsNullOrEmpty(tbReference.Text) ? Brushes.Red : Brushes.White;
        }
        /// <summary>
        /// Checks run in this order: the reimbursed amount is a number other than "0"; it does not
        /// exceed the amount to reimburse; its increase over _ancMontant is below the remaining
        /// credit; and reference, nature, invoice and date are filled.
        /// </summary>
        private void btValider_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsFloat(tbMontantRembours.Text) && tbMontantRembours.Text != "0")
                {
                    _leMontant = float.Parse(tbMontantRembours.Text);
                    // A non-numeric amount to reimburse counts as 0, so any positive amount then
                    // fails the ceiling check.
                    tbMontantARembours.Text = IsFloat(tbMontantARembours.Text) ? tbMontantARembours.Text : "0";
                    //_ancMontant = total sauvegardé avant changement sur ce suivi
                    if (_leMontant <= float.Parse(tbMontantARembours.Text))
                    {
                        // In update mode _ancMontant holds the saved amount. For example, raising
                        // 5000 to 7000 with 1500 credit left checks 2000 against 1500 and is
                        // refused.
                        _leMontant -= _ancMontant;
                        // Spaces from the display pattern are removed before parsing. The test is
                        // strict, so an amount exactly equal to the remaining credit is refused.
                        if (_leMontant < float.Parse(tbCreditRestant.Text.Replace(" ", "")))
                        {
                            tbReference.Background = string.IsNullOrEmpty (tbReference.Text) ? Brushes.Red : Brushes.White;
                            tbMontantFacture.Background = string.IsNullOrEmpty(tbMontantFacture.Text) || string.IsNullOrEmpty(tbNatureRembours.Text) ? Brushes.Red : Brushes.White;
                            tbNatureRembours.Background = string.IsNullOrEmpty(tbNatureRembours.Text) ? Brushes.Red : Brushes.White;
                            // The nature check is included through tbMontantFacture's background,
                            // which turns red when nature is empty.
                            if (tbReference.Background != Brushes.Red && tbMontantFacture.Background != Brushes.Red && !string.IsNullOrEmpty(dpDateRembours.Text))
                            {
                                dpDateRembours.Background = Brushes.White;
                                if (_typOp == "upd")
                                {
                                    MessageBoxResult res = MessageBox.Show("Voulez vous porter les modifications sur cet enregistrement ?", "Salaire+ : Modification suivi", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (res == MessageBoxResult.Yes)
                                    {
                                        // A record that was validated when the panel opened cannot
                                        // be changed.
                                        if (!_isReadOnly)
                                        {
                                            ManipSuivi(_typOp);
                                            MessageBox.Show(msgfAjout, "Salaire+ : Modification suivi", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                            // Cleared so the next edit captures its own starting
                                            // amount.
                                            _ancMontant = 0;
                                            _ancMontantPris = false;
                                        }
                                        else MessageBox.Show("Cet enregistrement ne peut plus être modifié !!!", "Salaire+ : Modification suivi", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    }
                                }
                                if (_typOp == "new")
                                {
                                    MessageBoxResult res = MessageBox.Show("Voulez vous enregistrer ce suivi pour cet employé encours ?", "Salaire+ : Ajout suivi", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                    if (res == MessageBoxResult.Yes)
                                    {
                                        ManipSuivi(_typOp);
                                        MessageBox.Show(msgfAjout, "Salaire+ : Ajout suivi", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    }
                                }
                            }
                            else
                            {
                                dpDateRembours.Background = string.IsNullOrEmpty(dpDateRembours.Text) ? Brushes.Red : Brushes.White;
                                MessageBox.Show("Les champs de couleur rouge doivent être renseignés correctement !!!", "Salaire+ : Suivi frais médicaux", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                        else MessageBox.Show("Il ne reste pas de crédit suffisant pour cet employé pour faire cette opération !!!", "Salaire+ : Suivi frais médicaux", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        tbMontantRembours.Background = Brushes.Red;
                        MessageBox.Show("Le montant est supérieur au plafond autorisé pour ce type de remboursement !!!", "Salaire+ : Suivi frais médicaux", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    tbMontantRembours.Background = Brushes.Red;
                    MessageBox.Show("Le montant n'est pas correct et doit être supérieur à zéro (0) !!", "Salaire+ : Suivi frais médicaux", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                // The delete branch sits outside the amount checks, so it runs whatever those
                // checks concluded.
                if (_typOp == "del")
                {
                    MessageBoxResult res = MessageBox.Show("Voulez vous supprimer ce suivi pour cet employé encours ?", "Salaire+ : Suppression suivi", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (res == MessageBoxResult.Yes)
                    {
                        if (!_isReadOnly)
                        {
                            ManipSuivi(_typOp);
                            MessageBox.Show(msgfAjout, "Salaire+ : Suppression suivi", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else MessageBox.Show("Cet enregistrement ne peut plus être supprimé !!!", "Salaire+ : Suppression suivi", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Salaire+ : Suivi frais médicaux", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Makes sure the original amount is captured only once per opening of the edit panel.
        /// </summary>
        private bool _ancMontantPris = false;
        private void tbMontantRembours_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only the first focus in update mode stores the saved amount, so later edits don't
            // shift the baseline that btValider_Click subtracts.
            if (_typOp == "upd" && !_ancMontantPris) { _ancMontant = IsFloat(tbMontantRembours.Text) ? float.Parse(tbMontantRembours.Text) : 0; _ancMontantPris = true; }
        }
        private void tbMontantRembours_LostFocus(object sender, RoutedEventArgs e)
        {
            // Turns red when the text is not a number.
            tbMontantRembours.Background = IsFloat(tbMontantRembours.Text) ? Brushes.White : Brushes.Red;
        }
        private void btPrecSuivant_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button _puce = sender as Button;
                // Names starting with "btPr" step the year back; every other button steps it
                // forward.
                if (_puce.Name.StartsWith("btPr")) _AnnSuivi = DecrementNum(_AnnSuivi);
                else _AnnSuivi = IncrementNum(_AnnSuivi);
                lbPrecSuiv.Content = _AnnSuivi;
                // The order matters: the data is reloaded before LoadInfoEmp filters it on the new
                // _AnnSuivi.
                ReLoadGlobal(); LoadInfoEmp(); ChargerSuiviForSuivi(false);
            }
            catch (Exception) { }
        }

        private void dgRembours_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Moving myNav2 makes the bound edit fields show the chosen row before the amount
                // is recomputed.
                dgRembSelIndex = dgRembours.SelectedIndex;
                myNav2.MoveCurrentToPosition(dgRembSelIndex);
                ChargeAncPlafond();
            }
            catch (Exception) { }
        }

        private void tbNatureRembours_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedIndex indexes the arrays filled in tbRempli_GotFocus. The ceiling shown
                // in tbProvisionPresta is the one ChargeAncPlafond later reads back.
                if (tbNatureRembours.SelectedIndex != -1)
                {
                    tbTaux.Text = _RembTaux[tbNatureRembours.SelectedIndex].ToString();
                    _plafonPrestaR = _RembPlaR[tbNatureRembours.SelectedIndex];
                    _plafonPrestaA = _RembPlaA[tbNatureRembours.SelectedIndex];

                    tbProvisionPresta.Text = _plafonPrestaR.ToString();
                }
            }
            catch (Exception) { }
        }

        private void tbChercher_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the placeholder hint on first focus.
            if (tbChercher.Text.Contains("chercher ici !!!")) tbChercher.Text = "";
        }

        private void tbChercher_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same search as the search button.
            if (e.Key == System.Windows.Input.Key.Return) btChercher_Click(sender, e);
        }
        
    }
}
