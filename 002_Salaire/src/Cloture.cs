/*
 * Holds several income-tax methods and one fixed-amount helper for the Cloture payroll class. Each
 * tax method reads band bounds and percent rates from the rows of mesTauxImp, and rate or amount
 * settings from mesConfig. It picks a dependents setting by comparing the count with the
 * QCF.Nombre cases and writes the base it taxes to one of four text box sets chosen by _codBase.
 * It then sums the tax band by band and returns a monthly whole amount. Every tax method also
 * leaves its professional or charge reduction in the shared field _abatPro, and Calcul_IR_SN calls
 * Calcul_TRIMF and stores that result in _impot2_f.
 */
using System;
using System.Linq;
using System.Data;

namespace Salaire_
{
    public partial class Cloture
    {
        /// <summary>
        /// Turns a monthly amount into a monthly tax in several steps. It floors the amount to a
        /// step of 250 and picks a reduction percent from the dependents count and marital status.
        /// It taxes twelve times that base over cumulative bands, removes the reduction percent
        /// from the tax, lowers the effective rate by 2 points, and divides by 12. As side effects
        /// it fills the text box pair picked by _codBase and leaves the monthly reduction amount in
        /// _abatPro.
        /// </summary>
        public int Calcul_ITSMali(float _salaireAbat, int NbrCF, bool _isMarie, int _codBase)
        {
            // to_divide builds the band-by-band total before it is copied into impot; the other
            // rate locals only receive values read from mesConfig.
            float impot = 0, to_divide = 0, taux_af = 0, val_cotiz_sal = 0, val_cotiz_sal2 = 0, val_cotiz_sal3 = 0, _abat_charge = 0;
            float charge_prof = 0, abat_expat = 0,
                    charge0 = 0, charge1 = 0, charge2 = 0, charge3 = 0, charge4 = 0,
                    charge5 = 0, charge6 = 0, charge7 = 0, charge8 = 0, charge9 = 0, charge10 = 0;
            // The cast drops any fraction before rounding, so 123600.9 becomes 123600.
            int salaireInf = (int)_salaireAbat;
            // indice is the position where the next mesTauxImp row is stored.
            int codeTranche = 0, indice = 0;

            // valeur taux impots
            int[] valImpot = new int[20];
            // valImpot and rangeImpot are parallel, so position i holds the upper bound and the
            // percent rate from row i. With 20 slots, a table with more than 20 rows makes the
            // loop throw IndexOutOfRangeException.
            float[]  rangeImpot = new float[20];
            // Rows are stored in table order, and the ENUM_Impot members used below pick positions
            // in these arrays. The row order of mesTauxImp therefore decides which bound and rate
            // each band gets.
            foreach (DataRow x in mesTauxImp.AsEnumerable())
	        {
                // Column 1 is parsed with int.Parse, so a bound written with decimals throws
                // FormatException here. Column 2 is a percent that is later divided by 100.
                valImpot[indice] = int.Parse(x[1].ToString());
                rangeImpot[indice] = float.Parse(x[2].ToString());
                indice++;
	        }
            //Impots sur salaires
            foreach (DataRow val in mesConfig.AsEnumerable())
            {
                // Each mesConfig row overwrites these locals, so only the last row counts. With no
                // rows every value stays 0, which leaves no reduction and no married extra.
                val_cotiz_sal = float.Parse(val["TauxCotizSal"].ToString());
                val_cotiz_sal2 = float.Parse(val["TauxCotizSal2"].ToString());
                val_cotiz_sal3 = float.Parse(val["TauxCotizSal3"].ToString());
                charge_prof = float.Parse(val["ChargeProf"].ToString());
                abat_expat = float.Parse(val["AbatExpat"].ToString());
                // Charge
                charge0 = float.Parse(val["AbatCharge0"].ToString());
                // AbatCharge0 to AbatCharge10 are read once here, and the switch below chooses one
                // of them by the QCF.Nombre case that NbrCF matches.
                charge1 = float.Parse(val["AbatCharge1"].ToString());
                charge2 = float.Parse(val["AbatCharge2"].ToString());
                charge3 = float.Parse(val["AbatCharge3"].ToString());
                charge4 = float.Parse(val["AbatCharge4"].ToString());
                charge5 = float.Parse(val["AbatCharge5"].ToString());
                charge6 = float.Parse(val["AbatCharge6"].ToString());
                charge7 = float.Parse(val["AbatCharge7"].ToString());
                charge8 = float.Parse(val["AbatCharge8"].ToString());
                charge9 = float.Parse(val["AbatCharge9"].ToString());
                charge10 = float.Parse(val["AbatCharge10"].ToString());
            }

            // l'arrondi à l'inférieur (par tranche de 250)
            float dizuple = salaireInf % 1000;
            // Rounds the monthly base down to a step of 250 by rebuilding the number as text:
            // thousands, then the step reached by the remainder. For 123600 the remainder 600
            // gives "500", so the base is 123500. A remainder of exactly 750 keeps "750".
            string val_dizuple = (dizuple >= 750) ? "750" : (dizuple >= 500) ? "500" : (dizuple >= 250) ? "250" : "000";
            // For a base under 1000 the thousands part is 0. For example 999 builds the text
            // "0750", which int.Parse reads as 750.
            salaireInf = int.Parse(((int)(salaireInf / 1000)).ToString() + val_dizuple);

            // l'abattement charges  / quotient
            switch (NbrCF)
                {
                    // NbrCF is compared with the QCF.Nombre values from Dix down to Zero. Any
                    // value that matches none of them, such as a larger count, takes the default
                    // and uses charge10.
                    case (int)QCF.Nombre.Dix: _abat_charge = charge10; break;
                    case (int)QCF.Nombre.Neuf: _abat_charge = charge9; break;
                    case (int)QCF.Nombre.Huit: _abat_charge = charge8; break;
                    case (int)QCF.Nombre.Sept: _abat_charge = charge7; break;
                    case (int)QCF.Nombre.Six: _abat_charge = charge6; break;
                    case (int)QCF.Nombre.Cinq: _abat_charge = charge5; break;
                    case (int)QCF.Nombre.Quatre: _abat_charge = charge4; break;
                    case (int)QCF.Nombre.Trois: _abat_charge = charge3; break;
                    case (int)QCF.Nombre.Deux: _abat_charge = charge2; break;
                    case (int)QCF.Nombre.Un: _abat_charge = charge1; break;
                    case (int)QCF.Nombre.Zero: _abat_charge = charge0; break;
                    default: _abat_charge = charge10; break;
                }
            // taux_af is a percent of the annual tax, applied after the band sum.
            taux_af = _abat_charge;
            // Married staff get the ChargeProf value added as extra percentage points, so charge2
            // = 10 with ChargeProf = 5 gives 15.
            taux_af = (_isMarie) ? taux_af + charge_prof : taux_af; //Si marié

            // _codBase 0 to 3 picks the text box pair that shows the rounded monthly base and the
            // percent. Any other value shows nothing, but the calculation still goes on.
            switch (_codBase)
            {
                case 0: tbBaseImpot.Text = salaireInf.ToString(); tbTauxAbatCharge.Text = taux_af.ToString(); break;
                case 1: tbBaseImpot2.Text = salaireInf.ToString(); tbTauxAbatCharge2.Text = taux_af.ToString(); break;
                case 2: tbBaseImpot3.Text = salaireInf.ToString(); tbTauxAbatCharge3.Text = taux_af.ToString(); break;
                case 3: tbBaseImpot4.Text = salaireInf.ToString(); tbTauxAbatCharge4.Text = taux_af.ToString(); break;
            }


            // l'impot annuel
            salaireInf *= 12;
            // The chain returns the first band whose bound is not below the annual base, so the
            // bounds must rise from Tranche1 upward. Every base above Tranche6 gets code 6, so the
            // top rate here is Rnage6, applied to everything above Tranche6.
            codeTranche = (salaireInf <= valImpot[(int)ENUM_Impot.Tranche1]) ? 0 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche2]) ? 1 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche3]) ? 2 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche4]) ? 3 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche5]) ? 4 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche6]) ? 5 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche7]) ? 6 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche8]) ? 6 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche9]) ? 6 :
                          6;

            // Each case k charges the full width of every lower band at its own rate, then the
            // part of the base above bound k at rate k.
            switch (codeTranche)
            {
                // A base within the first bound is taxed flat at Rnage0 on its whole amount, so
                // with Rnage0 = 0 the tax is 0.
                case 0: impot = salaireInf * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f; break;
                case 1:
                    // For example, with Tranche1 = 100000 at 0 percent and Tranche2 = 200000 at 10
                    // percent, an annual base of 150000 gets code 1. The tax is 0 + (150000 -
                    // 100000) * 10 / 100 = 5000.
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f;  to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f; impot = to_divide; break;
                case 2:
                    // With a third band at 20 percent and a base of 250000, this gives 0 + 100000
                    // * 10 / 100 = 10000 for the full second band. Adding 50000 * 20 / 100 = 10000
                    // above Tranche2 makes 20000.
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                    impot = to_divide;
                    break;
                case 3:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                    // Only the amount above Tranche3 is taxed at Rnage3; every amount below it was
                    // already counted in the full-width terms.
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                    impot = to_divide;
                    break;
                case 4:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f
                       + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                    // The same pattern goes on, with four full bands plus the excess over Tranche4
                    // at Rnage4.
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f;
                    impot = to_divide;
                    break;
                case 5:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f; ;
                    // Five full bands, then the excess over Tranche5 at Rnage5.
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                    impot = to_divide;
                    break;
                case 6:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                    // Code 6 is the highest value the chain above produces, so the excess over
                    // Tranche6 is taxed at Rnage6 with no upper limit.
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                    impot = to_divide;
                    break;
                case 7:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f;
                    impot = to_divide;
                    break;
                case 8:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche8] - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche8]) * rangeImpot[(int)ENUM_Impot.Rnage8] / 100f;
                    impot = to_divide;
                    break;
                case 9:
                    to_divide = valImpot[(int)ENUM_Impot.Tranche1] * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche8] - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche9] - valImpot[(int)ENUM_Impot.Tranche8]) * rangeImpot[(int)ENUM_Impot.Rnage8] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche9]) * rangeImpot[(int)ENUM_Impot.Rnage9] / 100f;
                    impot = to_divide;
                    break;
            }

            // When _PDecimal is empty, the tax is turned into a whole number through float_to_int
            // and int.Parse, so float_to_int must return integer text. Otherwise the fraction is
            // kept.
            impot = (_PDecimal == "") ? int.Parse(float_to_int(impot)) : impot;

            // The reduction is taux_af percent of the annual tax. A tax of 120000 at 15 percent
            // gives 18000, which is rounded the same way as the tax when _PDecimal is empty.
            _abatPro = impot * (taux_af / 100f);
            _abatPro = (_PDecimal == "") ? int.Parse(float_to_int(_abatPro)) : _abatPro;
            // After the reduction the annual tax in the example is 102000.
            impot -= _abatPro;


            // taux effectif diminué de 2 points
            float new_taux = (impot / salaireInf) * 100;
            // The effective rate is the reduced tax as a percent of the annual base. With 102000
            // on 1482000 it is about 6.88, and minus 2 points it becomes 4.88. Nothing holds it at
            // zero, so an effective rate under 2 gives a negative tax.
            new_taux -= 2f;
            // ToString(".00") keeps two decimals and float.Parse reads them back. Both use the
            // current culture, so the separator matches.
            new_taux = float.Parse(new_taux.ToString(".00"));
            // The tax is rebuilt from the lowered rate: 4.88 * 1482000 / 100 = 72321.6 a year.
            impot = (new_taux * salaireInf) / 100;

            // Both the reduction and the tax go back to monthly values, so the example tax becomes
            // 6026.8 and _abatPro holds the monthly reduction.
            _abatPro /= 12f;
            impot /= 12f;

            // The monthly tax is returned through float_to_int, so its rounding rule decides the
            // last unit.
            return int.Parse(float_to_int(impot));
        }

        /// <summary>
        /// Works on monthly amounts throughout. It takes a professional reduction from _salairebase
        /// at the ChargeProf rate when isCadre is true, or at the AbatExpat rate when it is false,
        /// and subtracts it from _salaireAbat. It then taxes the result over the bands without
        /// making it annual and removes the dependents percent from the tax. The result is
        /// truncated to int, and the reduction is left in _abatPro.
        /// </summary>
        public int Calcul_IUTSBF(float _salaireAbat, float _salairebase, int NbrCF, bool isCadre, int _codBase)
        {
            // to_divide builds the band total, and taux_af ends up as the dependents percent
            // removed from the tax.
            float impot = 0, to_divide = 0, taux_af = 0, _abat_charge = 0;
            float charge_prof = 0, abat_expat = 0,
                    charge0 = 0, charge1 = 0, charge2 = 0, charge3 = 0, charge4 = 0,
                    charge5 = 0, charge6 = 0, charge7 = 0;
            // This first truncation is replaced once the professional reduction has been
            // subtracted.
            int salaireInf = (int)_salaireAbat;
            int codeTranche = 0, indice = 0;

            // valeur taux impots
            int[] valImpot = new int[20];
            // Parallel arrays as in the other methods: position i holds row i's bound and percent
            // rate, with room for 20 rows.
            float[] rangeImpot = new float[20];
            foreach (DataRow x in mesTauxImp.AsEnumerable())
            {
                // Bounds are read with int.Parse here, so decimal text in column 1 throws
                // FormatException.
                valImpot[indice] = int.Parse(x[1].ToString());
                rangeImpot[indice] = float.Parse(x[2].ToString());
                indice++;
            }
            // Only the last mesConfig row counts; AbatCharge8 to AbatCharge10 are not read by this
            // method.
            foreach (DataRow val in mesConfig.AsEnumerable())
            {
                charge_prof = float.Parse(val["ChargeProf"].ToString());
                abat_expat = float.Parse(val["AbatExpat"].ToString());
                // _abat_charge starts at the AbatCharge0 value, but the switch below always
                // replaces it because it has a default.
                charge0 = _abat_charge = float.Parse(val["AbatCharge0"].ToString());
                charge1 = float.Parse(val["AbatCharge1"].ToString());
                charge2 = float.Parse(val["AbatCharge2"].ToString());
                charge3 = float.Parse(val["AbatCharge3"].ToString());
                charge4 = float.Parse(val["AbatCharge4"].ToString());
                charge5 = float.Parse(val["AbatCharge5"].ToString());
                charge6 = float.Parse(val["AbatCharge6"].ToString());
                charge7 = float.Parse(val["AbatCharge7"].ToString());
            }
            //Taux à appliquer
            charge_prof = (isCadre) ? charge_prof : abat_expat;

            // l'abattement profesionnel
            _abatPro = _salairebase * charge_prof / 100;
            // The reduction is based on _salairebase but taken from _salaireAbat. For example, a
            // base of 200000 at 20 percent gives 40000, so 250000 becomes 210000, and truncating
            // that gives the taxed base.
            _salaireAbat -= _abatPro;
            // l'abattement charges  / quotient
            salaireInf = (int)_salaireAbat;

            // Counts that match none of the cases Zero to Six, including counts above six, use
            // charge7.
            switch (NbrCF)
            {
                case (int)QCF.Nombre.Six: _abat_charge = charge6; break;
                case (int)QCF.Nombre.Cinq: _abat_charge = charge5; break;
                case (int)QCF.Nombre.Quatre: _abat_charge = charge4; break;
                case (int)QCF.Nombre.Trois: _abat_charge = charge3; break;
                case (int)QCF.Nombre.Deux: _abat_charge = charge2; break;
                case (int)QCF.Nombre.Un: _abat_charge = charge1; break;
                case (int)QCF.Nombre.Zero: _abat_charge = charge0; break;
                default: _abat_charge = charge7; break;
            }
            // taux_af here is a percent of the computed tax and is not changed by marital status.
            taux_af = _abat_charge;

            // The taxed monthly base and the dependents percent go to the text box pair chosen by
            // _codBase 0 to 3; other values show nothing.
            switch (_codBase)
            {
                case 0: tbBaseImpot.Text = salaireInf.ToString(); tbTauxAbatCharge.Text = taux_af.ToString(); break;
                case 1: tbBaseImpot2.Text = salaireInf.ToString(); tbTauxAbatCharge2.Text = taux_af.ToString(); break;
                case 2: tbBaseImpot3.Text = salaireInf.ToString(); tbTauxAbatCharge3.Text = taux_af.ToString(); break;
                case 3: tbBaseImpot4.Text = salaireInf.ToString(); tbTauxAbatCharge4.Text = taux_af.ToString(); break;
            }

            // l'impot par tranches
            codeTranche = (salaireInf <= valImpot[(int)ENUM_Impot.Tranche1]) ? 0 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche2]) ? 1 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche3]) ? 2 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche4]) ? 3 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche5]) ? 4 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche6]) ? 5 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche7]) ? 6 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche8]) ? 7 :
                          (salaireInf <= valImpot[(int)ENUM_Impot.Tranche9]) ? 8 :
                          8;

            // The bands are compared with the monthly base as it is, so the table bounds must be
            // monthly amounts for this method. Bases above Tranche8 stay at code 8 and take Rnage8
            // on everything above Tranche8.
            switch (codeTranche)
            {
                // A base within Tranche1 pays Rnage0 on its whole amount.
                case 0: impot = salaireInf * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f; break;
                case 1:
                    // The "- 0" is the lower edge of the first band, so the first term is the full
                    // first band at Rnage0.
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f;  to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f; impot = to_divide; break;
                case 2:
                    // For example, with bounds 30000 and 50000 at 0 and 10 percent and a third
                    // band at 20 percent, a base of 60000 pays 0 + 20000 * 10 / 100 + 10000 * 20 /
                    // 100 = 4000.
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                    impot = to_divide;
                    break;
                case 3:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                    impot = to_divide;
                    break;
                case 4:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f
                       + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f;
                    impot = to_divide;
                    break;
                case 5:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f; ;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                    impot = to_divide;
                    break;
                case 6:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                    impot = to_divide;
                    break;
                case 7:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f;
                    impot = to_divide;
                    break;
                case 8:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche8] - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f;
                    // Code 8 is the top band the chain gives, and the excess above Tranche8 is
                    // taxed at Rnage8.
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche8]) * rangeImpot[(int)ENUM_Impot.Rnage8] / 100f;
                    impot = to_divide;
                    break;
                case 9:
                    to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche8] - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f
                        + (valImpot[(int)ENUM_Impot.Tranche9] - valImpot[(int)ENUM_Impot.Tranche8]) * rangeImpot[(int)ENUM_Impot.Rnage8] / 100f;
                    to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche9]) * rangeImpot[(int)ENUM_Impot.Rnage9] / 100f;
                    impot = to_divide;
                    break;
            }
            // The dependents percent reduces the tax proportionally, so 10000 at 8 percent becomes
            // 9200.
            impot -= impot * taux_af / 100;

            // The cast truncates toward zero, so 9199.9 returns 9199.
            return (int)impot;
        }
        /* @method imposableBrut est une donnée en mois
         */
        public float Calcul_IR_SN(float imposableBrut, int nbr_charge, bool isMarie, int _codBase)
        {
            // Takes a monthly amount, floors it to a whole thousand, and makes it annual. It
            // computes Calcul_TRIMF on that gross annual amount, applies the AbatExpat percent,
            // and charges 11 percent on the part above 700000. It then applies the ChargeProf
            // percent, divides by the number of parts, taxes one part over the bands, and
            // multiplies back by the parts. The monthly band tax plus the monthly 11 percent part
            // is returned, with its fraction dropped.
            float imposableNet = 0, impot = 0, impot_to_32 = 0, to_divide = 0, taux_af = 0;
            float charge_prof = 0, abat_expat = 0,
                    charge0 = 0, charge1 = 0, charge2 = 0, charge3 = 0, charge4 = 0,
                    charge5 = 0, charge6 = 0, charge7 = 0, charge8 = 0, charge9 = 0, charge10 = 0;
            // salaireInf is a float here and moves from the annual gross to the per-part amount
            // that is looked up in the bands.
            float salaireInf = 0;
            // Any parse or index failure jumps to the message box. The method then returns
            // imposableNet as it stands, which is 0 unless the failure comes after the final sum.
            try
            {
                // _abat_charge becomes the number of parts that the base is divided by and the tax
                // multiplied by.
                float _abat_charge = 0;
                int codeTranche = 0, indice = 0;

                // valeur taux impots
                float[] valImpot = new float[20];
                // Bounds are parsed as float in this method, so decimal text in column 1 is
                // accepted.
                float[]  rangeImpot = new float[20];
                foreach (DataRow x in mesTauxImp.AsEnumerable())
                {
                    // Rows fill the parallel arrays in table order, with up to 20 rows.
                    valImpot[indice] = float.Parse(x[1].ToString());
                    rangeImpot[indice] = float.Parse(x[2].ToString());
                    indice++;
                }
                //Impots sur salaires
                foreach (DataRow val in mesConfig.AsEnumerable())
                {
                    // Only the last mesConfig row counts; with no rows every setting stays 0.
                    charge_prof = float.Parse(val["ChargeProf"].ToString());
                    abat_expat = float.Parse(val["AbatExpat"].ToString());
                    // Charge
                    charge0 = float.Parse(val["AbatCharge0"].ToString());
                    charge1 = float.Parse(val["AbatCharge1"].ToString());
                    charge2 = float.Parse(val["AbatCharge2"].ToString());
                    charge3 = float.Parse(val["AbatCharge3"].ToString());
                    charge4 = float.Parse(val["AbatCharge4"].ToString());
                    charge5 = float.Parse(val["AbatCharge5"].ToString());
                    charge6 = float.Parse(val["AbatCharge6"].ToString());
                    charge7 = float.Parse(val["AbatCharge7"].ToString());
                    charge8 = float.Parse(val["AbatCharge8"].ToString());
                    charge9 = float.Parse(val["AbatCharge9"].ToString());
                    charge10 = float.Parse(val["AbatCharge10"].ToString());
                }
                //QF
                switch (nbr_charge)
                {
                    // The AbatCharge values give the part count for the QCF.Nombre cases from Dix
                    // down to Zero.
                    case (int)QCF.Nombre.Dix: _abat_charge = charge10; break;
                    case (int)QCF.Nombre.Neuf: _abat_charge = charge9; break;
                    case (int)QCF.Nombre.Huit: _abat_charge = charge8; break;
                    case (int)QCF.Nombre.Sept: _abat_charge = charge7; break;
                    case (int)QCF.Nombre.Six: _abat_charge = charge6; break;
                    case (int)QCF.Nombre.Cinq: _abat_charge = charge5; break;
                    case (int)QCF.Nombre.Quatre: _abat_charge = charge4; break;
                    case (int)QCF.Nombre.Trois: _abat_charge = charge3; break;
                    case (int)QCF.Nombre.Deux: _abat_charge = charge2; break;
                    case (int)QCF.Nombre.Un: _abat_charge = charge1; break;
                    case (int)QCF.Nombre.Zero: _abat_charge = charge0; break;
                    // Counts outside those cases get half a part each, so 12 gives 6 parts before
                    // the cap.
                    default: _abat_charge = nbr_charge * 0.5f; break;
                }
                taux_af = _abat_charge;
                // Married staff get half a part more.
                taux_af = (isMarie) ? taux_af + 0.5f : taux_af; //Si marié
                // The part count is capped at 5, so 6 parts plus 0.5 for marriage ends at 5.
                taux_af = (taux_af > 5f) ? 5f : taux_af;

                // The monthly amount is floored to a whole thousand by joining the thousands with
                // "000", so 254780 becomes 254000. Anything under 1000 becomes "0000", which
                // parses as 0.
                imposableBrut = float.Parse(((int)(imposableBrut / 1000)).ToString() + "000");
                //Afficher la Base
                switch (_codBase)
                {
                    // The floored monthly amount is shown in the base box chosen by _codBase 0 to
                    // 3.
                    case 0: tbBaseImpot.Text = imposableBrut.ToString(); break;
                    case 1: tbBaseImpot2.Text = imposableBrut.ToString(); break;
                    case 2: tbBaseImpot3.Text = imposableBrut.ToString(); break;
                    case 3: tbBaseImpot4.Text = imposableBrut.ToString(); break;
                }

                // _abatPro is the ChargeProf percent of the floored monthly amount and is kept for
                // use outside this method.
                _abatPro = imposableBrut * charge_prof / 100;                      // l'abattement professionnel
                // The floored monthly amount is made annual, so 254000 gives 3048000.
                salaireInf = imposableBrut * 12;
                // Calcul_TRIMF gets the annual gross before any reduction. It uses the fields
                // _okMarieMali and _isMarieSal rather than the isMarie argument, and its monthly
                // result is stored in _impot2_f.
                _impot2_f = Calcul_TRIMF(salaireInf, _okMarieMali, _isMarieSal); // la TRIMF
                // The AbatExpat value acts here as a percent removed from the annual amount.
                salaireInf *= (100 - abat_expat) / 100;                            //Abattements
                // The 11 percent charge uses the amount after the AbatExpat cut but before the
                // ChargeProf cut and the split by parts. For example, 1000000 gives (1000000 -
                // 700000) * 11 / 100 = 33000, and anything under 700000 gives 0.
                impot_to_32 = (salaireInf < 700000) ? 0 : (salaireInf - 700000) * 11f / 100;
                // The ChargeProf percent is removed next. For example, 3000000 at 30 percent
                // leaves 2100000.
                salaireInf *= (100 - charge_prof) / 100;
                // Dividing by the part count gives the amount for one part: 2100000 over 2.5 parts
                // is 840000, and that is what is looked up in the bands.
                salaireInf /= taux_af;

                // l'impot annuel
                codeTranche = (salaireInf <= valImpot[(int)ENUM_Impot.Tranche1]) ? 0 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche2]) ? 1 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche3]) ? 2 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche4]) ? 3 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche5]) ? 4 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche6]) ? 5 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche7]) ? 6 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche8]) ? 7 :
                              (salaireInf <= valImpot[(int)ENUM_Impot.Tranche9]) ? 8 :
                              9;

                // Codes 0 to 9 work as in the other methods: the full width of each lower band at
                // its rate, plus the excess over bound k at rate k, with bases above Tranche9
                // using Rnage9.
                switch (codeTranche)
                {
                    // One part within Tranche1 pays Rnage0 on its whole amount.
                    case 0: impot = salaireInf * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f; break;
                    case 1:
                        // The first band runs from 0 to Tranche1, and the part above Tranche1 is
                        // taxed at Rnage1.
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f; to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f; impot = to_divide; break;
                    case 2:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                        impot = to_divide;
                        break;
                    case 3:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                        impot = to_divide;
                        break;
                    case 4:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f
                           + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f;
                        impot = to_divide;
                        break;
                    case 5:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f; ;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                        impot = to_divide;
                        break;
                    case 6:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                        impot = to_divide;
                        break;
                    case 7:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f;
                        impot = to_divide;
                        break;
                    case 8:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche8] - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f;
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche8]) * rangeImpot[(int)ENUM_Impot.Rnage8] / 100f;
                        impot = to_divide;
                        break;
                    case 9:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche7] - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche8] - valImpot[(int)ENUM_Impot.Tranche7]) * rangeImpot[(int)ENUM_Impot.Rnage7] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche9] - valImpot[(int)ENUM_Impot.Tranche8]) * rangeImpot[(int)ENUM_Impot.Rnage8] / 100f;
                        // The top band has no upper limit, so every amount above Tranche9 is taxed
                        // at Rnage9.
                        to_divide += (salaireInf - valImpot[(int)ENUM_Impot.Tranche9]) * rangeImpot[(int)ENUM_Impot.Rnage9] / 100f;
                        impot = to_divide;
                        break;
                }
                // The annual tax for one part becomes monthly, so 60000 gives 5000.
                impot /= 12f;
                // Multiplying by the part count gives back the tax for the whole amount: 5000
                // times 2.5 parts is 12500.
                impot *= taux_af;
                // The 11 percent charge is also made monthly, so 33000 gives 2750.
                impot_to_32 /= 12f;
                // The monthly band tax and the monthly 11 percent charge are summed into the
                // returned value.
                imposableNet = impot_to_32 + impot;
                // The part count is written to the first two rate boxes whatever _codBase is.
                tbTauxAbatCharge.Text = taux_af.ToString();
                tbTauxAbatCharge2.Text = taux_af.ToString();
                // The box shows _chargeSen and the part count used, separated by " | ".
                tbNbrCharge.Text = _chargeSen + " | " + taux_af;
            }
            catch (Exception ex)
            {
                // The exception message is shown in a modal box, and no exception leaves the
                // method.
                System.Windows.MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // The float total is truncated to int and widened back to float, so any fraction is
            // dropped.
            return (int)imposableNet;
        }
        /*
        * @imposableBrut => imposable annuel
        */
        public int Calcul_TRIMF(float imposableBrut, bool isMarie, bool isSalarie)
        {
            // Returns a fixed monthly amount chosen by the band of an annual gross amount, doubled
            // when isSalarie is false.
            int trimf = 0;
            try
            {
                // The comparisons are strictly less than, so exactly 600000 falls in the 3600 band
                // and exactly 12000000 in the 18000 band.
                trimf = (imposableBrut < 600000f) ? 900 :
                         (imposableBrut < 1000000f) ? 3600 :
                         (imposableBrut < 2000000f) ? 4800 :
                         (imposableBrut < 12000000f) ? 6000 : 18000;
                // Integer division turns each yearly amount into a monthly one: 900 becomes 75,
                // 3600 becomes 300, 4800 becomes 400, 6000 becomes 500 and 18000 becomes 1500.
                trimf /= 12;
                // When isSalarie is false the monthly amount is doubled, so 300 becomes 600.
                trimf = (isSalarie) ? trimf : trimf * 2;         // trimf pour les non salaries doit etre multiplier par 2

            }
            catch (Exception) { }

            // The monthly amount goes back to the caller, and Calcul_IR_SN stores it in _impot2_f.
            return trimf;
        }
        /*
         * @method imposableBrut est une donnée en mois
         */
        public float Calcul_IR_MA(float imposableBrut, int nbr_charge, int _codBase)
        {
            // Takes a monthly amount and removes a professional reduction: the ChargeProf percent,
            // capped at the AbatExpat value as an amount. It makes the rest annual, taxes it over
            // up to seven bands, and turns the tax back into a monthly figure. The dependents
            // amount is then subtracted, with a floor of zero. The reduction is left in _abatPro,
            // and the result is truncated to int.
            float impot = 0, to_divide = 0, taux_af = 0;
            float charge_prof = 0, abat_expat = 0, _abat_charge = 0,
                    charge0 = 0, charge1 = 0, charge2 = 0, charge3 = 0, charge4 = 0,
                    charge5 = 0, charge6 = 0, charge7 = 0, charge8 = 0, charge9 = 0, charge10 = 0;

            // netImposable holds the monthly tax after the dependents amount and is what the
            // method returns.
            float netImposable = 0;

            // A parse or index failure shows the message box, and the method then returns 0 unless
            // the failure comes after the dependents step.
            try
            {
                int codeTranche = 0, indice = 0;

                // valeur taux impots
                float[] valImpot = new float[20];
                // Parallel arrays of band bounds and percent rates, filled in table order with up
                // to 20 rows.
                float[]  rangeImpot = new float[20];
                foreach (DataRow x in mesTauxImp.AsEnumerable())
                {
                    // Bounds are parsed as float here, so decimal text is accepted.
                    valImpot[indice] = float.Parse(x[1].ToString());
                    rangeImpot[indice] = float.Parse(x[2].ToString());
                    indice++;
                }
                foreach (DataRow val in mesConfig.AsEnumerable())
                {
                    // Only the last mesConfig row counts; with no rows every setting stays 0, so
                    // the reduction cap is 0.
                    charge_prof = float.Parse(val["ChargeProf"].ToString());
                    abat_expat = float.Parse(val["AbatExpat"].ToString());
                    // _abat_charge starts at the AbatCharge0 value, but the switch below always
                    // replaces it because it has a default.
                    charge0 = _abat_charge = float.Parse(val["AbatCharge0"].ToString());
                    charge1 = float.Parse(val["AbatCharge1"].ToString());
                    charge2 = float.Parse(val["AbatCharge2"].ToString());
                    charge3 = float.Parse(val["AbatCharge3"].ToString());
                    charge4 = float.Parse(val["AbatCharge4"].ToString());
                    charge5 = float.Parse(val["AbatCharge5"].ToString());
                    charge6 = float.Parse(val["AbatCharge6"].ToString());
                    charge7 = float.Parse(val["AbatCharge7"].ToString());
                    charge8 = float.Parse(val["AbatCharge8"].ToString());
                    charge9 = float.Parse(val["AbatCharge9"].ToString());
                    charge10 = float.Parse(val["AbatCharge10"].ToString());
                }
                //Taux à appliquer
                switch (nbr_charge)
                {
                    // Counts that match none of Zero to Six, including counts above six, use
                    // charge7; AbatCharge8 to AbatCharge10 are read but not chosen here.
                    case (int)QCF.Nombre.Six: _abat_charge = charge6; break;
                    case (int)QCF.Nombre.Cinq: _abat_charge = charge5; break;
                    case (int)QCF.Nombre.Quatre: _abat_charge = charge4; break;
                    case (int)QCF.Nombre.Trois: _abat_charge = charge3; break;
                    case (int)QCF.Nombre.Deux: _abat_charge = charge2; break;
                    case (int)QCF.Nombre.Un: _abat_charge = charge1; break;
                    case (int)QCF.Nombre.Zero: _abat_charge = charge0; break;
                    default: _abat_charge = charge7; break;
                }
                // In this method taux_af is an amount subtracted from the monthly tax, not a
                // percent.
                taux_af = _abat_charge;

                // l'impot annuel
                float tR = imposableBrut * charge_prof / 100f;                      //Abattement professionnel
                // The reduction is capped at the AbatExpat value taken as a monthly amount. For
                // example, 20000 at 20 percent gives 4000, which is capped to 2500 when AbatExpat
                // is 2500.
                tR = (tR > abat_expat) ? abat_expat : tR;                         //plafonné

                // _abatPro keeps the capped monthly reduction for use outside this method.
                _abatPro = tR;
                // 20000 minus the capped 2500 leaves a monthly base of 17500.
                imposableBrut -= tR;

                // The monthly base after the reduction is shown in the box picked by _codBase 0 to
                // 3, before it is made annual.
                switch (_codBase)
                {
                    case 0: tbBaseImpot.Text = imposableBrut.ToString(); break;
                    case 1: tbBaseImpot2.Text = imposableBrut.ToString(); break;
                    case 2: tbBaseImpot3.Text = imposableBrut.ToString(); break;
                    case 3: tbBaseImpot4.Text = imposableBrut.ToString(); break;
                }

                // The base becomes annual, so 17500 gives 210000, and the band bounds are compared
                // with annual amounts.
                imposableBrut *= 12;
                // Codes 0 to 6 are used here, and every base above Tranche6 gets code 6.
                codeTranche = (imposableBrut <= valImpot[(int)ENUM_Impot.Tranche1]) ? 0 :
                              (imposableBrut <= valImpot[(int)ENUM_Impot.Tranche2]) ? 1 :
                              (imposableBrut <= valImpot[(int)ENUM_Impot.Tranche3]) ? 2 :
                              (imposableBrut <= valImpot[(int)ENUM_Impot.Tranche4]) ? 3 :
                              (imposableBrut <= valImpot[(int)ENUM_Impot.Tranche5]) ? 4 :
                              (imposableBrut <= valImpot[(int)ENUM_Impot.Tranche6]) ? 5 : 6;

                switch (codeTranche)
                {
                    // A base within Tranche1 pays Rnage0 on its whole amount.
                    case 0: impot = imposableBrut * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f; break;
                    case 1:
                        // to_divide starts at 0, so adding to it here gives the same first band
                        // term as the other cases.
                        to_divide += (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f;
                        to_divide += (imposableBrut - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f;
                        impot = to_divide; break;
                    case 2:
                        // Both full lower bands are summed before the excess over Tranche2 is
                        // taxed at Rnage2.
                        to_divide += (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f;
                        to_divide += (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f;
                        to_divide += (imposableBrut - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                        impot = to_divide; break;
                    case 3:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f;
                        to_divide += (imposableBrut - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                        impot = to_divide;
                        break;
                    case 4:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f
                           + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f;
                        to_divide += (imposableBrut - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f;
                        impot = to_divide;
                        break;
                    case 5:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f; ;
                        to_divide += (imposableBrut - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                        impot = to_divide;
                        break;
                    case 6:
                        to_divide = (valImpot[(int)ENUM_Impot.Tranche1] - 0) * rangeImpot[(int)ENUM_Impot.Rnage0] / 100f + (valImpot[(int)ENUM_Impot.Tranche2] - valImpot[(int)ENUM_Impot.Tranche1]) * rangeImpot[(int)ENUM_Impot.Rnage1] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche3] - valImpot[(int)ENUM_Impot.Tranche2]) * rangeImpot[(int)ENUM_Impot.Rnage2] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche4] - valImpot[(int)ENUM_Impot.Tranche3]) * rangeImpot[(int)ENUM_Impot.Rnage3] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche5] - valImpot[(int)ENUM_Impot.Tranche4]) * rangeImpot[(int)ENUM_Impot.Rnage4] / 100f
                            + (valImpot[(int)ENUM_Impot.Tranche6] - valImpot[(int)ENUM_Impot.Tranche5]) * rangeImpot[(int)ENUM_Impot.Rnage5] / 100f;
                        // The top band has no upper limit, so every amount above Tranche6 is taxed
                        // at Rnage6.
                        to_divide += (imposableBrut - valImpot[(int)ENUM_Impot.Tranche6]) * rangeImpot[(int)ENUM_Impot.Rnage6] / 100f;
                        impot = to_divide;
                        break;
                }
                // The annual tax becomes monthly before the dependents amount is taken off.
                impot /= 12f;
                //Réduction pour charges de famille
                netImposable = impot - taux_af;
                // A tax smaller than the dependents amount, such as 300 minus 360, ends at 0
                // rather than a negative value.
                netImposable = (netImposable < 0f) ? 0f : netImposable;
                // The rate box shows the rangeImpot entry at array position codeTranche, not
                // taux_af.
                tbTauxAbatCharge.Text = rangeImpot[codeTranche].ToString();
                // The raw dependents count is shown as it was passed in.
                tbNbrCharge.Text = nbr_charge.ToString();
            }
            catch (Exception ex)
            {
                // The exception message is shown in a modal box, and no exception leaves the
                // method.
                System.Windows.MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // The monthly net tax is truncated to int, so 840.7 gives 840.
            return (int)netImposable;
        }
    }
}
