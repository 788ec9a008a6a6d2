/*
 * Computes a monthly progressive income tax under five schemes, and all of them read the same two
 * tables. In mesTauxImp, each row gives a bracket upper bound in column 1 and a percentage rate in
 * column 2, taken in row order. In mesConfig, named columns give the ChargeProf percentage, the
 * AbatExpat value and the AbatCharge0 to AbatCharge10 allowances. Each method reduces its input to
 * a taxable base and shows it in one of four text boxes chosen by _codBase. It then adds the full
 * tax of every lower bracket to its own bracket's rate on the excess, and shows that rate in
 * tbTauxAbatCharge. The professional allowance is left in _abatPro, and some schemes write
 * _impot2_f, so callers read those fields after the call.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Salaire_
{
    public partial class Cloture : Window
    {
        /// <summary>
        /// LG scheme: takes a monthly gross taxable amount and deducts a professional allowance
        /// held between a minimum and a maximum. It taxes the result annualised on six thresholds
        /// (seven brackets) and returns the monthly tax truncated to a whole number. isMarie picks
        /// both the percentage and the bounds; _codBase only picks which text box shows the base.
        /// The method sets WPF control text, so it has to run on the window's UI thread.
        /// </summary>
        public float Calcul_IR_LG(float imposableBrut, bool isMarie, int _codBase)  //LEGAL
        {
            // Stays 0 until the last steps, so an exception anywhere before then makes the method
            // return 0 after the message box.
            var result = 0F;
            var ir = 0F;
            float diffTranche;
            float val0 = 0, val8 = 0, val9 = 0, val10 = 0, abatCharge0 = 0,
            abatCharge1 = 0, abatCharge2 = 0, abatCharge3 = 0, abatCharge4 = 0, abatCharge5 = 0, abatCharge6 = 0, abatCharge7 = 0, abatCharge8 = 0,
                abatCharge9 = 0, abatCharge10 = 0;
            try
            {
                float _chargeProfPercent = 0,
                      _abatExpatPercent = 0,
                      _abatChargeMin1 = 0,
                      _abatChargeMax1 = 0,
                      _abatChargeMax2 = 0,
                      _abatChargeMax3 = 0,
                      _abatChargeMax4 = 0,
                      _abatChargeMax5 = 0,
                      _abatChargeMax6 = 0;

                // Counts rows read so far and doubles as the index of the next free slot in both
                // arrays.
                var k = 0;
                // Fixed capacity of 20 entries. A mesTauxImp with more than 20 rows throws
                // IndexOutOfRangeException inside the loop, which the catch turns into a message
                // box and a return of 0. Entries past the last row stay 0.
                var valeursTranche = new float[20];
                var tauxTranche = new float[20];
                // Rows are taken in enumeration order, so the table has to be sorted by ascending
                // threshold for the bracket search below to pick the right bracket; column 0 is
                // not read. float.Parse uses the current culture, so a cell written with another
                // decimal separator fails to parse or is misread.
                foreach (var myRow in mesTauxImp.AsEnumerable())
                {
                    valeursTranche[k] = float.Parse(myRow[1].ToString());
                    tauxTranche[k] = float.Parse(myRow[2].ToString());
                    k = k + 1;
                }
                // Every row overwrites the same variables, so with several configuration rows the
                // last one wins; with no rows, every allowance and percentage stays 0.
                foreach (var myRow in mesConfig.AsEnumerable())
                {
                    _chargeProfPercent = float.Parse(myRow["ChargeProf"].ToString());
                    _abatExpatPercent = float.Parse(myRow["AbatExpat"].ToString());
                    val0 = abatCharge0 = float.Parse(myRow["AbatCharge0"].ToString());
                    _abatChargeMin1 = abatCharge1 = float.Parse(myRow["AbatCharge1"].ToString());
                    _abatChargeMax1 = abatCharge2 = float.Parse(myRow["AbatCharge2"].ToString());
                    _abatChargeMax2 = abatCharge3 = float.Parse(myRow["AbatCharge3"].ToString());
                    _abatChargeMax3 = abatCharge4 = float.Parse(myRow["AbatCharge4"].ToString());
                    _abatChargeMax4 = abatCharge5 = float.Parse(myRow["AbatCharge5"].ToString());
                    _abatChargeMax5 = abatCharge6 = float.Parse(myRow["AbatCharge6"].ToString());
                    _abatChargeMax6 = abatCharge7 = float.Parse(myRow["AbatCharge7"].ToString());
                    val8 = abatCharge8 = float.Parse(myRow["AbatCharge8"].ToString());
                    val9 = abatCharge9 = float.Parse(myRow["AbatCharge9"].ToString());
                    val10 = abatCharge10 = float.Parse(myRow["AbatCharge10"].ToString());
                }

                // Married: the ChargeProf percentage is held between AbatCharge1 and AbatCharge3.
                // Otherwise the AbatExpat percentage is held between AbatCharge0 and AbatCharge2.
                var abatChargeMin = isMarie ? _abatChargeMin1 : val0;
                var abatChargeMax = isMarie ? _abatChargeMax2 : _abatChargeMax1;
                var impStandard = isMarie ? _chargeProfPercent * imposableBrut / 100 : _abatExpatPercent*imposableBrut/100;
                // Clamp: a value below the minimum gives the minimum, otherwise one above the
                // maximum gives the maximum. Example: 500000 at 20 percent is 100000, and with
                // bounds 20000 and 60000 it becomes 60000. If the minimum exceeds the maximum, a
                // value under the minimum still gets the minimum.
                impStandard = impStandard < abatChargeMin ? abatChargeMin : impStandard > abatChargeMax ? abatChargeMax : impStandard;

                // la base d'impot alimenté par profession
                _abatPro = impStandard;
                // Base after the allowance, while _abatPro, set just above, keeps the allowance
                // itself for callers. Example continued: 500000 minus 60000 leaves 440000. A
                // negative base is not stopped here; with a non-negative first threshold and rate
                // it lands in bracket 0, and the final floor turns the tax into 0.
                imposableBrut = imposableBrut - impStandard;
                // Values other than 0 to 3 update no text box, and the calculation goes on
                // regardless. string.Concat of a float formats it with the current culture.
                switch (_codBase)
                {
                    case 0:
                        tbBaseImpot.Text = string.Concat(imposableBrut);
                        break;
                    case 1:
                        tbBaseImpot2.Text = string.Concat(imposableBrut);
                        break;
                    case 2:
                        tbBaseImpot3.Text = string.Concat(imposableBrut);
                        break;
                    case 3:
                        tbBaseImpot4.Text = string.Concat(imposableBrut);
                        break;
                }

                // The brackets are annual, so the monthly base is scaled by 12 here and the tax
                // divided by 12 at the end. Example: 440000 × 12 = 5280000.
                var impAnnuel = imposableBrut * 12;

                int codeTranche;
                // Finds the first threshold the annual amount does not exceed; a value equal to a
                // threshold stays in the lower bracket. Above valeursTranche[5] it is bracket 6,
                // taxed at tauxTranche[6], so that rate comes from a seventh mesTauxImp row and is
                // 0 without one.
                if (impAnnuel <= valeursTranche[0])
                    codeTranche = 0;
                else
                    if (impAnnuel <= valeursTranche[1])
                    codeTranche = 1;
                else
                        if (impAnnuel <= valeursTranche[2])
                    codeTranche = 2;
                else
                            if (impAnnuel <= valeursTranche[3])
                    codeTranche = 3;
                else
                                if (impAnnuel <= valeursTranche[4])
                    codeTranche = 4;
                else
                                    if (impAnnuel <= valeursTranche[5])
                    codeTranche = 5;
                else
                    codeTranche = 6;

                // diffTranche is the tax on every lower bracket taken whole, each width times its
                // own rate, and the excess over the bracket's lower threshold then takes this
                // bracket's rate. Example with thresholds 100, 200, 300 and rates 0, 10, 20: 250
                // is bracket 2. diffTranche = 100×0/100 + 100×10/100 = 10, plus (250−200)×20/100 =
                // 10, so ir = 20. Rates are whole percentages, hence the division by 100.
                switch (codeTranche)
                {
                    case 0: // 1ere tranche
                        ir = impAnnuel * tauxTranche[0] / 100;
                        break;
                    case 1: // 2ebme tranche
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[0]) * tauxTranche[1] / 100;
                        break;
                    case 2:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[1]) * tauxTranche[2] / 100;
                        break;
                    case 3:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[2]) * tauxTranche[3] / 100;
                        break;
                    case 4:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[3]) * tauxTranche[4] / 100;
                        break;
                    case 5:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[4]) * tauxTranche[5] / 100;
                        break;
                    case 6:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[5]) * tauxTranche[6] / 100;
                        break;
                }
                // Back to a monthly amount before the zero floor. The cast to int in the return
                // then drops the fraction, so 1666.67 becomes 1666.
                ir = ir / 12;
                result = ir;
                result = result < 0 ? 0 : result;
                // Shows the marginal rate of the chosen bracket, not an average rate over the
                // whole base.
                tbTauxAbatCharge.Text = string.Concat(tauxTranche[codeTranche]);
            }
            catch (Exception exc)
            {
                // Any failure ends here, such as an unparsable cell, an unknown column name in
                // mesConfig or more than 20 rate rows. The method then returns whatever result
                // held, which is 0 unless the failure came after it was set.
                MessageBox.Show(exc.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The cast truncates toward zero, and since result is never negative here this simply
            // drops the fraction. The declared return type is float, but the value returned is a
            // whole number.
            return (int)result;
        }

        /// <summary>
        /// TN scheme: takes the monthly gross and removes a flat ChargeProf percentage. It then
        /// subtracts a fixed amount: an AbatExpat part for married people plus a family allowance
        /// chosen by number of dependants. The annualised rest is taxed on the same seven brackets
        /// as Calcul_IR_LG, and the method returns the monthly tax truncated to a whole number,
        /// leaving the professional part in _abatPro.
        /// </summary>
        public float Calcul_IR_TN(float imposableBrut, int nbr_charge, bool isMarie, int _codBase)//TRIMF ANC.LEG
        {
            var result = 0F;
            var ir = 0F;
            float diffTranche;
            float val0 = 0, val8 = 0, val9 = 0, val10 = 0, abatCharge0 = 0,
            abatCharge1 = 0, abatCharge2 = 0, abatCharge3 = 0, abatCharge4 = 0, abatCharge5 = 0, abatCharge6 = 0, abatCharge7 = 0, abatCharge8 = 0,
                abatCharge9 = 0, abatCharge10 = 0;
            try
            {
                float _chargeProfPercent = 0,
                      _abatExpatPercent = 0,
                      _abatChargeMin1 = 0,
                      _abatChargeMax1 = 0,
                      _abatChargeMax2 = 0,
                      _abatChargeMax3 = 0,
                      _abatChargeMax4 = 0,
                      _abatChargeMax5 = 0,
                      _abatChargeMax6 = 0;

                // Row counter and next free index for the two arrays below.
                var k = 0;
                var valeursTranche = new float[20];
                var tauxTranche = new float[20];
                // Same loading as in Calcul_IR_LG: ascending thresholds from column 1 and
                // percentage rates from column 2, with more than 20 rows failing into the catch.
                foreach (var myRow in mesTauxImp.AsEnumerable())
                {
                    valeursTranche[k] = float.Parse(myRow[1].ToString());
                    tauxTranche[k] = float.Parse(myRow[2].ToString());
                    k = k + 1;
                }
                // Last configuration row wins. The AbatCharge0 to AbatCharge7 values read here are
                // used below as amounts chosen by dependant count.
                foreach (var myRow in mesConfig.AsEnumerable())
                {
                    _chargeProfPercent = float.Parse(myRow["ChargeProf"].ToString());
                    _abatExpatPercent = float.Parse(myRow["AbatExpat"].ToString());
                    val0 = abatCharge0 = float.Parse(myRow["AbatCharge0"].ToString());
                    _abatChargeMin1 = abatCharge1 = float.Parse(myRow["AbatCharge1"].ToString());
                    _abatChargeMax1 = abatCharge2 = float.Parse(myRow["AbatCharge2"].ToString());
                    _abatChargeMax2 = abatCharge3 = float.Parse(myRow["AbatCharge3"].ToString());
                    _abatChargeMax3 = abatCharge4 = float.Parse(myRow["AbatCharge4"].ToString());
                    _abatChargeMax4 = abatCharge5 = float.Parse(myRow["AbatCharge5"].ToString());
                    _abatChargeMax5 = abatCharge6 = float.Parse(myRow["AbatCharge6"].ToString());
                    _abatChargeMax6 = abatCharge7 = float.Parse(myRow["AbatCharge7"].ToString());
                    val8 = abatCharge8 = float.Parse(myRow["AbatCharge8"].ToString());
                    val9 = abatCharge9 = float.Parse(myRow["AbatCharge9"].ToString());
                    val10 = abatCharge10 = float.Parse(myRow["AbatCharge10"].ToString());
                }

                // Here AbatExpat is an amount, not a percentage. It joins the deduction only when
                // isMarie is true; otherwise this part is 0.
                var chargeEx = isMarie ? _abatExpatPercent : 0;

                float chargeFam;
                // 0 to 6 dependants map to AbatCharge0 to AbatCharge6. Any other count, including
                // negative counts and counts above 6, takes AbatCharge7.
                switch (nbr_charge)
                {
                    case 6:
                        chargeFam = abatCharge6;
                        break;
                    case 5:
                        chargeFam = abatCharge5;
                        break;
                    case 4:
                        chargeFam = abatCharge4;
                        break;
                    case 3:
                        chargeFam = abatCharge3;
                        break;
                    case 2:
                        chargeFam = abatCharge2;
                        break;
                    case 1:
                        chargeFam = abatCharge1;
                        break;
                    case 0:
                        chargeFam = abatCharge0;
                        break;
                    default:
                        chargeFam = abatCharge7;
                        break;
                }
                // Total fixed deduction, subtracted after the percentage. Example: married with 2
                // dependants, AbatExpat 15000 and AbatCharge2 30000 give 45000.
                var charge = chargeEx + chargeFam;

                // la base d'impot alimenté par profession
                _abatPro = imposableBrut * _chargeProfPercent / 100;
                // Equivalent to subtracting _abatPro from the gross. Example: 400000 with
                // ChargeProf 20 gives _abatPro 80000 and leaves 320000, and minus the 45000 above
                // leaves 275000 monthly, 3300000 annual. The fixed deduction comes after the
                // percentage, so it does not shrink the professional allowance.
                imposableBrut = imposableBrut * (100 - _chargeProfPercent) / 100;
                imposableBrut = imposableBrut - charge;
                // Shows the monthly base after both deductions; a _codBase outside 0 to 3 shows
                // nothing.
                switch (_codBase)
                {
                    case 0:
                        tbBaseImpot.Text = string.Concat(imposableBrut);
                        break;
                    case 1:
                        tbBaseImpot2.Text = string.Concat(imposableBrut);
                        break;
                    case 2:
                        tbBaseImpot3.Text = string.Concat(imposableBrut);
                        break;
                    case 3:
                        tbBaseImpot4.Text = string.Concat(imposableBrut);
                        break;
                }

                // Annualised for the brackets; the tax is divided back by 12 further down.
                var impAnnuel = imposableBrut * 12;

                int codeTranche;
                // Same search as in Calcul_IR_LG: bracket 0 runs up to and including
                // valeursTranche[0], and bracket 6 covers everything above valeursTranche[5].
                if (impAnnuel <= valeursTranche[0])
                    codeTranche = 0;
                else
                    if (impAnnuel <= valeursTranche[1])
                    codeTranche = 1;
                else
                        if (impAnnuel <= valeursTranche[2])
                    codeTranche = 2;
                else
                            if (impAnnuel <= valeursTranche[3])
                    codeTranche = 3;
                else
                                if (impAnnuel <= valeursTranche[4])
                    codeTranche = 4;
                else
                                    if (impAnnuel <= valeursTranche[5])
                    codeTranche = 5;
                else
                    codeTranche = 6;

                // Lower brackets are taxed in full, plus the excess at the current bracket's rate.
                // Example with thresholds 100, 200 and rates 0, 10: 150 is bracket 1, and the tax
                // is 0 + 50×10/100 = 5.
                switch (codeTranche)
                {
                    case 0: // 1ere tranche
                        ir = impAnnuel * tauxTranche[0] / 100;
                        break;
                    case 1: // 2ebme tranche
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[0]) * tauxTranche[1] / 100;
                        break;
                    case 2:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[1]) * tauxTranche[2] / 100;
                        break;
                    case 3:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[2]) * tauxTranche[3] / 100;
                        break;
                    case 4:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[3]) * tauxTranche[4] / 100;
                        break;
                    case 5:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[4]) * tauxTranche[5] / 100;
                        break;
                    case 6:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[5]) * tauxTranche[6] / 100;
                        break;
                }
                // Monthly, and floored at 0, so a deduction larger than the gross yields no tax
                // rather than a negative one.
                ir = ir / 12;
                result = ir;
                result = result < 0 ? 0 : result;

                // Marginal rate of the bracket used for the excess.
                tbTauxAbatCharge.Text = string.Concat(tauxTranche[codeTranche]);
            }
            catch (Exception exc)
            {
                // Errors are reported and swallowed, and the caller gets 0 when the failure came
                // before the result was set.
                MessageBox.Show(exc.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Truncates the non-negative monthly tax to a whole number.
            return (int)result;
        }

        /// <summary>
        /// CNAPS scheme: takes the monthly gross and the contribution amount _cotiz, then removes
        /// the ChargeProf percentage, the AbatExpat amount and _cotiz. The annualised rest is taxed
        /// on seven brackets, with no dependant or marital input. Besides returning the tax, it
        /// sets _abatPro and sets _impot2_f to an AbatCharge0 percentage of the tax.
        /// </summary>
        public float Calcul_IR_CN(float imposableBrut, float _cotiz, int _codBase)// CNAPS
        {
            var result = 0F;
            var ir = 0F;
            float diffTranche;
            float val0 = 0, val8 = 0, val9 = 0, val10 = 0, abatCharge0 = 0,
            abatCharge1 = 0, abatCharge2 = 0, abatCharge3 = 0, abatCharge4 = 0, abatCharge5 = 0, abatCharge6 = 0, abatCharge7 = 0, abatCharge8 = 0,
                abatCharge9 = 0, abatCharge10 = 0;
            try
            {
                float _chargeProfPercent = 0,
                      _abatExpatPercent = 0,
                      _abatChargeMin1 = 0,
                      _abatChargeMax1 = 0,
                      _abatChargeMax2 = 0,
                      _abatChargeMax3 = 0,
                      _abatChargeMax4 = 0,
                      _abatChargeMax5 = 0,
                      _abatChargeMax6 = 0;

                var k = 0;
                var valeursTranche = new float[20];
                var tauxTranche = new float[20];

                // Same loading as in the other schemes, and more than 20 rows fails into the
                // catch.
                foreach (var myRow in mesTauxImp.AsEnumerable())
                {
                    valeursTranche[k] = float.Parse(myRow[1].ToString());
                    tauxTranche[k] = float.Parse(myRow[2].ToString());
                    k = k + 1;
                }
                // Of these values, only ChargeProf, AbatExpat and AbatCharge0 feed this scheme's
                // result; the last row wins.
                foreach (var myRow in mesConfig.AsEnumerable())
                {
                    _chargeProfPercent = float.Parse(myRow["ChargeProf"].ToString());
                    _abatExpatPercent = float.Parse(myRow["AbatExpat"].ToString());
                    val0 = abatCharge0 = float.Parse(myRow["AbatCharge0"].ToString());
                    _abatChargeMin1 = abatCharge1 = float.Parse(myRow["AbatCharge1"].ToString());
                    _abatChargeMax1 = abatCharge2 = float.Parse(myRow["AbatCharge2"].ToString());
                    _abatChargeMax2 = abatCharge3 = float.Parse(myRow["AbatCharge3"].ToString());
                    _abatChargeMax3 = abatCharge4 = float.Parse(myRow["AbatCharge4"].ToString());
                    _abatChargeMax4 = abatCharge5 = float.Parse(myRow["AbatCharge5"].ToString());
                    _abatChargeMax5 = abatCharge6 = float.Parse(myRow["AbatCharge6"].ToString());
                    _abatChargeMax6 = abatCharge7 = float.Parse(myRow["AbatCharge7"].ToString());
                    val8 = abatCharge8 = float.Parse(myRow["AbatCharge8"].ToString());
                    val9 = abatCharge9 = float.Parse(myRow["AbatCharge9"].ToString());
                    val10 = abatCharge10 = float.Parse(myRow["AbatCharge10"].ToString());
                }

                // Professional allowance as a share of the gross, kept for callers.
                _abatPro = imposableBrut * _chargeProfPercent / 100;
                // Three deductions follow in order: the percentage, AbatExpat as a flat amount,
                // then the contributions. Example: 500000 with ChargeProf 20 gives 400000, and
                // minus 10000 and minus 30000 of contributions leaves 360000 monthly.
                imposableBrut = imposableBrut * (100 - _chargeProfPercent) / 100;
                imposableBrut = imposableBrut - _abatExpatPercent;
                imposableBrut = imposableBrut - _cotiz;// CNAPS + Mpifady avant application taux
                // Shows the monthly base after all three deductions in the box chosen by _codBase.
                switch (_codBase)
                {
                    case 0:
                        tbBaseImpot.Text = string.Concat(imposableBrut);
                        break;
                    case 1:
                        tbBaseImpot2.Text = string.Concat(imposableBrut);
                        break;
                    case 2:
                        tbBaseImpot3.Text = string.Concat(imposableBrut);
                        break;
                    case 3:
                        tbBaseImpot4.Text = string.Concat(imposableBrut);
                        break;
                }

                // Brackets are annual: 360000 × 12 = 4320000 in the example above.
                var impAnnuel = imposableBrut * 12;

                int codeTranche;
                // First threshold not exceeded, with equality staying in the lower bracket; above
                // valeursTranche[5] is bracket 6.
                if (impAnnuel <= valeursTranche[0])
                    codeTranche = 0;
                else
                    if (impAnnuel <= valeursTranche[1])
                    codeTranche = 1;
                else
                        if (impAnnuel <= valeursTranche[2])
                    codeTranche = 2;
                else
                            if (impAnnuel <= valeursTranche[3])
                    codeTranche = 3;
                else
                                if (impAnnuel <= valeursTranche[4])
                    codeTranche = 4;
                else
                                    if (impAnnuel <= valeursTranche[5])
                    codeTranche = 5;
                else
                    codeTranche = 6;

                // Tax equals the full tax of the lower brackets plus the excess at this bracket's
                // rate, as in Calcul_IR_LG.
                switch (codeTranche)
                {
                    case 0: // 1ere tranche
                        ir = impAnnuel * tauxTranche[0] / 100;
                        break;
                    case 1: // 2ebme tranche
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[0]) * tauxTranche[1] / 100;
                        break;
                    case 2:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[1]) * tauxTranche[2] / 100;
                        break;
                    case 3:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[2]) * tauxTranche[3] / 100;
                        break;
                    case 4:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[3]) * tauxTranche[4] / 100;
                        break;
                    case 5:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[4]) * tauxTranche[5] / 100;
                        break;
                    case 6:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[5]) * tauxTranche[6] / 100;
                        break;
                }
                // Back to monthly and floored at 0.
                ir = ir / 12;
                result = ir;
                result = result < 0 ? 0 : result;

                // Share of the floored monthly tax given by AbatCharge0 as a percentage,
                // truncated. Example: tax 12345.6 with AbatCharge0 10 gives 1234.56, stored as
                // 1234. If an exception occurs earlier, _impot2_f keeps whatever value it had
                // before the call.
                _impot2_f = (int)(abatCharge0 * result / 100);
                // Marginal rate of the chosen bracket.
                tbTauxAbatCharge.Text = string.Concat(tauxTranche[codeTranche]);
            }
            catch (Exception exc)
            {
                // Reports the error; result is then 0 unless it was already set.
                MessageBox.Show(exc.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Returns the monthly tax as a whole number.
            return (int)result;
        }

        /// <summary>
        /// BIC-BNC scheme: taxes imposableBrut directly as an annual amount, with no monthly
        /// scaling and no professional deduction. It then reduces the tax by a family percentage
        /// chosen from the dependant count, and returns it truncated to a whole number. _abatPro
        /// and _impot2_f are not touched.
        /// </summary>
        public float Calcul_IR_BN(float imposableBrut, int nbr_charge, int _codBase)// BIC-BNC
        {
            var result = 0F;
            var ir = 0F;
            float diffTranche;
            float val0 = 0, val8 = 0, val9 = 0, val10 = 0, abatCharge0 = 0,
            abatCharge1 = 0, abatCharge2 = 0, abatCharge3 = 0, abatCharge4 = 0, abatCharge5 = 0, abatCharge6 = 0, abatCharge7 = 0, abatCharge8 = 0,
                abatCharge9 = 0, abatCharge10 = 0;
            try
            {
                float _chargeProfPercent = 0,
                      _abatExpatPercent = 0,
                      _abatChargeMin1 = 0,
                      _abatChargeMax1 = 0,
                      _abatChargeMax2 = 0,
                      _abatChargeMax3 = 0,
                      _abatChargeMax4 = 0,
                      _abatChargeMax5 = 0,
                      _abatChargeMax6 = 0;

                var k = 0;
                var valeursTranche = new float[20];
                var tauxTranche = new float[20];

                // Bracket table loaded as in the other schemes.
                foreach (var myRow in mesTauxImp.AsEnumerable())
                {
                    valeursTranche[k] = float.Parse(myRow[1].ToString());
                    tauxTranche[k] = float.Parse(myRow[2].ToString());
                    k = k + 1;
                }
                // Last row wins. Here AbatCharge0 to AbatCharge7 act as percentages applied to the
                // tax, not as amounts subtracted from the base.
                foreach (var myRow in mesConfig.AsEnumerable())
                {
                    _chargeProfPercent = float.Parse(myRow["ChargeProf"].ToString());
                    _abatExpatPercent = float.Parse(myRow["AbatExpat"].ToString());
                    val0 = abatCharge0 = float.Parse(myRow["AbatCharge0"].ToString());
                    _abatChargeMin1 = abatCharge1 = float.Parse(myRow["AbatCharge1"].ToString());
                    _abatChargeMax1 = abatCharge2 = float.Parse(myRow["AbatCharge2"].ToString());
                    _abatChargeMax2 = abatCharge3 = float.Parse(myRow["AbatCharge3"].ToString());
                    _abatChargeMax3 = abatCharge4 = float.Parse(myRow["AbatCharge4"].ToString());
                    _abatChargeMax4 = abatCharge5 = float.Parse(myRow["AbatCharge5"].ToString());
                    _abatChargeMax5 = abatCharge6 = float.Parse(myRow["AbatCharge6"].ToString());
                    _abatChargeMax6 = abatCharge7 = float.Parse(myRow["AbatCharge7"].ToString());
                    val8 = abatCharge8 = float.Parse(myRow["AbatCharge8"].ToString());
                    val9 = abatCharge9 = float.Parse(myRow["AbatCharge9"].ToString());
                    val10 = abatCharge10 = float.Parse(myRow["AbatCharge10"].ToString());
                }

                // The input is compared with the thresholds as passed. Unlike the other schemes
                // there is no ×12 here and no ÷12 at the end, so the tax comes back on the same
                // scale as the value given.
                var impAnnuel = imposableBrut;

                // Shows the base exactly as received.
                switch (_codBase)
                {
                    case 0:
                        tbBaseImpot.Text = string.Concat(impAnnuel);
                        break;
                    case 1:
                        tbBaseImpot2.Text = string.Concat(impAnnuel);
                        break;
                    case 2:
                        tbBaseImpot3.Text = string.Concat(impAnnuel);
                        break;
                    case 3:
                        tbBaseImpot4.Text = string.Concat(impAnnuel);
                        break;
                }

                int codeTranche;
                // Bracket 0 runs up to valeursTranche[0] inclusive, and bracket 6 covers
                // everything above valeursTranche[5].
                if (impAnnuel <= valeursTranche[0])
                    codeTranche = 0;
                else
                    if (impAnnuel <= valeursTranche[1])
                    codeTranche = 1;
                else
                        if (impAnnuel <= valeursTranche[2])
                    codeTranche = 2;
                else
                            if (impAnnuel <= valeursTranche[3])
                    codeTranche = 3;
                else
                                if (impAnnuel <= valeursTranche[4])
                    codeTranche = 4;
                else
                                    if (impAnnuel <= valeursTranche[5])
                    codeTranche = 5;
                else
                    codeTranche = 6;

                // Tax before the family reduction: the full lower brackets plus the excess at this
                // bracket's rate.
                switch (codeTranche)
                {
                    case 0: // 1ere tranche
                        ir = impAnnuel * tauxTranche[0] / 100;
                        break;
                    case 1: // 2ebme tranche
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[0]) * tauxTranche[1] / 100;
                        break;
                    case 2:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[1]) * tauxTranche[2] / 100;
                        break;
                    case 3:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[2]) * tauxTranche[3] / 100;
                        break;
                    case 4:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[3]) * tauxTranche[4] / 100;
                        break;
                    case 5:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[4]) * tauxTranche[5] / 100;
                        break;
                    case 6:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100);
                        ir = diffTranche + (impAnnuel - valeursTranche[5]) * tauxTranche[6] / 100;
                        break;
                }

                var chargeFam = 0F;
                // 0 to 6 dependants map to AbatCharge0 to AbatCharge6 and any other count to
                // AbatCharge7, so the initial 0 is always replaced.
                switch (nbr_charge)
                {
                    case 6:
                        chargeFam = abatCharge6;
                        break;
                    case 5:
                        chargeFam = abatCharge5;
                        break;
                    case 4:
                        chargeFam = abatCharge4;
                        break;
                    case 3:
                        chargeFam = abatCharge3;
                        break;
                    case 2:
                        chargeFam = abatCharge2;
                        break;
                    case 1:
                        chargeFam = abatCharge1;
                        break;
                    case 0:
                        chargeFam = abatCharge0;
                        break;
                    default:
                        chargeFam = abatCharge7;
                        break;
                }

                var decFam = chargeFam;
                // Reduces the tax by chargeFam percent. Example: tax 200000 with chargeFam 10
                // gives 200000 × 90 / 100 = 180000. A chargeFam above 100 gives a negative value,
                // which the next line floors to 0.
                result = ir * (100 - decFam) / 100;

                result = result < 0 ? 0 : result;

                // Shows the bracket's marginal rate, not the rate after the family reduction.
                tbTauxAbatCharge.Text = string.Concat(tauxTranche[codeTranche]);
            }
            catch (Exception exc)
            {
                // Errors are reported, and 0 is returned when they occur before result is set.
                MessageBox.Show(exc.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Returns the reduced tax truncated to a whole number.
            return (int)result;
        }

        /// <summary>
        /// TG scheme: annualises the monthly gross and removes the ChargeProf percentage. It then
        /// removes an AbatExpat percentage that becomes 5 for large amounts, and a family amount by
        /// dependant count. The rest is taxed on ten thresholds (eleven brackets), and the method
        /// returns the monthly tax truncated to a whole number, sets _abatPro and resets _impot2_f
        /// to 0.
        /// </summary>
        public float Calcul_IR_TG(float imposableBrut, int nbr_charge, int _codBase)
        {
            // Computed before the try because it needs no table; every later deduction works on
            // this annual figure.
            var annuel = imposableBrut * 12;
            var result = 0F;
            var ir = 0F;
            float diffTranche;
            float val0 = 0, val8 = 0, val9 = 0, val10 = 0, abatCharge0 = 0,
            abatCharge1 = 0, abatCharge2 = 0, abatCharge3 = 0, abatCharge4 = 0, abatCharge5 = 0, abatCharge6 = 0, abatCharge7 = 0, abatCharge8 = 0,
                abatCharge9 = 0, abatCharge10 = 0;
            try
            {
                float _chargeProfPercent = 0,
                      _abatExpatPercent = 0,
                      _abatChargeMin1 = 0,
                      _abatChargeMax1 = 0,
                      _abatChargeMax2 = 0,
                      _abatChargeMax3 = 0,
                      _abatChargeMax4 = 0,
                      _abatChargeMax5 = 0,
                      _abatChargeMax6 = 0;

                // Row counter and next free index for the arrays.
                var k = 0;
                var valeursTranche = new float[20];
                var tauxTranche = new float[20];

                // The search below reads ten thresholds, valeursTranche[0] to valeursTranche[9];
                // entries past the last row are 0.
                foreach (var myRow in mesTauxImp.AsEnumerable())
                {
                    valeursTranche[k] = float.Parse(myRow[1].ToString());
                    tauxTranche[k] = float.Parse(myRow[2].ToString());
                    k = k + 1;
                }
                // Last row wins. AbatCharge0 to AbatCharge7 are annual amounts here, subtracted
                // from the annual base.
                foreach (var myRow in mesConfig.AsEnumerable())
                {
                    _chargeProfPercent = float.Parse(myRow["ChargeProf"].ToString());
                    _abatExpatPercent = float.Parse(myRow["AbatExpat"].ToString());
                    val0 = abatCharge0 = float.Parse(myRow["AbatCharge0"].ToString());
                    _abatChargeMin1 = abatCharge1 = float.Parse(myRow["AbatCharge1"].ToString());
                    _abatChargeMax1 = abatCharge2 = float.Parse(myRow["AbatCharge2"].ToString());
                    _abatChargeMax2 = abatCharge3 = float.Parse(myRow["AbatCharge3"].ToString());
                    _abatChargeMax3 = abatCharge4 = float.Parse(myRow["AbatCharge4"].ToString());
                    _abatChargeMax4 = abatCharge5 = float.Parse(myRow["AbatCharge5"].ToString());
                    _abatChargeMax5 = abatCharge6 = float.Parse(myRow["AbatCharge6"].ToString());
                    _abatChargeMax6 = abatCharge7 = float.Parse(myRow["AbatCharge7"].ToString());
                    val8 = abatCharge8 = float.Parse(myRow["AbatCharge8"].ToString());
                    val9 = abatCharge9 = float.Parse(myRow["AbatCharge9"].ToString());
                    val10 = abatCharge10 = float.Parse(myRow["AbatCharge10"].ToString());
                }

                float chargeFam;
                // 0 to 6 dependants take AbatCharge0 to AbatCharge6, and any other count takes
                // AbatCharge7.
                switch (nbr_charge)
                {
                    case 6:
                        chargeFam = abatCharge6;
                        break;
                    case 5:
                        chargeFam = abatCharge5;
                        break;
                    case 4:
                        chargeFam = abatCharge4;
                        break;
                    case 3:
                        chargeFam = abatCharge3;
                        break;
                    case 2:
                        chargeFam = abatCharge2;
                        break;
                    case 1:
                        chargeFam = abatCharge1;
                        break;
                    case 0:
                        chargeFam = abatCharge0;
                        break;
                    default:
                        chargeFam = abatCharge7;
                        break;
                }
                // la base d'impot alimenté par : charge proffessionnelle + charge familiale
                _abatPro = imposableBrut * _chargeProfPercent / 100;
                // _abatPro, set just above, is the monthly professional allowance, while this line
                // applies the same percentage to the annual figure. Example: monthly 1000000 is
                // 12000000 annual, and with ChargeProf 20, _abatPro is 200000 and annual becomes
                // 9600000.
                annuel = annuel * (100 - _chargeProfPercent) / 100;
                var cExp = _abatExpatPercent;

                // The AbatExpat percentage applies only while the annual base after the
                // professional deduction is below 10000000; at or above it, the percentage is 5.
                // Example: 9600000 keeps AbatExpat, while 12000000 would use 5.
                cExp = annuel < 10000000 ? cExp : 5;

                // Second percentage, then the family amount. Example: 9600000 with AbatExpat 10
                // gives 8640000, and minus an AbatCharge2 of 240000 for two dependants leaves
                // 8400000.
                annuel = annuel * (100 - cExp) / 100;
                annuel = annuel - chargeFam;

                // Shows the monthly equivalent of the annual base, annual/12, which is 700000 for
                // 8400000 in the example.
                switch (_codBase)
                {
                    case 0:
                        tbBaseImpot.Text = string.Concat(annuel / 12);
                        break;
                    case 1:
                        tbBaseImpot2.Text = string.Concat(annuel / 12);
                        break;
                    case 2:
                        tbBaseImpot3.Text = string.Concat(annuel / 12);
                        break;
                    case 3:
                        tbBaseImpot4.Text = string.Concat(annuel / 12);
                        break;
                }

                int codeTranche;
                // Same first-threshold search, over ten thresholds: bracket 0 runs up to
                // valeursTranche[0] inclusive, and bracket 10 covers everything above
                // valeursTranche[9].
                if (annuel <= valeursTranche[0])
                    codeTranche = 0;
                else
                    if (annuel <= valeursTranche[1])
                    codeTranche = 1;
                else
                        if (annuel <= valeursTranche[2])
                    codeTranche = 2;
                else
                            if (annuel <= valeursTranche[3])
                    codeTranche = 3;
                else
                                if (annuel <= valeursTranche[4])
                    codeTranche = 4;
                else
                                    if (annuel <= valeursTranche[5])
                    codeTranche = 5;
                else
                                        if (annuel <= valeursTranche[6])
                    codeTranche = 6;
                else
                                            if (annuel <= valeursTranche[7])
                    codeTranche = 7;
                else
                                                if (annuel <= valeursTranche[8])
                    codeTranche = 8;
                else
                                                    if (annuel <= valeursTranche[9])
                    codeTranche = 9;
                else
                    codeTranche = 10;

                // Each case adds the full tax of the lower brackets to the excess at its own rate,
                // as in Calcul_IR_LG.
                switch (codeTranche)
                {
                    case 0: // 1ere tranche
                        ir = annuel * tauxTranche[0] / 100;
                        break;
                    case 1: // 2ebme tranche
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100);
                        ir = diffTranche + (annuel - valeursTranche[0]) * tauxTranche[1] / 100;
                        break;
                    case 2:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100);
                        ir = diffTranche + (annuel - valeursTranche[1]) * tauxTranche[2] / 100;
                        break;
                    case 3:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100);
                        ir = diffTranche + (annuel - valeursTranche[2]) * tauxTranche[3] / 100;
                        break;
                    case 4:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100);
                        ir = diffTranche + (annuel - valeursTranche[3]) * tauxTranche[4] / 100;
                        break;
                    case 5:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100);
                        ir = diffTranche + (annuel - valeursTranche[4]) * tauxTranche[5] / 100;
                        break;
                    case 6:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100);
                        ir = diffTranche + (annuel - valeursTranche[5]) * tauxTranche[6] / 100;
                        break;
                    case 7:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100) + ((valeursTranche[6] - valeursTranche[5]) * tauxTranche[6] / 100);
                        ir = diffTranche + (annuel - valeursTranche[6]) * tauxTranche[7] / 100;
                        break;
                    case 8:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100) + ((valeursTranche[6] - valeursTranche[5]) * tauxTranche[6] / 100) + ((valeursTranche[7] - valeursTranche[6]) * tauxTranche[7] / 100);
                        ir = diffTranche + (annuel - valeursTranche[7]) * tauxTranche[8] / 100;
                        break;
                    case 9:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100) + ((valeursTranche[6] - valeursTranche[5]) * tauxTranche[6] / 100) + ((valeursTranche[7] - valeursTranche[6]) * tauxTranche[7] / 100) + ((valeursTranche[8] - valeursTranche[7]) * tauxTranche[8] / 100);
                        ir = diffTranche + (annuel - valeursTranche[8]) * tauxTranche[9] / 100;
                        break;
                    case 10:
                        diffTranche = ((valeursTranche[0] - 0) * tauxTranche[0] / 100) + ((valeursTranche[1] - valeursTranche[0]) * tauxTranche[1] / 100) + ((valeursTranche[2] - valeursTranche[1]) * tauxTranche[2] / 100) + ((valeursTranche[3] - valeursTranche[2]) * tauxTranche[3] / 100) + ((valeursTranche[4] - valeursTranche[3]) * tauxTranche[4] / 100) + ((valeursTranche[5] - valeursTranche[4]) * tauxTranche[5] / 100) + ((valeursTranche[6] - valeursTranche[5]) * tauxTranche[6] / 100) + ((valeursTranche[7] - valeursTranche[6]) * tauxTranche[7] / 100) + ((valeursTranche[8] - valeursTranche[7]) * tauxTranche[8] / 100) + ((valeursTranche[9] - valeursTranche[8]) * tauxTranche[9] / 100);
                        // The top bracket takes a fixed 50 percent on the excess over
                        // valeursTranche[9]. The lower brackets still use tauxTranche[0] to
                        // tauxTranche[9].
                        ir = diffTranche + (annuel - valeursTranche[9]) * 50 / 100;
                        break;
                }

                // Back to monthly, floored at 0, then truncated in the return.
                ir = ir / 12;
                result = ir;
                result = result < 0 ? 0 : result;
                // This scheme keeps no secondary share, so the field is reset to 0 on success;
                // after an exception it keeps its previous value.
                _impot2_f = 0;
                tbTauxAbatCharge.Text = string.Concat(tauxTranche[codeTranche]);
            }
            catch (Exception exc)
            {
                // Errors are reported, and 0 is returned when they come before result is set.
                MessageBox.Show(exc.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Returns the monthly tax as a whole number.
            return (int)result;
        }
    }
}
