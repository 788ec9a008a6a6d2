/*
 * Builds a salary reconciliation table that compares two pay periods for every employee in the
 * filtered payroll rows. When two neighbouring filter combo boxes select the same kind of period
 * variable, the rows are grouped by employee code. For each employee, one row's amounts are taken
 * as the base and the amounts from the employee's other row or rows are subtracted column by
 * column into local accumulators. Each employee's results are copied into parallel arrays at a
 * shared index, and each array index becomes a horizontal row of 44 labels in ltbVariation, below
 * a green header row. Non-zero differences are tinted pink or yellow, and the "Date du" values
 * read along the way become the period names in the title.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace Salaire_
{
    public partial class GestionPaie
    {
        #region Rapprochement des Salaires


        /// <summary>
        /// Click handler for the reconciliation button. It first checks which combo boxes hold the
        /// two period values and re-runs the filter. It then computes per-employee differences in
        /// one pass over the sorted rows and renders them in a second pass. Any parse error or
        /// missing column anywhere in the body ends the whole run in the outer catch, which shows a
        /// message box, so either a complete table is built or the error is shown.
        /// </summary>
        private void bt_Rappro_Click(object sender, RoutedEventArgs e)
        {
            // One try block covers the whole computation and rendering, so a failure on a single
            // employee's cell aborts the entire report, not just that employee's row.
            try
            {
                // Accepts only when the first and second combo boxes, or the second and third, end
                // with the same suffix: "riode" (as in "Période"), "Paie" or "Mois". A match
                // between the first and third boxes alone is not accepted. For example, first =
                // "Période" and second = "Période" passes, while first = "Période" and second =
                // "Mois" fails unless the second and third boxes match.
                if ((cbVariableFiltre.Text.EndsWith("riode") && cbVariableFiltre1.Text.EndsWith("riode")) || (cbVariableFiltre1.Text.EndsWith("riode") && cbVariableFiltre2.Text.EndsWith("riode")) || (cbVariableFiltre.Text.EndsWith("Paie") && cbVariableFiltre1.Text.EndsWith("Paie")) || (cbVariableFiltre1.Text.EndsWith("Paie") && cbVariableFiltre2.Text.EndsWith("Paie")) || (cbVariableFiltre.Text.EndsWith("Mois") && cbVariableFiltre1.Text.EndsWith("Mois")) || (cbVariableFiltre1.Text.EndsWith("Mois") && cbVariableFiltre2.Text.EndsWith("Mois")))
                {
                    // The filter handler runs with the same sender and arguments before mesTrait
                    // is read, so the rows below are whatever mesTrait holds after that call.
                    btFiltrer_Click(sender, e);
                    // Sorting by Code puts all rows of one employee in a single consecutive run.
                    // The codePrec check further down relies on this to process each code exactly
                    // once; unsorted input would let a code start a second group.
                    var en = from t in mesTrait.AsEnumerable() orderby t.Field<String>("Code") select t;

                    // The row count is an upper bound on the number of distinct employees. The
                    // arrays below are sized to it, but only the first ii slots get filled and
                    // displayed.
                    int valof = en.Count();

                    // Parallel result arrays: index k in every array describes the same employee,
                    // in the order codes appear in the sorted rows. The rendering loop reads them
                    // with the same index.
                    string[] mat = new string[valof];
                    string[] emp = new string[valof];
                    float[] nbrChrg = new float[valof];
                    float[] sb = new float[valof];
                    float[] pa = new float[valof];
                    float[] pf = new float[valof];
                    float[] il = new float[valof];
                    float[] it = new float[valof];
                    float[] ir = new float[valof];
                    float[] iex = new float[valof];
                    float[] ia1 = new float[valof];
                    float[] ia2 = new float[valof];
                    float[] ia3 = new float[valof];
                    float[] ia4 = new float[valof];
                    float[] ia5 = new float[valof];
                    float[] nvar = new float[valof];
                    float[] avn = new float[valof];
                    float[] hs = new float[valof];
                    float[] aa1 = new float[valof];
                    float[] aa2 = new float[valof];
                    float[] aa3 = new float[valof];
                    float[] bc = new float[valof];
                    float[] bc2 = new float[valof];
                    float[] bc3 = new float[valof];
                    float[] bc4 = new float[valof];
                    float[] crt1 = new float[valof];
                    float[] crt2 = new float[valof];
                    float[] crt3 = new float[valof];
                    float[] crt4 = new float[valof];
                    float[] ap = new float[valof];
                    float[] b1 = new float[valof];
                    float[] it1 = new float[valof];
                    float[] ra = new float[valof];
                    float[] ar1 = new float[valof];
                    float[] ar2 = new float[valof];
                    float[] ar3 = new float[valof];
                    float[] rvar = new float[valof];
                    float[] rdiv = new float[valof];
                    float[] ratn = new float[valof];
                    float[] abs = new float[valof];
                    float[] ass = new float[valof];
                    float[] brt = new float[valof];
                    float[] nap = new float[valof];
                    // cT holds each employee's time-coverage difference as display text: a
                    // percentage with two decimals, or a single space when no coverage value could
                    // be read.
                    string[] cT = new string[valof];

                    // ii is the next free array slot, and after the loop it is the number of
                    // employees written. The rendering loop draws rows 0 to ii-1.
                    int ii = 0;
                    // codePrec starts empty, so the first row's code opens a new group unless that
                    // code is itself an empty string.
                    string codePrec = "";
                    string codeP = "";
                    string matP = "";
                    string empP = "";
                    // Running accumulators for the current employee. The base-period row assigns
                    // them, each other row subtracts from them, and the final values become the
                    // employee's differences.
                    float nbrChrgP = 0;
                    float sbP = 0;
                    float paP = 0;
                    float pfP = 0;
                    float ilP = 0;
                    float itP = 0;
                    float irP = 0;
                    float iexP = 0;
                    float ia1P = 0;
                    float ia2P = 0;
                    float ia3P = 0;
                    float ia4P = 0;
                    float ia5P = 0;
                    float nvarP = 0;
                    float avnP = 0;
                    float hsP = 0;
                    float aa1P = 0;
                    float aa2P = 0;
                    float aa3P = 0;
                    float bcP = 0;
                    float bc2P = 0;
                    float bc3P = 0;
                    float bc4P = 0;
                    float crt1P = 0;
                    float crt2P = 0;
                    float crt3P = 0;
                    float crt4P = 0;
                    float apP = 0;
                    float b1P = 0;
                    float it1P = 0;
                    float raP = 0;
                    float ar1P = 0;
                    float ar2P = 0;
                    float ar3P = 0;
                    float rvarP = 0;
                    float rdivP = 0;
                    float ratnP = 0;
                    float absP = 0;
                    float assP = 0;
                    float brtP = 0;
                    float napP = 0;
                    string cTP = "";
                    // couvP accumulates the "Couverture Temps" difference the same way, as a
                    // float, before it is turned into text in cTP.
                    float couvP = 0;

                    // d1 and d2 start as fixed placeholder dates. They are replaced with the first
                    // "Date du" met on the base branch and on the subtracted branch respectively.
                    // Later, the parsed year is compared against each placeholder's year to tell
                    // whether a real date was ever found.
                    string d1 = "09/07/1978";
                    string d2 = "09/09/2009";

                    // sdf is a scratch string for cells that may be empty. Such cells are turned
                    // into "0" before float.Parse, so a blank optional column counts as zero
                    // instead of throwing.
                    string sdf = "";

                    // deuxEtTrois is true when the first two combo boxes do not share a period
                    // kind, which means the accepted pair is the second and third. For example, if
                    // the second and third boxes both read "Période" and the first reads something
                    // else, deuxEtTrois is true and the values come from tbValeurFiltre1 and
                    // tbValeurFiltre2.
                    bool deuxEtTrois = !((cbVariableFiltre.Text.EndsWith("riode") && cbVariableFiltre1.Text.EndsWith("riode")) || (cbVariableFiltre.Text.EndsWith("Paie") && cbVariableFiltre1.Text.EndsWith("Paie")) || (cbVariableFiltre.Text.EndsWith("Mois") && cbVariableFiltre1.Text.EndsWith("Mois")));
                    // The period text is turned into an integer by removing "-", "/", "CNG" and
                    // "GRT" and parsing what remains. For example, "1-23" becomes 123. Any other
                    // non-digit left over makes int.Parse throw, which ends the run in the outer
                    // catch.
                    int p1 = int.Parse((deuxEtTrois ? tbValeurFiltre1 : tbValeurFiltre).Text.Replace("-", "").Replace("/", "").Replace("CNG", "").Replace("GRT", ""));
                    int p2 = int.Parse((deuxEtTrois ? tbValeurFiltre2 : tbValeurFiltre1).Text.Replace("-", "").Replace("/", "").Replace("CNG", "").Replace("GRT", ""));
                    // pMax, the larger of the two entered values, identifies the period treated as
                    // the base when an employee has only one row.
                    int pMax = (p1 > p2) ? p1 : p2;

                    // mmx holds the period number of an employee's single row, for comparison with
                    // pMax.
                    int mmx = 0;

                    // pVarFiltre names the column read for that single-row comparison. It stays
                    // "Période" for both the period and month kinds, and becomes "Date Paie" when
                    // the matched combo box ends with "Paie".
                    string pVarFiltre = "Période";
                    string pVarFiltreV = "";

                    if ((deuxEtTrois ? cbVariableFiltre1 : cbVariableFiltre).Text.EndsWith("Paie"))
                        pVarFiltre = "Date Paie";

                    // Visits every row, but real work happens only on the first row of each code.
                    // The inner query then fetches all rows of that code at once.
                    foreach (var t in en.AsEnumerable())
                    {
                        codeP = t["Code"].ToString();
                        // A change of code marks the start of a new employee group.
                        if (codeP != codePrec)
                        {
                            // Every accumulator is reset so that amounts from the previous
                            // employee cannot leak into this one. This matters most when the
                            // employee's only row goes to the subtracting branch, which subtracts
                            // from whatever the accumulators hold.
                            matP = "";
                            empP = "";
                            cTP = "";
                            nbrChrgP = 0;
                            sbP = 0;
                            paP = 0;
                            pfP = 0;
                            ilP = 0;
                            itP = 0;
                            irP = 0;
                            iexP = 0;
                            ia1P = 0;
                            ia2P = 0;
                            ia3P = 0;
                            ia4P = 0;
                            ia5P = 0;
                            nvarP = 0;
                            avnP = 0;
                            hsP = 0;
                            aa1P = 0;
                            aa2P = 0;
                            aa3P = 0;
                            bcP = 0;
                            bc2P = 0;
                            bc3P = 0;
                            bc4P = 0;
                            crt1P = 0;
                            crt2P = 0;
                            crt3P = 0;
                            crt4P = 0;
                            apP = 0;
                            b1P = 0;
                            it1P = 0;
                            raP = 0;
                            ar1P = 0;
                            ar2P = 0;
                            ar3P = 0;
                            rvarP = 0;
                            rdivP = 0;
                            ratnP = 0;
                            absP = 0;
                            assP = 0;
                            brtP = 0;
                            napP = 0;
                            couvP = 0;

                            // All rows for this employee, ordered by "Période" descending as
                            // strings. The first row in that order is the base and each later row
                            // is subtracted. With three or more rows, the second and all later
                            // rows are all subtracted from the first.
                            var p = from mo in en where mo.Field<String>("Code") == codeP orderby mo.Field<String>("Période") descending select mo;
                            // mm counts rows processed for this employee. Zero selects the base
                            // branch and anything else selects the subtracting branch.
                            int mm = 0;

                            // With a single row, the code decides whether that row belongs to the
                            // base period. If it does, the employee shows full positive amounts.
                            // If it does not, the row is subtracted from zeros and the employee
                            // shows full negative amounts.
                            if (p.Count() == 1)
                            {
                                // Reads the period value of the lone row from the column chosen in
                                // pVarFiltre.
                                pVarFiltreV = p.ElementAt(0).Field<String>(pVarFiltre);
                                if ((deuxEtTrois ? cbVariableFiltre1 : cbVariableFiltre).Text.EndsWith("Mois"))
                                {
                                    // For the month kind, the month is the two characters right
                                    // after the first "-". For example, "P-07" gives "07", which
                                    // parses to 7. If there is no "-", IndexOf returns -1, so the
                                    // first two characters are read instead.
                                    mmx = int.Parse(pVarFiltreV.Substring(pVarFiltreV.IndexOf("-") + 1, 2));
                                    // A pMax above 12 is cut down to its last two digits so it can
                                    // be compared with a month. For example, 1207 becomes 7. The
                                    // reduced value stays in pMax for later employees, and a value
                                    // already at 12 or below is left alone.
                                    if (pMax > 12)
                                    {
                                        pMax = int.Parse(pMax.ToString().Substring(pMax.ToString().Length - 2, 2));
                                    }
                                }
                                else
                                {
                                    // For the period and pay-date kinds, the whole value is
                                    // normalised the same way as p1 and p2, so the two integers
                                    // are directly comparable.
                                    mmx = int.Parse(pVarFiltreV.Replace("-", "").Replace("/", "").Replace("CNG", "").Replace("GRT", ""));
                                }

                                // When the lone row matches pMax it is treated as base (mm 0);
                                // otherwise it is subtracted (mm 1).
                                mm = (mmx == pMax) ? 0 : 1;

                            }

                            // Walks this employee's rows in descending "Période" order. mm,
                            // incremented at the end of each pass, routes the first row to the
                            // base branch and later rows to subtraction.
                            foreach (var w in p.AsEnumerable())
                            {
                                // Matricule and name are overwritten on every row, so the values
                                // kept are those of the last row in the descending order.
                                matP = w["Matricule"].ToString();
                                empP = w["Employé"].ToString();

                                // Base branch: each accumulator is set from this row's cells.
                                if (mm == 0)
                                {
                                    // d1 takes the "Date du" of the first base row found across
                                    // all employees and then stays fixed. The second line replaces
                                    // it with the current row's date whenever it equals d2, so the
                                    // two title dates differ when the data allow it.
                                    d1 = (d1 == "09/07/1978") ? w["Date du"].ToString() : d1;
                                    d1 = (d1 == d2) ? w["Date du"].ToString() : d1;

                                    // "Nbr Chrg" may hold two numbers. If it contains "|", the
                                    // second piece without spaces is kept; otherwise, if it
                                    // contains "+", the piece after the "+" is kept. For example,
                                    // "2 | 3" gives 3 and "1 + 2" gives 2. Plain text is parsed as
                                    // is.
                                    cTP = w["Nbr Chrg"].ToString();
                                    if (cTP.Contains("|"))
                                    {
                                        string[] tmp = cTP.Split('|');
                                        cTP = tmp[1].Replace(" ", "");
                                    }
                                    else if (cTP.Contains("+"))
                                    {
                                        string[] tmp = cTP.Split('+');
                                        cTP = tmp[1].Replace(" ", "");
                                    }

                                    // float.Parse uses the current culture, so the decimal
                                    // separator in the cells must match the machine's settings or
                                    // the whole report fails.
                                    nbrChrgP = float.Parse(cTP);

                                    sbP = float.Parse(w["Salaire Base"].ToString());
                                    paP = float.Parse(w["Prime Anc"].ToString());
                                    // Configurable column names are held in fields and have any
                                    // "[" and "]" removed before use as DataRow column names. For
                                    // example, "[X]" becomes "X". A name that does not exist in
                                    // the row throws and aborts the report.
                                    pfP = float.Parse(w[Prime_Fnct.Replace("[", "").Replace("]", "")].ToString());
                                    ilP = float.Parse(w[Idem_Log.Replace("[", "").Replace("]", "")].ToString());
                                    itP = float.Parse(w[Idem_Trans.Replace("[", "").Replace("]", "")].ToString());
                                    irP = float.Parse(w[Idem_Resp.Replace("[", "").Replace("]", "")].ToString());
                                    iexP = float.Parse(w[Idem_Risq.Replace("[", "").Replace("]", "")].ToString());
                                    ia1P = float.Parse(w[Idem_Expat.Replace("[", "").Replace("]", "")].ToString());
                                    ia2P = float.Parse(w[Idem_Autre1.Replace("[", "").Replace("]", "")].ToString());
                                    ia3P = float.Parse(w[Idem_Autre2.Replace("[", "").Replace("]", "")].ToString());
                                    // These columns may be blank, so an empty cell is parsed as
                                    // "0". The neighbouring columns without this guard must
                                    // contain a number.
                                    sdf = w[Idem_Autre3.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    ia4P = float.Parse(sdf);
                                    sdf = w[Idem_Autre4.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    ia5P = float.Parse(sdf);

                                    // rvarP and nvarP are reset before summing because they are
                                    // accumulated with += below, not assigned.
                                    rvarP = 0;
                                    nvarP = 0;
                                    // Each row of mesVarInd names a column through "NomAbrege".
                                    // Its value goes into rvarP when "isVariable" parses as true
                                    // and into nvarP otherwise. nvar is displayed as "Indem.
                                    // Divers" and rvar as "Avntg. Divers". bool.Parse throws
                                    // unless the text is "True" or "False".
                                    foreach (var x in mesVarInd.AsEnumerable())
                                    {
                                        sdf = w[x["NomAbrege"].ToString()].ToString();
                                        sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                        if (bool.Parse(x["isVariable"].ToString()))
                                        {
                                            rvarP += float.Parse(sdf);
                                        }
                                        else
                                        {
                                            nvarP += float.Parse(sdf);
                                        }
                                    }

                                    avnP = float.Parse(w["Avtg Nature"].ToString());

                                    // The four overtime columns are added into a single figure,
                                    // shown in one "Heures Supp." column.
                                    hsP = float.Parse(w[Heure_supp1.Replace("[", "").Replace("]", "")].ToString());
                                    hsP += float.Parse(w[Heure_supp2.Replace("[", "").Replace("]", "")].ToString());
                                    hsP += float.Parse(w[Heure_supp3.Replace("[", "").Replace("]", "")].ToString());
                                    hsP += float.Parse(w[Heure_supp4.Replace("[", "").Replace("]", "")].ToString());

                                    aa1P = float.Parse(w[Autre_Avant1.Replace("[", "").Replace("]", "")].ToString());
                                    aa2P = float.Parse(w[Autre_Avant2.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[Autre_Avant3.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    aa3P = float.Parse(sdf);

                                    // Contribution bases: the first comes from a configurable
                                    // column name, the second and third from fixed names, and the
                                    // fourth may be blank.
                                    bcP = float.Parse(w[BaseCotiz.Replace("[", "").Replace("]", "")].ToString());
                                    bc2P = float.Parse(w["Base Cotisation 2"].ToString());
                                    bc3P = float.Parse(w["Base Cotisation 3"].ToString());
                                    sdf = w["Base Cotisation 4"].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    bc4P = float.Parse(sdf);
                                    crt1P = float.Parse(w[CRetenuEmpP1.Replace("[", "").Replace("]", "")].ToString());
                                    crt2P = float.Parse(w[CRetenuEmpP2.Replace("[", "").Replace("]", "")].ToString());
                                    crt3P = float.Parse(w[CRetenuEmpP3.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[CRetenuEmpP4.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    crt4P = float.Parse(sdf);
                                    sdf = w["Abat Pro"].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    apP = float.Parse(sdf);
                                    b1P = float.Parse(w[BaseImpot1.Replace("[", "").Replace("]", "")].ToString());
                                    it1P = float.Parse(w[ITSRetenuEmpP1.Replace("[", "").Replace("]", "")].ToString());
                                    raP = float.Parse(w[Ret_Avance.Replace("[", "").Replace("]", "")].ToString());
                                    ar1P = float.Parse(w[Autre_Ret1.Replace("[", "").Replace("]", "")].ToString());
                                    ar2P = float.Parse(w[Autre_Ret2.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[Autre_Ret3.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    ar3P = float.Parse(sdf);

                                    // rdivP is the sum of every deduction column listed in
                                    // mesVarRet, each named by "NomAbrege", with blanks counted as
                                    // zero.
                                    rdivP = 0;
                                    foreach (var x in mesVarRet.AsEnumerable())
                                    {
                                        sdf = w[x["NomAbrege"].ToString()].ToString();
                                        sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                        rdivP += float.Parse(sdf);
                                    }
                                    ratnP = float.Parse(w["Retenue Avtg Nature"].ToString());
                                    absP = float.Parse(w["Absence"].ToString());
                                    assP = float.Parse(w[Assurance.Replace("[", "").Replace("]", "")].ToString());
                                    brtP = float.Parse(w["Salaire brut"].ToString());
                                    napP = float.Parse(w["Net à payer"].ToString());

                                    // "Couverture Temps" is optional. If the column is missing or
                                    // its value does not parse, cTP becomes a single space, which
                                    // the percentage step and the colouring both treat as "no
                                    // value".
                                    try
                                    {
                                        sdf = w["Couverture Temps"].ToString();
                                        couvP = float.Parse(sdf);
                                        cTP = couvP.ToString();
                                    }
                                    catch (Exception)
                                    {
                                        // cTP is reused here: it held the parsed "Nbr Chrg" text,
                                        // and from this point it holds the coverage text shown in
                                        // column 3.
                                        cTP = " ";
                                    }

                                }
                                else
                                {
                                    // Subtracting branch: d2 takes the first "Date du" met on this
                                    // branch and is replaced only when it equals d1, which mirrors
                                    // the d1 handling above.
                                    d2 = (d2 == "09/09/2009") ? w["Date du"].ToString() : d2;
                                    d2 = (d2 == d1) ? w["Date du"].ToString() : d2;

                                    // Same "Nbr Chrg" split as in the base branch, so both periods
                                    // compare the same part of the field.
                                    cTP = w["Nbr Chrg"].ToString();
                                    if (cTP.Contains("|"))
                                    {
                                        string[] tmp = cTP.Split('|');
                                        cTP = tmp[1].Replace(" ", "");
                                    }
                                    else if (cTP.Contains("+"))
                                    {
                                        string[] tmp = cTP.Split('+');
                                        cTP = tmp[1].Replace(" ", "");
                                    }

                                    // Each field is subtracted from the base value. For example, a
                                    // base "Salaire Base" of 1500 and another row's 1200 leave sbP
                                    // at 300, which is then shown in pink as a positive
                                    // difference.
                                    nbrChrgP -= float.Parse(cTP);
                                    sbP -= float.Parse(w["Salaire Base"].ToString());
                                    paP -= float.Parse(w["Prime Anc"].ToString());
                                    pfP -= float.Parse(w[Prime_Fnct.Replace("[", "").Replace("]", "")].ToString());
                                    ilP -= float.Parse(w[Idem_Log.Replace("[", "").Replace("]", "")].ToString());
                                    itP -= float.Parse(w[Idem_Trans.Replace("[", "").Replace("]", "")].ToString());
                                    irP -= float.Parse(w[Idem_Resp.Replace("[", "").Replace("]", "")].ToString());
                                    iexP -= float.Parse(w[Idem_Risq.Replace("[", "").Replace("]", "")].ToString());
                                    ia1P -= float.Parse(w[Idem_Expat.Replace("[", "").Replace("]", "")].ToString());
                                    ia2P -= float.Parse(w[Idem_Autre1.Replace("[", "").Replace("]", "")].ToString());
                                    ia3P -= float.Parse(w[Idem_Autre2.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[Idem_Autre3.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    ia4P -= float.Parse(sdf);
                                    sdf = w[Idem_Autre4.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    ia5P -= float.Parse(sdf);

                                    // Unlike the base branch, rvarP and nvarP are not reset here,
                                    // so these subtractions continue from the base sums, or from
                                    // the zeros set at the start of the group.
                                    foreach (var x in mesVarInd.AsEnumerable())
                                    {
                                        sdf = w[x["NomAbrege"].ToString()].ToString();
                                        sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                        if (bool.Parse(x["isVariable"].ToString()))
                                        {
                                            rvarP -= float.Parse(sdf);
                                        }
                                        else
                                        {
                                            nvarP -= float.Parse(sdf);
                                        }
                                    }
                                    // Benefit-in-kind and overtime are subtracted as well, with
                                    // all four overtime columns removed from the combined figure.
                                    avnP -= float.Parse(w["Avtg Nature"].ToString());

                                    hsP -= float.Parse(w[Heure_supp1.Replace("[", "").Replace("]", "")].ToString());
                                    hsP -= float.Parse(w[Heure_supp2.Replace("[", "").Replace("]", "")].ToString());
                                    hsP -= float.Parse(w[Heure_supp3.Replace("[", "").Replace("]", "")].ToString());
                                    hsP -= float.Parse(w[Heure_supp4.Replace("[", "").Replace("]", "")].ToString());

                                    aa1P -= float.Parse(w[Autre_Avant1.Replace("[", "").Replace("]", "")].ToString());
                                    aa2P -= float.Parse(w[Autre_Avant2.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[Autre_Avant3.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    aa3P -= float.Parse(sdf);

                                    bcP -= float.Parse(w[BaseCotiz.Replace("[", "").Replace("]", "")].ToString());
                                    bc2P -= float.Parse(w["Base Cotisation 2"].ToString());
                                    bc3P -= float.Parse(w["Base Cotisation 3"].ToString());
                                    sdf = w["Base Cotisation 4"].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    bc4P -= float.Parse(sdf);
                                    crt1P -= float.Parse(w[CRetenuEmpP1.Replace("[", "").Replace("]", "")].ToString());
                                    crt2P -= float.Parse(w[CRetenuEmpP2.Replace("[", "").Replace("]", "")].ToString());
                                    crt3P -= float.Parse(w[CRetenuEmpP3.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[CRetenuEmpP4.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    crt4P -= float.Parse(sdf);
                                    sdf = w["Abat Pro"].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    apP -= float.Parse(sdf);
                                    b1P -= float.Parse(w[BaseImpot1.Replace("[", "").Replace("]", "")].ToString());
                                    it1P -= float.Parse(w[ITSRetenuEmpP1.Replace("[", "").Replace("]", "")].ToString());
                                    raP -= float.Parse(w[Ret_Avance.Replace("[", "").Replace("]", "")].ToString());
                                    ar1P -= float.Parse(w[Autre_Ret1.Replace("[", "").Replace("]", "")].ToString());
                                    ar2P -= float.Parse(w[Autre_Ret2.Replace("[", "").Replace("]", "")].ToString());
                                    sdf = w[Autre_Ret3.Replace("[", "").Replace("]", "")].ToString();
                                    sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                    ar3P -= float.Parse(sdf);
                                    // Each mesVarRet column is subtracted from the base deduction
                                    // total in rdivP.
                                    foreach (var x in mesVarRet.AsEnumerable())
                                    {
                                        sdf = w[x["NomAbrege"].ToString()].ToString();
                                        sdf = string.IsNullOrEmpty(sdf) ? "0" : sdf;
                                        rdivP -= float.Parse(sdf);
                                    }
                                    ratnP -= float.Parse(w["Retenue Avtg Nature"].ToString());
                                    absP -= float.Parse(w["Absence"].ToString());
                                    assP -= float.Parse(w[Assurance.Replace("[", "").Replace("]", "")].ToString());
                                    brtP -= float.Parse(w["Salaire brut"].ToString());
                                    napP -= float.Parse(w["Net à payer"].ToString());

                                    // couvP is subtracted from the base coverage. For example, a
                                    // base of 1 and another row's 0.75 leave 0.25. If this read
                                    // fails, cTP becomes " " even though a base coverage was read.
                                    try
                                    {
                                        sdf = w["Couverture Temps"].ToString();
                                        couvP -= float.Parse(sdf);
                                        cTP = couvP.ToString();
                                    }
                                    catch (Exception)
                                    {
                                        cTP = " ";
                                    }
                                }
                                // Advancing mm sends every later row of this employee to the
                                // subtracting branch.
                                mm += 1;
                            }

                            // The employee's final differences are copied into slot ii of every
                            // parallel array, so index ii now describes one complete employee.
                            mat[ii] = matP;
                            emp[ii] = empP;
                            nbrChrg[ii] = nbrChrgP;
                            sb[ii] = sbP;
                            pa[ii] = paP;
                            pf[ii] = pfP;
                            il[ii] = ilP;
                            it[ii] = itP;
                            ir[ii] = irP;
                            iex[ii] = iexP;
                            ia1[ii] = ia1P;
                            ia2[ii] = ia2P;
                            ia3[ii] = ia3P;
                            ia4[ii] = ia4P;
                            ia5[ii] = ia5P;
                            nvar[ii] = nvarP;
                            avn[ii] = avnP;
                            hs[ii] = hsP;
                            aa1[ii] = aa1P;
                            aa2[ii] = aa2P;
                            aa3[ii] = aa3P;
                            bc[ii] = bcP;
                            bc2[ii] = bc2P;
                            bc3[ii] = bc3P;
                            bc4[ii] = bc4P;
                            crt1[ii] = crt1P;
                            crt2[ii] = crt2P;
                            crt3[ii] = crt3P;
                            crt4[ii] = crt4P;
                            ap[ii] = apP;
                            b1[ii] = b1P;
                            it1[ii] = it1P;
                            ra[ii] = raP;
                            ar1[ii] = ar1P;
                            ar2[ii] = ar2P;
                            ar3[ii] = ar3P;
                            rvar[ii] = rvarP;
                            rdiv[ii] = rdivP;
                            ratn[ii] = ratnP;
                            abs[ii] = absP;
                            ass[ii] = assP;
                            brt[ii] = brtP;
                            nap[ii] = napP;
                            // Coverage text other than " " is multiplied by 100 and formatted with
                            // ".00". For example, 0.25 gives "25.00", shown with the culture's
                            // separator. A zero gives ".00", shown as ",00" with a comma
                            // separator, which is the text the colouring treats as unchanged. A
                            // failed parse leaves cTP as it was.
                            try
                            {
                                cTP = (cTP != " ") ? (float.Parse(cTP) * 100).ToString(".00") : cTP;
                            }
                            catch (Exception)
                            { }
                            cT[ii] = cTP;

                            // Recording the processed code makes the remaining rows of this
                            // employee skip the group block.
                            codePrec = codeP;
                            ii += 1;

                        }

                    }
                    // Both title dates are parsed with the current culture. A "Date du" text in
                    // another format throws here and aborts the report.
                    DateTime dat1 = DateTime.Parse(d1);
                    DateTime dat2 = DateTime.Parse(d2);
                    // A year equal to a placeholder's year means no real date was found for that
                    // side, so the side is shown as "-" or left empty. Otherwise the month is
                    // passed to MoisLettre and joined to the year with "-".
                    d1 = (dat1.Year == 1978) ? "-" : MoisLettre(dat1.Month) + "-" + dat1.Year;
                    d2 = (dat2.Year == 2009) ? "" : MoisLettre(dat2.Month) + "-" + dat2.Year;
                    // Title text built from the two period names, for example "A  et B (A - B)",
                    // and upper-cased into the label.
                    string dth = d1 + "  et " + d2 + " (" + d1 + " - " + d2 + ")";
                    lbRappro.Content = "RAPPROCHEMENT DES SALAIRES ENTRE " + dth.ToUpper();
                    // Rows from an earlier reconciliation are removed before the new ones are
                    // added.
                    ltbVariation.Items.Clear();

                    string dd = "";
                    // i = -1 draws the header row; i from 0 to ii-1 draws one row per employee.
                    for (int i = -1; i < ii; i++)
                    {

                        // Each table row is a horizontal StackPanel of fixed-width labels, so
                        // columns line up across rows without a grid.
                        StackPanel sp = new StackPanel();
                        sp.Orientation = Orientation.Horizontal;
                        // 44 columns, indices 0 to 43. Each index is mapped to one array in the
                        // switch below.
                        for (int j = 0; j < 44; j++)
                        {
                            Label lb = new Label();
                            lb.Name = "lb_0" + j.ToString();
                            // The employee-name column is 150 wide and every other column 100, so
                            // all rows keep the same total width.
                            lb.Width = (j == 1) ? 150 : 100;
                            lb.Height = 25;
                            lb.Padding = new Thickness(3);
                            // Matricule and name are left-aligned; every numeric column is
                            // right-aligned.
                            lb.HorizontalContentAlignment = (j == 0 || j == 1) ? System.Windows.HorizontalAlignment.Left : HorizontalAlignment.Right;
                            lb.BorderBrush = Brushes.LightGray;

                            // Cells draw only their top and left borders so adjacent cells do not
                            // double their lines. Only the last employee row (i = ii-1) adds a
                            // bottom border to close the table.
                            lb.BorderThickness = (i != ii - 1) ? new Thickness(1, 1, 0, 0) : new Thickness(1, 1, 0, 1);
                            // The header row is light green and data rows start transparent before
                            // the difference colouring.
                            lb.Background = (i == -1) ? Brushes.LightGreen : Brushes.Transparent;

                            // The switch maps each column index to a header text (used when i is
                            // -1) and to the matching array value. Headers for configurable
                            // columns reuse the same bracket-stripped field names that were used
                            // to read the data.
                            switch (j)
                            {
                                case 0:
                                    dd = (i == -1) ? "Matricule" : mat[i];
                                    break;
                                case 1:
                                    dd = (i == -1) ? "Employé" : emp[i];
                                    break;
                                case 2:
                                    dd = (i == -1) ? "Nbr Chrg" : nbrChrg[i].ToString();
                                    if (i != -1)
                                        lb.Background = (nbrChrg[i] != 0) ? (nbrChrg[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 3:
                                    dd = (i == -1) ? "Temps W (%)" : cT[i];
                                    if (i != -1)
                                        lb.Background = (dd != " " && dd != ",00") ? (dd.Contains("-")) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 4:
                                    dd = (i == -1) ? "Net à payer" : nap[i].ToString();
                                    if (i != -1)
                                        lb.Background = (nap[i] != 0) ? (nap[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 5:
                                    dd = (i == -1) ? "Salaire brut" : brt[i].ToString();
                                    if (i != -1)
                                        lb.Background = (brt[i] != 0) ? (brt[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 6:
                                    dd = (i == -1) ? "Salaire Base" : sb[i].ToString();
                                    if (i != -1)
                                        lb.Background = (sb[i] != 0) ? (sb[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 7:
                                    dd = (i == -1) ? "Prime Anc" : pa[i].ToString();
                                    if (i != -1)
                                        lb.Background = (pa[i] != 0) ? (pa[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 8:
                                    // Headers for configurable columns come from the field value
                                    // with "[" and "]" removed.
                                    dd = (i == -1) ? Prime_Fnct.Replace("[", "").Replace("]", "") : pf[i].ToString();
                                    if (i != -1)
                                        lb.Background = (pf[i] != 0) ? (pf[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 9:
                                    dd = (i == -1) ? Idem_Log.Replace("[", "").Replace("]", "") : il[i].ToString();
                                    if (i != -1)
                                        lb.Background = (il[i] != 0) ? (il[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 10:
                                    dd = (i == -1) ? Idem_Trans.Replace("[", "").Replace("]", "") : it[i].ToString();
                                    if (i != -1)
                                        lb.Background = (it[i] != 0) ? (it[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 11:
                                    dd = (i == -1) ? Idem_Resp.Replace("[", "").Replace("]", "") : ir[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ir[i] != 0) ? (ir[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 12:
                                    dd = (i == -1) ? Idem_Risq.Replace("[", "").Replace("]", "") : iex[i].ToString();
                                    if (i != -1)
                                        lb.Background = (iex[i] != 0) ? (iex[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 13:
                                    dd = (i == -1) ? Idem_Expat.Replace("[", "").Replace("]", "") : ia1[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ia1[i] != 0) ? (ia1[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 14:
                                    dd = (i == -1) ? Idem_Autre1.Replace("[", "").Replace("]", "") : ia2[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ia2[i] != 0) ? (ia2[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 15:
                                    dd = (i == -1) ? Idem_Autre2.Replace("[", "").Replace("]", "") : ia3[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ia3[i] != 0) ? (ia3[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 16:
                                    dd = (i == -1) ? Idem_Autre3.Replace("[", "").Replace("]", "") : ia4[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ia4[i] != 0) ? (ia4[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 17:
                                    dd = (i == -1) ? Idem_Autre4.Replace("[", "").Replace("]", "") : ia5[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ia5[i] != 0) ? (ia5[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 18:
                                    // nvar holds the sum of the non-variable mesVarInd columns.
                                    dd = (i == -1) ? "Indem. Divers" : nvar[i].ToString();
                                    if (i != -1)
                                        lb.Background = (nvar[i] != 0) ? (nvar[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 19:
                                    dd = (i == -1) ? "Avtg Nature" : avn[i].ToString();
                                    if (i != -1)
                                        lb.Background = (avn[i] != 0) ? (avn[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 20:
                                    dd = (i == -1) ? "Heures Supp." : hs[i].ToString();
                                    if (i != -1)
                                        lb.Background = (hs[i] != 0) ? (hs[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 21:
                                    dd = (i == -1) ? Autre_Avant1.Replace("[", "").Replace("]", "") : aa1[i].ToString();
                                    if (i != -1)
                                        lb.Background = (aa1[i] != 0) ? (aa1[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 22:
                                    dd = (i == -1) ? Autre_Avant2.Replace("[", "").Replace("]", "") : aa2[i].ToString();
                                    if (i != -1)
                                        lb.Background = (aa2[i] != 0) ? (aa2[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 23:
                                    dd = (i == -1) ? Autre_Avant3.Replace("[", "").Replace("]", "") : aa3[i].ToString();
                                    if (i != -1)
                                        lb.Background = (aa3[i] != 0) ? (aa3[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 24:
                                    // rvar holds the sum of the variable mesVarInd columns.
                                    dd = (i == -1) ? "Avntg. Divers" : rvar[i].ToString();
                                    if (i != -1)
                                        lb.Background = (rvar[i] != 0) ? (rvar[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 25:
                                    dd = (i == -1) ? BaseCotiz.Replace("[", "").Replace("]", "") : bc[i].ToString();
                                    if (i != -1)
                                        lb.Background = (bc[i] != 0) ? (bc[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 26:
                                    dd = (i == -1) ? "Base Cotisation 2" : bc2[i].ToString();
                                    if (i != -1)
                                        lb.Background = (bc2[i] != 0) ? (bc2[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 27:
                                    dd = (i == -1) ? "Base Cotisation 3" : bc3[i].ToString();
                                    if (i != -1)
                                        lb.Background = (bc3[i] != 0) ? (bc3[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 28:
                                    dd = (i == -1) ? "Base Cotisation 4" : bc4[i].ToString();
                                    if (i != -1)
                                        lb.Background = (bc4[i] != 0) ? (bc4[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 29:
                                    dd = (i == -1) ? CRetenuEmpP1.Replace("[", "").Replace("]", "") : crt1[i].ToString();
                                    if (i != -1)
                                        lb.Background = (crt1[i] != 0) ? (crt1[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 30:
                                    dd = (i == -1) ? CRetenuEmpP2.Replace("[", "").Replace("]", "") : crt2[i].ToString();
                                    if (i != -1)
                                        lb.Background = (crt2[i] != 0) ? (crt2[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 31:
                                    dd = (i == -1) ? CRetenuEmpP3.Replace("[", "").Replace("]", "") : crt3[i].ToString();
                                    if (i != -1)
                                        lb.Background = (crt3[i] != 0) ? (crt3[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 32:
                                    dd = (i == -1) ? CRetenuEmpP4.Replace("[", "").Replace("]", "") : crt4[i].ToString();
                                    if (i != -1)
                                        lb.Background = (crt4[i] != 0) ? (crt4[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 33:
                                    dd = (i == -1) ? "Abat Pro" : ap[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ap[i] != 0) ? (ap[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 34:
                                    dd = (i == -1) ? BaseImpot1.Replace("[", "").Replace("]", "") : b1[i].ToString();
                                    if (i != -1)
                                        lb.Background = (b1[i] != 0) ? (b1[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 35:
                                    dd = (i == -1) ? ITSRetenuEmpP1.Replace("[", "").Replace("]", "") : it1[i].ToString();
                                    if (i != -1)
                                        lb.Background = (it1[i] != 0) ? (it1[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 36:
                                    dd = (i == -1) ? Ret_Avance.Replace("[", "").Replace("]", "") : ra[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ra[i] != 0) ? (ra[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 37:
                                    dd = (i == -1) ? Autre_Ret1.Replace("[", "").Replace("]", "") : ar1[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ar1[i] != 0) ? (ar1[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 38:
                                    dd = (i == -1) ? Autre_Ret2.Replace("[", "").Replace("]", "") : ar2[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ar2[i] != 0) ? (ar2[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 39:
                                    dd = (i == -1) ? Autre_Ret3.Replace("[", "").Replace("]", "") : ar3[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ar3[i] != 0) ? (ar3[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 40:
                                    dd = (i == -1) ? "Retenue Avtg Nature" : ratn[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ratn[i] != 0) ? (ratn[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 41:
                                    dd = (i == -1) ? "Absence" : abs[i].ToString();
                                    if (i != -1)
                                        lb.Background = (abs[i] != 0) ? (abs[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;
                                case 42:
                                    dd = (i == -1) ? Assurance.Replace("[", "").Replace("]", "") : ass[i].ToString();
                                    if (i != -1)
                                        lb.Background = (ass[i] != 0) ? (ass[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    // The Assurance column also gets a right border, plus a bottom
                                    // border on the last employee row.
                                    lb.BorderThickness = (i != ii - 1) ? new Thickness(1, 1, 1, 0) : new Thickness(1, 1, 1, 1);
                                    break;
                                case 43:
                                    // Column 43 shows the combined mesVarRet deductions computed
                                    // in rdivP.
                                    dd = (i == -1) ? "Retenues Divers" : rdiv[i].ToString();
                                    if (i != -1)
                                        lb.Background = (rdiv[i] != 0) ? (rdiv[i] > 0) ? Brushes.LightPink : Brushes.Yellow : Brushes.Transparent;
                                    break;

                                default:
                                    break;
                            }

                            // dd is shared across iterations, and every case from 0 to 43 assigns
                            // it before use, so no label shows the previous column's text.
                            lb.Content = dd;
                            sp.Children.Add(lb);
                        }
                        // Each finished row becomes one item of the list, in the same order as the
                        // arrays.
                        ltbVariation.Items.Add(sp);
                    }
                    // The reconciliation panel is only made visible after every row has been
                    // built.
                    gRappro.Visibility = Visibility.Visible;
                }
                else
                {
                    // Shown when no two neighbouring combo boxes share a period kind. Nothing is
                    // filtered or drawn in that case.
                    MessageBox.Show("Veuillez filtrer les données sur deux périodes ou deux mois.\nUtilisez le terme 'ou' pour avoir les deux périodes (mois)", "GRH-Salaire+ : Rapprochement", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                // Catches errors from parsing, missing columns and rendering alike, and shows only
                // the exception message. The table may already have been cleared at that point.
                MessageBox.Show(ex.Message, "GRH-Salaire+ : Rapprochement", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        #endregion
    }
}
