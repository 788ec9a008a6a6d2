/*
 * Fills the payroll settings window with one country's preset values when focus leaves the country
 * combo box. The handler reads the box's current text. For the fourteen exactly named countries,
 * it first puts back the fields that only the ivoire preset writes. It then runs the one matching
 * country block, which overwrites rates, max values, abatement boxes, a ten-row bracket table,
 * contribution and tax names, payslip labels, the convention notice and the monthly leave figure.
 * Every value is written as a string into controls the user can also edit, and the shared field
 * reT is set to false once the blocks have run.
 */
using System;
using System.Windows;

namespace Salaire_ {
    public partial class ConfigParam : System.Windows.Window {

        /// <summary>
        /// Runs on every loss of focus, not only when the selection changes. Leaving the box
        /// without picking another country therefore applies the same preset again and overwrites
        /// any hand edits in the fields that branch sets. Neither sender nor the event args are
        /// read; the choice comes only from cbPays.Text.
        /// </summary>
        private void cbPays_LostFocus(object sender, RoutedEventArgs e) {
            // Closes the list so it does not stay open once focus has moved to another control. It
            // sits before the try, so it runs even when a later assignment throws.
            cbPays.IsDropDownOpen = false;
            // Every assignment below is inside this try, and the catch at the end discards any
            // exception without a message. If one assignment throws, the rest of that branch is
            // skipped and the fields already written keep their new values. reT is also left as it
            // was, because its reset is the last statement of the try.
            try {
                // Fields that only the ivoire branch fills are put back to their general values
                // when another listed country is chosen.
                if (Array.IndexOf(new[] { "Niger", "Mali", "Burkina", "Sénégal", "Maroc", "Algérie", "Tunisie", "Cameroun", "Benin", "Togo", "Congo", "Tchad", "Mauritanie", "Centrafrique" }, cbPays.Text) >= 0) {
                    tbNomCotiz4.Text = "";
                    tbNomImpo3.Text = "";
                    // Boxes 2 to 4 go back to checked. Every country branch below sets box 1 to
                    // true, so after a listed country is chosen all four deductibility boxes end
                    // up checked.
                    ckbisCotiz2Deduc.IsChecked = true;
                    ckbisCotiz3Deduc.IsChecked = true;
                    ckbisCotiz4Deduc.IsChecked = true;
                    lbTitre.Content = "Les taux progressifs des impôts par tranche";
                    // The four P4 payslip labels are emptied, leaving the fourth column without
                    // names. No country branch other than the ivoire one writes them, so they stay
                    // blank until that branch runs.
                    tbAffCTauxEmpP4.Text = "";
                    tbAffCRetenuEmpP4.Text = "";
                    tbAffCTauxPatP4.Text = "";
                    tbAffCRetenuPatP4.Text = "";
                }
                // The country blocks are separate if statements, not an else-if chain. Each name
                // differs and none contains "ivoire", so at most one block matches a given text.
                // Niger clears ckbisCtzIdemT and keeps ckbisImpIdemT checked, a combination shared
                // only with Centrafrique.
                if (cbPays.Text == "Niger") {
                    // tbTauxMajoration changes with the country: 24 here, 15 for Mali, 100 for
                    // Burkina and Sénégal, 0 for Algérie, Tunisie, Cameroun, Togo and Congo, 19
                    // for Benin, 25 for Maroc, Centrafrique and the ivoire branch, and 30 for
                    // Tchad and Mauritanie.
                    tbTauxMajoration.Text = "24";
                    ckbisCtzIdemT.IsChecked = false;
                    ckbisImpIdemT.IsChecked = true;

                    // lbChargeProf, the tbChargeProf tooltip, lbExpat and the tbAbatExpat tooltip
                    // are rewritten in every country branch, because those two boxes hold a
                    // different quantity for each country. Here tbChargeProf is the
                    // professional-charge abatement, 13, and tbAbatExpat is the expatriation rate,
                    // set to 17 further down.
                    lbChargeProf.Content = "Charge professionnelle :";
                    tbChargeProf.ToolTip = "Taux d'abattement pour charge professionnelle ";
                    tbChargeProf.Text = "13";
                    lbExpat.Content = "Taux Expat. :";
                    tbAbatExpat.ToolTip = "Taux pour abattement de dépaysement";

                    // Names for up to three contributions and two taxes. Unused slots get an empty
                    // string so a name left by the previously chosen country does not remain.
                    // Niger uses two contributions and one tax.
                    tbNomCotiz.Text = "Cotisations CNSS";
                    tbNomCotiz2.Text = "Cotisations ANPE";
                    tbNomCotiz3.Text = "";
                    tbNomImpo.Text = "Retenue ITS";
                    tbNomImpo2.Text = "";

                    // Each contribution has an employee rate, an employer rate and a value in
                    // tbMonantCotizMax, all written as strings with a comma as decimal separator.
                    // Here they are 5,25, 16,4 and 500000. The second contribution is
                    // employer-only, 0 against 0,5, with the same 500000.
                    tbTauxCotizSal.Text = "5,25";
                    tbTauxCotizPat.Text = "16,4";
                    tbMonantCotizMax.Text = "500000";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "0,5";
                    tbMonantCotizMax2.Text = "500000";

                    // Contributions 3 and 4 are set to zero in every box, so nothing from another
                    // country's third or fourth contribution stays behind.
                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "0";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    // The twelve tbAbatCharge boxes, numbered 0 to 11, each take one value. Here
                    // they run 0, 5, 10, 12, 13, 14, 15, and then hold 30 from box 7 to box 11.
                    tbAbatExpat.Text = "17";
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "5";
                    tbAbatCharge2.Text = "10";
                    tbAbatCharge3.Text = "12";
                    tbAbatCharge4.Text = "13";
                    tbAbatCharge5.Text = "14";
                    tbAbatCharge6.Text = "15";
                    tbAbatCharge7.Text = "30";
                    tbAbatCharge8.Text = "30";
                    tbAbatCharge9.Text = "30";
                    tbAbatCharge10.Text = "30";
                    tbAbatCharge11.Text = "30";

                    // Ten bracket rows, each made of tbDT, tbFT and tbTT, sit under the lbTitre
                    // heading on progressive rates. Each row's tbDT is one above the previous
                    // row's tbFT, so the rows chain without overlap: row 1 ends at 25000 and row 2
                    // starts at 25001. Niger starts row 1 at 1, where most branches start at 0.
                    // Its rates rise 1, 2, 6, 13, 25, 30, 32, 34, 35, 35.
                    tbDT1.Text = "1";
                    tbFT1.Text = "25000";
                    tbTT1.Text = "1";
                    tbDT2.Text = "25001";
                    tbFT2.Text = "50000";
                    tbTT2.Text = "2";
                    tbDT3.Text = "50001";
                    tbFT3.Text = "100000";
                    tbTT3.Text = "6";
                    tbDT4.Text = "100001";
                    tbFT4.Text = "150000";
                    tbTT4.Text = "13";
                    tbDT5.Text = "150001";
                    tbFT5.Text = "300000";
                    tbTT5.Text = "25";
                    tbDT6.Text = "300001";
                    tbFT6.Text = "400000";
                    tbTT6.Text = "30";
                    tbDT7.Text = "400001";
                    tbFT7.Text = "700000";
                    tbTT7.Text = "32";
                    tbDT8.Text = "700001";
                    tbFT8.Text = "1000000";
                    tbTT8.Text = "34";
                    tbDT9.Text = "1000001";
                    tbFT9.Text = "2000000";
                    tbTT9.Text = "35";
                    // Rows 9 and 10 both carry 35, and row 10 closes the table at 9999999.
                    tbDT10.Text = "2000001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "35";

                    // Payslip labels: tbAffSecu names the social security number line, the P1 to
                    // P3 slots name the employee and employer rate and amount lines of each
                    // contribution, and the ITS slots name the tax lines. Slots Niger does not use
                    // are set to an empty string so earlier labels do not stay.
                    tbAffSecu.Text = "N° CNSS";
                    tbAffCTauxEmpP1.Text = "Taux CNSS Employé";
                    tbAffCTauxEmpP2.Text = "";
                    tbAffCRetenuEmpP1.Text = "CNSS Employé";
                    tbAffCRetenuEmpP2.Text = "";
                    tbAffCTauxPatP1.Text = "Taux CNSS Patronale";
                    tbAffCTauxPatP2.Text = "Taux ANPE Patronale";
                    tbAffCRetenuPatP1.Text = "CNSS Patronale";
                    tbAffCRetenuPatP2.Text = "ANPE Patronale";
                    // The first ITS rate slot is labelled as the family-charge abatement, the
                    // quantity the tbAbatCharge boxes above hold for this country.
                    tbAffITSTauxP1.Text = "Abattement charge familiale";
                    tbAffITSRetenuEmpP1.Text = "ITS";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffCTauxEmpP3.Text = "";
                    tbAffCRetenuEmpP3.Text = "";
                    tbAffCTauxPatP3.Text = "";
                    tbAffCRetenuPatP3.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    // The convention notice is the same text in every country branch. Only the
                    // monthly leave value varies: 2,5 here, against 2 for Mauritanie, Centrafrique
                    // and Autre.
                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Mali checks both ckbisCtzIdemT and ckbisImpIdemT, as most branches do. Only
                // Niger, Tchad, the ivoire branch and Centrafrique clear one or both.
                if (cbPays.Text == "Mali") {
                    tbTauxMajoration.Text = "15";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    // Here tbChargeProf holds a reduction for married people without dependants,
                    // 10. tbAbatExpat holds one for a separated married woman, also 10. The same
                    // two boxes thus mean something quite different from Niger's.
                    lbChargeProf.Content = "Charge marié(e) :";
                    tbChargeProf.ToolTip = "Réduction pour charge des marié(e) sans enfant à charge ";
                    tbChargeProf.Text = "10";
                    lbExpat.Content = "Fem. séparée :";
                    tbAbatExpat.ToolTip = "Réduction pour femme mariée séparée de corps";

                    tbNomCotiz.Text = "Cotisations INPS";
                    tbNomCotiz2.Text = "AMO";
                    tbNomCotiz3.Text = "";
                    tbNomImpo.Text = "Retenue ITS";
                    tbNomImpo2.Text = "";

                    tbTauxCotizSal.Text = "3,6";
                    tbTauxCotizPat.Text = "18,4";
                    // Both of Mali's used contributions have 0 in their max box, and unlike Niger
                    // the second one has an employee rate, 3,06.
                    tbMonantCotizMax.Text = "0";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "3,06";
                    tbTauxCotizPat2.Text = "3,5";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "0";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "10";
                    // The abatement boxes climb in steps of 2,5, from 0 at box 0 to 25 at box 10,
                    // and box 11 repeats 25.
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "2,5";
                    tbAbatCharge2.Text = "5";
                    tbAbatCharge3.Text = "7,5";
                    tbAbatCharge4.Text = "10";
                    tbAbatCharge5.Text = "12,5";
                    tbAbatCharge6.Text = "15";
                    tbAbatCharge7.Text = "17,5";
                    tbAbatCharge8.Text = "20";
                    tbAbatCharge9.Text = "22,5";
                    tbAbatCharge10.Text = "25";
                    tbAbatCharge11.Text = "25";

                    // Row 1 runs from 0 to 330000 at 0, and each later row starts one above the
                    // last end, for example 578400 then 578401. From row 7 on the rate stays at 37
                    // while the bounds keep rising to 9999999.
                    tbDT1.Text = "0";
                    tbFT1.Text = "330000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "330001";
                    tbFT2.Text = "578400";
                    tbTT2.Text = "5";
                    tbDT3.Text = "578401";
                    tbFT3.Text = "1176400";
                    tbTT3.Text = "12";
                    tbDT4.Text = "1176401";
                    tbFT4.Text = "1789733";
                    tbTT4.Text = "18";
                    tbDT5.Text = "1789734";
                    tbFT5.Text = "2384195";
                    tbTT5.Text = "26";
                    tbDT6.Text = "2384196";
                    tbFT6.Text = "3494130";
                    tbTT6.Text = "31";
                    tbDT7.Text = "3494131";
                    tbFT7.Text = "4500000";
                    tbTT7.Text = "37";
                    tbDT8.Text = "4500001";
                    tbFT8.Text = "5000000";
                    tbTT8.Text = "37";
                    tbDT9.Text = "5000001";
                    tbFT9.Text = "7500000";
                    tbTT9.Text = "37";
                    tbDT10.Text = "7500001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "37";

                    // Contributions 1 and 2 get INPS and AMO labels for both employee and employer
                    // lines. Column 3 and the second and third tax slots are left empty.
                    tbAffSecu.Text = "N° INPS";
                    tbAffCTauxEmpP1.Text = "Taux INPS Employé";
                    tbAffCTauxEmpP2.Text = "Taux AMO Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation INPS Employé";
                    tbAffCRetenuEmpP2.Text = "AMO Employé";
                    tbAffCTauxPatP1.Text = "Taux INPS Patronale";
                    tbAffCTauxPatP2.Text = "Taux AMO Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation INPS Patronale";
                    tbAffCRetenuPatP2.Text = "AMO Patronale";
                    tbAffITSTauxP1.Text = "Abattement charge familiale";
                    tbAffITSRetenuEmpP1.Text = "ITS";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffCTauxEmpP3.Text = "";
                    tbAffCRetenuEmpP3.Text = "";
                    tbAffCTauxPatP3.Text = "";
                    tbAffCRetenuPatP3.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Burkina checks both boxes and sets tbTauxMajoration to 100, like Sénégal.
                if (cbPays.Text == "Burkina") {
                    tbTauxMajoration.Text = "100";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Charge professionnelle :";
                    tbChargeProf.ToolTip = "Taux d'abattement pour charge professionnelle ";
                    // Burkina is the only branch that writes tbAbatExpat.Text next to its label
                    // and tooltip rather than in the abatement group below. The box gets 25 under
                    // an indemnity label, with a tooltip that names non-cadre staff.
                    tbChargeProf.Text = "20";
                    lbExpat.Content = "Taux Indem. :";
                    tbAbatExpat.ToolTip = "Non cadres";
                    tbAbatExpat.Text = "25";

                    tbNomCotiz.Text = "Cotisations CNSS";
                    tbNomCotiz2.Text = "TPA";
                    tbNomCotiz3.Text = "";
                    tbNomImpo.Text = "Retenue IUTS";
                    tbNomImpo2.Text = "";


                    // The first three contributions all have 600000 in the max box, including the
                    // third, whose rates are both 0. The second contribution is employer-only at
                    // 3.
                    tbTauxCotizSal.Text = "5,5";
                    tbTauxCotizPat.Text = "16";
                    tbMonantCotizMax.Text = "600000";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "3";
                    tbMonantCotizMax2.Text = "600000";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "0";
                    tbMonantCotizMax3.Text = "600000";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    // Abatement boxes go 0, 8, 10, 12, 14, 16, 18, and then hold 20 from box 7 to
                    // box 11.
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "8";
                    tbAbatCharge2.Text = "10";
                    tbAbatCharge3.Text = "12";
                    tbAbatCharge4.Text = "14";
                    tbAbatCharge5.Text = "16";
                    tbAbatCharge6.Text = "18";
                    tbAbatCharge7.Text = "20";
                    tbAbatCharge8.Text = "20";
                    tbAbatCharge9.Text = "20";
                    tbAbatCharge10.Text = "20";
                    tbAbatCharge11.Text = "20";

                    // In this table each row starts 100 above the previous row's end: row 1 ends
                    // at 10000 and row 2 starts at 10100, and row 10 starts at 2000100. Rows 1 to
                    // 3 carry 0, so the first nonzero rate, 12,1, is on row 4 from 30100. The top
                    // two rows both carry 25.
                    tbDT1.Text = "0";
                    tbFT1.Text = "10000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "10100";
                    tbFT2.Text = "20000";
                    tbTT2.Text = "0";
                    tbDT3.Text = "20100";
                    tbFT3.Text = "30000";
                    tbTT3.Text = "0";
                    tbDT4.Text = "30100";
                    tbFT4.Text = "50000";
                    tbTT4.Text = "12,1";
                    tbDT5.Text = "50100";
                    tbFT5.Text = "80000";
                    tbTT5.Text = "13,9";
                    tbDT6.Text = "80100";
                    tbFT6.Text = "120000";
                    tbTT6.Text = "15,7";
                    tbDT7.Text = "120100";
                    tbFT7.Text = "170000";
                    tbTT7.Text = "18,4";
                    tbDT8.Text = "170100";
                    tbFT8.Text = "250000";
                    tbTT8.Text = "21,7";
                    tbDT9.Text = "250100";
                    tbFT9.Text = "2000000";
                    tbTT9.Text = "25";
                    tbDT10.Text = "2000100";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "25";
                    // TPA appears only in the employer columns; its employee rate and amount
                    // labels are empty. IUTS is the single tax line.
                    tbAffSecu.Text = "N° CNSS";
                    tbAffCTauxEmpP1.Text = "Taux CNSS Employé";
                    tbAffCTauxEmpP2.Text = "";
                    tbAffCRetenuEmpP1.Text = "Cotisation CNSS Employé";
                    tbAffCRetenuEmpP2.Text = "";
                    tbAffCTauxPatP1.Text = "Taux CNSS Patronale";
                    tbAffCTauxPatP2.Text = "Taux TPA";
                    tbAffCRetenuPatP1.Text = "Cotisation CNSS Patronale";
                    tbAffCRetenuPatP2.Text = "TPA";
                    tbAffITSTauxP1.Text = "Abattement charge familiale";
                    tbAffITSRetenuEmpP1.Text = "IUTS";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffCTauxEmpP3.Text = "";
                    tbAffCRetenuEmpP3.Text = "";
                    tbAffCTauxPatP3.Text = "";
                    tbAffCRetenuPatP3.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";
                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Sénégal must match with its accent, since == compares exactly. It uses three
                // contributions and two taxes.
                if (cbPays.Text == "Sénégal") {
                    tbTauxMajoration.Text = "100";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage  d’abattement pour  frais professionnels";
                    tbChargeProf.Text = "15";
                    lbExpat.Content = "Taux autre. :";
                    tbAbatExpat.ToolTip = "Autre taux pour abattement de l'impôt progressif";

                    // The second tax, TRIMF, gets its own payslip line further down, in the second
                    // ITS amount slot.
                    tbNomCotiz.Text = "Cotisations IPRES";
                    tbNomCotiz2.Text = "Cotisations IPM et CSS";
                    tbNomCotiz3.Text = "Cotisations Cadre";
                    tbNomImpo.Text = "Retenue IR";
                    tbNomImpo2.Text = "Retenue TRIMF";

                    // Contribution 3 is written before contribution 2 here. The order has no
                    // effect, because each box is set on its own. All three used contributions
                    // have 0 in their max box.
                    tbTauxCotizSal.Text = "5,6";
                    tbTauxCotizPat.Text = "8,4";
                    tbMonantCotizMax.Text = "0";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal3.Text = "2,4";
                    tbTauxCotizPat3.Text = "3,6";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal2.Text = "3";
                    tbTauxCotizPat2.Text = "10";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    // tbAbatExpat gets 13,2. The twelve boxes rise by 0,5 from 1 at box 0 to 6,5
                    // at box 11, with no flat tail.
                    tbAbatExpat.Text = "13,2";
                    tbAbatCharge0.Text = "1";
                    tbAbatCharge1.Text = "1,5";
                    tbAbatCharge2.Text = "2";
                    tbAbatCharge3.Text = "2,5";
                    tbAbatCharge4.Text = "3";
                    tbAbatCharge5.Text = "3,5";
                    tbAbatCharge6.Text = "4";
                    tbAbatCharge7.Text = "4,5";
                    tbAbatCharge8.Text = "5";
                    tbAbatCharge9.Text = "5,5";
                    tbAbatCharge10.Text = "6";
                    tbAbatCharge11.Text = "6,5";

                    // All ten rows have distinct bounds. The first 600000 carries 0, and the last
                    // row runs from 12650001 to 99999999 at 50.
                    tbDT1.Text = "0";
                    tbFT1.Text = "600000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "600001";
                    tbFT2.Text = "890000";
                    tbTT2.Text = "18";
                    tbDT3.Text = "890001";
                    tbFT3.Text = "1010000";
                    tbTT3.Text = "22";
                    tbDT4.Text = "1010001";
                    tbFT4.Text = "1410000";
                    tbTT4.Text = "25";
                    tbDT5.Text = "1410001";
                    tbFT5.Text = "2475000";
                    tbTT5.Text = "28";
                    tbDT6.Text = "2475001";
                    tbFT6.Text = "3540000";
                    tbTT6.Text = "30";
                    tbDT7.Text = "3540001";
                    tbFT7.Text = "7650000";
                    tbTT7.Text = "35";
                    tbDT8.Text = "7650001";
                    tbFT8.Text = "9650000";
                    tbTT8.Text = "40";
                    tbDT9.Text = "9650001";
                    tbFT9.Text = "12650000";
                    tbTT9.Text = "45";
                    tbDT10.Text = "12650001";
                    tbFT10.Text = "99999999";
                    tbTT10.Text = "50";

                    tbAffSecu.Text = "N° IPRES";
                    tbAffCTauxEmpP1.Text = "Taux IPRES Employé";
                    tbAffCTauxEmpP2.Text = "Taux IPM Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation IPRES Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation IPM Employé";
                    tbAffCTauxEmpP3.Text = "Taux cadre Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation cadre Employé";
                    tbAffCTauxPatP3.Text = "Taux cadre Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation cadre Patronale";
                    tbAffCTauxPatP1.Text = "Taux IPRES Patronale";
                    tbAffCTauxPatP2.Text = "Taux IPM et CSS Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation IPRES Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation IPM et CSS Patronale";
                    // The first ITS rate slot reads Nbr Parts instead of an abatement label. Tchad
                    // does the same, and the ivoire branch uses it on its third slot.
                    tbAffITSTauxP1.Text = "Nbr Parts";
                    tbAffITSRetenuEmpP1.Text = "IR";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "TRIMF";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Maroc checks both boxes and sets tbTauxMajoration to 25.
                if (cbPays.Text == "Maroc") {
                    tbTauxMajoration.Text = "25";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement pour  frais professionnels";
                    tbChargeProf.Text = "20";
                    lbExpat.Content = "Taux autre. :";
                    tbAbatExpat.ToolTip = "Autre taux pour abattement de l'impôt progressif";

                    tbNomCotiz.Text = "Cotisations CNSS";
                    tbNomCotiz2.Text = "Cotisations AMO";
                    tbNomCotiz3.Text = "Cotisations Prestation familiale";
                    tbNomImpo.Text = "Retenue IR";
                    tbNomImpo2.Text = "";

                    // Only the first contribution has a nonzero max, 46548. The third contribution
                    // is employer-only, 0 against 6,4.
                    tbTauxCotizSal.Text = "4,29";
                    tbTauxCotizPat.Text = "8,6";
                    tbMonantCotizMax.Text = "46548";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "2";
                    tbTauxCotizPat2.Text = "3,5";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "6,4";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    // tbAbatExpat gets 2333,33. The boxes rise in whole steps of 30, from 0 to 180
                    // at box 6, then hold 180 up to box 11.
                    tbAbatExpat.Text = "2333,33";
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "30";
                    tbAbatCharge2.Text = "60";
                    tbAbatCharge3.Text = "90";
                    tbAbatCharge4.Text = "120";
                    tbAbatCharge5.Text = "150";
                    tbAbatCharge6.Text = "180";
                    tbAbatCharge7.Text = "180";
                    tbAbatCharge8.Text = "180";
                    tbAbatCharge9.Text = "180";
                    tbAbatCharge10.Text = "180";
                    tbAbatCharge11.Text = "180";

                    // Only six distinct rows exist: rows 6 to 10 all hold 180001 to 9999999 at 38.
                    // Every row is therefore filled, and no row from a previous country survives
                    // below the last real one.
                    tbDT1.Text = "0";
                    tbFT1.Text = "30000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "30001";
                    tbFT2.Text = "50000";
                    tbTT2.Text = "10";
                    tbDT3.Text = "50001";
                    tbFT3.Text = "60000";
                    tbTT3.Text = "20";
                    tbDT4.Text = "60001";
                    tbFT4.Text = "80000";
                    tbTT4.Text = "30";
                    tbDT5.Text = "80001";
                    tbFT5.Text = "180000";
                    tbTT5.Text = "34";
                    tbDT6.Text = "180001";
                    tbFT6.Text = "9999999";
                    tbTT6.Text = "38";
                    tbDT7.Text = "180001";
                    tbFT7.Text = "9999999";
                    tbTT7.Text = "38";
                    tbDT8.Text = "180001";
                    tbFT8.Text = "9999999";
                    tbTT8.Text = "38";
                    tbDT9.Text = "180001";
                    tbFT9.Text = "9999999";
                    tbTT9.Text = "38";
                    tbDT10.Text = "180001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "38";

                    // All three contributions get full employee and employer label pairs,
                    // including PF, whose employee rate is 0.
                    tbAffSecu.Text = "N° CNSS";
                    tbAffCTauxEmpP1.Text = "Taux CNSS Employé";
                    tbAffCTauxEmpP2.Text = "Taux AMO Employé";
                    tbAffCTauxEmpP3.Text = "Taux PF Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation CNSS Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation AMO Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation PF Employé";
                    tbAffCTauxPatP1.Text = "Taux CNSS Patronale";
                    tbAffCTauxPatP2.Text = "Taux AMO Patronale";
                    tbAffCTauxPatP3.Text = "Taux PF Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation CNSS Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation AMO Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation PF Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IR";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Algérie sets tbTauxMajoration to 0. It relabels tbChargeProf as a married
                // abatement of 30, and tbAbatExpat, under a generic label, as a single-person
                // abatement of 10.
                if (cbPays.Text == "Algérie") {
                    tbTauxMajoration.Text = "0";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Abattement marié :";
                    tbChargeProf.ToolTip = "Pourcentage  d’abattement pour  les mariés";
                    tbChargeProf.Text = "30";
                    lbExpat.Content = "Taux autre. :";
                    tbAbatExpat.ToolTip = "Abattement pour celibataire";

                    tbNomCotiz.Text = "Cotisations CNAS";
                    tbNomCotiz2.Text = "Cotisations CNR";
                    tbNomCotiz3.Text = "Cotisations CNAC";
                    tbNomImpo.Text = "Retenue IGR";
                    tbNomImpo2.Text = "";

                    // Only the first contribution has a nonzero max, 39345. The second has the
                    // largest employee rate in this branch, 6,75.
                    tbTauxCotizSal.Text = "1,5";
                    tbTauxCotizPat.Text = "13,75";
                    tbMonantCotizMax.Text = "39345";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "6,75";
                    tbTauxCotizPat2.Text = "10";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0,5";
                    tbTauxCotizPat3.Text = "1";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "10";
                    // Box 0 starts at 150 rather than 0, followed by 250 and 500, and every box
                    // from 3 to 11 holds 1300.
                    tbAbatCharge0.Text = "150";
                    tbAbatCharge1.Text = "250";
                    tbAbatCharge2.Text = "500";
                    tbAbatCharge3.Text = "1300";
                    tbAbatCharge4.Text = "1300";
                    tbAbatCharge5.Text = "1300";
                    tbAbatCharge6.Text = "1300";
                    tbAbatCharge7.Text = "1300";
                    tbAbatCharge8.Text = "1300";
                    tbAbatCharge9.Text = "1300";
                    tbAbatCharge10.Text = "1300";
                    tbAbatCharge11.Text = "1300";

                    // Five real rows chain from 0 to 3240000. Rows 6 to 10 repeat 3240001 to
                    // 99999999 at 40.
                    tbDT1.Text = "0";
                    tbFT1.Text = "60000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "60001";
                    tbFT2.Text = "180000";
                    tbTT2.Text = "10";
                    tbDT3.Text = "180001";
                    tbFT3.Text = "360000";
                    tbTT3.Text = "20";
                    tbDT4.Text = "360001";
                    tbFT4.Text = "1080000";
                    tbTT4.Text = "30";
                    tbDT5.Text = "1080001";
                    tbFT5.Text = "3240000";
                    tbTT5.Text = "35";
                    tbDT6.Text = "3240001";
                    tbFT6.Text = "99999999";
                    tbTT6.Text = "40";
                    tbDT7.Text = "3240001";
                    tbFT7.Text = "99999999";
                    tbTT7.Text = "40";
                    tbDT8.Text = "3240001";
                    tbFT8.Text = "99999999";
                    tbTT8.Text = "40";
                    tbDT9.Text = "3240001";
                    tbFT9.Text = "99999999";
                    tbTT9.Text = "40";
                    tbDT10.Text = "3240001";
                    tbFT10.Text = "99999999";
                    tbTT10.Text = "40";

                    tbAffSecu.Text = "N° CNAS";
                    tbAffCTauxEmpP1.Text = "Taux CNAS Employé";
                    tbAffCTauxEmpP2.Text = "Taux CNR Employé";
                    tbAffCTauxEmpP3.Text = "Taux CNAC Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation CNAS Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation CNR Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation CNAC Employé";
                    tbAffCTauxPatP1.Text = "Taux CNAS Patronale";
                    tbAffCTauxPatP2.Text = "Taux CNR Patronale";
                    tbAffCTauxPatP3.Text = "Taux CNAC Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation CNAS Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation CNR Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation CNAC Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IGR";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Tunisie splits social charges into retirement, sickness and a combined
                // family-and-welfare line, each shared by employee and employer, with one IRPP
                // tax.
                if (cbPays.Text == "Tunisie") {
                    tbTauxMajoration.Text = "0";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement pour  frais professionnels";
                    tbChargeProf.Text = "10";
                    // lbExpat becomes a married deduction with a head-of-family tooltip, and its
                    // box gets 12,5 further down.
                    lbExpat.Content = "deduc Marie. :";
                    tbAbatExpat.ToolTip = "Deduction mensuelle pour chef de famille";

                    tbNomCotiz.Text = "CNSS Retraite";
                    tbNomCotiz2.Text = "CNSS Maladie";
                    tbNomCotiz3.Text = "Prestation familiale et Prévoyance sociale";
                    tbNomImpo.Text = "Retenue IRPP";
                    tbNomImpo2.Text = "";

                    // The three rate pairs are 4,73 and 7,76, 3,16 and 5,08, then 1,26 and 3,72,
                    // all with 0 in the max box.
                    tbTauxCotizSal.Text = "4,73";
                    tbTauxCotizPat.Text = "7,76";
                    tbMonantCotizMax.Text = "0";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "3,16";
                    tbTauxCotizPat2.Text = "5,08";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "1,26";
                    tbTauxCotizPat3.Text = "3,72";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "12,5";
                    // Boxes go 0, 7,5, 13,75, 18,75, and then hold 22,5 from box 4 to box 11.
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "7,5";
                    tbAbatCharge2.Text = "13,75";
                    tbAbatCharge3.Text = "18,75";
                    tbAbatCharge4.Text = "22,5";
                    tbAbatCharge5.Text = "22,5";
                    tbAbatCharge6.Text = "22,5";
                    tbAbatCharge7.Text = "22,5";
                    tbAbatCharge8.Text = "22,5";
                    tbAbatCharge9.Text = "22,5";
                    tbAbatCharge10.Text = "22,5";
                    tbAbatCharge11.Text = "22,5";

                    // The bounds here are small, with row 1 ending at 1500. Rows 6 to 10 repeat
                    // 50001 to 9999999 at 35.
                    tbDT1.Text = "0";
                    tbFT1.Text = "1500";
                    tbTT1.Text = "0";
                    tbDT2.Text = "1501";
                    tbFT2.Text = "5000";
                    tbTT2.Text = "15";
                    tbDT3.Text = "5001";
                    tbFT3.Text = "10000";
                    tbTT3.Text = "20";
                    tbDT4.Text = "10001";
                    tbFT4.Text = "20000";
                    tbTT4.Text = "25";
                    tbDT5.Text = "20001";
                    tbFT5.Text = "50000";
                    tbTT5.Text = "30";
                    tbDT6.Text = "50001";
                    tbFT6.Text = "9999999";
                    tbTT6.Text = "35";
                    tbDT7.Text = "50001";
                    tbFT7.Text = "9999999";
                    tbTT7.Text = "35";
                    tbDT8.Text = "50001";
                    tbFT8.Text = "9999999";
                    tbTT8.Text = "35";
                    tbDT9.Text = "50001";
                    tbFT9.Text = "9999999";
                    tbTT9.Text = "35";
                    tbDT10.Text = "50001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "35";

                    // tbAffSecu gets the general N° Secu. label, also used for Cameroun, Benin,
                    // Togo and Congo.
                    tbAffSecu.Text = "N° Secu.";
                    tbAffCTauxEmpP1.Text = "Taux Retraite Employé";
                    tbAffCTauxEmpP2.Text = "Taux Maladie Employé";
                    tbAffCTauxEmpP3.Text = "Taux PF et PS Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation Retraite Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation Maladie Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation PF et PS Employé";
                    tbAffCTauxPatP1.Text = "Taux Retraite Patronale";
                    tbAffCTauxPatP2.Text = "Taux Maladie Patronale";
                    tbAffCTauxPatP3.Text = "Taux PF et PS Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation Retraite Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation Maladie Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation PF et PS Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IRPP";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Cameroun names a second tax, CAC. Its first bracket already carries 10 from 0,
                // so its table has no zero-rate row.
                if (cbPays.Text == "Cameroun") {
                    tbTauxMajoration.Text = "0";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement forfaitaire pour frais professionnels";
                    // tbChargeProf is a flat 30 for professional costs. tbAbatExpat, set below to
                    // 41666,67, gets a tooltip that points to an article of the general tax code.
                    tbChargeProf.Text = "30";
                    lbExpat.Content = "Autre Abat. :";
                    tbAbatExpat.ToolTip = "Abattement de l'article 69 du Code général des impôt";

                    tbNomCotiz.Text = "CNPS Assurance pension";
                    tbNomCotiz2.Text = "CNPS Prestations familiales";
                    tbNomCotiz3.Text = "CNPS Accidents du travail et Maladies pro";
                    tbNomImpo.Text = "Retenue IRPP";
                    tbNomImpo2.Text = "CAC";

                    // Only the first contribution has an employee share, 2,8 against 4,2.
                    // Contributions 2 and 3 are employer-only at 7 and 2,5.
                    tbTauxCotizSal.Text = "2,8";
                    tbTauxCotizPat.Text = "4,2";
                    tbMonantCotizMax.Text = "0";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "7";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "2,5";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "41666,67";
                    // All twelve abatement boxes hold the same value, 10.
                    tbAbatCharge0.Text = "10";
                    tbAbatCharge1.Text = "10";
                    tbAbatCharge2.Text = "10";
                    tbAbatCharge3.Text = "10";
                    tbAbatCharge4.Text = "10";
                    tbAbatCharge5.Text = "10";
                    tbAbatCharge6.Text = "10";
                    tbAbatCharge7.Text = "10";
                    tbAbatCharge8.Text = "10";
                    tbAbatCharge9.Text = "10";
                    tbAbatCharge10.Text = "10";
                    tbAbatCharge11.Text = "10";

                    // Four real rows; rows 4 to 10 all read 5000001 to 99999999 at 35.
                    tbDT1.Text = "0";
                    tbFT1.Text = "2000000";
                    tbTT1.Text = "10";
                    tbDT2.Text = "2000001";
                    tbFT2.Text = "3000000";
                    tbTT2.Text = "15";
                    tbDT3.Text = "3000001";
                    tbFT3.Text = "5000000";
                    tbTT3.Text = "25";
                    tbDT4.Text = "5000001";
                    tbFT4.Text = "99999999";
                    tbTT4.Text = "35";
                    tbDT5.Text = "5000001";
                    tbFT5.Text = "99999999";
                    tbTT5.Text = "35";
                    tbDT6.Text = "5000001";
                    tbFT6.Text = "99999999";
                    tbTT6.Text = "35";
                    tbDT7.Text = "5000001";
                    tbFT7.Text = "99999999";
                    tbTT7.Text = "35";
                    tbDT8.Text = "5000001";
                    tbFT8.Text = "99999999";
                    tbTT8.Text = "35";
                    tbDT9.Text = "5000001";
                    tbFT9.Text = "99999999";
                    tbTT9.Text = "35";
                    tbDT10.Text = "5000001";
                    tbFT10.Text = "99999999";
                    tbTT10.Text = "35";

                    tbAffSecu.Text = "N° Secu.";
                    tbAffCTauxEmpP1.Text = "Taux AP Employé";
                    tbAffCTauxEmpP2.Text = "Taux PF Employé";
                    tbAffCTauxEmpP3.Text = "Taux AT et MP Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation AP Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation PF Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation AT et MP Employé";
                    tbAffCTauxPatP1.Text = "Taux AP Patronale";
                    tbAffCTauxPatP2.Text = "Taux PF Patronale";
                    tbAffCTauxPatP3.Text = "Taux AT et MP Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation AP Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation PF Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation AT et MP Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IRPP";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "CAC";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Benin leaves both tbChargeProf and tbAbatExpat at 0.
                if (cbPays.Text == "Benin") {
                    tbTauxMajoration.Text = "19";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement pour frais professionnels";
                    tbChargeProf.Text = "0";
                    lbExpat.Content = "Autre Abat. :";
                    tbAbatExpat.ToolTip = "Autres abattements";

                    tbNomCotiz.Text = "CNSS Retraite";
                    tbNomCotiz2.Text = "CNSS Prestations familiales";
                    tbNomCotiz3.Text = "CNSS Accidents du travail et Maladies pro";
                    tbNomImpo.Text = "Retenue IPTS";
                    tbNomImpo2.Text = "";

                    // Only the retirement contribution is shared, 3,6 against 6,4. The other two
                    // are employer-only at 9 and 2.
                    tbTauxCotizSal.Text = "3,6";
                    tbTauxCotizPat.Text = "6,4";
                    tbMonantCotizMax.Text = "0";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "9";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "2";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "0";
                    // Boxes 0 and 1 are both 0, then 5, 10, 15, 20, and 23 from box 6 to box 11.
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "0";
                    tbAbatCharge2.Text = "5";
                    tbAbatCharge3.Text = "10";
                    tbAbatCharge4.Text = "15";
                    tbAbatCharge5.Text = "20";
                    tbAbatCharge6.Text = "23";
                    tbAbatCharge7.Text = "23";
                    tbAbatCharge8.Text = "23";
                    tbAbatCharge9.Text = "23";
                    tbAbatCharge10.Text = "23";
                    tbAbatCharge11.Text = "23";

                    // Four real rows up to 530000, rising 0, 15, 20, 25. Rows 5 to 10 repeat
                    // 530001 to 99999999 at 40.
                    tbDT1.Text = "0";
                    tbFT1.Text = "50000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "50001";
                    tbFT2.Text = "130000";
                    tbTT2.Text = "15";
                    tbDT3.Text = "130001";
                    tbFT3.Text = "280000";
                    tbTT3.Text = "20";
                    tbDT4.Text = "280001";
                    tbFT4.Text = "530000";
                    tbTT4.Text = "25";
                    tbDT5.Text = "530001";
                    tbFT5.Text = "99999999";
                    tbTT5.Text = "40";
                    tbDT6.Text = "530001";
                    tbFT6.Text = "99999999";
                    tbTT6.Text = "40";
                    tbDT7.Text = "530001";
                    tbFT7.Text = "99999999";
                    tbTT7.Text = "40";
                    tbDT8.Text = "530001";
                    tbFT8.Text = "99999999";
                    tbTT8.Text = "40";
                    tbDT9.Text = "530001";
                    tbFT9.Text = "99999999";
                    tbTT9.Text = "40";
                    tbDT10.Text = "530001";
                    tbFT10.Text = "99999999";
                    tbTT10.Text = "40";

                    // Same column layout as Tunisie and Cameroun: three contributions, each with
                    // employee and employer rate and amount labels, and one tax.
                    tbAffSecu.Text = "N° Secu.";
                    tbAffCTauxEmpP1.Text = "Taux Retraite Employé";
                    tbAffCTauxEmpP2.Text = "Taux PF Employé";
                    tbAffCTauxEmpP3.Text = "Taux AT et MP Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation Retraite Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation PF Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation AT et MP Employé";
                    tbAffCTauxPatP1.Text = "Taux Retraite Patronale";
                    tbAffCTauxPatP2.Text = "Taux PF Patronale";
                    tbAffCTauxPatP3.Text = "Taux AT et MP Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation Retraite Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation PF Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation AT et MP Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IPTS";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Togo checks both boxes, sets tbTauxMajoration to 0 and names a second tax, Taxe
                // Complémentaire, shown in the second ITS amount slot.
                if (cbPays.Text == "Togo") {
                    tbTauxMajoration.Text = "0";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement pour frais professionnels";
                    tbChargeProf.Text = "10";
                    lbExpat.Content = "Autre Abat. :";
                    tbAbatExpat.ToolTip = "Autres abattements";

                    tbNomCotiz.Text = "CNSS Pensions";
                    tbNomCotiz2.Text = "CNSS Prestations familiales";
                    tbNomCotiz3.Text = "CNSS Risques professionnels";
                    tbNomImpo.Text = "Retenue IR";
                    tbNomImpo2.Text = "Taxe Complémentaire";

                    // The first contribution is 4 against 8. Contributions 2 and 3 are
                    // employer-only at 6 and 2,5, and every max box holds 0.
                    tbTauxCotizSal.Text = "4";
                    tbTauxCotizPat.Text = "8";
                    tbMonantCotizMax.Text = "0";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "6";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "2,5";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "15";
                    // The boxes hold large whole amounts: 0, 48000, 120000, 216000, 288000,
                    // 360000, and then 432000 from box 6 to box 11.
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "48000";
                    tbAbatCharge2.Text = "120000";
                    tbAbatCharge3.Text = "216000";
                    tbAbatCharge4.Text = "288000";
                    tbAbatCharge5.Text = "360000";
                    tbAbatCharge6.Text = "432000";
                    tbAbatCharge7.Text = "432000";
                    tbAbatCharge8.Text = "432000";
                    tbAbatCharge9.Text = "432000";
                    tbAbatCharge10.Text = "432000";
                    tbAbatCharge11.Text = "432000";

                    // All ten rows are distinct, with rates from 0 to 45. The last bound,
                    // 12500000, is the only one in any branch that is neither 9999999 nor
                    // 99999999.
                    tbDT1.Text = "0";
                    tbFT1.Text = "270000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "270001";
                    tbFT2.Text = "375000";
                    tbTT2.Text = "10";
                    tbDT3.Text = "375001";
                    tbFT3.Text = "600000";
                    tbTT3.Text = "14";
                    tbDT4.Text = "600001";
                    tbFT4.Text = "900000";
                    tbTT4.Text = "18";
                    tbDT5.Text = "900001";
                    tbFT5.Text = "1500000";
                    tbTT5.Text = "22";
                    tbDT6.Text = "1500001";
                    tbFT6.Text = "2400000";
                    tbTT6.Text = "26";
                    tbDT7.Text = "2400001";
                    tbFT7.Text = "3250000";
                    tbTT7.Text = "30";
                    tbDT8.Text = "3250001";
                    tbFT8.Text = "7500000";
                    tbTT8.Text = "35";
                    tbDT9.Text = "7500001";
                    tbFT9.Text = "9750000";
                    tbTT9.Text = "40";
                    tbDT10.Text = "9750001";
                    tbFT10.Text = "12500000";
                    tbTT10.Text = "45";

                    // Pension, family and occupational-risk lines fill all three contribution
                    // columns. IR and the complementary tax fill the first two tax slots.
                    tbAffSecu.Text = "N° Secu.";
                    tbAffCTauxEmpP1.Text = "Taux Pensions Employé";
                    tbAffCTauxEmpP2.Text = "Taux PF Employé";
                    tbAffCTauxEmpP3.Text = "Taux RP Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation Pensions Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation PF Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation RP Employé";
                    tbAffCTauxPatP1.Text = "Taux Pensions Patronale";
                    tbAffCTauxPatP2.Text = "Taux PF Patronale";
                    tbAffCTauxPatP3.Text = "Taux RP Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation Pensions Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation PF Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation RP Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IR";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "Taxe Complémentaire";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Congo packs two items into each of the second and third contribution names, and
                // only the employer pays those two contributions.
                if (cbPays.Text == "Congo") {
                    tbTauxMajoration.Text = "0";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement forfaitaire pour frais professionnels";
                    tbChargeProf.Text = "20";
                    lbExpat.Content = "Autre Abat. :";
                    // The tbAbatExpat tooltip is emptied, as for Mauritanie, and the box itself
                    // gets 0 below.
                    tbAbatExpat.ToolTip = "";

                    tbNomCotiz.Text = "CNSS Assurance pension";
                    tbNomCotiz2.Text = "Prestations familiales + Accidents W";
                    tbNomCotiz3.Text = "ONEMO + Fonds National Construction";
                    tbNomImpo.Text = "Retenue IRPP";
                    tbNomImpo2.Text = "";

                    // The max boxes hold 1200000, 600000 and 1200000, so the second is half of the
                    // other two. Employer rates are 8, 12,28 and 2,5.
                    tbTauxCotizSal.Text = "4";
                    tbTauxCotizPat.Text = "8";
                    tbMonantCotizMax.Text = "1200000";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "12,28";
                    tbMonantCotizMax2.Text = "600000";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "2,5";
                    tbMonantCotizMax3.Text = "1200000";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "0";
                    // Boxes run 1, 2, then rise by 0,5 to 6,5 at box 10, and box 11 repeats 6,5.
                    tbAbatCharge0.Text = "1";
                    tbAbatCharge1.Text = "2";
                    tbAbatCharge2.Text = "2,5";
                    tbAbatCharge3.Text = "3";
                    tbAbatCharge4.Text = "3,5";
                    tbAbatCharge5.Text = "4";
                    tbAbatCharge6.Text = "4,5";
                    tbAbatCharge7.Text = "5";
                    tbAbatCharge8.Text = "5,5";
                    tbAbatCharge9.Text = "6";
                    tbAbatCharge10.Text = "6,5";
                    tbAbatCharge11.Text = "6,5";

                    // Row 2 carries 1 from 50001 to 200000. Rows 6 to 10 repeat 8000001 to
                    // 99999999 at 45.
                    tbDT1.Text = "0";
                    tbFT1.Text = "50000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "50001";
                    tbFT2.Text = "200000";
                    tbTT2.Text = "1";
                    tbDT3.Text = "200001";
                    tbFT3.Text = "800000";
                    tbTT3.Text = "10";
                    tbDT4.Text = "800001";
                    tbFT4.Text = "2500000";
                    tbTT4.Text = "25";
                    tbDT5.Text = "2500001";
                    tbFT5.Text = "8000000";
                    tbTT5.Text = "40";
                    tbDT6.Text = "8000001";
                    tbFT6.Text = "99999999";
                    tbTT6.Text = "45";
                    tbDT7.Text = "8000001";
                    tbFT7.Text = "99999999";
                    tbTT7.Text = "45";
                    tbDT8.Text = "8000001";
                    tbFT8.Text = "99999999";
                    tbTT8.Text = "45";
                    tbDT9.Text = "8000001";
                    tbFT9.Text = "99999999";
                    tbTT9.Text = "45";
                    tbDT10.Text = "8000001";
                    tbFT10.Text = "99999999";
                    tbTT10.Text = "45";

                    // The second and third columns carry combined names, so each single payslip
                    // line covers two items.
                    tbAffSecu.Text = "N° Secu.";
                    tbAffCTauxEmpP1.Text = "Taux AP Employé";
                    tbAffCTauxEmpP2.Text = "Taux PF + AT Employé";
                    tbAffCTauxEmpP3.Text = "Taux ONEMO et FNC Employé";
                    tbAffCRetenuEmpP1.Text = "Cotisation AP Employé";
                    tbAffCRetenuEmpP2.Text = "Cotisation PF et AT Employé";
                    tbAffCRetenuEmpP3.Text = "Cotisation ONEMO et FNC Employé";
                    tbAffCTauxPatP1.Text = "Taux AP Patronale";
                    tbAffCTauxPatP2.Text = "Taux PF et AT Patronale";
                    tbAffCTauxPatP3.Text = "Taux ONEMO et FNC Patronale";
                    tbAffCRetenuPatP1.Text = "Cotisation AP Patronale";
                    tbAffCRetenuPatP2.Text = "Cotisation PF et AT Patronale";
                    tbAffCRetenuPatP3.Text = "Cotisation ONEMO et FNC Patronale";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "IRPP";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Tchad is the only branch that checks ckbisCtzIdemT but clears ckbisImpIdemT.
                if (cbPays.Text == "Tchad") {
                    tbTauxMajoration.Text = "30";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = false;

                    lbChargeProf.Content = "Frais professionnels :";
                    tbChargeProf.ToolTip = "Pourcentage d’abattement forfaitaire pour frais professionnels";
                    tbChargeProf.Text = "0";
                    lbExpat.Content = "Taux autre. :";
                    tbAbatExpat.ToolTip = "Autre taux pour abattement de l'impôt progressif";

                    tbNomCotiz.Text = "Cotisations CNPS";
                    tbNomCotiz2.Text = "";
                    tbNomCotiz3.Text = "";
                    tbNomImpo.Text = "Retenue IRPP";
                    tbNomImpo2.Text = "";

                    // Only the first contribution is used, 3,5 against 16,5 with 500000 in its max
                    // box. Contributions 2 to 4 are zero and unnamed.
                    tbTauxCotizSal.Text = "3,5";
                    tbTauxCotizPat.Text = "16,5";
                    tbMonantCotizMax.Text = "500000";
                    ckbisCotiz1Deduc.IsChecked = true;
                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "0";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "0";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "0";
                    // Same start as Congo, 1, 2, 2,5 and rising to 4,5 at box 6, but from box 7
                    // every box holds 5.
                    tbAbatCharge0.Text = "1";
                    tbAbatCharge1.Text = "2";
                    tbAbatCharge2.Text = "2,5";
                    tbAbatCharge3.Text = "3";
                    tbAbatCharge4.Text = "3,5";
                    tbAbatCharge5.Text = "4";
                    tbAbatCharge6.Text = "4,5";
                    tbAbatCharge7.Text = "5";
                    tbAbatCharge8.Text = "5";
                    tbAbatCharge9.Text = "5";
                    tbAbatCharge10.Text = "5";
                    tbAbatCharge11.Text = "5";

                    // Unlike most tables, the first row already carries 20 from 0. Rates climb to
                    // 60 from 6000001, repeated in rows 8 to 10.
                    tbDT1.Text = "0";
                    tbFT1.Text = "300000";
                    tbTT1.Text = "20";
                    tbDT2.Text = "300001";
                    tbFT2.Text = "800000";
                    tbTT2.Text = "25";
                    tbDT3.Text = "800001";
                    tbFT3.Text = "1000000";
                    tbTT3.Text = "30";
                    tbDT4.Text = "1000001";
                    tbFT4.Text = "1500000";
                    tbTT4.Text = "40";
                    tbDT5.Text = "1500001";
                    tbFT5.Text = "2000000";
                    tbTT5.Text = "45";
                    tbDT6.Text = "2000001";
                    tbFT6.Text = "3000000";
                    tbTT6.Text = "50";
                    tbDT7.Text = "3000001";
                    tbFT7.Text = "6000000";
                    tbTT7.Text = "55";
                    tbDT8.Text = "6000001";
                    tbFT8.Text = "99999999";
                    tbTT8.Text = "60";
                    tbDT9.Text = "6000001";
                    tbFT9.Text = "99999999";
                    tbTT9.Text = "60";
                    tbDT10.Text = "6000001";
                    tbFT10.Text = "99999999";
                    tbTT10.Text = "60";

                    tbAffSecu.Text = "N° CNPS";
                    tbAffCTauxEmpP1.Text = "Taux CNPS Employé";
                    tbAffCTauxEmpP2.Text = "";
                    tbAffCRetenuEmpP1.Text = "Cotisation CNPS Employé";
                    tbAffCRetenuEmpP2.Text = "";
                    tbAffCTauxEmpP3.Text = "";
                    tbAffCRetenuEmpP3.Text = "";
                    tbAffCTauxPatP3.Text = "";
                    tbAffCRetenuPatP3.Text = "";
                    tbAffCTauxPatP1.Text = "Taux CNPS Patronale";
                    tbAffCTauxPatP2.Text = "";
                    tbAffCRetenuPatP1.Text = "Cotisation CNPS Patronale";
                    tbAffCRetenuPatP2.Text = "";
                    // The first tax rate slot is labelled Nbr Parts, as for Sénégal.
                    tbAffITSTauxP1.Text = "Nbr Parts";
                    tbAffITSRetenuEmpP1.Text = "IRPP";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Mauritanie turns the two variable boxes into generic slots labelled Joker 1 and
                // Joker 2, with empty tooltips. They are filled with 9000 here and 40500 below.
                if (cbPays.Text == "Mauritanie") {
                    tbTauxMajoration.Text = "30";
                    ckbisCtzIdemT.IsChecked = true;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Joker 1 :";
                    tbChargeProf.ToolTip = "";
                    tbChargeProf.Text = "9000";
                    lbExpat.Content = "Joker 2 :";
                    tbAbatExpat.ToolTip = "";

                    tbNomCotiz.Text = "Cotisations CNSS";
                    tbNomCotiz2.Text = "";
                    tbNomCotiz3.Text = "";
                    tbNomImpo.Text = "Retenue ITS";
                    tbNomImpo2.Text = "";

                    // One contribution, 1 against 15, with 70000 in its max box.
                    tbTauxCotizSal.Text = "1";
                    tbTauxCotizPat.Text = "15";
                    tbMonantCotizMax.Text = "70000";
                    ckbisCotiz1Deduc.IsChecked = true;
                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "0";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "0";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    // Every abatement box is 0 for this country.
                    tbAbatExpat.Text = "40500";
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "0";
                    tbAbatCharge2.Text = "0";
                    tbAbatCharge3.Text = "0";
                    tbAbatCharge4.Text = "0";
                    tbAbatCharge5.Text = "0";
                    tbAbatCharge6.Text = "0";
                    tbAbatCharge7.Text = "0";
                    tbAbatCharge8.Text = "0";
                    tbAbatCharge9.Text = "0";
                    tbAbatCharge10.Text = "0";
                    tbAbatCharge11.Text = "0";

                    // Three real rows up to 210000, rising 0, 15, 25. Rows 4 to 10 repeat 210001
                    // to 9999999 at 40.
                    tbDT1.Text = "0";
                    tbFT1.Text = "60000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "60001";
                    tbFT2.Text = "90000";
                    tbTT2.Text = "15";
                    tbDT3.Text = "90001";
                    tbFT3.Text = "210000";
                    tbTT3.Text = "25";
                    tbDT4.Text = "210001";
                    tbFT4.Text = "9999999";
                    tbTT4.Text = "40";
                    tbDT5.Text = "210001";
                    tbFT5.Text = "9999999";
                    tbTT5.Text = "40";
                    tbDT6.Text = "210001";
                    tbFT6.Text = "9999999";
                    tbTT6.Text = "40";
                    tbDT7.Text = "210001";
                    tbFT7.Text = "9999999";
                    tbTT7.Text = "40";
                    tbDT8.Text = "210001";
                    tbFT8.Text = "9999999";
                    tbTT8.Text = "40";
                    tbDT9.Text = "210001";
                    tbFT9.Text = "9999999";
                    tbTT9.Text = "40";
                    tbDT10.Text = "210001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "40";

                    tbAffSecu.Text = "N° CNSS";
                    tbAffCTauxEmpP1.Text = "Taux CNSS Employé";
                    tbAffCTauxEmpP2.Text = "";
                    tbAffCRetenuEmpP1.Text = "Cotisation CNSS Employé";
                    tbAffCRetenuEmpP2.Text = "";
                    tbAffCTauxEmpP3.Text = "";
                    tbAffCRetenuEmpP3.Text = "";
                    tbAffCTauxPatP3.Text = "";
                    tbAffCRetenuPatP3.Text = "";
                    tbAffCTauxPatP1.Text = "Taux CNSS Patronale";
                    tbAffCTauxPatP2.Text = "";
                    tbAffCRetenuPatP1.Text = "Cotisation CNSS Patronale";
                    tbAffCRetenuPatP2.Text = "";
                    tbAffITSTauxP1.Text = "";
                    tbAffITSRetenuEmpP1.Text = "ITS";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    // Mauritanie sets the monthly leave to 2 instead of 2,5.
                    tbJrCongMois.Text = "2";
                }
                // This test uses Contains rather than ==, so any text that includes the lowercase
                // "ivoire", whatever comes before or after it, selects this branch; a text with
                // only a capitalised form does not. The name is not in the list at the top, so
                // nothing is reset first. This branch writes every field that block touches
                // itself.
                if (cbPays.Text.Contains("ivoire")) {
                    // This branch clears both ckbisCtzIdemT and ckbisImpIdemT; no other branch
                    // clears both.
                    tbTauxMajoration.Text = "25";
                    ckbisCtzIdemT.IsChecked = false;
                    ckbisImpIdemT.IsChecked = false;

                    // tbChargeProf becomes the abatement for ITS and CN, 20, and tbAbatExpat the
                    // abatement for IGR, 15, one box for each group of the three taxes named
                    // below.
                    lbChargeProf.Content = "Abat. ITS :";
                    tbChargeProf.ToolTip = "Abattement pour ITS et CN";
                    tbChargeProf.Text = "20";
                    lbExpat.Content = "Abat. IGR :";
                    tbAbatExpat.ToolTip = "Abattement pour impôt général sur le revenu";

                    tbNomCotiz.Text = "CNPS, Cotisation Retraite";
                    tbNomCotiz2.Text = "CNPS, Prestation familiale";
                    tbNomCotiz3.Text = "CNPS, Accident du travail";
                    // The fourth contribution name, the third tax name, the boxes for deductions 2
                    // to 4 and the P4 payslip labels are set only in this branch. When another
                    // listed country is picked, the block at the top of the method resets them.
                    tbNomCotiz4.Text = "CMU obligatoire";
                    // Three taxes are named, ITS, CN and IGR, and each gets its own rate and
                    // amount slots in the payslip labels further down.
                    tbNomImpo.Text = "Retenue ITS";
                    tbNomImpo2.Text = "Retenue CN";
                    tbNomImpo3.Text = "Retenue IGR";

                    // Contribution 1 is 6,3 against 7,7 with 0 in its max box. Contributions 2 and
                    // 3 are employer-only, with 1217391 and 1400000 in their max boxes.
                    tbTauxCotizSal.Text = "6,3";
                    tbTauxCotizPat.Text = "7,7";
                    tbMonantCotizMax.Text = "0";
                    // All four deductibility boxes are cleared here. Every other branch sets only
                    // the first one, to true; boxes 2 to 4 are set by the block at the top.
                    ckbisCotiz1Deduc.IsChecked = false;
                    ckbisCotiz2Deduc.IsChecked = false;
                    ckbisCotiz3Deduc.IsChecked = false;
                    ckbisCotiz4Deduc.IsChecked = false;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "5,75";
                    tbMonantCotizMax2.Text = "1217391";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "5";
                    tbMonantCotizMax3.Text = "1400000";

                    // Contribution 4 gets 100 for the employee, 0 for the employer and 1000 in its
                    // max box. No other branch gives this contribution nonzero values.
                    tbTauxCotizSal4.Text = "100";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "1000";

                    tbAbatExpat.Text = "15";
                    // Boxes rise by 0,5 from 0 at box 0 to 5 at box 10, and box 11 repeats 5.
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "0,5";
                    tbAbatCharge2.Text = "1";
                    tbAbatCharge3.Text = "1,5";
                    tbAbatCharge4.Text = "2";
                    tbAbatCharge5.Text = "2,5";
                    tbAbatCharge6.Text = "3";
                    tbAbatCharge7.Text = "3,5";
                    tbAbatCharge8.Text = "4";
                    tbAbatCharge9.Text = "4,5";
                    tbAbatCharge10.Text = "5";
                    tbAbatCharge11.Text = "5";

                    // The bracket title is changed only in this branch, so the table below is
                    // labelled as the CN scale. Other listed countries get the general title
                    // back from the block at the top of the method.
                    lbTitre.Content = "Les taux progressifs des impôts par tranche (CN)";
                    // Three real rows: 0 to 50000 at 0, 50001 to 130000 at 1,5, and 130001 to
                    // 200000 at 5. Rows 4 to 10 repeat 200001 to 9999999 at 10.
                    tbDT1.Text = "0";
                    tbFT1.Text = "50000";
                    tbTT1.Text = "0";
                    tbDT2.Text = "50001";
                    tbFT2.Text = "130000";
                    tbTT2.Text = "1,5";
                    tbDT3.Text = "130001";
                    tbFT3.Text = "200000";
                    tbTT3.Text = "5";
                    tbDT4.Text = "200001";
                    tbFT4.Text = "9999999";
                    tbTT4.Text = "10";
                    tbDT5.Text = "200001";
                    tbFT5.Text = "9999999";
                    tbTT5.Text = "10";
                    tbDT6.Text = "200001";
                    tbFT6.Text = "9999999";
                    tbTT6.Text = "10";
                    tbDT7.Text = "200001";
                    tbFT7.Text = "9999999";
                    tbTT7.Text = "10";
                    tbDT8.Text = "200001";
                    tbFT8.Text = "9999999";
                    tbTT8.Text = "10";
                    tbDT9.Text = "200001";
                    tbFT9.Text = "9999999";
                    tbTT9.Text = "10";
                    tbDT10.Text = "200001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "10";

                    // This branch is the only one that fills all four contribution columns and all
                    // three tax slots. Nbr Parts sits on the third tax slot, next to IGR.
                    tbAffSecu.Text = "N° CNPS";
                    tbAffCTauxEmpP1.Text = "Taux Retraite Employé";
                    tbAffCTauxEmpP2.Text = "Taux PF Employé";
                    tbAffCTauxEmpP3.Text = "Taux Acc. T Employé";
                    tbAffCTauxEmpP4.Text = "Taux CMU Employé";
                    tbAffCRetenuEmpP1.Text = "Retraite Employé";
                    tbAffCRetenuEmpP2.Text = "PF Employé";
                    tbAffCRetenuEmpP3.Text = "Acc. T Employé";
                    tbAffCRetenuEmpP4.Text = "CMU Employé";
                    tbAffCTauxPatP1.Text = "Taux Retraite Patronale";
                    tbAffCTauxPatP2.Text = "Taux PF Patronale";
                    tbAffCTauxPatP3.Text = "Taux Acc. T Patronale";
                    tbAffCTauxPatP4.Text = "Taux CMU Patronale";
                    tbAffCRetenuPatP1.Text = "Retraite Patronale";
                    tbAffCRetenuPatP2.Text = "PF Patronale";
                    tbAffCRetenuPatP3.Text = "Acc. T Patronale";
                    tbAffCRetenuPatP4.Text = "CMU Patronale";
                    tbAffITSTauxP1.Text = "Taux ITS";
                    tbAffITSRetenuEmpP1.Text = "ITS";
                    tbAffITSTauxP2.Text = "Taux CN";
                    tbAffITSRetenuEmpP2.Text = "CN";
                    tbAffITSTauxP3.Text = "Nbr Parts";
                    tbAffITSRetenuEmpP3.Text = "IGR";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    tbJrCongMois.Text = "2,5";
                }
                // Centrafrique clears ckbisCtzIdemT and keeps ckbisImpIdemT checked, like Niger.
                if (cbPays.Text == "Centrafrique") {
                    tbTauxMajoration.Text = "25";
                    ckbisCtzIdemT.IsChecked = false;
                    ckbisImpIdemT.IsChecked = true;

                    lbChargeProf.Content = "Charge familiale :";
                    tbChargeProf.ToolTip = "Taux d'abattement pour charge familiale ";
                    // tbChargeProf holds a family-charge rate of 30. tbAbatExpat, under a generic
                    // label, is set to 0 below, and all twelve abatement boxes are 0 too.
                    tbChargeProf.Text = "30";
                    lbExpat.Content = "Autre Taux :";
                    tbAbatExpat.ToolTip = "Autres taux";

                    tbNomCotiz.Text = "Cotisations CNSS";
                    tbNomCotiz2.Text = "Cotisations ACFPE";
                    tbNomCotiz3.Text = "";
                    tbNomImpo.Text = "Retenue IRPP";
                    tbNomImpo2.Text = "";

                    // The first contribution is 3 against 19 with 600000 in its max box. ACFPE is
                    // employer-only at 2 with 0 in its max box.
                    tbTauxCotizSal.Text = "3";
                    tbTauxCotizPat.Text = "19";
                    tbMonantCotizMax.Text = "600000";
                    ckbisCotiz1Deduc.IsChecked = true;

                    tbTauxCotizSal2.Text = "0";
                    tbTauxCotizPat2.Text = "2";
                    tbMonantCotizMax2.Text = "0";

                    tbTauxCotizSal3.Text = "0";
                    tbTauxCotizPat3.Text = "0";
                    tbMonantCotizMax3.Text = "0";

                    tbTauxCotizSal4.Text = "0";
                    tbTauxCotizPat4.Text = "0";
                    tbMonantCotizMax4.Text = "0";

                    tbAbatExpat.Text = "0";
                    tbAbatCharge0.Text = "0";
                    tbAbatCharge1.Text = "0";
                    tbAbatCharge2.Text = "0";
                    tbAbatCharge3.Text = "0";
                    tbAbatCharge4.Text = "0";
                    tbAbatCharge5.Text = "0";
                    tbAbatCharge6.Text = "0";
                    tbAbatCharge7.Text = "0";
                    tbAbatCharge8.Text = "0";
                    tbAbatCharge9.Text = "0";
                    tbAbatCharge10.Text = "0";
                    tbAbatCharge11.Text = "0";

                    // Four real rows up to 420000, at 0, 8, 15 and 28. Rows 5 to 10 repeat 420001
                    // to 9999999 at 40.
                    tbDT1.Text = "0";
                    tbFT1.Text = "31500";
                    tbTT1.Text = "0";
                    tbDT2.Text = "31501";
                    tbFT2.Text = "140000";
                    tbTT2.Text = "8";
                    tbDT3.Text = "140001";
                    tbFT3.Text = "280000";
                    tbTT3.Text = "15";
                    tbDT4.Text = "280001";
                    tbFT4.Text = "420000";
                    tbTT4.Text = "28";
                    tbDT5.Text = "420001";
                    tbFT5.Text = "9999999";
                    tbTT5.Text = "40";
                    tbDT6.Text = "420001";
                    tbFT6.Text = "9999999";
                    tbTT6.Text = "40";
                    tbDT7.Text = "420001";
                    tbFT7.Text = "9999999";
                    tbTT7.Text = "40";
                    tbDT8.Text = "420001";
                    tbFT8.Text = "9999999";
                    tbTT8.Text = "40";
                    tbDT9.Text = "420001";
                    tbFT9.Text = "9999999";
                    tbTT9.Text = "40";
                    tbDT10.Text = "420001";
                    tbFT10.Text = "9999999";
                    tbTT10.Text = "40";

                    tbAffSecu.Text = "N° CNSS";
                    tbAffCTauxEmpP1.Text = "Taux CNSS Employé";
                    tbAffCTauxEmpP2.Text = "";
                    tbAffCRetenuEmpP1.Text = "CNSS Employé";
                    tbAffCRetenuEmpP2.Text = "ACFPE";
                    tbAffCTauxPatP1.Text = "Taux CNSS Patronale";
                    tbAffCTauxPatP2.Text = "Taux ACFPE Patronale";
                    tbAffCRetenuPatP1.Text = "CNSS Patronale";
                    tbAffCRetenuPatP2.Text = "ACFPE Patronale";
                    tbAffITSTauxP1.Text = "Abatt";
                    tbAffITSRetenuEmpP1.Text = "IRPP";
                    tbAffITSTauxP2.Text = "";
                    tbAffITSRetenuEmpP2.Text = "";
                    tbAffCTauxEmpP3.Text = "";
                    tbAffCRetenuEmpP3.Text = "";
                    tbAffCTauxPatP3.Text = "";
                    tbAffCRetenuPatP3.Text = "";
                    tbAffITSTauxP3.Text = "";
                    tbAffITSRetenuEmpP3.Text = "";

                    tbConvention.Text = "Convention collective nationale : Conservez ce bulletin pour vous aider à faire valoir vos droits.";
                    // Leave per month is 2 here, as for Mauritanie and Autre.
                    tbJrCongMois.Text = "2";
                }
                // Autre is matched exactly and is not in the reset list, so it changes only the
                // two variable labels, their tooltips and the leave figure. Every rate, bracket,
                // name, checkbox and payslip label keeps the value already in it. For example,
                // choosing Autre right after Togo leaves Togo's table and names in place.
                if (cbPays.Text == "Autre") {
                    // tbChargeProf's label and tooltip match Niger's, and tbAbatExpat keeps
                    // Niger's tooltip under a different label. The Joker, married or
                    // head-of-family labels of other branches therefore do not stay.
                    lbChargeProf.Content = "Charge professionnelle :";
                    tbChargeProf.ToolTip = "Taux d'abattement pour charge professionnelle ";
                    lbExpat.Content = "Autre taux. :";
                    tbAbatExpat.ToolTip = "Taux pour abattement de dépaysement";
                    tbJrCongMois.Text = "2";
                }
                // Reached after whichever branch ran, and also when the text matched none, for
                // example an empty or misspelt box. It is skipped only when an assignment above
                // throws, because the catch is outside this line.
                reT = false;
            } catch (Exception) { }
        }
    }
}
