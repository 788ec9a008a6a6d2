/*
 * Computes a monthly progressive income tax for this payroll window, with one method per scheme:
 * `Calcul_IR_LG`, `Calcul_IR_TN`, `Calcul_IR_CN`, `Calcul_IR_BN` and `Calcul_IR_TG`. Each method
 * first loads its band limits and rates from the `mesTauxImp` table and its deduction parameters
 * from the `mesConfig` table. It then reduces the gross taxable amount by that scheme's deductions
 * and writes the resulting base to `tbBaseImpot`. Next it finds the band the base falls in and
 * adds up the tax band by band, then writes the reached band's rate to `tbTauxAbatCharge`. Several
 * methods also set the shared fields `_abatPro` and `_impot2_f`, so callers that read those fields
 * must read them after the call. The methods differ in how deductions apply, whether the base is
 * annualized (×12 then tax ÷12), and the number of bands: seven for most, eleven for TG.
 */
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Linq;

namespace Salaire_
{
    public partial class TraitSalaire : Window
    {
        /// <summary>
        /// Scheme LG: the deduction is a percentage of gross, clamped between two configured
        /// amounts chosen by marital status. The result is the monthly tax, truncated to a whole
        /// number and returned as a float. It returns 0 when any step throws, after showing the
        /// error in a message box.
        /// </summary>
        public float Calcul_IR_LG(float imposableBrut, bool isMarie)
        {
            // Declared outside the try so the final return can read `_impot2` after the catch; if
            // parsing throws before the tax is computed, it stays 0 and 0 is returned.
            float _imposableBrut = 0, 
                _impot1 = 0, 
                _impot2 = 0;
            try
            {

                // Configuration values default to 0, so an empty `mesConfig` table yields zero
                // deductions and zero clamp bounds rather than an exception.
                float _chargeProf = 0, 
                    _abatExpat = 0, 
                    _abatCharge0 = 0, 
                    _abatCharge1 = 0, 
                    _abatCharge2 = 0, 
                    _abatCharge3 = 0, 
                    _abatCharge4 = 0, 
                    _abatCharge5 = 0, 
                    _abatCharge6 = 0, 
                    _abatCharge7 = 0, 
                    _abatCharge8 = 0, 
                    _abatCharge9 = 0, 
                    _abatCharge10 = 0,
                    _tmp1 = 0, 
                    _tmp2 = 0, 
                    _tmp3 = 0, 
                    _tmp4 = 0, 
                    _tmp5 = 0, 
                    _tmp6 = 0, 
                    _tmp7 = 0;

                int _ind = 0;
                // Fixed capacity of 20 bands: a 21st row in `mesTauxImp` throws
                // IndexOutOfRangeException, which the catch turns into a message box and a 0
                // result. Slots with no row stay 0.
                float[] _Tranche = new float[20];
                float[] _Taux = new float[20];

                // Column 1 of each row is a band's upper limit and column 2 its rate in percent.
                // Rows are taken in table order, so they must be in ascending limit order for the
                // chained `<=` comparisons below to pick the right band.
                foreach (DataRow row in mesTauxImp.AsEnumerable())
                {
                    _Tranche[_ind] = float.Parse(row[1].ToString());
                    _Taux[_ind] = float.Parse(row[2].ToString());
                    _ind++;
                }

                // Every row overwrites the same locals, so when `mesConfig` holds several rows
                // only the last one counts.
                foreach (DataRow row in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(row["ChargeProf"].ToString());
                    _abatExpat = float.Parse(row["AbatExpat"].ToString());
                    _abatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                    _abatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                    _abatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                    _abatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                    _abatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                    _abatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                    _abatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                    _abatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                    _abatCharge8 = float.Parse(row["AbatCharge8"].ToString());
                    _abatCharge9 = float.Parse(row["AbatCharge9"].ToString());
                    _abatCharge10 = float.Parse(row["AbatCharge10"].ToString());
                }

                // Married employees use AbatCharge1/AbatCharge3 as bounds, others
                // AbatCharge0/AbatCharge2. `_plafond` acts as the lower bound and `_plancher` as
                // the upper bound in the clamp below.
                float _plafond = isMarie ? _abatCharge1 : _abatCharge0;
                float _plancher = isMarie ? _abatCharge3 : _abatCharge2;

                // Married employees take the ChargeProf percentage of gross, others the AbatExpat
                // percentage.
                float _abat = isMarie ? (_chargeProf * imposableBrut / 100) : (_abatExpat * imposableBrut / 100);

                // The deduction is raised to at least `_plafond`, then capped at `_plancher`.
                // Example: gross 1000 at 20% gives 200; with bounds 50 and 150 it becomes 150. If
                // the lower bound exceeds gross, the base below goes negative.
                _abat = _abat < _plafond ? _plafond : _abat > _plancher ? _plancher : _abat;
                // Stored in the shared field so the deduction actually applied, after clamping, is
                // available outside this method.
                _abatPro = _abat;

                _imposableBrut = imposableBrut - _abat;
                // Shows the monthly base before it is annualized. Example: 1000 − 150 = 850 is
                // displayed, then 850 × 12 = 10200 is compared against the annual band limits.
                tbBaseImpot.Text = _imposableBrut.ToString();

                //Calcul de l'impot progressif
                _imposableBrut = _imposableBrut * 12;

                //Indexage de la tranche
                int index_Tranche = _imposableBrut <= _Tranche[0] ? 0 : _imposableBrut <= _Tranche[1] ? 1 : _imposableBrut <= _Tranche[2] ? 2 : _imposableBrut <= _Tranche[3] ? 3 : _imposableBrut <= _Tranche[4] ? 4 : _imposableBrut <= _Tranche[5] ? 5 : 6;

                //Calcul de l'Impot
                switch (index_Tranche)
                {
                    // Each case sums the full width of every band below the one reached, each at
                    // its own rate, plus the part of the base inside the reached band at that
                    // band's rate. Example: limits 100 and 200 with rates 0, 10 and 20; a base of
                    // 250 reaches index 2, giving 0 + (200−100)×10% + (250−200)×20% = 10 + 10 =
                    // 20. A negative base lands in case 0 and yields a negative tax.
                    case 0:
                        _impot1 = _imposableBrut * _Taux[0] / 100;
                        break;

                    case 1:
                        // The `- 0` makes the first band's width its limit, measured from zero.
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _impot1 = _tmp1 + ((_imposableBrut - _Tranche[0]) * _Taux[1] / 100);
                        break;

                    case 2:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _impot1 = _tmp1 + _tmp2 + ((_imposableBrut - _Tranche[1]) * _Taux[2] / 100);
                        break;

                    case 3:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + ((_imposableBrut - _Tranche[2]) * _Taux[3] / 100);
                        break;

                    case 4:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + ((_imposableBrut - _Tranche[3]) * _Taux[4] / 100);
                        break;

                    case 5:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + ((_imposableBrut - _Tranche[4]) * _Taux[5] / 100);
                        break;

                    // Index 6 is the open top band: everything above `_Tranche[5]` is taxed at
                    // `_Taux[6]`, so seven rates are read for six limits.
                    case 6:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + ((_imposableBrut - _Tranche[5]) * _Taux[6] / 100);
                        break;
                }

                //impot brut mensuel
                _impot1 = _impot1 / 12;

                //impot net mensuel
                _impot2 = _impot1;

                // Negative tax, from a negative base, is reported as zero.
                _impot2 = _impot2 < 0 ? 0 : _impot2;

                //pourcentage abattement charge actif
                tbTauxAbatCharge.Text = _Taux[index_Tranche].ToString();
            }
            catch (System.Exception ex)
            {
                // Any exception, such as a parse failure in either table, is shown to the user
                // instead of propagating, and the method falls through to return whatever
                // `_impot2` holds, normally 0.
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The float cast to int truncates toward zero, dropping any fraction of the monthly
            // tax; the whole number is then widened back to the float return type.
            return (int)_impot2;
        }

        /// <summary>
        /// Scheme TN: a ChargeProf percentage deduction, then a fixed family amount that combines a
        /// marital allowance with a per-dependant allowance. The base is annualized for the band
        /// calculation and the tax is divided back to a monthly amount.
        /// </summary>
        public float Calcul_IR_TN(float imposableBrut, int nbr_charge, bool isMarie)
        {
            // Kept outside the try so the return after the catch still compiles and yields 0 on an
            // early failure.
            float _imposableBrut = 0,
                _impot1 = 0,
                _impot2 = 0;
            try
            {
                float _chargeProf = 0,
                _abatExpat = 0,
                _abatCharge0 = 0,
                _abatCharge1 = 0,
                _abatCharge2 = 0,
                _abatCharge3 = 0,
                _abatCharge4 = 0,
                _abatCharge5 = 0,
                _abatCharge6 = 0,
                _abatCharge7 = 0,
                _abatCharge8 = 0,
                _abatCharge9 = 0,
                _abatCharge10 = 0,
                _tmp1 = 0,
                _tmp2 = 0,
                _tmp3 = 0,
                _tmp4 = 0,
                _tmp5 = 0,
                _tmp6 = 0,
                _tmp7 = 0;

                int _ind = 0;
                float[] _Tranche = new float[20];
                float[] _Taux = new float[20];

                // Same band loading as the other schemes: column 1 holds limits and column 2
                // rates, in table order, with at most 20 rows.
                foreach (DataRow row in mesTauxImp.AsEnumerable())
                {
                    _Tranche[_ind] = float.Parse(row[1].ToString());
                    _Taux[_ind] = float.Parse(row[2].ToString());
                    _ind++;
                }

                // Only the last `mesConfig` row's values survive the loop.
                foreach (DataRow row in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(row["ChargeProf"].ToString());
                    _abatExpat = float.Parse(row["AbatExpat"].ToString());
                    _abatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                    _abatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                    _abatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                    _abatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                    _abatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                    _abatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                    _abatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                    _abatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                    _abatCharge8 = float.Parse(row["AbatCharge8"].ToString());
                    _abatCharge9 = float.Parse(row["AbatCharge9"].ToString());
                    _abatCharge10 = float.Parse(row["AbatCharge10"].ToString());
                }

                // A married employee adds AbatExpat as an amount. Dependants 0 to 6 select
                // AbatCharge0 to AbatCharge6, and any other count, including negatives and 7 or
                // more, falls to AbatCharge7. Example: married with 2 dependants gives AbatExpat +
                // AbatCharge2.
                float _mariePlusNbrEnfant = (isMarie ? _abatExpat : 0) + (nbr_charge == 6 ? _abatCharge6 : nbr_charge == 5 ? _abatCharge5 : nbr_charge == 4 ? _abatCharge4 : nbr_charge == 3 ? _abatCharge3 : nbr_charge == 2 ? _abatCharge2 : nbr_charge == 1 ? _abatCharge1 : nbr_charge == 0 ? _abatCharge0 : _abatCharge7);

                //abatement charge familiale
                _abatPro = imposableBrut * _chargeProf / 100;
                // Equivalent to gross minus `_abatPro`. Example: 1000 with ChargeProf 10 gives
                // 900.
                _imposableBrut = imposableBrut * (100 - _chargeProf) / 100;
                // The family amount is subtracted as a flat monthly figure, e.g. 900 − (50 + 30) =
                // 820; the result can be negative.
                _imposableBrut = _imposableBrut - _mariePlusNbrEnfant;

                // Displays the monthly base; the next step annualizes it for the band lookup.
                tbBaseImpot.Text = _imposableBrut.ToString();

                //Calcul de l'impot progressif
                _imposableBrut = _imposableBrut * 12;

                //Indexage de la tranche
                int index_Tranche = _imposableBrut <= _Tranche[0] ? 0 : _imposableBrut <= _Tranche[1] ? 1 : _imposableBrut <= _Tranche[2] ? 2 : _imposableBrut <= _Tranche[3] ? 3 : _imposableBrut <= _Tranche[4] ? 4 : _imposableBrut <= _Tranche[5] ? 5 : 6;

                //Calcul de l'Impot
                switch (index_Tranche)
                {
                    // Band summation identical to LG: full lower bands plus the portion inside the
                    // reached band, over seven bands.
                    case 0:
                        _impot1 = _imposableBrut * _Taux[0] / 100;
                        break;

                    case 1:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _impot1 = _tmp1 + ((_imposableBrut - _Tranche[0]) * _Taux[1] / 100);
                        break;

                    case 2:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _impot1 = _tmp1 + _tmp2 + ((_imposableBrut - _Tranche[1]) * _Taux[2] / 100);
                        break;

                    case 3:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + ((_imposableBrut - _Tranche[2]) * _Taux[3] / 100);
                        break;

                    case 4:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + ((_imposableBrut - _Tranche[3]) * _Taux[4] / 100);
                        break;

                    case 5:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + ((_imposableBrut - _Tranche[4]) * _Taux[5] / 100);
                        break;

                    case 6:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + ((_imposableBrut - _Tranche[5]) * _Taux[6] / 100);
                        break;
                }

                //impot brut mensuel
                _impot1 = _impot1 / 12;

                //impot net mensuel
                _impot2 = _impot1;

                // A negative annual tax from a negative base becomes zero.
                _impot2 = _impot2 < 0 ? 0 : _impot2;

                //pourcentage abattement charge actif
                tbTauxAbatCharge.Text = _Taux[index_Tranche].ToString();
            }
            catch (System.Exception ex)
            {
                // Errors are reported in a message box, not rethrown, and the method returns 0 if
                // `_impot2` was never assigned.
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The result is truncated to a whole amount.
            return (int)_impot2;
        }

        /// <summary>
        /// Scheme CN: ChargeProf percentage deduction, then AbatExpat and the `_cotiz` argument
        /// subtracted as monthly amounts. It also sets `_impot2_f` from the tax as a side result.
        /// </summary>
        public float Calcul_IR_CN(float imposableBrut, float _cotiz)
        {
            float _imposableBrut = 0, 
                _impot1 = 0, 
                _impot2 = 0;
            try
            {

                float _chargeProf = 0,
                     _abatExpat = 0,
                     _abatCharge0 = 0,
                     _abatCharge1 = 0,
                     _abatCharge2 = 0,
                     _abatCharge3 = 0,
                     _abatCharge4 = 0,
                     _abatCharge5 = 0,
                     _abatCharge6 = 0,
                     _abatCharge7 = 0,
                     _abatCharge8 = 0,
                     _abatCharge9 = 0,
                     _abatCharge10 = 0,
                     _tmp1 = 0, 
                     _tmp2 = 0, 
                     _tmp3 = 0, 
                     _tmp4 = 0, 
                     _tmp5 = 0, 
                     _tmp6 = 0, 
                     _tmp7 = 0;

                int _ind = 0;
                float[] _Tranche = new float[20];
                float[] _Taux = new float[20];

                // Same band loading as the other schemes, limited to 20 rows.
                foreach (DataRow row in mesTauxImp.AsEnumerable())
                {
                    _Tranche[_ind] = float.Parse(row[1].ToString());
                    _Taux[_ind] = float.Parse(row[2].ToString());
                    _ind++;
                }

                foreach (DataRow row in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(row["ChargeProf"].ToString());
                    _abatExpat = float.Parse(row["AbatExpat"].ToString());
                    _abatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                    _abatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                    _abatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                    _abatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                    _abatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                    _abatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                    _abatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                    _abatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                    _abatCharge8 = float.Parse(row["AbatCharge8"].ToString());
                    _abatCharge9 = float.Parse(row["AbatCharge9"].ToString());
                    _abatCharge10 = float.Parse(row["AbatCharge10"].ToString());
                }

                //abatement professionnelle et recalcul du salaire imposable
                _abatPro = imposableBrut * _chargeProf/ 100;
                // Example: gross 1000 and ChargeProf 10 give 900; AbatExpat 50 and `_cotiz` 30
                // then leave a monthly base of 820.
                _imposableBrut = imposableBrut * (100 - _chargeProf) / 100;

                //abatement charge familiale
                _imposableBrut = _imposableBrut - _abatExpat;

                //abattement cotisation CFE
                _imposableBrut = _imposableBrut - _cotiz;

                // Shows the monthly base after all three deductions and before annualizing.
                tbBaseImpot.Text = _imposableBrut.ToString();

                //Calcul de l'impot progressif
                _imposableBrut = _imposableBrut * 12;

                //Indexage de la tranche
                int index_Tranche = _imposableBrut <= _Tranche[0] ? 0 : _imposableBrut <= _Tranche[1] ? 1 : _imposableBrut <= _Tranche[2] ? 2 : _imposableBrut <= _Tranche[3] ? 3 : _imposableBrut <= _Tranche[4] ? 4 : _imposableBrut <= _Tranche[5] ? 5 : 6;

                //Calcul de l'Impot
                switch (index_Tranche)
                {
                    // Same seven-band progressive summation as LG and TN.
                    case 0:
                        _impot1 = _imposableBrut * _Taux[0] / 100;
                        break;

                    case 1:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _impot1 = _tmp1 + ((_imposableBrut - _Tranche[0]) * _Taux[1] / 100);
                        break;

                    case 2:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _impot1 = _tmp1 + _tmp2 + ((_imposableBrut - _Tranche[1]) * _Taux[2] / 100);
                        break;

                    case 3:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + ((_imposableBrut - _Tranche[2]) * _Taux[3] / 100);
                        break;

                    case 4:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + ((_imposableBrut - _Tranche[3]) * _Taux[4] / 100);
                        break;

                    case 5:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + ((_imposableBrut - _Tranche[4]) * _Taux[5] / 100);
                        break;

                    case 6:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + ((_imposableBrut - _Tranche[5]) * _Taux[6] / 100);
                        break;
                }

                //impot brut mensuel
                _impot1 = _impot1 / 12;

                //impot net mensuel
                _impot2 = _impot1;

                // Clamped to zero before `_impot2_f` is derived, so that field is never negative.
                _impot2 = _impot2 < 0 ? 0 : _impot2;
                // AbatCharge0 is used here as a percentage of the monthly tax. Example: tax 400
                // and AbatCharge0 25 give 100. This shared field is set only on success and does
                // not change the returned value.
                _impot2_f = (int)(_abatCharge0 * _impot2 / 100);

                //pourcentage abattement charge actif
                tbTauxAbatCharge.Text = _Taux[index_Tranche].ToString();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The returned value does not include the `_impot2_f` reduction; callers wanting it
            // must read the field.
            return (int)_impot2;
        }

        /// <summary>
        /// Scheme BN: the gross amount is taxed directly, with no deduction, annualizing or
        /// division by 12. A family percentage then reduces the tax itself, not the base.
        /// `_abatPro` is not touched here, so it keeps whatever an earlier call left in it.
        /// </summary>
        public float Calcul_IR_BN(float imposableBrut, int nbr_charge)
        {
            float _imposableBrut = 0, _impot1 = 0, _impot2 = 0;
            try
            {

                float _chargeProf = 0, 
                    _abatExpat = 0, 
                    _abatCharge0 = 0, 
                    _abatCharge1 = 0, 
                    _abatCharge2 = 0, 
                    _abatCharge3 = 0, 
                    _abatCharge4 = 0, 
                    _abatCharge5 = 0,
                    _abatCharge6 = 0,
                    _abatCharge7 = 0,
                    _abatCharge8 = 0,
                    _abatCharge9 = 0,
                    _abatCharge10 = 0,
                    _tmp1 = 0, _tmp2 = 0, _tmp3 = 0, _tmp4 = 0, _tmp5 = 0, _tmp6 = 0, _tmp7 = 0;

                int _ind = 0;
                float[] _Tranche = new float[20];
                float[] _Taux = new float[20];

                foreach (DataRow row in mesTauxImp.AsEnumerable())
                {
                    _Tranche[_ind] = float.Parse(row[1].ToString());
                    _Taux[_ind] = float.Parse(row[2].ToString());
                    _ind++;
                }

                foreach (DataRow row in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(row["ChargeProf"].ToString());
                    _abatExpat = float.Parse(row["AbatExpat"].ToString());
                    _abatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                    _abatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                    _abatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                    _abatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                    _abatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                    _abatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                    _abatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                    _abatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                    _abatCharge8 = float.Parse(row["AbatCharge8"].ToString());
                    _abatCharge9 = float.Parse(row["AbatCharge9"].ToString());
                    _abatCharge10 = float.Parse(row["AbatCharge10"].ToString());
                }

                // The displayed base is the gross argument unchanged.
                tbBaseImpot.Text = imposableBrut.ToString();

                //Calcul de l'impot progressif
                _imposableBrut = imposableBrut;

                //Indexage de la tranche
                int index_Tranche = _imposableBrut <= _Tranche[0] ? 0 : _imposableBrut <= _Tranche[1] ? 1 : _imposableBrut <= _Tranche[2] ? 2 : _imposableBrut <= _Tranche[3] ? 3 : _imposableBrut <= _Tranche[4] ? 4 : _imposableBrut <= _Tranche[5] ? 5 : 6;

                //Calcul de l'Impot
                switch (index_Tranche)
                {
                    // Same seven-band summation, applied to the amount as passed; the band limits
                    // must therefore be on the same scale as `imposableBrut`.
                    case 0:
                        _impot1 = _imposableBrut * _Taux[0] / 100;
                        break;

                    case 1:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _impot1 = _tmp1 + ((_imposableBrut - _Tranche[0]) * _Taux[1] / 100);
                        break;

                    case 2:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _impot1 = _tmp1 + _tmp2 + ((_imposableBrut - _Tranche[1]) * _Taux[2] / 100);
                        break;

                    case 3:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + ((_imposableBrut - _Tranche[2]) * _Taux[3] / 100);
                        break;

                    case 4:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + ((_imposableBrut - _Tranche[3]) * _Taux[4] / 100);
                        break;

                    case 5:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + ((_imposableBrut - _Tranche[4]) * _Taux[5] / 100);
                        break;

                    case 6:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + ((_imposableBrut - _Tranche[5]) * _Taux[6] / 100);
                        break;
                }
                //pourcentage abattement charge actif
                tbTauxAbatCharge.Text = _Taux[index_Tranche].ToString();

                // Dependants 0 to 6 select AbatCharge0 to AbatCharge6 and any other count selects
                // AbatCharge7. Here the value is a percentage off the computed tax, and
                // `tbTauxAbatCharge` was set just above, before this reduction.
                float _abatFamille = nbr_charge == 6 ? _abatCharge6 : nbr_charge == 5 ? _abatCharge5 : nbr_charge == 4 ? _abatCharge4 : nbr_charge == 3 ? _abatCharge3 : nbr_charge == 2 ? _abatCharge2 : nbr_charge == 1 ? _abatCharge1 : nbr_charge == 0 ? _abatCharge0 : _abatCharge7;

                //impot net mensuel
                _impot2 = _impot1 * (100 - _abatFamille) / 100;

                // Example: tax 200 with a family percentage of 10 gives 200 × 90 / 100 = 180. A
                // percentage above 100 would make it negative, so it is clamped to zero.
                _impot2 = _impot2 < 0 ? 0 : _impot2;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Truncated to a whole amount; 0 is returned if an exception occurred before `_impot2`
            // was set.
            return (int)_impot2;
        }

        /// <summary>
        /// Scheme TG: the base is annualized before any deduction. The expatriate rate switches to
        /// 5 at a fixed annual threshold, and tax is computed over eleven bands before being
        /// divided into a monthly amount.
        /// </summary>
        public float Calcul_IR_TG(float imposableBrut, int nbr_charge)
        {
            // Initialised from the argument because the method annualizes this local in place
            // below.
            float _imposableBrut = imposableBrut;
            float _impot1 = 0, _impot2 = 0;
            try
            {
                float _chargeProf = 0,
                    _abatExpat = 0,
                    _abatCharge0 = 0,
                    _abatCharge1 = 0,
                    _abatCharge2 = 0,
                    _abatCharge3 = 0,
                    _abatCharge4 = 0,
                    _abatCharge5 = 0,
                    _abatCharge6 = 0,
                    _abatCharge7 = 0,
                    _abatCharge8 = 0,
                    _abatCharge9 = 0,
                    _abatCharge10 = 0,
                    _tmp1 = 0, 
                    _tmp2 = 0, 
                    _tmp3 = 0, 
                    _tmp4 = 0, 
                    _tmp5 = 0, 
                    _tmp6 = 0, 
                    _tmp7 = 0,
                    _tmp8 = 0,
                    _tmp9 = 0,
                    _tmp10 = 0;

                int _ind = 0;
                float[] _Tranche = new float[20];
                float[] _Taux = new float[20];

                // Band loading as in the other schemes; this scheme reads limits up to
                // `_Tranche[9]` and rates up to `_Taux[10]`, so at least ten rows are needed for
                // the upper bands to be non-zero.
                foreach (DataRow row in mesTauxImp.AsEnumerable())
                {
                    _Tranche[_ind] = float.Parse(row[1].ToString());
                    _Taux[_ind] = float.Parse(row[2].ToString());
                    _ind++;
                }

                foreach (DataRow row in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(row["ChargeProf"].ToString());
                    _abatExpat = float.Parse(row["AbatExpat"].ToString());
                    _abatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                    _abatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                    _abatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                    _abatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                    _abatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                    _abatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                    _abatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                    _abatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                    _abatCharge8 = float.Parse(row["AbatCharge8"].ToString());
                    _abatCharge9 = float.Parse(row["AbatCharge9"].ToString());
                    _abatCharge10 = float.Parse(row["AbatCharge10"].ToString());
                }

                // Dependants 0 to 6 select AbatCharge0 to AbatCharge6, and any other count selects
                // AbatCharge7. The value is subtracted from the annual base as an amount.
                float _abatFamille = nbr_charge == 6 ? _abatCharge6 : nbr_charge == 5 ? _abatCharge5 : nbr_charge == 4 ? _abatCharge4 : nbr_charge == 3 ? _abatCharge3 : nbr_charge == 2 ? _abatCharge2 : nbr_charge == 1 ? _abatCharge1 : nbr_charge == 0 ? _abatCharge0 : _abatCharge7;

                // Computed from the monthly gross, before annualizing, so `_abatPro` is a monthly
                // figure.
                _abatPro = imposableBrut * _chargeProf / 100;

                //abatement professionnelle et recalcul du salaire imposable
                _imposableBrut = _imposableBrut *12 * (100 - _chargeProf) / 100;

                // When the annual base after the professional deduction is below 10000000, the
                // configured AbatExpat percentage applies; otherwise 5 is used. Example: an annual
                // base of 12000000 uses 5.
                _abatExpat = _imposableBrut < 10000000 ? _abatExpat : 5;
                //abatement charge familiale
                //abatement cotisation CFE/IGR
                _imposableBrut = _imposableBrut * (100 - _abatExpat) / 100 - _abatFamille;

                // The annual base is divided back by 12 for display only; the band lookup below
                // uses the annual value. Example: annual 1200000 shows 100000.
                tbBaseImpot.Text = (_imposableBrut / 12).ToString();

                //Indexage de la tranche
                int index_Tranche = _imposableBrut <= _Tranche[0] ? 0 : _imposableBrut <= _Tranche[1] ? 1 : _imposableBrut <= _Tranche[2] ? 2 : _imposableBrut <= _Tranche[3] ? 3 : _imposableBrut <= _Tranche[4] ? 4 : _imposableBrut <= _Tranche[5] ? 5 : _imposableBrut <= _Tranche[6] ? 6 : _imposableBrut <= _Tranche[7] ? 7 : _imposableBrut <= _Tranche[8] ? 8 : _imposableBrut <= _Tranche[9] ? 9 : 10;

                //Calcul de l'Impot
                switch (index_Tranche)
                {
                    // Eleven-band version of the same summation: limits `_Tranche[0]` to
                    // `_Tranche[9]` split the annual base, and each case adds full lower bands
                    // plus the share inside the reached band.
                    case 0:
                        _impot1 = _imposableBrut * _Taux[0] / 100;
                        break;

                    case 1:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _impot1 = _tmp1 + ((_imposableBrut - _Tranche[0]) * _Taux[1] / 100);
                        break;

                    case 2:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _impot1 = _tmp1 + _tmp2 + ((_imposableBrut - _Tranche[1]) * _Taux[2] / 100);
                        break;

                    case 3:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + ((_imposableBrut - _Tranche[2]) * _Taux[3] / 100);
                        break;

                    case 4:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + ((_imposableBrut - _Tranche[3]) * _Taux[4] / 100);
                        break;

                    case 5:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + ((_imposableBrut - _Tranche[4]) * _Taux[5] / 100);
                        break;

                    case 6:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + ((_imposableBrut - _Tranche[5]) * _Taux[6] / 100);
                        break;

                    case 7:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _tmp7 = (_Tranche[6] - _Tranche[5]) * _Taux[6] / 100;
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + _tmp7 + ((_imposableBrut - _Tranche[6]) * _Taux[7] / 100);
                        break;

                    case 8:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _tmp7 = (_Tranche[6] - _Tranche[5]) * _Taux[6] / 100;
                        _tmp8 = (_Tranche[7] - _Tranche[6]) * _Taux[7] / 100;

                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + _tmp7 + _tmp8 +
                            ((_imposableBrut - _Tranche[7]) * _Taux[8] / 100);
                        break;

                    case 9:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _tmp7 = (_Tranche[6] - _Tranche[5]) * _Taux[6] / 100;
                        _tmp8 = (_Tranche[7] - _Tranche[6]) * _Taux[7] / 100;
                        _tmp9 = (_Tranche[8] - _Tranche[7]) * _Taux[8] / 100;

                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + _tmp7 + _tmp8 + _tmp9 +
                            ((_imposableBrut - _Tranche[8]) * _Taux[9] / 100);
                        break;

                    // Top band, reached when the annual base exceeds `_Tranche[9]`.
                    case 10:
                        _tmp1 = (_Tranche[0] - 0) * _Taux[0] / 100;
                        _tmp2 = (_Tranche[1] - _Tranche[0]) * _Taux[1] / 100;
                        _tmp3 = (_Tranche[2] - _Tranche[1]) * _Taux[2] / 100;
                        _tmp4 = (_Tranche[3] - _Tranche[2]) * _Taux[3] / 100;
                        _tmp5 = (_Tranche[4] - _Tranche[3]) * _Taux[4] / 100;
                        _tmp6 = (_Tranche[5] - _Tranche[4]) * _Taux[5] / 100;
                        _tmp7 = (_Tranche[6] - _Tranche[5]) * _Taux[6] / 100;
                        _tmp8 = (_Tranche[7] - _Tranche[6]) * _Taux[7] / 100;
                        _tmp9 = (_Tranche[8] - _Tranche[7]) * _Taux[8] / 100;
                        _tmp10 = (_Tranche[9] - _Tranche[8]) * _Taux[9] / 100;
                        // The amount above `_Tranche[9]` is multiplied by a literal 50 percent
                        // instead of a value from `_Taux`.
                        _impot1 = _tmp1 + _tmp2 + _tmp3 + _tmp4 + _tmp5 + _tmp6 + _tmp7 + _tmp8 + _tmp9 + _tmp10 + ((_imposableBrut - _Tranche[9]) * 50 / 100);
                        break;
                }
                //impot net mensuel
                _impot2 = _impot1 / 12;

                // Monthly tax is the annual total divided by 12, and a negative result, from a
                // negative base, becomes zero.
                _impot2 = _impot2 < 0 ? 0 : _impot2;
                // Clears the shared field so a value left by an earlier `Calcul_IR_CN` call does
                // not carry over into this scheme.
                _impot2_f = 0;

                //pourcentage abattement charge actif
                tbTauxAbatCharge.Text = _Taux[index_Tranche].ToString();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Truncated toward zero to whole units and returned as a float; 0 if the tables failed
            // to parse.
            return (int)_impot2;
        }
    }
}
