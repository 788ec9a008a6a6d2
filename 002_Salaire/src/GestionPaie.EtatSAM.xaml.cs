/*
 * Builds a multi-page FlowDocument that tabulates pay figures per employee, with per-column grand
 * totals and approval signature blocks on the last page. It reads the pay rows from mesTrait,
 * employee names from mesEmp, a location value from mesCodes, and extra allowance and deduction
 * column names from mesVarInd and mesVarRet. The period filter chosen in cbVariableFiltre can
 * narrow the pay rows to one month. Every figure is first copied into parallel arrays and running
 * totals. Those arrays are then laid out page by page as TextBoxes inside table rows, 30 employees
 * per page. Any exception ends the build, shows a message box and returns whatever document exists
 * so far.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Salaire_
{
    public partial class GestionPaie : Window
    {
       
        /// <summary>
        /// Returns the summary document for the period text _period. Its work runs in three stages:
        /// select the source rows, gather each employee's values into arrays indexed by position,
        /// then emit one Table per page of up to 30 employees. The arrays must be completely filled
        /// before any page is built, because the grand totals printed on the last page come from
        /// the st* sums accumulated during gathering. If no pay row matches, the page loop never
        /// runs and the returned document has no tables.
        /// </summary>
        FlowDocument documentEtatSAM(string _period)
        {
             // The document is created outside the try block so the catch handler can still return
             // it, with whatever tables were added before the failure.
             FlowDocument doc = new FlowDocument();
        try
            {
                doc.Name = "flowDoc";
                doc.FontFamily = new FontFamily("Arial");   //Police standard
                doc.FontSize = 8;               //Taille de texte standard
                // ColumnWidth is set equal to PageWidth so the flow content is laid out as a
                // single column across the wide landscape-style page. A smaller column width would
                // let FlowDocument split the table into several narrow side-by-side columns.
                doc.ColumnWidth = 1425;
                doc.PageWidth = 1425;
            
                // Default label for the header line. It is replaced with "LE MOIS" or "LA DATE"
                // when one of the two period filters below is applied, and it is shown in the
                // title as "POUR <label> : <period>".
                string _titre = "LE CODE PERIODE";
            
                // Without a period filter, every pay row whose Type_Maj is "Prime" is kept,
                // ordered by the employee Code. Ordering by Code fixes both the row order on the
                // printed pages and the running number shown in the first column.
                var _lesTraits = from items in mesTrait.AsEnumerable()
                                 where items.Field<string>("Type_Maj") == "Prime"
                                 orderby items.Field<string>("Code")
                                 select items;

                // Keeps the mesCodes rows whose NomPrime is one of the fixed pay labels or one of
                // the configured pay item names, with any [ and ] removed from those names. The
                // query is deferred, so nothing is evaluated here. It is later filtered per
                // employee by Code to pick that employee's location value.
                var _lesPrimesSAM = from items in mesCodes.AsEnumerable()
                                    where items.Field<string>("NomPrime") == "Salaire Base" || items.Field<string>("NomPrime") == NomPrime_Fnct
                                    || items.Field<string>("NomPrime") == Idem_Trans.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Log.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Resp.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Risq.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp4.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Expat.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre4.Replace("[", "").Replace("]", "")

                                    || items.Field<string>("NomPrime") == Autre_Avant1.Replace("[", "").Replace("]", "")
                                       || items.Field<string>("NomPrime") == Autre_Avant2.Replace("[", "").Replace("]", "")
                                          || items.Field<string>("NomPrime") == Autre_Avant3.Replace("[", "").Replace("]", "")

                                    || items.Field<string>("NomPrime") == "Prime Anc"
                                    || items.Field<string>("NomPrime") == "Avtg Nature"
                                    || items.Field<string>("NomPrime") == "Salaire Brut"
                                    || items.Field<string>("NomPrime") == NomSecu1 
                                    || items.Field<string>("NomPrime") == NomSecu2 
                                    || items.Field<string>("NomPrime") == NomSecu3
                                    || items.Field<string>("NomPrime") == NomSecu4
                                    || items.Field<string>("NomPrime") == NomBaseImpot
                                    || items.Field<string>("NomPrime") == "Abat Pro"
                                    || items.Field<string>("NomPrime") == NomImpot1
                                    || items.Field<string>("NomPrime") == NomImpot2
                                    || items.Field<string>("NomPrime") == NomAssurance
                                    || items.Field<string>("NomPrime") == Autre_Ret1.Replace("[", "").Replace("]", "") || items.Field<string>("NomPrime") == Autre_Ret2.Replace("[", "").Replace("]", "") || items.Field<string>("NomPrime") == Autre_Ret3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == "Retenue Avtg Nature"
                                    || items.Field<string>("NomPrime") == "Absence"
                                    || items.Field<string>("NomPrime") == "Net à payer"
                                    || items.Field<string>("NomPrime") == Ret_Avance.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP4.Replace("[", "").Replace("]", "")

                                    || items.Field<string>("NomPrime") == "Coût total"
                                    select items;
                              
                // Month filter: applies only when the filter combo reads exactly "Mois" and some
                // period text was given. Otherwise the unfiltered queries above stay in force.
                if (cbVariableFiltre.Text == "Mois" && _period.Length >= 1)
                {
                    // Slashes become dashes so both "2024/03" and "2024-03" are handled by the
                    // dash rule below. Because _period itself is changed, the page title shows the
                    // dashed form.
                    _period = _period.Replace("/", "-");

                    // The month number is chosen in three ways. If IsNumeric accepts the text, it
                    // is parsed directly, for example "3" gives 3. Otherwise, if it contains a
                    // dash, the two characters right after the last dash are parsed, so "2024-03"
                    // gives "03" and then 3; the month must therefore come last and be two digits.
                    // Any other text falls back to the current month.
                    var lemois = IsNumeric(_period) ? int.Parse(_period) : _period.Contains("-") ? int.Parse(_period.Substring(_period.LastIndexOf("-") + 1, 2)) : DateTime.Today.Month;

                    // Replaces the row query with one restricted to the chosen month. The &&
                    // short-circuits, so int.Parse of Mois_Trait runs only on rows whose Type_Maj
                    // is already "Prime". A non-numeric Mois_Trait on such a row throws and ends
                    // in the catch handler.
                    _lesTraits = from items in mesTrait.AsEnumerable()
                                 where items.Field<string>("Type_Maj") == "Prime" && int.Parse(items.Field<string>("Mois_Trait")) == lemois
                                 orderby items.Field<string>("Code")
                                 select items;

                    // Rebuilds the location source with the same list of pay item names as the
                    // default query above. No month condition is applied to it.
                    _lesPrimesSAM = from items in mesCodes.AsEnumerable()
                                    where items.Field<string>("NomPrime") == "Salaire Base" || items.Field<string>("NomPrime") == NomPrime_Fnct
                                    || items.Field<string>("NomPrime") == Idem_Trans.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Log.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Resp.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Risq.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp4.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Expat.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre4.Replace("[", "").Replace("]", "")

                                    || items.Field<string>("NomPrime") == Autre_Avant1.Replace("[", "").Replace("]", "")
                                       || items.Field<string>("NomPrime") == Autre_Avant2.Replace("[", "").Replace("]", "")
                                          || items.Field<string>("NomPrime") == Autre_Avant3.Replace("[", "").Replace("]", "")

                                    || items.Field<string>("NomPrime") == "Prime Anc"
                                    || items.Field<string>("NomPrime") == "Avtg Nature"
                                    || items.Field<string>("NomPrime") == "Salaire Brut"
                                    || items.Field<string>("NomPrime") == NomSecu1 
                                    || items.Field<string>("NomPrime") == NomSecu2 
                                    || items.Field<string>("NomPrime") == NomSecu3
                                    || items.Field<string>("NomPrime") == NomSecu4
                                    || items.Field<string>("NomPrime") == NomBaseImpot
                                    || items.Field<string>("NomPrime") == "Abat Pro"
                                    || items.Field<string>("NomPrime") == NomImpot1
                                    || items.Field<string>("NomPrime") == NomImpot2
                                    || items.Field<string>("NomPrime") == NomAssurance
                                    || items.Field<string>("NomPrime") == Autre_Ret1.Replace("[", "").Replace("]", "") || items.Field<string>("NomPrime") == Autre_Ret2.Replace("[", "").Replace("]", "") || items.Field<string>("NomPrime") == Autre_Ret3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == "Retenue Avtg Nature"
                                    || items.Field<string>("NomPrime") == "Absence"
                                    || items.Field<string>("NomPrime") == "Net à payer"
                                    || items.Field<string>("NomPrime") == Ret_Avance.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP4.Replace("[", "").Replace("]", "")

                                    || items.Field<string>("NomPrime") == "Coût total"
                                        select items;


                    // Switches the header label so the title reads "POUR LE MOIS : <period>".
                    _titre = "LE MOIS";
                }

                // Pay-date filter: like the month filter, it applies only on an exact "Date Paie"
                // match with non-empty period text.
                if (cbVariableFiltre.Text == "Date Paie" && _period.Length >= 1)
                {
                    // Short day/month text gets the current year appended so it can be parsed as a
                    // full date. For example, "15/03" has 5 characters and contains "/", so it
                    // becomes "15/03/" followed by the current year. Longer text, or text without
                    // a separator, is left as it is.
                    _period = _period + (_period.Length <= 5 && (_period.Contains("/") || _period.Contains("-")) ? "/" + DateTime.Now.Year : "");

                    // A purely numeric entry is taken as the month itself. Otherwise
                    // DateTime.Parse reads the text with the current culture and keeps only its
                    // month, so "15/03/<year>" gives 3 under a day-first culture. Text that cannot
                    // be parsed throws into the catch handler.
                    var lemois = IsNumeric(_period) ? int.Parse(_period) : DateTime.Parse(_period).Month;

                    // Same month restriction as in the "Mois" branch. Only the month part of the
                    // entered date is used, so the day and year typed by the user do not narrow
                    // the selection.
                    _lesTraits = from items in mesTrait.AsEnumerable()
                                 where items.Field<string>("Type_Maj") == "Prime" &&  int.Parse(items.Field<string>("Mois_Trait")) == lemois
                                 orderby items.Field<string>("Code")
                                 select items;

                    // Rebuilds the location source with the same name list. As in the month
                    // branch, no date condition is applied to mesCodes.
                    _lesPrimesSAM = from items in mesCodes.AsEnumerable()
                                       where items.Field<string>("NomPrime") == "Salaire Base" || items.Field<string>("NomPrime") == NomPrime_Fnct 
                                    || items.Field<string>("NomPrime") == Idem_Trans.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Log.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Resp.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Risq.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Heure_supp4.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Expat.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == Idem_Autre4.Replace("[", "").Replace("]", "")
                                    
                                    || items.Field<string>("NomPrime") == Autre_Avant1.Replace("[", "").Replace("]", "")
                                       || items.Field<string>("NomPrime") == Autre_Avant2.Replace("[", "").Replace("]", "")
                                          || items.Field<string>("NomPrime") == Autre_Avant3.Replace("[", "").Replace("]", "")
                               
                                    || items.Field<string>("NomPrime") == "Prime Anc"
                                    || items.Field<string>("NomPrime") == "Avtg Nature"
                                    || items.Field<string>("NomPrime") == "Salaire Brut"
                                    || items.Field<string>("NomPrime") == NomSecu1 
                                    || items.Field<string>("NomPrime") == NomSecu2 
                                    || items.Field<string>("NomPrime") == NomSecu3
                                    || items.Field<string>("NomPrime") == NomSecu4
                                    || items.Field<string>("NomPrime") == NomBaseImpot
                                    || items.Field<string>("NomPrime") == "Abat Pro"
                                    || items.Field<string>("NomPrime") == NomImpot1
                                    || items.Field<string>("NomPrime") == NomImpot2
                                    || items.Field<string>("NomPrime") == NomAssurance
                                    || items.Field<string>("NomPrime") == Autre_Ret1.Replace("[", "").Replace("]", "") || items.Field<string>("NomPrime") == Autre_Ret2.Replace("[", "").Replace("]", "") || items.Field<string>("NomPrime") == Autre_Ret3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == "Retenue Avtg Nature"
                                    || items.Field<string>("NomPrime") == "Absence"
                                    || items.Field<string>("NomPrime") == "Net à payer"
                                    || items.Field<string>("NomPrime") == Ret_Avance.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP1.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP2.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP3.Replace("[", "").Replace("]", "")
                                    || items.Field<string>("NomPrime") == CRetenuPatP4.Replace("[", "").Replace("]", "")
                                    
                                    || items.Field<string>("NomPrime") == "Coût total"

                                    select items;

                    // Switches the header label so the title reads "POUR LA DATE : <period>".
                    _titre = "LA DATE";
                }

              
                // Count() runs the deferred query once. The foreach below runs it again, and the
                // arrays are sized from this count on the expectation that both runs see the same
                // rows. The count is also printed as the number of agents and drives the page
                // count.
                var _NombreTotal = _lesTraits.Count();

           // Parallel arrays, one slot per employee in query order. Index tics fills them and
           // index iy reads them back when rows are drawn. They hold two slots beyond the employee
           // count, so the highest index used is _NombreTotal - 1.
           string[] tMatricule = new string[_NombreTotal + 2];
           string[] tNom = new string[_NombreTotal + 2];
           string[] tFonction = new string[_NombreTotal + 2];
           string[] tVille = new string[_NombreTotal + 2];
           double[] tSalaireBase = new double[_NombreTotal + 2];
           double[] tPrimeFonction = new double[_NombreTotal + 2];
           double[] tPrimeHS = new double[_NombreTotal + 2];
           double[] tPrimeA = new double[_NombreTotal + 2];
           double[] tTransport = new double[_NombreTotal + 2];
           double[] tLoger = new double[_NombreTotal + 2];
           double[] tResip = new double[_NombreTotal + 2];
           double[] tRisique = new double[_NombreTotal + 2];
           double[] tAvantage = new double[_NombreTotal + 2];
           double[] tBrut = new double[_NombreTotal + 2];
           double[] tSecu = new double[_NombreTotal + 2];
           double[] tBaseImp = new double[_NombreTotal + 2];
           double[] tAbattement = new double[_NombreTotal + 2];
           double[] tIPR = new double[_NombreTotal + 2];
           double[] tRetenue = new double[_NombreTotal + 2];
           double[] tAvances = new double[_NombreTotal + 2];
           double[] tNetPayeu = new double[_NombreTotal + 2];
           double[] tPatCNSS = new double[_NombreTotal + 2];
           double[] tPatP1 = new double[_NombreTotal + 2];
           double[] tCoutEmployeur = new double[_NombreTotal + 2];
           string[] tNbrChg = new string[_NombreTotal + 2];

           // Grand totals per numeric column, summed over all employees on every page. They are
           // printed only in the footer of the last page.
           double stSalaireBase = 0;
           double stPrimeFonction = 0;
           double stPrimeHS = 0;
           double stPrimeA = 0;
           double stTransport = 0;
           double stLoger = 0;
           double stResip = 0;
           double stRisique = 0;
           double stAvantage = 0;
           double stBrut = 0;
           double stSecu = 0;
           double stBaseImp = 0;
           double stAbattement = 0;
           double stIPR = 0;
           double stRetenue = 0;
           double stAvances = 0;
           double stNetPayeu = 0;
           double stPatCNSS = 0;
           double stPatP1 = 0;
           double stCoutEmployeur = 0;
            // tics is the array slot of the current employee. toto accumulates one column's value,
            // or the sum of several source columns for a combined column. strVal holds the raw
            // cell text between steps.
            int tics = 0;
            double toto = 0;
            string strVal = "";
            // One pass per selected pay row. Each pass fills slot tics of every array and adds the
            // same values to the matching st* total, so the arrays and the totals stay consistent.
            foreach (DataRow row in _lesTraits.AsEnumerable())
            {
                 //Matricule
                strVal =  row["Matricule"].ToString();
                // The Matricule is copied as text from the pay row itself, not from the employee
                // table.
                tMatricule[tics] = strVal;

                strVal =  row["Code"].ToString();

                // Finds the employee whose NumIdent equals the pay row's Code, comparing both as
                // Int64. Because the comparison goes through Convert.ToInt64, NumIdent may be
                // stored as a number or as numeric text. A Code that is not numeric throws into
                // the catch handler.
                var _reqEmp = from items in mesEmp.AsEnumerable()
                              where Convert.ToInt64(items.Field<object>("NumIdent")) == Convert.ToInt64(strVal)
                              select items;

                // If no employee matches, tNom and tFonction stay null for this slot, and their
                // cells later show empty text. If several match, the last one wins, because each
                // match overwrites the same slot.
                foreach (DataRow ruu in _reqEmp.AsEnumerable())
                {
                    //Nom
                    strVal = ruu["NomEmp"].ToString() + " " + ruu["PrenomEmp"].ToString();
                    // The displayed name is the last name and the first name joined by a single
                    // space.
                    tNom[tics] = strVal;

                    //Fonction
                    strVal =  row["Fonction"].ToString();
                    // The function stored on the pay row takes precedence. The employee record's
                    // FonctionEmp is used only when the pay row's value is null or empty.
                    strVal = string.IsNullOrEmpty(strVal) ? ruu["FonctionEmp"].ToString() : strVal;
                    tFonction[tics] = strVal;
                }

                
                strVal =  row["Code"].ToString();
                // Picks this employee's rows from the filtered mesCodes set, highest Pourcentage
                // first. Pourcentage is read as float, so the column must hold that type. Because
                // _lesPrimesSAM is deferred, its whole name filter runs again for every employee.
                var _reqVille = from items in _lesPrimesSAM
                                where items.Field<string>("Code") == strVal
                                orderby items.Field<float>("Pourcentage") descending
                                select items;
                foreach (DataRow ruu in _reqVille.AsEnumerable())
                {
                    //Ville
                    strVal = ruu["T0"].ToString();
                    tVille[tics] = strVal;
                    // Only the first row in Pourcentage order is used. Its T0 value is stored as
                    // the location for this employee, and tVille stays null when no row matches.
                    break;
                }

                    //Salaire Base
                strVal =  row["Salaire Base"].ToString();
                // The parsing rule repeated for every numeric cell: empty text (including DBNull,
                // which converts to "") counts as 0, and anything else goes through double.Parse
                // with the current culture. A non-numeric cell throws and aborts the whole
                // document.
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stSalaireBase += toto;
                tSalaireBase[tics] = toto;
                // NomPrime_Fnct is used directly as a column name, while the names below have any
                // [ and ] removed first, since only the plain name matches a column.
                strVal =  row[NomPrime_Fnct].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stPrimeFonction += toto;
                tPrimeFonction[tics] = toto;
                // The overtime column is the sum of four configured overtime columns. For example,
                // 10 + 0 + 5 + empty gives 15. The four are read in sequence: the first uses "="
                // to reset toto, and the other three use "+=".
                strVal =  row[Heure_supp1.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Heure_supp2.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Heure_supp3.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Heure_supp4.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);

                // The combined overtime amount is added to the grand total and stored for this
                // employee before toto is reused for the next column.
                stPrimeHS += toto;
                tPrimeHS[tics] = toto;
                strVal =  row["Prime Anc"].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stPrimeA += toto;
                tPrimeA[tics] = toto;
                // Transport, housing, responsibility and risk each map to exactly one configured
                // column and keep separate array and total slots.
                strVal =  row[Idem_Trans.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stTransport += toto;
                tTransport[tics] = toto;
                strVal =  row[Idem_Log.Replace("[", "").Replace("]", "")].ToString();            
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stLoger += toto;
                tLoger[tics] = toto;
                strVal =  row[Idem_Resp.Replace("[", "").Replace("]", "")].ToString(); 
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stResip += toto;
                tResip[tics] = toto;
                strVal =  row[Idem_Risq.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stRisique += toto;
                tRisique[tics] = toto;
                // The "other benefits" column starts from the expatriation column and adds the
                // four Idem_Autre columns, the three Autre_Avant columns and "Avtg Nature".
                // Everything is summed into one toto before it is stored.
                strVal =  row[Idem_Expat.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Idem_Autre1.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Idem_Autre2.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Idem_Autre3.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                 strVal =  row[Idem_Autre4.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);

                strVal =  row[Autre_Avant1.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Autre_Avant2.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[Autre_Avant3.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);

                strVal =  row["Avtg Nature"].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);

                // Every row of mesVarInd names a further column through NomAbrege, and each named
                // column is added to the benefits sum. Each such name must exist as a column of
                // the pay row, or the indexer throws.
                foreach (DataRow ruu in mesVarInd.AsEnumerable())
                {
                    strVal =  row[ruu["NomAbrege"].ToString()].ToString();
                    toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                }

                stAvantage += toto;
                tAvantage[tics] = toto;
                // The gross amount is taken as stored in the pay row, not rebuilt from the
                // components above. It must be stored before the professional allowance step,
                // which reads tBrut for this slot.
                strVal =  row["Salaire brut"].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stBrut += toto;
                tBrut[tics] = toto;
                // The social-security column is the sum of four configured columns, and it is
                // shown under the heading of the first one. Like the gross amount, it must be
                // stored before the allowance step reads tSecu.
                strVal =  row[NomSecu1].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[NomSecu2].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[NomSecu3].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row[NomSecu4].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);

              

                stSecu += toto;
                tSecu[tics] = toto;

                   //Base Impot
                strVal = row[NomBaseImpot].ToString();
                // The taxable base is read as stored in the pay row, under the configured
                // NomBaseImpot column name.
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stBaseImp += toto;
                tBaseImp[tics] = toto;
                strVal = row["Abat Pro"].ToString();
                // When "Abat Pro" is empty, the allowance is computed as (gross - social security)
                // × _abatPro / 100. For example, gross 1000, social security 50 and _abatPro "20"
                // give 950 × 20 / 100 = 190. A stored value is used as is, and _abatPro is parsed
                // only when it is needed.
                toto = string.IsNullOrEmpty(strVal) ? ((tBrut[tics] - tSecu[tics]) * double.Parse(_abatPro)) / 100 : double.Parse(strVal);
                stAbattement += toto;
                tAbattement[tics] = toto;
                // The tax column adds the two configured tax columns.
                strVal = row[NomImpot1].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal = row[NomImpot2].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stIPR += toto;
                tIPR[tics] = toto;
                // The miscellaneous deductions column starts with the insurance column and adds
                // the three Autre_Ret columns, "Retenue Avtg Nature" and "Absence". The absence
                // step keeps toto when the cell is empty and adds to it otherwise, which is the
                // same effect as "+=".
                strVal =  row[NomAssurance].ToString();
                toto = string.IsNullOrEmpty(strVal) ?  0 : double.Parse(strVal);
                    strVal =  row[Autre_Ret1.Replace("[", "").Replace("]", "")].ToString();
                    toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                    strVal =  row[Autre_Ret2.Replace("[", "").Replace("]", "")].ToString();
                    toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                    strVal =  row[Autre_Ret3.Replace("[", "").Replace("]", "")].ToString();
                    toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                    strVal =  row["Retenue Avtg Nature"].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal =  row["Absence"].ToString();
                toto = string.IsNullOrEmpty(strVal) ? toto : toto + double.Parse(strVal);
                    // Every deduction variable listed in mesVarRet adds its NomAbrege column to
                    // the same deductions sum. As with mesVarInd, each name must be a column of
                    // the pay row.
                    foreach (DataRow ruu in mesVarRet.AsEnumerable())
                    {
                        strVal =  row[ruu["NomAbrege"].ToString()].ToString();
                        toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                    }

                    stRetenue += toto;
                tRetenue[tics] = toto;

                // Salary advances get their own column, read from the configured Ret_Avance
                // column.
                strVal =  row[Ret_Avance.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stAvances += toto;
                tAvances[tics] = toto;
                // The net amount is read as stored in the pay row, not computed from the columns
                // above.
                strVal =  row["Net à payer"].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stNetPayeu += toto;
                tNetPayeu[tics] = toto;
                // The first employer-contribution column sums the CRetenuPatP1, CRetenuPatP3 and
                // CRetenuPatP4 columns, although its heading shows only the P1 name.
                strVal = row[CRetenuPatP1.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ?  0 : double.Parse(strVal);
                strVal = row[CRetenuPatP3.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                strVal = row[CRetenuPatP4.Replace("[", "").Replace("]", "")].ToString();
                toto += string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stPatCNSS += toto;
                tPatCNSS[tics] = toto;
                // CRetenuPatP2 alone fills the second employer-contribution column, which is
                // headed with the P2 name.
                strVal = row[CRetenuPatP2.Replace("[", "").Replace("]", "")].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stPatP1 += toto;
                tPatP1[tics] = toto;
               
                // The total employer cost is read as stored, not derived from the net amount and
                // the contributions.
                strVal = row["Coût total"].ToString();
                toto = string.IsNullOrEmpty(strVal) ? 0 : double.Parse(strVal);
                stCoutEmployeur += toto;
                tCoutEmployeur[tics] = toto;

                //Nbr Chgr
                strVal = row["Nbr Chrg"].ToString();
                // The number of dependants is kept as raw text, so it is neither parsed nor
                // summed, and the last-page totals row shows "-" in its place.
                tNbrChg[tics] = strVal;
                // Moves to the next slot only after all columns of this employee are stored.
                tics++;
            }
                // MaxT1 counts the employees still to be drawn. It is decremented per drawn row
                // and ends the page loop when it reaches 0.
                int MaxT = _NombreTotal;
                int MaxT1 = MaxT;
                    // Lmax is the number of employee rows per page.
                    int Lmax = 30;
                    // MaxT2 stays 0, so the footer rows are addressed only through MaxP.
                    int MaxT2 = 00;
                    
                    // MaxP = 31. The footer rows are MaxP + 1, + 2 and + 3, that is 32 to 34,
                    // right after data rows 2 to 31.
                    int MaxP = Lmax + 1;
                    
                    // ddd is the employee count divided by the page size, for example 65 / 30 =
                    // 2.1667.
                    double ddd = double.Parse(MaxT.ToString()) / Lmax;
                    int page = 1;
                    // The whole part of ddd gives the number of full pages, with at least 1. For
                    // 65 that is 2, and for 10 (ddd 0.333) it is raised to 1.
                    int MaxPage = ((int)ddd) == 0 ? 1 : ((int)ddd);
                    // One more page is added when there is a remainder: for 65, (2.1667 - 2) × 100
                    // = 16 > 0 gives 3 pages, while 60 gives exactly 2. For 10, ddd - 1 is
                    // negative, so it stays 1. The smallest remainder, 1/30, still gives 3, so
                    // every partial page is counted.
                    MaxPage = ((int)((ddd - MaxPage) * 100)) > 0 ? MaxPage + 1 : MaxPage;
                
                    // iy is the global employee index. It is not reset between pages, so it
                    // continues from where the previous page stopped.
                    int iy = 0;
                // Builds one Table per page until every employee has been drawn. Each pass
                // consumes up to Lmax rows, so the number of passes equals MaxPage, and the last
                // pass is the one where page == MaxPage.
                while (MaxT1 > 0)
                {
                    // Each page is a separate Table. Its border brush is transparent, and the
                    // visible grid comes from the borders of the individual TextBoxes.
                    Table tableSam = new Table();
                    tableSam.BorderBrush = Brushes.Transparent;
                    tableSam.BorderThickness = new Thickness(1);
                    // The top and bottom margins of 300 space the tables apart vertically in the
                    // flow.
                    tableSam.Margin = new Thickness(10, 300, 15, 300);
                    tableSam.CellSpacing = 0;
                    // The table is added to the document before it is filled. Rows added later
                    // still appear, because the document holds the table itself.
                    doc.Blocks.Add(tableSam);

                    // 35 rows per table: row 0 for the title, row 1 for the column headings, rows
                    // 2 to 31 for up to 30 employees, and rows 32 to 34 for the footer. On a short
                    // last page the unused data rows stay empty.
                    int MaxL = Lmax + 5;
                    // 21 table columns are declared, but every content cell spans all 21. The
                    // visible columns come from the fixed widths of the TextBoxes placed side by
                    // side in one paragraph.
                    for (int idc = 0; idc < 21; idc++)
                    {
                        tableSam.Columns.Add(new TableColumn());
                    }
                    //Ajout groupe pour header Table
                    TableRowGroup trgHeadBare = new TableRowGroup();
                    tableSam.RowGroups.Add(trgHeadBare);
                    for (int iii = 0; iii < MaxL; iii++)
                    {
                        trgHeadBare.Rows.Add(new TableRow());
                    }
                    // The title cell spans the whole table. It holds two paragraphs: the logo or
                    // name with the title and date, then the filter value and the agent count.
                    TableCell Cellule = new TableCell();
                    Cellule.ColumnSpan = 21;
                    Cellule.FontSize = 11;
                    Paragraph leparag = new Paragraph();
                    leparag.Margin = new Thickness(0, 5, 0, 0);
                    Paragraph Wparag = new Paragraph();
                    Wparag.Margin = new Thickness(0, 5, 0, 5);
                    
                TextBlock EntrN = new TextBlock();
                // The value of nom is shown in upper case only when no custom logo is available
                // (see the pack check below).
                EntrN.Text = nom.ToUpper();
                EntrN.Width = 205;
            
                EntrN.Foreground = Brushes.Green;

                TextBlock EntrP = new TextBlock();
                // The title combines the fixed text, varsGlobe._devise, the period label and the
                // period text as it was adjusted by the filter branches.
                EntrP.Text = "ETAT RECAPITULATIF DE LA PAIE" +varsGlobe._devise + " POUR " + _titre +" : " + _period ;
                EntrP.Width = 750;
                EntrP.Foreground = Brushes.Green;
                // The negative top margins of the title and date boxes pull them up beside a
                // 60-unit-high logo. They are reset to 0 when the text name is shown instead of
                // the logo.
                EntrP.Margin = new Thickness(0, -25, 0, 0);

            
                TextBlock EntrAd = new TextBlock();
                EntrAd.Text = DateTime.Today.ToShortDateString();
                EntrAd.Width = 80;
                EntrAd.TextAlignment = TextAlignment.Right;
                EntrAd.Foreground = Brushes.Green;
                EntrAd.Margin = new Thickness(0, -25, 0, 0);

                
                // A source whose text does not start with "pack" is treated as a custom logo and
                // shown as a 60-unit-high image. A pack URI is the WPF scheme for resources
                // bundled with the application, and in that case the text name is shown instead.
                if (imgLogoS.Source.ToString().Substring(0, 4) != "pack")
                {
                    Image I = new Image();

                    I.Height = 60;
                    I.Source = imgLogoS.Source;
                    I.Margin = new Thickness(0, 0, 40, 0);
                    leparag.Inlines.Add(I);
                }
                else
                {
                    EntrP.Margin = new Thickness(0);
                    EntrAd.Margin = new Thickness(0);
                    leparag.Inlines.Add(EntrN);
                }
                
                leparag.Inlines.Add(EntrP);
                leparag.Inlines.Add(EntrAd);

                TextBlock EntrV = new TextBlock();
                // The location filter takes precedence: when cbVariableFiltre starts with "Loca"
                // and has a value, that value is shown. Otherwise the secondary filter value is
                // shown when both its combo and its box are filled, and in every other case
                // nothing is shown.
                EntrV.Text = cbVariableFiltre.Text.StartsWith("Loca") && !string.IsNullOrEmpty(tbValeurFiltre.Text) ? tbValeurFiltre.Text.ToUpper() : !string.IsNullOrEmpty(cbVariableFiltre1.Text) && !string.IsNullOrEmpty(tbValeurFiltre1.Text) ? tbValeurFiltre1.Text.ToUpper() : "";
                EntrV.Width = 200;
                EntrV.Foreground = Brushes.Green;

                TextBlock EntrNbA = new TextBlock();
                // The agent count is the total for the whole selection, so every page repeats the
                // same number, not the count on that page.
                EntrNbA.Text = "Nombre d'agents : " + _NombreTotal;
                EntrNbA.Width = 835;
                EntrNbA.Foreground = Brushes.Green;

                Wparag.Inlines.Add(EntrV);
                Wparag.Inlines.Add(EntrNbA);
           

                Cellule.Blocks.Add(leparag);
                Cellule.Blocks.Add(Wparag);
                // Row 0 of every page receives the title cell, so the title repeats on each page.
                trgHeadBare.Rows[0].Cells.Add(Cellule);

                // All column headings sit in a single cell as a row of inline TextBoxes. Their
                // order and widths define the column layout that the data rows and the totals row
                // copy.
                TableCell Cellule_1 = new TableCell();
                Cellule_1.ColumnSpan = 21;
                Paragraph leparag_1 = new Paragraph();
                TextBox EntrX = new TextBox();
                EntrX.Text = "N°";
                EntrX.Width = 20;
                // The left, top and bottom borders are drawn with no right border, so adjoining
                // boxes share one dividing line. Only the last heading closes the row with a right
                // border.
                EntrX.BorderThickness = new Thickness(1, 1, 0, 1);
                EntrX.BorderBrush = Brushes.Green;
                EntrX.TextAlignment = TextAlignment.Right;
                EntrX.Background = Brushes.LightGreen;
                EntrX.Height = 30;
                EntrX.VerticalContentAlignment = VerticalAlignment.Center;
                leparag_1.Inlines.Add(EntrX);
            
                TextBox E_Mat = new TextBox();
                E_Mat.Text = "Matricule";
                E_Mat.Width = 45;
                E_Mat.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Mat.BorderBrush = Brushes.Green;
                E_Mat.TextAlignment = TextAlignment.Center;
                E_Mat.Background = Brushes.LightGreen;
                // The heading height and vertical alignment are copied from the first box, so a
                // change to EntrX carries over to all headings.
                E_Mat.Height = EntrX.Height;
                E_Mat.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Mat);

                TextBox E_Nom = new TextBox();
                E_Nom.Text = "Nom et Prénom";
                E_Nom.Width = 80;
                E_Nom.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Nom.BorderBrush = Brushes.Green;
                E_Nom.TextAlignment = TextAlignment.Left;
                E_Nom.Background = Brushes.LightGreen;
                E_Nom.TextWrapping = TextWrapping.Wrap;
                E_Nom.Height = EntrX.Height;
                E_Nom.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Nom);

                TextBox E_Fnc = new TextBox();
                E_Fnc.Text = "Fonction";
                E_Fnc.Width = 45;
                E_Fnc.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Fnc.BorderBrush = Brushes.Green;
                E_Fnc.TextAlignment = TextAlignment.Left;
                E_Fnc.Background = Brushes.LightGreen;
                E_Fnc.TextWrapping = TextWrapping.Wrap;
                E_Fnc.Height = EntrX.Height;
                E_Fnc.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Fnc);


                TextBox E_Vil = new TextBox();
                E_Vil.Text = "Salaire Base";
                E_Vil.Width = 48;
                E_Vil.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Vil.BorderBrush = Brushes.Green;
                E_Vil.TextAlignment = TextAlignment.Right;
                E_Vil.Background = Brushes.LightGreen;
                E_Vil.TextWrapping = TextWrapping.Wrap;
                E_Vil.Height = EntrX.Height;
                E_Vil.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Vil);

                TextBox E_Pfic = new TextBox();
                // This heading and several below show configured names rather than fixed text, so
                // the labels follow whatever the configuration names these items.
                E_Pfic.Text = NomPrime_Fnct;
                E_Pfic.Width = 45;
                E_Pfic.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Pfic.BorderBrush = Brushes.Green;
                E_Pfic.TextAlignment = TextAlignment.Right;
                E_Pfic.Background = Brushes.LightGreen;
                E_Pfic.TextWrapping = TextWrapping.Wrap;
                E_Pfic.Height = EntrX.Height;
                E_Pfic.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Pfic);

                TextBox E_Anc = new TextBox();
                E_Anc.Text = "Prime Anc.";
                E_Anc.Width = 40;
                E_Anc.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Anc.BorderBrush = Brushes.Green;
                E_Anc.TextAlignment = TextAlignment.Right;
                E_Anc.Background = Brushes.LightGreen;
                E_Anc.TextWrapping = TextWrapping.Wrap;
                E_Anc.Height = EntrX.Height;
                E_Anc.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Anc);

                TextBox E_Tran = new TextBox();
                // The [ and ] characters are removed from the configured names before they are
                // shown as headings, in the same way as for the column lookups.
                E_Tran.Text = Idem_Trans.Replace("[", "").Replace("]", "");
                E_Tran.Width = 42;
                E_Tran.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Tran.BorderBrush = Brushes.Green;
                E_Tran.TextAlignment = TextAlignment.Right;
                E_Tran.Background = Brushes.LightGreen;
                E_Tran.TextWrapping = TextWrapping.Wrap;
                E_Tran.Height = EntrX.Height;
                E_Tran.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Tran);

                TextBox E_Loge = new TextBox();
                E_Loge.Text = Idem_Log.Replace("[", "").Replace("]", "");
                E_Loge.Width = 40;
                E_Loge.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Loge.BorderBrush = Brushes.Green;
                E_Loge.TextAlignment = TextAlignment.Right;
                E_Loge.Background = Brushes.LightGreen;
                E_Loge.TextWrapping = TextWrapping.Wrap;
                E_Loge.Height = EntrX.Height;
                E_Loge.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Loge);

                TextBox E_Respo = new TextBox();
                E_Respo.Text = Idem_Resp.Replace("[", "").Replace("]", "");
                E_Respo.Width = 45;
                E_Respo.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Respo.BorderBrush = Brushes.Green;
                E_Respo.TextAlignment = TextAlignment.Right;
                E_Respo.Background = Brushes.LightGreen;
                E_Respo.TextWrapping = TextWrapping.Wrap;
                E_Respo.Height = EntrX.Height;
                E_Respo.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Respo);

                TextBox E_Risq = new TextBox();
                E_Risq.Text = Idem_Risq.Replace("[", "").Replace("]", "");
                E_Risq.Width = 38;
                E_Risq.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Risq.BorderBrush = Brushes.Green;
                E_Risq.TextAlignment = TextAlignment.Right;
                E_Risq.Background = Brushes.LightGreen;
                E_Risq.TextWrapping = TextWrapping.Wrap;
                E_Risq.Height = EntrX.Height;
                E_Risq.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Risq);

                // This heading covers the sum of the four overtime columns.
                TextBox E_Hsup = new TextBox();
                E_Hsup.Text = "Heures Sup";
                E_Hsup.Width = 40;
                E_Hsup.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Hsup.BorderBrush = Brushes.Green;
                E_Hsup.TextAlignment = TextAlignment.Right;
                E_Hsup.Background = Brushes.LightGreen;
                E_Hsup.TextWrapping = TextWrapping.Wrap;
                E_Hsup.Height = EntrX.Height;
                E_Hsup.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Hsup);

                // This heading covers the combined benefits sum built from the expatriation,
                // Idem_Autre and Autre_Avant columns, "Avtg Nature" and the mesVarInd columns.
                TextBox E_Avtg = new TextBox();
                E_Avtg.Text = "Autres avantage";
                E_Avtg.Width = 45;
                E_Avtg.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Avtg.BorderBrush = Brushes.Green;
                E_Avtg.TextAlignment = TextAlignment.Right;
                E_Avtg.Background = Brushes.LightGreen;
                E_Avtg.TextWrapping = TextWrapping.Wrap;
                E_Avtg.Height = EntrX.Height;
                E_Avtg.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Avtg);

                TextBox E_Cns = new TextBox();
                E_Cns.Text = "Salaire Brut";
                E_Cns.Width = 48;
                E_Cns.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Cns.BorderBrush = Brushes.Green;
                E_Cns.TextAlignment = TextAlignment.Right;
                E_Cns.Background = Brushes.LightGreen;
                E_Cns.TextWrapping = TextWrapping.Wrap;
                E_Cns.Height = EntrX.Height;
                E_Cns.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Cns);

                TextBox E_Cnss = new TextBox();
                // Headed with the first social-security name, but the values below are the sum of
                // all four social-security columns.
                E_Cnss.Text = NomSecu1;
                E_Cnss.Width = 42;
                E_Cnss.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Cnss.BorderBrush = Brushes.Green;
                E_Cnss.TextAlignment = TextAlignment.Right;
                E_Cnss.Background = Brushes.LightGreen;
                E_Cnss.TextWrapping = TextWrapping.Wrap;
                E_Cnss.Height = EntrX.Height;
                E_Cnss.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Cnss);

                TextBox E_Impo = new TextBox();
                E_Impo.Text = "Abat. Pro";
                E_Impo.Width = 38;
                E_Impo.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Impo.BorderBrush = Brushes.Green;
                E_Impo.TextAlignment = TextAlignment.Right;
                E_Impo.Background = Brushes.LightGreen;
                E_Impo.TextWrapping = TextWrapping.Wrap;
                E_Impo.Height = EntrX.Height;
                E_Impo.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Impo);

                TextBox E_Imp = new TextBox();
                // The taxable-base heading is placed after the allowance, which matches the order
                // of the values in each data row.
                E_Imp.Text = "Salaire Imposble";
                E_Imp.Width = 45;
                E_Imp.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Imp.BorderBrush = Brushes.Green;
                E_Imp.TextAlignment = TextAlignment.Right;
                E_Imp.Background = Brushes.LightGreen;
                E_Imp.TextWrapping = TextWrapping.Wrap;
                E_Imp.Height = EntrX.Height;
                E_Imp.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Imp);

                TextBox E_chrg = new TextBox();
                E_chrg.Text = "Chrg";
                E_chrg.Width = 20;
                E_chrg.BorderThickness = new Thickness(1, 1, 0, 1);
                E_chrg.BorderBrush = Brushes.Green;
                E_chrg.TextAlignment = TextAlignment.Right;
                E_chrg.Background = Brushes.LightGreen;
                E_chrg.TextWrapping = TextWrapping.Wrap;
                E_chrg.Height = EntrX.Height;
                E_chrg.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_chrg);

                TextBox E_ipr = new TextBox();
                E_ipr.Text = NomImpot1;
                E_ipr.Width = 43;
                E_ipr.BorderThickness = new Thickness(1, 1, 0, 1);
                E_ipr.BorderBrush = Brushes.Green;
                E_ipr.TextAlignment = TextAlignment.Right;
                E_ipr.Background = Brushes.LightGreen;
                E_ipr.TextWrapping = TextWrapping.Wrap;
                E_ipr.Height = EntrX.Height;
                E_ipr.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_ipr);

                TextBox E_av = new TextBox();
                E_av.Text = "Avance Salaire";
                E_av.Width = 41;
                E_av.BorderThickness = new Thickness(1, 1, 0, 1);
                E_av.BorderBrush = Brushes.Green;
                E_av.TextAlignment = TextAlignment.Right;
                E_av.Background = Brushes.LightGreen;
                E_av.TextWrapping = TextWrapping.Wrap;
                E_av.Height = EntrX.Height;
                E_av.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_av);

                TextBox E_ret = new TextBox();
                E_ret.Text = "Retenue divers";
                E_ret.Width = 43;
                E_ret.BorderThickness = new Thickness(1, 1, 0, 1);
                E_ret.BorderBrush = Brushes.Green;
                E_ret.TextAlignment = TextAlignment.Right;
                E_ret.Background = Brushes.LightGreen;
                E_ret.TextWrapping = TextWrapping.Wrap;
                E_ret.Height = EntrX.Height;
                E_ret.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_ret);

                TextBox E_Net = new TextBox();
                E_Net.Text = "Salaire Net";
                E_Net.Width = 50;
                E_Net.BorderThickness = new Thickness(1, 1, 0, 1);
                E_Net.BorderBrush = Brushes.Green;
                E_Net.TextAlignment = TextAlignment.Right;
                E_Net.Background = Brushes.LightGreen;
                E_Net.TextWrapping = TextWrapping.Wrap;
                E_Net.Height = EntrX.Height;
                E_Net.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Net);

                TextBox E_pcnss = new TextBox();
                // Headed with the P1 name, but the column shows the P1 + P3 + P4 sum gathered
                // earlier.
                E_pcnss.Text = CRetenuPatP1.Replace("[", "").Replace("]", "");
                E_pcnss.Width = 42;
                E_pcnss.BorderThickness = new Thickness(1, 1, 0, 1);
                E_pcnss.BorderBrush = Brushes.Green;
                E_pcnss.TextAlignment = TextAlignment.Right;
                E_pcnss.Background = Brushes.LightGreen;
                E_pcnss.TextWrapping = TextWrapping.Wrap;
                E_pcnss.Height = EntrX.Height;
                E_pcnss.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_pcnss);

                TextBox E_pcp1 = new TextBox();
                E_pcp1.Text = CRetenuPatP2.Replace("[", "").Replace("]", "");
                E_pcp1.Width = 35;
                E_pcp1.BorderThickness = new Thickness(1, 1, 0, 1);
                E_pcp1.BorderBrush = Brushes.Green;
                E_pcp1.TextAlignment = TextAlignment.Right;
                E_pcp1.Background = Brushes.LightGreen;
                E_pcp1.TextWrapping = TextWrapping.Wrap;
                E_pcp1.Height = EntrX.Height;
                E_pcp1.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_pcp1);

                TextBox E_Cenc = new TextBox();
                E_Cenc.Text = "Coût total";
                E_Cenc.Width = 50;
                // The last heading has a right border too, which closes the grid on the right.
                E_Cenc.BorderThickness = new Thickness(1, 1, 1, 1);
                E_Cenc.BorderBrush = Brushes.Green;
                E_Cenc.TextAlignment = TextAlignment.Right;
                E_Cenc.Background = Brushes.LightGreen;
                E_Cenc.TextWrapping = TextWrapping.Wrap;
                E_Cenc.Height = EntrX.Height;
                E_Cenc.VerticalContentAlignment = EntrX.VerticalContentAlignment;
                leparag_1.Inlines.Add(E_Cenc);

                
                Cellule_1.Blocks.Add(leparag_1);
                // Row 1 of every page receives the column headings.
                trgHeadBare.Rows[1].Cells.Add(Cellule_1);
                string strl1 = "";
                string strl2 = "";
                //Ajout rangées contenu
                for (int idr = 0; idr < Lmax; idr++)
                {
                    // Stops filling rows once every employee is drawn. On the last page the
                    // remaining data rows stay empty.
                    if (iy >= _NombreTotal) { break; }

                    // One cell per employee row, spanning the full table. Its zero padding keeps
                    // the 20-unit-high boxes aligned under the headings.
                    TableCell Cell = new TableCell();
                    Cell.ColumnSpan = 21;
                    Cell.Padding = new Thickness(0);
                    Paragraph Para0 = new Paragraph();
                    Para0.Padding = new Thickness(0);
                    Para0.Margin = new Thickness(0);
                    TextBox Tmat = new TextBox();
                    // Each data box copies the width of its heading box. Changing a heading width
                    // therefore moves the data column with it, and the boxes must be added in the
                    // same order as the headings.
                    Tmat.Width = EntrX.Width;
                    Tmat.TextAlignment = EntrX.TextAlignment;
                    Tmat.Height = 20;
                    Tmat.Padding = new Thickness(0);
                    Tmat.VerticalContentAlignment = VerticalAlignment.Center;
                    // Data boxes draw no top border, because the box above (the heading or the
                    // previous row) already draws that line.
                    Tmat.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat.BorderBrush = Brushes.Green;
                    // The running number is iy + 1. Since iy continues across pages, page 2 starts
                    // at 31.
                    Tmat.Text = (iy + 1).ToString();
                    Para0.Inlines.Add(Tmat);
                    TextBox Tmat1 = new TextBox();
                    Tmat1.Width = E_Mat.Width;
                    Tmat1.TextAlignment = E_Mat.TextAlignment;
                    Tmat1.Height = Tmat.Height;
                    Tmat1.Padding = new Thickness(0);
                    Tmat1.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat1.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat1.BorderBrush = Brushes.Green;
                    Tmat1.Text = tMatricule[iy];
                    Para0.Inlines.Add(Tmat1);
                    TextBox Tmat2 = new TextBox();
                    Tmat2.Width = E_Nom.Width;
                    Tmat2.TextAlignment = E_Nom.TextAlignment;
                    Tmat2.Height = Tmat.Height;
                    Tmat2.Padding = new Thickness(0);
                    Tmat2.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat2.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat2.BorderBrush = Brushes.Green;
                    // May be null when no employee matched the Code, and the box then shows
                    // nothing.
                    Tmat2.Text = tNom[iy];
                    Para0.Inlines.Add(Tmat2);
                    TextBox Tmat3 = new TextBox();
                    Tmat3.Width = E_Fnc.Width;
                    // The function box reuses the name heading's left alignment.
                    Tmat3.TextAlignment = E_Nom.TextAlignment;
                    Tmat3.Height = Tmat.Height;
                    Tmat3.Padding = new Thickness(0);
                    Tmat3.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat3.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat3.BorderBrush = Brushes.Green;
                    Tmat3.Text = tFonction[iy];
                    Para0.Inlines.Add(Tmat3);
                    TextBox Tmat4 = new TextBox();
                    Tmat4.Width = E_Vil.Width;
                    Tmat4.TextAlignment = E_Vil.TextAlignment;
                    Tmat4.Height = Tmat.Height;
                    Tmat4.Padding = new Thickness(0);
                    Tmat4.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat4.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat4.BorderBrush = Brushes.Green;
                    // format returns the numeric format string for this value, given PDecimal. The
                    // next line applies it through double.ToString. The same two-step pattern is
                    // used for every amount below.
                    strl2 = format(tSalaireBase[iy].ToString(), PDecimal);
                    strl1 = tSalaireBase[iy].ToString(strl2);
                    Tmat4.Text = strl1;
                    Para0.Inlines.Add(Tmat4);
                    TextBox Tmat5 = new TextBox();
                    Tmat5.Width = E_Pfic.Width;
                    Tmat5.TextAlignment = E_Pfic.TextAlignment;
                    Tmat5.Height = Tmat.Height;
                    Tmat5.Padding = new Thickness(0);
                    Tmat5.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat5.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat5.BorderBrush = Brushes.Green;
                    strl2 = format(tPrimeFonction[iy].ToString(), PDecimal);
                    strl1 = tPrimeFonction[iy].ToString(strl2);
                    Tmat5.Text = strl1;
                    Para0.Inlines.Add(Tmat5);
                    TextBox Tmat6 = new TextBox();
                    Tmat6.Width =  E_Anc.Width;
                    Tmat6.TextAlignment = E_Anc.TextAlignment;
                    Tmat6.Height = Tmat.Height;
                    Tmat6.Padding = new Thickness(0);
                    Tmat6.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat6.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat6.BorderBrush = Brushes.Green;
                    strl2 = format(tPrimeA[iy].ToString(), PDecimal);
                    strl1 = tPrimeA[iy].ToString(strl2);
                    Tmat6.Text = strl1;
                    Para0.Inlines.Add(Tmat6);
                    TextBox Tmat7 = new TextBox();
                    Tmat7.Width = E_Tran.Width;
                    Tmat7.TextAlignment = E_Tran.TextAlignment;
                    Tmat7.Height = Tmat.Height;
                    Tmat7.Padding = new Thickness(0);
                    Tmat7.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat7.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat7.BorderBrush = Brushes.Green;
                    strl2 = format(tTransport[iy].ToString(), PDecimal);
                     strl1 = tTransport[iy].ToString(strl2);
                    Tmat7.Text = strl1;
                    Para0.Inlines.Add(Tmat7);
                    TextBox Tmat8 = new TextBox();
                    Tmat8.Width = E_Loge.Width;
                    Tmat8.TextAlignment = E_Loge.TextAlignment;
                    Tmat8.Height = Tmat.Height;
                    Tmat8.Padding = new Thickness(0);
                    Tmat8.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat8.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat8.BorderBrush = Brushes.Green;
                    strl2 = format(tLoger[iy].ToString(), PDecimal);
                 strl1 = tLoger[iy].ToString(strl2);
                    Tmat8.Text = strl1;
                    Para0.Inlines.Add(Tmat8);
                    TextBox Tmat9 = new TextBox();
                    Tmat9.Width = E_Respo.Width;
                    Tmat9.TextAlignment = E_Respo.TextAlignment;
                    Tmat9.Height = Tmat.Height;
                    Tmat9.Padding = new Thickness(0);
                    Tmat9.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat9.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat9.BorderBrush = Brushes.Green;
                    strl2 = format(tResip[iy].ToString(), PDecimal);
                      strl1 = tResip[iy].ToString(strl2);
                    Tmat9.Text = strl1;
                    Para0.Inlines.Add(Tmat9);
                    TextBox Tmat10 = new TextBox();
                    Tmat10.Width = E_Risq.Width;
                    Tmat10.TextAlignment = E_Risq.TextAlignment;
                    Tmat10.Height = Tmat.Height;
                    Tmat10.Padding = new Thickness(0);
                    Tmat10.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat10.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat10.BorderBrush = Brushes.Green;
                    strl2 = format(tRisique[iy].ToString(), PDecimal);
                     strl1 = tRisique[iy].ToString(strl2);
                    Tmat10.Text = strl1;
                    Para0.Inlines.Add(Tmat10);
                    TextBox Tmat11 = new TextBox();
                    Tmat11.Width = E_Hsup.Width;
                    Tmat11.TextAlignment = E_Hsup.TextAlignment;
                    Tmat11.Height = Tmat.Height;
                    Tmat11.Padding = new Thickness(0);
                    Tmat11.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat11.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat11.BorderBrush = Brushes.Green;
                    strl2 = format(tPrimeHS[iy].ToString(), PDecimal);
                   strl1 = tPrimeHS[iy].ToString(strl2);
                    Tmat11.Text = strl1;
                    Para0.Inlines.Add(Tmat11);
                    TextBox Tmat12 = new TextBox();
                    Tmat12.Width = E_Avtg.Width;
                    // From here on the amount boxes take the alignment of the transport heading,
                    // which is right-aligned like all the amount headings.
                    Tmat12.TextAlignment = E_Tran.TextAlignment;
                    Tmat12.Height = Tmat.Height;
                    Tmat12.Padding = new Thickness(0);
                    Tmat12.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat12.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat12.BorderBrush = Brushes.Green;
                    strl2 = format(tAvantage[iy].ToString(), PDecimal);
                     strl1 = tAvantage[iy].ToString(strl2);
                    Tmat12.Text = strl1;
                    Para0.Inlines.Add(Tmat12);
                    TextBox Tmat13 = new TextBox();
                    Tmat13.Width = E_Cns.Width;
                    Tmat13.TextAlignment = E_Tran.TextAlignment;
                    Tmat13.Height = Tmat.Height;
                    Tmat13.Padding = new Thickness(0);
                    Tmat13.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat13.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat13.BorderBrush = Brushes.Green;
                    strl2 = format(tBrut[iy].ToString(), PDecimal);
                     strl1 = tBrut[iy].ToString(strl2);
                    Tmat13.Text = strl1;
                    Para0.Inlines.Add(Tmat13);
                    TextBox Tmat14 = new TextBox();
                    Tmat14.Width = E_Cnss.Width;
                    Tmat14.TextAlignment = E_Tran.TextAlignment;
                    Tmat14.Height = Tmat.Height;
                    Tmat14.Padding = new Thickness(0);
                    Tmat14.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat14.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat14.BorderBrush = Brushes.Green;
                    strl2 = format(tSecu[iy].ToString(), PDecimal);
                     strl1 = tSecu[iy].ToString(strl2);
                    Tmat14.Text = strl1;
                    Para0.Inlines.Add(Tmat14);
                    TextBox Tmat15 = new TextBox();
                    Tmat15.Width = E_Impo.Width;
                    Tmat15.TextAlignment = E_Tran.TextAlignment;
                    Tmat15.Height = Tmat.Height;
                    Tmat15.Padding = new Thickness(0);
                    Tmat15.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat15.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat15.BorderBrush = Brushes.Green;
                    strl2 = format(tAbattement[iy].ToString(), PDecimal);
                     strl1 = tAbattement[iy].ToString(strl2);
                    Tmat15.Text = strl1;
                    Para0.Inlines.Add(Tmat15);
                    TextBox Tmat16 = new TextBox();
                    Tmat16.Width = E_Imp.Width;
                    Tmat16.TextAlignment = E_Tran.TextAlignment;
                    Tmat16.Height = Tmat.Height;
                    Tmat16.Padding = new Thickness(0);
                    Tmat16.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat16.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat16.BorderBrush = Brushes.Green;
                    strl2 = format(tBaseImp[iy].ToString(), PDecimal);
                     strl1 = tBaseImp[iy].ToString(strl2);
                    Tmat16.Text = strl1;
                    Para0.Inlines.Add(Tmat16);
                    TextBox Tmat017 = new TextBox();
                    Tmat017.Width = E_chrg.Width;
                    Tmat017.TextAlignment = E_Tran.TextAlignment;
                    Tmat017.Height = Tmat.Height;
                    Tmat017.Padding = new Thickness(0);
                    Tmat017.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat017.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat017.BorderBrush = Brushes.Green;
                    // The dependants count is shown as stored, without numeric formatting.
                    strl1 = tNbrChg[iy];
                    Tmat017.Text = strl1;
                    Para0.Inlines.Add(Tmat017);   
                    TextBox Tmat17 = new TextBox();
                    Tmat17.Width = E_ipr.Width;
                    Tmat17.TextAlignment = E_Tran.TextAlignment;
                    Tmat17.Height = Tmat.Height;
                    Tmat17.Padding = new Thickness(0);
                    Tmat17.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat17.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat17.BorderBrush = Brushes.Green;
                    strl2 = format(tIPR[iy].ToString(), PDecimal);
                     strl1 = tIPR[iy].ToString(strl2);
                    Tmat17.Text = strl1;
                    Para0.Inlines.Add(Tmat17);
                    TextBox Tmat18 = new TextBox();
                    Tmat18.Width = E_av.Width;
                    Tmat18.TextAlignment = E_Tran.TextAlignment;
                    Tmat18.Height = Tmat.Height;
                    Tmat18.Padding = new Thickness(0);
                    Tmat18.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat18.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat18.BorderBrush = Brushes.Green;
                    strl2 = format(tAvances[iy].ToString(), PDecimal);
                     strl1 = tAvances[iy].ToString(strl2);
                    Tmat18.Text = strl1;
                    Para0.Inlines.Add(Tmat18);
                    TextBox Tmat19 = new TextBox();
                    Tmat19.Width = E_ret.Width;
                    Tmat19.TextAlignment = E_Tran.TextAlignment;
                    Tmat19.Height = Tmat.Height;
                    Tmat19.Padding = new Thickness(0);
                    Tmat19.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat19.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat19.BorderBrush = Brushes.Green;
                    strl2 = format(tRetenue[iy].ToString(), PDecimal);
                     strl1 = tRetenue[iy].ToString(strl2);
                    Tmat19.Text = strl1;
                    Para0.Inlines.Add(Tmat19);
                    TextBox Tmat20 = new TextBox();
                    Tmat20.Width = E_Net.Width;
                    Tmat20.TextAlignment = E_Tran.TextAlignment;
                    Tmat20.Height = Tmat.Height;
                    Tmat20.Padding = new Thickness(0);
                    Tmat20.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat20.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat20.BorderBrush = Brushes.Green;
                    strl2 = format(tNetPayeu[iy].ToString(), PDecimal);
                     strl1 = tNetPayeu[iy].ToString(strl2);
                    Tmat20.Text = strl1;
                    Para0.Inlines.Add(Tmat20);
                    TextBox Tmat24 = new TextBox();
                    Tmat24.Width = E_pcnss.Width;
                    Tmat24.TextAlignment = E_Tran.TextAlignment;
                    Tmat24.Height = Tmat.Height;
                    Tmat24.Padding = new Thickness(0);
                    Tmat24.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat24.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat24.BorderBrush = Brushes.Green;
                    strl2 = format(tPatCNSS[iy].ToString(), PDecimal);
                     strl1 = tPatCNSS[iy].ToString(strl2);
                    Tmat24.Text = strl1;
                    Para0.Inlines.Add(Tmat24);
                    TextBox Tmat25 = new TextBox();
                    Tmat25.Width = E_pcp1.Width;
                    Tmat25.TextAlignment = E_Tran.TextAlignment;
                    Tmat25.Height = Tmat.Height;
                    Tmat25.Padding = new Thickness(0);
                    Tmat25.VerticalContentAlignment = VerticalAlignment.Center;
                    Tmat25.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tmat25.BorderBrush = Brushes.Green;
                    strl2 = format(tPatP1[iy].ToString(), PDecimal);
                     strl1 = tPatP1[iy].ToString(strl2);
                    Tmat25.Text = strl1;
                    Para0.Inlines.Add(Tmat25);
                    TextBox Tmat35 = new TextBox();
                    Tmat35.Width = E_Cenc.Width;
                    Tmat35.TextAlignment = E_Cenc.TextAlignment;
                    Tmat35.Height = Tmat.Height;
                    Tmat35.Padding = new Thickness(0);
                    Tmat35.VerticalContentAlignment = VerticalAlignment.Center;
                    // The last data box has a right border, which closes the row on the right.
                    Tmat35.BorderThickness = new Thickness(1, 0, 1, 1);
                    Tmat35.BorderBrush = Brushes.Green;
                    strl2 = format(tCoutEmployeur[iy].ToString(), PDecimal);
                     strl1 = tCoutEmployeur[iy].ToString(strl2);
                    Tmat35.Text = strl1;
                    Para0.Inlines.Add(Tmat35);
                    Cell.Blocks.Add(Para0);
                    // Data row idr goes into table row 2 + idr, so the first employee of each page
                    // is placed in row 2.
                    trgHeadBare.Rows[ 2 + idr ].Cells.Add(Cell);
                    // Both counters move together: iy selects the next array slot, and MaxT1 tells
                    // the page loop how many employees remain.
                    iy += 1;
                    MaxT1 -= 1;
                }
                #region "Pied de page Totaux et Sommes"
                // Every page except the last gets a page number and a note that the totals appear
                // on the last page. Only the last page prints the grand totals and the signature
                // blocks.
                if (page != MaxPage)
                {
                    TableCell Cell_cumul = new TableCell();
                    Cell_cumul.ColumnSpan = 21;
                    Cell_cumul.Padding = new Thickness(0);
                    Paragraph Para_cumul = new Paragraph();
                    Para_cumul.Padding = new Thickness(0);
                    TextBox Tcumul = new TextBox();
                    // The page number is shown as "Page n/total" using the MaxPage computed before
                    // the loop.
                    Tcumul.Text = "Page " + page + "/" + MaxPage;
                    Tcumul.Width = EntrX.Width + E_Mat.Width;
                    Tcumul.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul.BorderBrush = Brushes.Green;
                    Tcumul.Background = Brushes.LightGreen;
                    Para_cumul.Inlines.Add(Tcumul);
                    TextBox Tcumul1 = new TextBox();
                    // The note names the last page, MaxPage, as the place where the totals appear.
                    Tcumul1.Text = "Les totaux reportés à la page " + MaxPage + " ";
                    Tcumul1.Width = 1005;
                    Tcumul1.BorderThickness = new Thickness(1, 0, 1, 1);
                    Tcumul1.BorderBrush = Brushes.Green;
                    Tcumul1.Background = Brushes.LightGreen;
                    Para_cumul.Inlines.Add(Tcumul1);
                    Cell_cumul.Blocks.Add(Para_cumul);
                    // This row and the two below are rows 32, 33 and 34, right after the 30 data
                    // rows.
                    trgHeadBare.Rows[MaxP + MaxT2 + 1].Cells.Add(Cell_cumul);
                    TableCell Cell_sign = new TableCell();
                    Cell_sign.ColumnSpan = 21;
                    Cell_sign.Padding = new Thickness(0);
                    Paragraph Para_sign = new Paragraph();
                    Para_sign.Padding = new Thickness(0, 2, 5, 0);
                    StackPanel TS_sign2 = new StackPanel();
                    // The empty StackPanel is an inline spacer that pushes the small print logo
                    // toward the right edge.
                    TS_sign2.Width = 970;
                    Image Ils_sign = new Image();
                    Ils_sign.Height = 19;
                    Ils_sign.Width = 65;
                    Ils_sign.Source = imgLogoImpression.Source;
                    Para_sign.Inlines.Add(TS_sign2);
                    Para_sign.Inlines.Add(Ils_sign);
                    Cell_sign.Blocks.Add(Para_sign);
                    trgHeadBare.Rows[MaxP + MaxT2 + 2].Cells.Add(Cell_sign);
                    TableCell Cell_sign_1 = new TableCell();
                    Cell_sign_1.ColumnSpan = 21;
                    Cell_sign_1.Padding = new Thickness(0);
                    Paragraph Para_sign_1 = new Paragraph();
                    Para_sign_1.Padding = new Thickness(0, 2, 5, 0);
                    // Three empty 320-unit-wide blocks keep the signature row in place on
                    // intermediate pages, with no names in it.
                    TextBlock TS_sign = new TextBlock(new Run("")) { Width = 320, TextAlignment = TextAlignment.Center };
                    TextBlock TS_sign1 = new TextBlock(new Run("")) { Width = 320, TextAlignment = TextAlignment.Center };
                    TextBlock TS_sign12 = new TextBlock(new Run("")) { Width = 320, TextAlignment = TextAlignment.Center };

                    Para_sign_1.Inlines.Add(TS_sign);
                    Para_sign_1.Inlines.Add(TS_sign1);
                    Para_sign_1.Inlines.Add(TS_sign12);
                    Cell_sign_1.Blocks.Add(Para_sign_1);
                    trgHeadBare.Rows[MaxP + MaxT2 + 3].Cells.Add(Cell_sign_1);
                }
                else
                {
                    // Last page: the totals row follows the same column order and widths as the
                    // headings, so each sum sits under its column.
                    TableCell Cell_cumul1 = new TableCell();
                    Cell_cumul1.ColumnSpan = 21;
                    Cell_cumul1.Padding = new Thickness(0);
                    Paragraph Para_cumul1 = new Paragraph();
                    Para_cumul1.Padding = new Thickness(0);
                    TextBox Tcumul_1 = new TextBox();
                    Tcumul_1.Text = "Page " + page + "/" + MaxPage;
                    Tcumul_1.Width = EntrX.Width + E_Mat.Width;
                    Tcumul_1.VerticalContentAlignment = VerticalAlignment.Center;
                    Tcumul_1.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_1.BorderBrush = Brushes.Green;
                    Tcumul_1.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_1);
                    TextBox Tcumul_1_1 = new TextBox();
                    Tcumul_1_1.Text = "Totaux :";
                    // The "Totaux :" label spans the name and function columns, so the first sum
                    // lines up under the base salary column.
                    Tcumul_1_1.Width = E_Nom.Width + E_Fnc.Width;
                    Tcumul_1_1.VerticalContentAlignment = VerticalAlignment.Center;
                    Tcumul_1_1.TextAlignment = TextAlignment.Right;
                    Tcumul_1_1.BorderThickness = new Thickness(0, 0, 0, 1);
                    Tcumul_1_1.BorderBrush = Brushes.Green;
                    Tcumul_1_1.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_1_1);
                    TextBox Tcumul_2 = new TextBox();
                    // These are the st* totals gathered over all employees before any page was
                    // built, not the sums of the rows on this page.
                    strl2 = format(stSalaireBase.ToString(), PDecimal);
                    strl1 = stSalaireBase.ToString(strl2);
                    Tcumul_2.Text = strl1;
                    Tcumul_2.Width = E_Vil.Width;
                    Tcumul_2.VerticalContentAlignment = VerticalAlignment.Center;
                    Tcumul_2.TextAlignment = TextAlignment.Right;
                    Tcumul_2.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_2.BorderBrush = Brushes.Green;
                    Tcumul_2.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_2);
                    TextBox Tcumul_3 = new TextBox();
                    strl2 = format(stPrimeFonction.ToString(), PDecimal);
                    strl1 = stPrimeFonction.ToString(strl2);
                    Tcumul_3.Text = strl1;
                    Tcumul_3.Width = E_Pfic.Width;
                    Tcumul_3.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_3.BorderBrush = Brushes.Green;
                    Tcumul_3.TextAlignment = TextAlignment.Right;
                    Tcumul_3.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_3);
                    TextBox Tcumul_4 = new TextBox();
                    strl2 = format(stPrimeA.ToString(), PDecimal);
                    strl1 = stPrimeA.ToString(strl2);
                    Tcumul_4.Text = strl1;
                    Tcumul_4.Width = E_Anc.Width;
                    Tcumul_4.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_4.BorderBrush = Brushes.Green;
                    Tcumul_4.TextAlignment = TextAlignment.Right;
                    Tcumul_4.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_4);
                    TextBox Tcumul_5 = new TextBox();
                    strl2 = format(stTransport.ToString(), PDecimal);
                    strl1 = stTransport.ToString(strl2);
                    Tcumul_5.Text = strl1;
                    Tcumul_5.Width = E_Tran.Width;
                    Tcumul_5.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_5.BorderBrush = Brushes.Green;
                    Tcumul_5.TextAlignment = TextAlignment.Right;
                    Tcumul_5.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_5);
                    TextBox Tcumul_6 = new TextBox();
                    strl2 = format(stLoger.ToString(), PDecimal);
                    strl1 = stLoger.ToString(strl2);
                    Tcumul_6.Text = strl1;
                    Tcumul_6.Width = E_Loge.Width;
                    Tcumul_6.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_6.BorderBrush = Brushes.Green;
                    Tcumul_6.TextAlignment = TextAlignment.Right;
                    Tcumul_6.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_6);
                    TextBox Tcumul_7 = new TextBox();
                    strl2 = format(stResip.ToString(), PDecimal);
                    strl1 = stResip.ToString(strl2);
                    Tcumul_7.Text = strl1;
                    Tcumul_7.Width = E_Respo.Width;
                    Tcumul_7.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_7.BorderBrush = Brushes.Green;
                    Tcumul_7.TextAlignment = TextAlignment.Right;
                    Tcumul_7.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_7);
                    TextBox Tcumul_8 = new TextBox();
                    strl2 = format(stRisique.ToString(), PDecimal);
                    strl1 = stRisique.ToString(strl2);
                    Tcumul_8.Text = strl1;
                    Tcumul_8.Width = E_Risq.Width;
                    Tcumul_8.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_8.BorderBrush = Brushes.Green;
                    Tcumul_8.TextAlignment = TextAlignment.Right;
                    Tcumul_8.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_8);
                    TextBox Tcumul_9 = new TextBox();
                    strl2 = format(stPrimeHS.ToString(), PDecimal);
                    strl1 = stPrimeHS.ToString(strl2);
                    Tcumul_9.Text = strl1;
                    Tcumul_9.Width = E_Hsup.Width;
                    Tcumul_9.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_9.BorderBrush = Brushes.Green;
                    Tcumul_9.TextAlignment = TextAlignment.Right;
                    Tcumul_9.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_9);
                    TextBox Tcumul_10 = new TextBox();
                    strl2 = format(stAvantage.ToString(), PDecimal);
                    strl1 = stAvantage.ToString(strl2);
                    Tcumul_10.Text = strl1;
                    Tcumul_10.Width = E_Avtg.Width;
                    Tcumul_10.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_10.BorderBrush = Brushes.Green;
                    Tcumul_10.TextAlignment = TextAlignment.Right;
                    Tcumul_10.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_10);
                    TextBox Tcumul_11 = new TextBox();
                    strl2 = format(stBrut.ToString(), PDecimal);
                    strl1 = stBrut.ToString(strl2);
                    Tcumul_11.Text = strl1;
                    Tcumul_11.Width = E_Cns.Width;
                    Tcumul_11.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_11.BorderBrush = Brushes.Green;
                    Tcumul_11.TextAlignment = TextAlignment.Right;
                    Tcumul_11.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_11);
                    TextBox Tcumul_12 = new TextBox();
                    strl2 = format(stSecu.ToString(), PDecimal);
                    strl1 = stSecu.ToString(strl2);
                    Tcumul_12.Text = strl1;
                    Tcumul_12.Width = E_Cnss.Width;
                    Tcumul_12.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_12.BorderBrush = Brushes.Green;
                    Tcumul_12.TextAlignment = TextAlignment.Right;
                    Tcumul_12.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_12);
                    TextBox Tcumul_13 = new TextBox();
                    strl2 = format(stAbattement.ToString(), PDecimal);
                    strl1 = stAbattement.ToString(strl2);
                    Tcumul_13.Text = strl1;
                    Tcumul_13.Width = E_Impo.Width;
                    Tcumul_13.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_13.BorderBrush = Brushes.Green;
                    Tcumul_13.TextAlignment = TextAlignment.Right;
                    Tcumul_13.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_13);
                    TextBox Tcumul_14 = new TextBox();
                    strl2 = format(stBaseImp.ToString(), PDecimal);
                    strl1 = stBaseImp.ToString(strl2);
                    Tcumul_14.Text = strl1;
                    Tcumul_14.Width = E_Imp.Width;
                    Tcumul_14.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_14.BorderBrush = Brushes.Green;
                    Tcumul_14.TextAlignment = TextAlignment.Right;
                    Tcumul_14.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_14);
                    TextBox Tcumul_015 = new TextBox();
                    // The dependants column has no total, so a dash fills its slot to keep the
                    // columns aligned.
                    Tcumul_015.Text = "-";
                    Tcumul_015.Width = E_chrg.Width;
                    Tcumul_015.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_015.BorderBrush = Brushes.Green;
                    Tcumul_015.TextAlignment = TextAlignment.Right;
                    Tcumul_015.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_015);
                    TextBox Tcumul_15 = new TextBox();
                    strl2 = format(stIPR.ToString(), PDecimal);
                    strl1 = stIPR.ToString(strl2);
                    Tcumul_15.Text = strl1;
                    Tcumul_15.Width = E_ipr.Width;
                    Tcumul_15.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_15.BorderBrush = Brushes.Green;
                    Tcumul_15.TextAlignment = TextAlignment.Right;
                    Tcumul_15.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_15);
                    TextBox Tcumul_16 = new TextBox();
                    strl2 = format(stAvances.ToString(), PDecimal);
                    strl1 = stAvances.ToString(strl2);
                    Tcumul_16.Text = strl1;
                    Tcumul_16.Width = E_av.Width;
                    Tcumul_16.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_16.BorderBrush = Brushes.Green;
                    Tcumul_16.TextAlignment = TextAlignment.Right;
                    Tcumul_16.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_16);
                    TextBox Tcumul_17 = new TextBox();
                    strl2 = format(stRetenue.ToString(), PDecimal);
                    strl1 = stRetenue.ToString(strl2);
                    Tcumul_17.Text = strl1;
                    Tcumul_17.Width = E_ret.Width;
                    Tcumul_17.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_17.BorderBrush = Brushes.Green;
                    Tcumul_17.TextAlignment = TextAlignment.Right;
                    Tcumul_17.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_17);
                    TextBox Tcumul_18 = new TextBox();
                    strl2 = format(stNetPayeu.ToString(), PDecimal);
                    strl1 = stNetPayeu.ToString(strl2);
                    Tcumul_18.Text = strl1;
                    Tcumul_18.Width = E_Net.Width;
                    Tcumul_18.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_18.BorderBrush = Brushes.Green;
                    Tcumul_18.TextAlignment = TextAlignment.Right;
                    Tcumul_18.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_18);
                    TextBox Tcumul_19 = new TextBox();
                    strl2 = format(stPatCNSS.ToString(), PDecimal);
                    strl1 = stPatCNSS.ToString(strl2);
                    Tcumul_19.Text = strl1;
                    Tcumul_19.Width = E_pcnss.Width;
                    Tcumul_19.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_19.BorderBrush = Brushes.Green;
                    Tcumul_19.TextAlignment = TextAlignment.Right;
                    Tcumul_19.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_19);
                    TextBox Tcumul_20 = new TextBox();
                    strl2 = format(stPatP1.ToString(), PDecimal);
                    strl1 = stPatP1.ToString(strl2);
                    Tcumul_20.Text = strl1;
                    Tcumul_20.Width = E_pcp1.Width;
                    Tcumul_20.BorderThickness = new Thickness(1, 0, 0, 1);
                    Tcumul_20.BorderBrush = Brushes.Green;
                    Tcumul_20.TextAlignment = TextAlignment.Right;
                    Tcumul_20.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_20);
                    TextBox Tcumul_21 = new TextBox();
                    strl2 = format(stCoutEmployeur.ToString(), PDecimal);
                    strl1 = stCoutEmployeur.ToString(strl2);
                    Tcumul_21.Text = strl1;
                    Tcumul_21.Width = E_Cenc.Width;
                    Tcumul_21.BorderThickness = new Thickness(1, 0, 1, 1);
                    Tcumul_21.BorderBrush = Brushes.Green;
                    Tcumul_21.TextAlignment = TextAlignment.Right;
                    Tcumul_21.Background = Brushes.LightGreen;
                    Para_cumul1.Inlines.Add(Tcumul_21);
                    Cell_cumul1.Blocks.Add(Para_cumul1);
                    // The totals go into row 32, the row right after the last data row, even when
                    // the last page has fewer than 30 employees.
                    trgHeadBare.Rows[MaxP + MaxT2 + 1].Cells.Add(Cell_cumul1);
                    TableCell Cell_sign_2 = new TableCell();
                    Cell_sign_2.ColumnSpan = 21;
                    Cell_sign_2.Padding = new Thickness(0);
                    Paragraph Para_sign_2 = new Paragraph();
                    Para_sign_2.Padding = new Thickness(0, 2, 5, 0);
                    StackPanel TS_sign4 = new StackPanel();
                    // This spacer is wider than on the other pages, but it plays the same role of
                    // pushing the print logo to the right.
                    TS_sign4.Width = 1000;
                    Image Ils_sign4 = new Image();
                    Ils_sign4.Height = 19;
                    Ils_sign4.Width = 65;
                    Ils_sign4.Source = imgLogoImpression.Source;
                    Para_sign_2.Inlines.Add(TS_sign4);
                    Para_sign_2.Inlines.Add(Ils_sign4);
                    Cell_sign_2.Blocks.Add(Para_sign_2);
                    trgHeadBare.Rows[MaxP + MaxT2 + 2].Cells.Add(Cell_sign_2);
                    TableCell Cell_sign_4 = new TableCell();
                    Cell_sign_4.ColumnSpan = 21;
                    Cell_sign_4.Padding = new Thickness(0);
                    Paragraph Para_sign_4 = new Paragraph();
                    Para_sign_4.Padding = new Thickness(0, 2, 5, 0);
                    // The signature area is three WrapPanels of 340 units, each holding up to two
                    // 170-unit blocks. Each block is added only when its flag is true, so the
                    // layout closes up around missing approvals.
                    WrapPanel TS_sign1 = new WrapPanel();
                    TS_sign1.Width = 340;

                    StackPanel TS_sign2 = new StackPanel();
                    TS_sign2.Width = 170;
                    // "Prepared by" is shown only when isPrep is true, and it shows the value of
                    // _nomPrpa.
                    if (isPrep == true)
                    {
                        TextBlock _lbl_11 = new TextBlock(new Run("PREPARE PAR :")) { TextAlignment = TextAlignment.Center };
                        TextBlock _lbl_12 = new TextBlock(new Run(_nomPrpa)) { TextAlignment = TextAlignment.Center, Foreground = Brushes.Gray };
                        
                        TS_sign2.Children.Add(_lbl_11);
                        TS_sign2.Children.Add(_lbl_12);
                        TS_sign1.Children.Add(TS_sign2);
                    }

                    StackPanel TS_sign5 = new StackPanel();
                    TS_sign5.Width = 170;

                    if (isVrRH == true)
                    {
                        TextBlock _lbl_21 = new TextBlock(new Run("RH >> VERIFIE PAR :")) { TextAlignment = TextAlignment.Center };
                        // The HR verification block displays the value of _stPrpa.
                        TextBlock _lbl_22 = new TextBlock(new Run(_stPrpa)) { TextAlignment = TextAlignment.Center, Foreground = Brushes.Gray };

                        TS_sign5.Children.Add(_lbl_21);
                        TS_sign5.Children.Add(_lbl_22);
                        TS_sign1.Children.Add(TS_sign5);
                    }
                    
                     WrapPanel TS_sign6 = new WrapPanel();
                    // The second WrapPanel holds the finance verification and HR visa blocks, and
                    // its first StackPanel is created on the same line.
                    TS_sign6.Width = 340;                    StackPanel TS_sign7 = new StackPanel();
                    TS_sign7.Width = 170;

                    if (isVrFN == true)
                    {
                        TextBlock _lbl_21 = new TextBlock(new Run("FINANCE >> VERIFIE PAR :")) { TextAlignment = TextAlignment.Center };
                        TextBlock _lbl_22 = new TextBlock(new Run(_stApv2)) { TextAlignment = TextAlignment.Center, Foreground = Brushes.Gray };

                        TS_sign7.Children.Add(_lbl_21);
                        TS_sign7.Children.Add(_lbl_22);
                        TS_sign6.Children.Add(TS_sign7);
                    }

                     StackPanel TS_sign8 = new StackPanel();
                    TS_sign8.Width =170;

                    if (isVsRH == true)
                    {
                         // The visa line shows _nomRevu alone, or _nomRevu followed by " | " and
                         // _stRevu when _stRevu is not empty.
                         string vijr = string.IsNullOrEmpty(_stRevu) ? _nomRevu : _nomRevu + " | " + _stRevu;
                        TextBlock _lbl_21 = new TextBlock(new Run("RH >> VISE PAR :")) { TextAlignment = TextAlignment.Center };
                        TextBlock _lbl_22 = new TextBlock(new Run(vijr)) { TextAlignment = TextAlignment.Center, Foreground = Brushes.Gray };

                        TS_sign8.Children.Add(_lbl_21);
                        TS_sign8.Children.Add(_lbl_22);
                        TS_sign6.Children.Add(TS_sign8);
                    }

                     // The third WrapPanel holds the finance visa and final approval blocks.
                     WrapPanel TS_sign9 = new WrapPanel();
                    TS_sign9.Width = 340;
                    StackPanel TS_sign7_1 = new StackPanel();
                    TS_sign7_1.Width = 170;

                    if (isVsFN == true)
                    {
                        TextBlock _lbl_21 = new TextBlock(new Run("FINANCE >> VISE PAR :")) { TextAlignment = TextAlignment.Center };
                        TextBlock _lbl_22 = new TextBlock(new Run(_nomApv2)) { TextAlignment =  TextAlignment.Center, Foreground = Brushes.Gray };

                        TS_sign7_1.Children.Add(_lbl_21);
                        TS_sign7_1.Children.Add(_lbl_22);
                        TS_sign9.Children.Add(TS_sign7_1);
                    }

                     StackPanel TS_sign10 = new StackPanel();
                    TS_sign10.Width = 170;
                    if (isAprv == true)
                    {
                        TextBlock _lbl_21 = new TextBlock(new Run("APPROUVE PAR :")) { TextAlignment = TextAlignment.Center };
                        // The approval line is joined the same way: _nomApv1, and then " | " and
                        // _stApv1 only when _stApv1 has text.
                        string ivapta = string.IsNullOrEmpty(_stApv1) ? _nomApv1 : _nomApv1 + " | " + _stApv1;
                        TextBlock _lbl_22 = new TextBlock(new Run(ivapta)) { TextAlignment = TextAlignment.Center, Foreground = Brushes.Gray };

                        TS_sign10.Children.Add(_lbl_21);
                        TS_sign10.Children.Add(_lbl_22);
                        TS_sign9.Children.Add(TS_sign10);
                    }

                    // The three panels are added in order (preparation and HR check, finance check
                    // and HR visa, finance visa and approval), and all of them go into footer row
                    // 34.
                    Para_sign_4.Inlines.Add(TS_sign1);
                    Para_sign_4.Inlines.Add(TS_sign6);
                    Para_sign_4.Inlines.Add(TS_sign9);
                    Cell_sign_4.Blocks.Add(Para_sign_4);
                    trgHeadBare.Rows[MaxP + MaxT2 + 3].Cells.Add(Cell_sign_4);

                }

                #endregion
                // Advances the page number. It is compared with MaxPage in the next pass to choose
                // the intermediate or the final footer.
                page++;
            }            
                
            }
            catch (Exception ex) 
            {
                // Any failure during selection, parsing or layout ends here. The message adds a
                // printer hint to the exception text, and the partly built document is returned,
                // so earlier pages may still appear.
                MessageBox.Show(ex.Message + ("Erreur d'impression, vérifier que votre imprimante et bien en marche"), "Salaire+ : Impression", MessageBoxButton.OK, MessageBoxImage.Error); return doc; 
            }
            
            // Normal exit: the document holds one table per page, or none when no pay row was
            // selected.
            return doc;
        }
    }
}
