/*
 * Computes monthly income-tax amounts for the payroll form from two shared tables: mesTauxImp,
 * whose rows give a bracket threshold in column 1 and a rate in percent in column 2, and
 * mesConfig, whose named columns hold allowance and dependent settings (the last row read wins).
 * Each of the four bracket methods copies the bracket table into local arrays, builds an annual
 * base, picks a bracket with a chain of <= tests, and adds every full slice below it plus the
 * excess taxed at that bracket's rate. They differ in how they build the base and apply dependent
 * relief: a percent cut of the tax, a divisor in parts, or a flat monthly deduction. They also
 * write results to the form's text boxes and to the shared field _abatPro (and _impot2_f for the
 * parts-based method), so callers read those fields after the call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for TraitSalaire.xaml
    /// </summary>
    partial class TraitSalaire
    {
        #region Calcul ITS Mali
        /// <summary>
        /// Turns a monthly taxable amount into a monthly tax. The amount is rounded down to a 250
        /// step and multiplied by 12, then taxed by bracket. The tax is cut by the dependent rate
        /// (plus ChargeProf when married). Two points are taken off the resulting effective rate,
        /// and the tax is rebuilt from that rate and divided by 12. As a side effect it stores the
        /// monthly deduction in _abatPro and fills tbBaseImpot and tbTauxAbatCharge.
        /// </summary>
        public int Calcul_ITSMali(float _salaireAbat, int NbrCF, Boolean _isMarie)
        {
            float _result_f = 0, impot1 = 0, taux = 0, taux1 = 0, taux2 = 0, taux3 = 0;
            float taux_abatement = 0, taux0 = 0, taux4 = 0, taux5 = 0, taux6 = 0, taux7 = 0, taux8 = 0, taux9 = 0, taux10 = 0;
            int impNet;

            // Ends up as the effective annual rate in percent. It is used to rebuild the tax at
            // the end.
            float tauxAI = -1;
            int _salaireAbat_i = (int)_salaireAbat;            
            
            // Both arrays hold at most 20 rows. A 21st row in mesTauxImp throws
            // IndexOutOfRangeException, and this method does not catch it. Slots past the last row
            // stay 0.
            int[] mesTrancheTImp = new int[20];
            float[] mesTauxTImp = new float[20];
            
            int j = 0;
            // Rows are taken in table order. The thresholds must therefore be ascending for the <=
            // chain below to pick the right bracket.
            foreach (DataRow dataRows in mesTauxImp.AsEnumerable())
            {
                mesTrancheTImp[j] = int.Parse(dataRows[1].ToString());
                mesTauxTImp[j] = float.Parse(dataRows[2].ToString());
                j++;
            }
            // Every row overwrites the same locals, so only the last config row counts. An empty
            // table leaves every rate at 0.
            foreach (DataRow dataRows in mesConfig.AsEnumerable())
            {
                // This result and the other unassigned parses are discarded. Even so, a value that
                // is not a number still throws FormatException, so these columns must hold
                // numbers.
                float.Parse(dataRows["TauxCotizSal"].ToString());
                float.Parse(dataRows["TauxCotizSal2"].ToString());
                float.Parse(dataRows["TauxCotizSal3"].ToString());
                taux = float.Parse(dataRows["ChargeProf"].ToString());
                float.Parse(dataRows["AbatExpat"].ToString());
                taux0 = float.Parse(dataRows["AbatCharge0"].ToString());
                taux1 = float.Parse(dataRows["AbatCharge1"].ToString());
                taux2 = float.Parse(dataRows["AbatCharge2"].ToString());
                taux3 = float.Parse(dataRows["AbatCharge3"].ToString());
                taux4 = float.Parse(dataRows["AbatCharge4"].ToString());
                taux5 = float.Parse(dataRows["AbatCharge5"].ToString());
                taux6 = float.Parse(dataRows["AbatCharge6"].ToString());
                taux7 = float.Parse(dataRows["AbatCharge7"].ToString());
                taux8 = float.Parse(dataRows["AbatCharge8"].ToString());
                taux9 = float.Parse(dataRows["AbatCharge9"].ToString());
                taux10 = float.Parse(dataRows["AbatCharge10"].ToString());
            }
            _salaireAbat_i = (int)_salaireAbat;
            // Keeps the part below 1000 so the base can be rounded down to a 250 step. For 123,600
            // the remainder is 600, "500" is chosen and the base becomes 123,500. A remainder of
            // exactly 250 gives "250", so 1,250 stays 1,250.
            taux_abatement = _salaireAbat_i % 1000;
            string virg = taux_abatement >= 750 ? "750" : taux_abatement >= 500 ? "500" : taux_abatement >= 250 ? "250" : "000";
            // The thousands part is concatenated with the chosen suffix as text. For 123,600 this
            // gives "123" + "500". For a base under 1,000, such as 600, the text is "0500", which
            // int.Parse reads as 500.
            _salaireAbat_i = int.Parse(((int)(_salaireAbat_i / 1000)) + virg);

            // Counts from 0 to 10 pick the matching AbatCharge column. Any other value, including
            // a negative one or anything above 10, falls through to taux10.
            taux_abatement = NbrCF == 10 ?
                           taux10 : NbrCF == 9 ?
                           taux9:NbrCF == 8 ?
                           taux8:NbrCF == 7 ?
                           taux7:NbrCF == 6 ?
                           taux6:NbrCF == 5 ?
                           taux5:NbrCF == 4 ?
                           taux4 : NbrCF == 3 ?
                           taux3 : NbrCF == 2 ?
                           taux2 : NbrCF == 1 ?
                           taux1 : NbrCF == 0 ?
                           taux0 : taux10;
            // For a married employee the ChargeProf rate is added to the dependent rate. With
            // AbatCharge2 = 10 and ChargeProf = 5, two dependents give 15.
            taux_abatement = _isMarie ? taux_abatement + taux : taux_abatement;

            // The displayed base is the rounded monthly amount, shown before it is annualized.
            tbBaseImpot.Text = _salaireAbat_i.ToString();
            tbTauxAbatCharge.Text = taux_abatement.ToString();
            // The bracket thresholds are compared against an annual figure, so the monthly base is
            // multiplied by 12 here.
            _salaireAbat_i *= 12;

            // Any base above mesTrancheTImp[5] maps to 6. As a result, case 6 taxes all of it
            // above that threshold at mesTauxTImp[6].
            int index = _salaireAbat_i <= mesTrancheTImp[0] ? 0 :
                        _salaireAbat_i <= mesTrancheTImp[1] ? 1 :
                        _salaireAbat_i <= mesTrancheTImp[2] ? 2 :
                        _salaireAbat_i <= mesTrancheTImp[3] ? 3 :
                        _salaireAbat_i <= mesTrancheTImp[4] ? 4 :
                        _salaireAbat_i <= mesTrancheTImp[5] ? 5 :
                        _salaireAbat_i <= mesTrancheTImp[6] ? 6 :
                        _salaireAbat_i <= mesTrancheTImp[7] ? 6 :
                        _salaireAbat_i <= mesTrancheTImp[8] ? 6 : 6;
            // Each case adds the full width of every lower bracket at its own rate and then taxes
            // the excess over the bracket's lower bound. With thresholds 100,000 and 300,000 and
            // rates 0, 10 and 20, a base of 350,000 is index 2. That gives 0 + 200,000 × 10% +
            // 50,000 × 20% = 30,000.
            switch (index)
            {
                case 0:
                    _result_f = _salaireAbat_i * mesTauxTImp[0] / 100;
                    break;
                case 1:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f;
                    _result_f = impot1 + ((_salaireAbat_i - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f);
                    break;
                case 2:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f;
                    break;
                case 3:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f;
                    break;
                case 4:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f;
                    break;
                case 5:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f;
                    break;
                case 6:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[5]) * mesTauxTImp[6] / 100f;
                    break;
                case 7:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[6]) * mesTauxTImp[7] / 100f;
                    break;
                case 8:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100f + (mesTrancheTImp[7] - mesTrancheTImp[6]) * mesTauxTImp[7] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[7]) * mesTauxTImp[8] / 100f;
                    break;
                case 9:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100f + (mesTrancheTImp[7] - mesTrancheTImp[6]) * mesTauxTImp[7] / 100f + (mesTrancheTImp[8] - mesTrancheTImp[7]) * mesTauxTImp[8] / 100f;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[8]) * mesTauxTImp[9] / 100f;
                    break;
            }
            // When _PDecimal is empty, the tax goes through float_to_int and is read back with
            // int.Parse. The string float_to_int returns must therefore be an integer that
            // int.Parse accepts.
            _result_f = _PDecimal == "" ? int.Parse(float_to_int(_result_f)) : _result_f;
            // The reduction is a percent of the tax, not of the salary. A tax of 120,000 at a rate
            // of 15 gives _abatPro = 18,000.
            _abatPro = _result_f * (taux_abatement / 100);            
            _abatPro = _PDecimal == "" ? int.Parse(float_to_int(_abatPro)) : _abatPro;
            // The tax is reduced by that amount before the effective rate is worked out.
            _result_f -= _abatPro;
            // This is the effective annual rate in percent. A tax of 102,000 on a base of
            // 1,200,000 gives 8.5, and the next line lowers it to 6.5.
            tauxAI = (_result_f / _salaireAbat_i) * 100;
            tauxAI -= 2;
            // Formatting to ".00" and parsing back keeps two decimals. Both steps use the current
            // culture, so the decimal separator matches on both sides.
            tauxAI = float.Parse(tauxAI.ToString(".00"));

            // The annual tax is rebuilt from the rounded rate. A rate of 6.5 on 1,200,000 gives
            // 78,000, which becomes 6,500 per month on the following lines.
            _result_f = (tauxAI * _salaireAbat_i) / 100;
            // The deduction is stored per month in the shared field, to match the monthly tax that
            // is returned.
            _abatPro = _abatPro / 12;
            _result_f /= 12;
            
            impNet = int.Parse(float_to_int(_result_f));
            
            return impNet;
        }
        #endregion

        #region Calcul IUTS Burkina
        /// <summary>
        /// Computes a monthly tax by bracket, working on the monthly amount without annualizing it.
        /// First a percent of _salairebase is deducted from _salaireAbat. The rate is ChargeProf
        /// for a cadre and AbatExpat for anyone else. The bracket tax is then cut by the dependent
        /// rate, and the fraction is dropped. The deduction is left in _abatPro.
        /// </summary>
        public int Calcul_IUTSBF(float _salaireAbat, float _salairebase, int NbrCF,Boolean isCadre)
        {
            int _salaireAbat_i = (int)_salaireAbat;
            int j = 0, index = 0, impNet = 0;
            float _result_f = 0, impot1 = 0, taux = 0, taux1 = 0, taux2 = 0, taux3 = 0, taux0 = 0;
            float taux_abatement, taux4 = 0, taux5 = 0, taux6 = 0, taux7 = 0;
            // This holds the AbatExpat column. It is used only as the deduction rate when isCadre
            // is false.
            float NbrCFMax = 0;
            int[] mesTrancheTImp = new int[20];
            float[] mesTauxTImp = new float[20];

            foreach (DataRow dataRows in mesTauxImp.AsEnumerable())
            {
                mesTrancheTImp[j] = int.Parse(dataRows[1].ToString());
                mesTauxTImp[j] = float.Parse(dataRows[2].ToString());
                j++;
            }
            // Only the last config row counts. Columns AbatCharge8 to AbatCharge10 are not read
            // here, so counts above 6 share taux7.
            foreach (DataRow dataRows in mesConfig.AsEnumerable())
            {
                taux = float.Parse(dataRows["ChargeProf"].ToString());
                NbrCFMax = float.Parse(dataRows["AbatExpat"].ToString());
                taux0 = float.Parse(dataRows["AbatCharge0"].ToString());
                taux1 = float.Parse(dataRows["AbatCharge1"].ToString());
                taux2 = float.Parse(dataRows["AbatCharge2"].ToString());
                taux3 = float.Parse(dataRows["AbatCharge3"].ToString());
                taux4 = float.Parse(dataRows["AbatCharge4"].ToString());
                taux5 = float.Parse(dataRows["AbatCharge5"].ToString());
                taux6 = float.Parse(dataRows["AbatCharge6"].ToString());
                taux7 = float.Parse(dataRows["AbatCharge7"].ToString());
            }

            taux = isCadre ? taux : NbrCFMax;
            // The deduction is based on _salairebase, not on the amount being taxed. A base of
            // 200,000 at 20 gives 40,000, which is taken from _salaireAbat before it is truncated
            // to int.
            _abatPro = (_salairebase) * taux / 100;
            _salaireAbat -= _abatPro;
            _salaireAbat_i = (int)(_salaireAbat);
            // Counts from 0 to 6 pick their own column. Every other count, including 7 and above
            // or a negative one, uses taux7.
            taux_abatement = NbrCF==6?
                taux6:NbrCF==5?
                taux5:NbrCF==4?
                taux4:NbrCF==3?
                taux3:NbrCF==2?
                taux2: NbrCF==1?
                taux1:NbrCF==0?
                taux0:taux7;

            // The displayed base is the monthly amount after the deduction.
            tbBaseImpot.Text = _salaireAbat_i.ToString();
            tbTauxAbatCharge.Text = taux_abatement.ToString();

            // Unlike the other methods, the monthly base is compared directly with the thresholds.
            // Anything above mesTrancheTImp[7] maps to 8.
            index = _salaireAbat_i <= mesTrancheTImp[0] ? 0  : 
                    _salaireAbat_i <= mesTrancheTImp[1] ? 1 : 
                    _salaireAbat_i <= mesTrancheTImp[2] ? 2 : 
                    _salaireAbat_i <= mesTrancheTImp[3] ? 3 : 
                    _salaireAbat_i <= mesTrancheTImp[4] ? 4 : 
                    _salaireAbat_i <= mesTrancheTImp[5] ? 5 : 
                    _salaireAbat_i <= mesTrancheTImp[6] ? 6 : 
                    _salaireAbat_i <= mesTrancheTImp[7] ? 7 : 
                    _salaireAbat_i <= mesTrancheTImp[8] ? 8 : 8;                   

            // The slice arithmetic is the same as in Calcul_ITSMali. mesTrancheTImp is int and the
            // rates are float, so each product and the /100 are float operations and nothing is
            // lost to integer division.
            switch (index)
            {
                case 0:
                    _result_f = _salaireAbat_i * mesTauxTImp[0] / 100;
                    break;
                case 1:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100;
                    _result_f = impot1 + ((_salaireAbat_i-mesTrancheTImp[0]) * mesTauxTImp[1] / 100);
                    break;
                case 2:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1]-mesTrancheTImp[0]) * mesTauxTImp[1] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[1]) * mesTauxTImp[2] / 100;
                    break;
                case 3:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[2]) * mesTauxTImp[3] / 100;
                    break;
                case 4:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[3]) * mesTauxTImp[4] / 100;
                    break;
                case 5:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[4]) * mesTauxTImp[5] / 100;
                    break;
                case 6:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[5]) * mesTauxTImp[6] / 100;
                    break;
                case 7:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100 + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[6]) * mesTauxTImp[7] / 100;
                    break;
                case 8:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100 + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100 + (mesTrancheTImp[7] - mesTrancheTImp[6]) * mesTauxTImp[7] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[7]) * mesTauxTImp[8] / 100;
                    break;
                case 9:
                    impot1 = mesTrancheTImp[0] * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100 + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100 + (mesTrancheTImp[7] - mesTrancheTImp[6]) * mesTauxTImp[7] / 100 + (mesTrancheTImp[8] - mesTrancheTImp[7]) * mesTauxTImp[8] / 100;
                    _result_f = impot1 + (_salaireAbat_i - mesTrancheTImp[8]) * mesTauxTImp[9] / 100;
                    break;
            }

            // The dependent rate is a percent cut of the tax. A tax of 10,000 at a rate of 8
            // becomes 9,200.
            _result_f -= (_result_f * taux_abatement / 100);            
            // The cast truncates toward zero, so 9,199.9 returns 9,199.
            impNet = (int)_result_f;
            return impNet;
        }
        #endregion

        # region Calcul complement IGR SALAIRE+ 2.0 SENEGAL
        /// <summary>
        /// Computes a monthly tax using the parts method. Annual income is reduced by the AbatExpat
        /// and ChargeProf percents and divided by the number of parts. That per-part amount is
        /// taxed by bracket, and the tax is multiplied back by the parts. An 11% charge on annual
        /// income above 700,000 is added on top. It also stores a monthly amount from Calcul_TRIMF
        /// in _impot2_f and a ChargeProf deduction in _abatPro.
        /// </summary>
        public float Calcul_IR_SN (float imposableBrut, int nbr_charge, Boolean isMarie)
        {
            float impotNet = 0f;
            try
            {
                float _result_f = 0f, taux = 0, taux1 = 0, taux2 = 0, taux3 = 0, taux0 = 0;
                float taux_abatement, taux4 = 0, taux5 = 0, taux6 = 0, taux7 = 0;
                // _mytaux receives the bracket tax. _abatTaux receives the 11% charge.
                float _mytaux = 1f, _abatProf = 0f, _abatTaux;
                float taux8 = 0, taux9 = 0, taux10 = 0;
                // This holds the AbatExpat column, which is used here as a percent cut of annual
                // income.
                float TaxeRat = 0;

                float[] mesTrancheTImp = new float[20];
                float[] mesTauxTImp = new float[20];
                int j = 0;

                foreach (DataRow dataRows in mesTauxImp.AsEnumerable())
                {
                    mesTrancheTImp[j] =float.Parse (dataRows[1].ToString());
                    mesTauxTImp[j] = float.Parse(dataRows[2].ToString());
                    j++;
                }
                foreach (DataRow dataRows in mesConfig.AsEnumerable())
                {
                    _abatProf = float.Parse(dataRows["ChargeProf"].ToString());
                    TaxeRat = float.Parse(dataRows["AbatExpat"].ToString());
                    taux0 = float.Parse(dataRows["AbatCharge0"].ToString());
                    taux1 = float.Parse(dataRows["AbatCharge1"].ToString());
                    taux2 = float.Parse(dataRows["AbatCharge2"].ToString());
                    taux3 = float.Parse(dataRows["AbatCharge3"].ToString());
                    taux4 = float.Parse(dataRows["AbatCharge4"].ToString());
                    taux5 = float.Parse(dataRows["AbatCharge5"].ToString());
                    taux6 = float.Parse(dataRows["AbatCharge6"].ToString());
                    taux7 = float.Parse(dataRows["AbatCharge7"].ToString());
                    taux8 = float.Parse(dataRows["AbatCharge8"].ToString());
                    taux9 = float.Parse(dataRows["AbatCharge9"].ToString());
                    taux10 = float.Parse(dataRows["AbatCharge10"].ToString());
                }
                // In this method the value is a number of parts, not a percent. Counts from 0 to
                // 10 take the configured value. Any other count gets half a part per dependent, so
                // 12 gives 6 before the cap is applied.
                taux_abatement = nbr_charge == 10 ?
                    taux10 : nbr_charge == 9 ?
                    taux9 : nbr_charge == 8 ?
                    taux8 : nbr_charge == 7 ?
                    taux7 : nbr_charge == 6 ?
                    taux6 : nbr_charge == 5 ?
                    taux5 : nbr_charge == 4 ?
                    taux4 : nbr_charge == 3 ?
                    taux3 : nbr_charge == 2 ?
                    taux2 : nbr_charge == 1 ?
                    taux1 : nbr_charge == 0 ?
                    taux0 : nbr_charge * 0.5f;
                // Marriage adds half a part. With AbatCharge2 = 2, a married employee with two
                // dependents has 2.5 parts.
                taux_abatement += isMarie ? 0.5f : 0f;
                // The parts are capped at 5, whatever the configured values are.
                taux_abatement = taux_abatement > 5f ? 5f : taux_abatement;

                // The base is truncated to whole thousands through text. 123,456 becomes "123" +
                // "000" = 123,000, and any amount under 1,000 becomes 0.
                imposableBrut = float.Parse(((int)(imposableBrut / 1000f)).ToString() + "000");

                tbBaseImpot.Text = imposableBrut.ToString();            
                tbBaseImpot2.Text = imposableBrut.ToString();

                // The shared deduction is ChargeProf percent of the monthly base. It is reported
                // separately and is not subtracted from the value returned.
                _abatPro = imposableBrut * _abatProf / 100f;            

                _result_f = imposableBrut * 12;
                // This is computed on the full annual base, before any percent cut. It uses the
                // fields _okMarieMali and _isMarieSal, not this method's isMarie argument.
                _impot2_f = Calcul_TRIMF(_result_f, _okMarieMali, _isMarieSal);
                // With AbatExpat = 10, an annual 2,400,000 becomes 2,160,000.
                _result_f *= ((100f - TaxeRat)/100f);
                // The 11% charge is taken on the figure after the AbatExpat cut but before the
                // ChargeProf cut. An annual 2,160,000 gives (2,160,000 − 700,000) × 11% = 160,600.
                _abatTaux = _result_f < 700000 ? 0 : (_result_f-700000) * 11f/100f;            
                // The ChargeProf percent is applied after the 11% charge was measured, so it does
                // not lower that charge.
                _result_f *= ((100f - _abatProf) / 100f);
                           
                // The division is done in float, so a part count of 0 does not throw an exception.
                _result_f /= taux_abatement;
                
                // This chain compares the per-part annual income. Anything above mesTrancheTImp[8]
                // maps to 9, which uses the tenth rate row.
                int index = (_result_f <= mesTrancheTImp[0] ? 0 :
                            _result_f <= mesTrancheTImp[1] ? 1 :
                            _result_f <= mesTrancheTImp[2] ? 2 :
                            _result_f <= mesTrancheTImp[3] ? 3 :
                            _result_f <= mesTrancheTImp[4] ? 4 :
                            _result_f <= mesTrancheTImp[5] ? 5 :
                            _result_f <= mesTrancheTImp[6] ? 6 :
                            _result_f <= mesTrancheTImp[7] ? 7 :
                            _result_f <= mesTrancheTImp[8] ? 8 : 9);
                // The slice sums match the other methods. Here taux and _mytaux hold amounts, not
                // rates.
                switch (index)
                {
                    case 0:
                        _mytaux  = _result_f * mesTauxTImp[0] / 100;
                        break;
                    case 1:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100;
                        _mytaux  = taux + ((_result_f - mesTrancheTImp[0]) * mesTauxTImp[1] / 100);
                        break;
                    case 2:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[1]) * mesTauxTImp[2] / 100;
                        break;
                    case 3:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[2]) * mesTauxTImp[3] / 100;
                        break;
                    case 4:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[3]) * mesTauxTImp[4] / 100;
                        break;
                    case 5:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[4]) * mesTauxTImp[5] / 100;
                        break;
                    case 6:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[5]) * mesTauxTImp[6] / 100;
                        break;
                    case 7:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100 + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[6]) * mesTauxTImp[7] / 100;
                        break;
                    case 8:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100 + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100 + (mesTrancheTImp[7] - mesTrancheTImp[6]) * mesTauxTImp[7] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[7]) * mesTauxTImp[8] / 100;
                        break;
                    case 9:
                        taux = (mesTrancheTImp[0]-0) * mesTauxTImp[0] / 100 + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100 + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100 + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100 + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100 + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100 + (mesTrancheTImp[6] - mesTrancheTImp[5]) * mesTauxTImp[6] / 100 + (mesTrancheTImp[7] - mesTrancheTImp[6]) * mesTauxTImp[7] / 100 + (mesTrancheTImp[8] - mesTrancheTImp[7]) * mesTauxTImp[8] / 100;
                        _mytaux  = taux + (_result_f - mesTrancheTImp[8]) * mesTauxTImp[9] / 100;
                        break;
                }
                // The annual per-part tax is turned into a monthly figure and then multiplied back
                // by the parts. An annual tax of 120,000 with 2 parts becomes 10,000 × 2 = 20,000.
                _mytaux /= 12f;
                _mytaux *= taux_abatement;

                // The 11% charge is monthly as well, before it is added.
                _abatTaux /= 12f;
                
                impotNet = _abatTaux +  _mytaux;
                tbTauxAbatCharge.Text = taux_abatement.ToString();
                tbTauxAbatCharge2.Text = taux_abatement.ToString();
                // _chargeSen is shown next to the part count actually used.
                tbNbrCharge.Text = _chargeSen +" | " + taux_abatement.ToString();
            }
            catch (Exception e)
            {
                // Any failure reaches this handler, such as a non-numeric column or more than 20
                // bracket rows. It shows the message, and the method then returns whatever
                // impotNet held, which is 0 if the failure came before the sum.
                MessageBox.Show(e.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The signature returns float, but the value is truncated to a whole number first.
            return (int)impotNet;
        }

        /// <summary>
        /// Returns a fixed monthly amount chosen from the annual income bracket. The amount is
        /// doubled when isSalarie is false.
        /// </summary>
        public int Calcul_TRIMF (float imposableBrut, Boolean isMarie, Boolean isSalarie)
        {
            int result = 0;
            try
            {
                // The bounds are strict, so exactly 600,000 already takes 3,600. From 12,000,000
                // up, the amount is 18,000.
                result = imposableBrut < 600000f ? 900 : imposableBrut < 1000000 ? 3600 : imposableBrut < 2000000 ? 4800 : imposableBrut < 12000000 ? 6000 : 18000;
                // This is integer division. Each annual amount divides evenly by 12: 900 → 75,
                // 3,600 → 300, 4,800 → 400, 6,000 → 500, 18,000 → 1,500.
                result /= 12;
                result *= isSalarie ? 1 : 2;
            }
            catch (Exception)
            {
            }
            return result;
        }

        #endregion

        #region Calcul complement IGR SALAIRE+ 2.0 MAROCCO
        /// <summary>
        /// Computes a monthly tax by bracket with a flat relief for dependents. A ChargeProf
        /// percent of the monthly gross, capped at AbatExpat, is deducted and kept in _abatPro. The
        /// rest is annualized and taxed by bracket, and the monthly result is lowered by a fixed
        /// dependent amount without going below 0.
        /// </summary>
        public float Calcul_IR_MA(float imposableBrut, int nbr_charge)
        {
            float _result = 0f;
            try
            {
                float _result_f=0f, taux = 0, taux1 = 0, taux2 = 0, taux3 = 0, taux0 = 0;
                float taux_abatement, taux4 = 0, taux5 = 0;
                float _mytaux = 1f, _abatProf = 0f;
                float taux6 = 0, taux7 = 0;
                // This holds the AbatExpat column, which is used here as the monthly ceiling on
                // the ChargeProf deduction.
                float TaxeRat = 0;

                float[] mesTrancheTImp = new float[20];
                float[] mesTauxTImp = new float[20];
                int j = 0;

                foreach (DataRow dataRows in mesTauxImp.AsEnumerable())
                {
                    mesTrancheTImp[j] = float.Parse(dataRows[1].ToString());
                    mesTauxTImp[j] = float.Parse(dataRows[2].ToString());
                    j++;
                }
                foreach (DataRow dataRows in mesConfig.AsEnumerable())
                {
                    _abatProf = float.Parse(dataRows["ChargeProf"].ToString());
                    TaxeRat = float.Parse(dataRows["AbatExpat"].ToString());
                    taux0 = float.Parse(dataRows["AbatCharge0"].ToString());
                    taux1 = float.Parse(dataRows["AbatCharge1"].ToString());
                    taux2 = float.Parse(dataRows["AbatCharge2"].ToString());
                    taux3 = float.Parse(dataRows["AbatCharge3"].ToString());
                    taux4 = float.Parse(dataRows["AbatCharge4"].ToString());
                    taux5 = float.Parse(dataRows["AbatCharge5"].ToString());
                    taux6 = float.Parse(dataRows["AbatCharge6"].ToString());
                    taux7 = float.Parse(dataRows["AbatCharge7"].ToString());
                    // These three results are discarded, but the columns must still parse as
                    // numbers.
                    float.Parse(dataRows["AbatCharge8"].ToString());
                    float.Parse(dataRows["AbatCharge9"].ToString());
                    float.Parse(dataRows["AbatCharge10"].ToString());
                }
                // Counts from 0 to 6 pick their own column. Any other count uses taux7. The chosen
                // value is an amount subtracted from the monthly tax, not a percent.
                taux_abatement = nbr_charge == 6 ?
                    taux6 : nbr_charge == 5 ?
                    taux5 : nbr_charge == 4 ?
                    taux4 : nbr_charge == 3 ?
                    taux3 : nbr_charge == 2 ?
                    taux2 : nbr_charge == 1 ?
                    taux1 : nbr_charge == 0 ?
                    taux0 : taux7;
                
                // A gross of 10,000 at ChargeProf 20 gives 2,000.
                _abatProf = imposableBrut * _abatProf / 100f;
                // With a ceiling of 2,500 the 2,000 is kept. A gross of 20,000 would give 4,000,
                // which is cut to 2,500.
                _abatProf = _abatProf > TaxeRat ? TaxeRat : _abatProf; 
                _abatPro= _abatProf;

                // The gross of 10,000 from the example leaves a taxable 8,000, which is 96,000 a
                // year.
                imposableBrut = imposableBrut - _abatProf;

                tbBaseImpot.Text =  imposableBrut.ToString();
                
                _result_f = imposableBrut * 12;

                // Anything above mesTrancheTImp[5] maps to 6. So the table needs at least seven
                // rows for every case to have a rate.
                int index = _result_f <= mesTrancheTImp[0] ? 0 :
                            _result_f <= mesTrancheTImp[1] ? 1 :
                            _result_f <= mesTrancheTImp[2] ? 2 :
                            _result_f <= mesTrancheTImp[3] ? 3 :
                            _result_f <= mesTrancheTImp[4] ? 4 :
                            _result_f <= mesTrancheTImp[5] ? 5 : 6;
                switch (index)
                {
                    case 0:
                        _mytaux = _result_f * mesTauxTImp[0] / 100f;
                        break;
                    case 1:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100f;
                        _mytaux = taux + ((_result_f - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f);
                        break;
                    case 2:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f;
                        _mytaux = taux + (_result_f - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f;
                        break;
                    case 3:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f;
                        _mytaux = taux + (_result_f - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f;
                        break;
                    case 4:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f;
                        _mytaux = taux + (_result_f - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f;
                        break;
                    case 5:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f;
                        _mytaux = taux + (_result_f - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f;
                        break;
                    case 6:
                        taux = (mesTrancheTImp[0] - 0) * mesTauxTImp[0] / 100f + (mesTrancheTImp[1] - mesTrancheTImp[0]) * mesTauxTImp[1] / 100f + (mesTrancheTImp[2] - mesTrancheTImp[1]) * mesTauxTImp[2] / 100f + (mesTrancheTImp[3] - mesTrancheTImp[2]) * mesTauxTImp[3] / 100f + (mesTrancheTImp[4] - mesTrancheTImp[3]) * mesTauxTImp[4] / 100f + (mesTrancheTImp[5] - mesTrancheTImp[4]) * mesTauxTImp[5] / 100f;
                        _mytaux = taux + (_result_f - mesTrancheTImp[5]) * mesTauxTImp[6] / 100f;
                        break;
                }
                // The annual bracket tax is brought back to a monthly amount before the dependent
                // amount is subtracted.
                _mytaux /= 12f;
                
                // A monthly tax of 1,200 minus a dependent amount of 300 gives 900.
                _result = _mytaux - taux_abatement;
                // Relief larger than the tax yields 0 rather than a negative tax.
                _result = _result < 0 ? 0 : _result;
                // This displays the rate of the bracket that was applied, not the dependent value.
                tbTauxAbatCharge.Text = mesTauxTImp[index].ToString();            
                tbNbrCharge.Text = nbr_charge.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The cast drops the fraction, so 899.7 returns 899. After an exception the method
            // returns 0.
            return (int)_result;
        }
        #endregion
    }
}
