/*
 * Computes monthly tax amounts for several country schemes inside the TraitSalaire payroll window,
 * plus small helpers for numeric text. Most tax methods read bracket bounds and rates from the
 * rows of mesTauxImp (column 1 the bound, column 2 the rate in percent) and deductions and part
 * counts from named columns of mesConfig. From these they derive a base, apply brackets, write the
 * base and the rate or number of parts they used into text boxes of the window, and return a whole
 * amount. Calcul_IR_CG, Calcul_IR_TD and Calcul_IGR_CI use a household quotient: a number of
 * parts, chosen from the AbatCharge settings by the dependant count, decides which band applies
 * and then scales or reduces the tax. Calcul_IR_CG and Calcul_IRPP_RCA also store the professional
 * deduction in the shared _abatPro field, and Calcul_IR_TD and Calcul_IGR_CI build tbNbrCharge
 * from the _chargeSen field. IncrementNum and DecrementNum step an identifier made of a letter
 * prefix and a number.
 */
using System;
using System.Windows;
using System.Data;
using System.Linq;

namespace Salaire_
{
    /// <summary>
    /// Logique d'interaction pour TraitSalaire.xaml
    /// </summary>
    public partial class TraitSalaire : Window
    {
        //------------------------------------------------------------------------------------------------
        public float Calcul_IR_CG(float imposableBrut, int nbr_charge, bool isMarie)
        {
            // Computes the monthly progressive tax by the quotient method. It reduces the monthly
            // gross by the professional and expatriate percentages, turns it into yearly income
            // per part, applies the brackets from mesTauxImp, then brings the tax back to one
            // month and multiplies it by the parts. The accumulators start at 0, so a failure
            // caught below returns 0 whenever it happens before _IRPP is assigned.
            float _IRPP = 0, _IRPP_AT = 0, _IRPP_NAT = 0;
            try
            {
                float chargeProf = 0;
                float abatExpat = 0;
                float abatCharge0 = 0;
                float abatCharge1 = 0;
                float abatCharge2 = 0;
                float abatCharge3 = 0;
                float abatCharge4 = 0;
                float abatCharge5 = 0;
                float abatCharge6 = 0;
                float abatCharge7 = 0;
                float abatCharge8 = 0;
                float abatCharge9 = 0;
                float abatCharge10 = 0;

                int I = 0;
                // Twenty slots per array, so mesTauxImp must not hold more than twenty rows; more
                // would push the index out of range and end in the catch block. Rows are stored in
                // table order, so the bracket chain below reads them as ascending upper bounds.
                float[] baseImpot = new float[20];
                float[] Taux = new float[20];
                foreach (DataRow myField in mesTauxImp.AsEnumerable())
                {
                    baseImpot[I] = float.Parse(myField[1].ToString());
                    Taux[I] = float.Parse(myField[2].ToString());
                    I++;
                }


             
                // Every row overwrites the same variables, so with several config rows only the
                // last one counts. A missing column or a cell that float.Parse rejects throws and
                // ends in the catch block.
                foreach (DataRow myField in mesConfig.AsEnumerable())
                {
                    chargeProf = float.Parse(myField["ChargeProf"].ToString());
                    abatExpat = float.Parse(myField["AbatExpat"].ToString());
                    abatCharge0 = float.Parse(myField["AbatCharge0"].ToString());
                    abatCharge1 = float.Parse(myField["AbatCharge1"].ToString());
                    abatCharge2 = float.Parse(myField["AbatCharge2"].ToString());
                    abatCharge3 = float.Parse(myField["AbatCharge3"].ToString());
                    abatCharge4 = float.Parse(myField["AbatCharge4"].ToString());                            
                    abatCharge5 = float.Parse(myField["AbatCharge5"].ToString());                            
                    abatCharge6 = float.Parse(myField["AbatCharge6"].ToString());                            
                    abatCharge7 = float.Parse(myField["AbatCharge7"].ToString());                            
                    abatCharge8 = float.Parse(myField["AbatCharge8"].ToString());                            
                    abatCharge9 = float.Parse(myField["AbatCharge9"].ToString());                            
                    abatCharge10 = float.Parse(myField["AbatCharge10"].ToString());                            

                }
                // A married employee counts as one more dependant before the lookup. For example,
                // married with 2 children looks up AbatCharge3.
                nbr_charge = nbr_charge + (isMarie ? 1 : 0);
                float _tauxAbatCharge = 0;
                // Counts 0 to 10 pick the matching AbatCharge value as the number of parts. Any
                // other count, negative or above 10, falls to the default and also uses
                // AbatCharge10.
                switch (nbr_charge)
                {
                    case 10:
                        _tauxAbatCharge = abatCharge10;
                        break;
                    case 9:
                        _tauxAbatCharge = abatCharge9;
                        break;
                    case 8:
                        _tauxAbatCharge = abatCharge8;
                        break;
                    case 7:
                        _tauxAbatCharge = abatCharge7;
                        break;
                    case 6:
                        _tauxAbatCharge = abatCharge6;
                        break;
                    case 5:
                        _tauxAbatCharge = abatCharge5;
                        break;
                    case 4:
                        _tauxAbatCharge = abatCharge4;
                        break;
                    case 3:
                        _tauxAbatCharge = abatCharge3;
                        break;
                    case 2:
                        _tauxAbatCharge = abatCharge2;
                        break;
                    case 1:
                        _tauxAbatCharge = abatCharge1;
                        break;
                    case 0:
                        _tauxAbatCharge = abatCharge0;
                        break;
                    default:
                        _tauxAbatCharge = abatCharge10;
                        break;
                }

                // _abatPro is a field of the window, not a local, so this value outlives the call.
                // It is taken on the gross before either reduction below.
                _abatPro =  imposableBrut * chargeProf / 100;
                // The two percentages are applied one after the other, not added. With ChargeProf
                // 20 and AbatExpat 10, 100000 becomes 80000 and then 72000.
                imposableBrut *= (100 - chargeProf) / 100;
                imposableBrut *= (100 - abatExpat) / 100;
                // The base shown is the monthly amount after both reductions, before it is made
                // yearly.
                tbBaseImpot.Text = imposableBrut.ToString();
                // Yearly income per part: the monthly base times 12, divided by the number of
                // parts. For 72000 and 2 parts this gives 432000.
                _IRPP_NAT = imposableBrut * 12;
                _IRPP_NAT = _IRPP_NAT / _tauxAbatCharge;


                // Picks the bracket index as the first i from 0 to 8 whose bound is at or above
                // the amount, or 9 when the amount exceeds baseImpot[8]. An amount exactly equal
                // to a bound stays in the lower bracket.
                int zero = (_IRPP_NAT <= baseImpot[0]) ? 0 : (_IRPP_NAT <= baseImpot[1]) ? 1 : (_IRPP_NAT <= baseImpot[2]) ? 2 :
                    (_IRPP_NAT <= baseImpot[3]) ? 3 : (_IRPP_NAT <= baseImpot[4]) ? 4 :
                    (_IRPP_NAT <= baseImpot[5]) ? 5 : (_IRPP_NAT <= baseImpot[6]) ? 6 : (_IRPP_NAT <= baseImpot[7]) ? 7 :
                    (_IRPP_NAT <= baseImpot[8]) ? 8 : 9;
                // Each case taxes the full width of every lower bracket at that bracket's own
                // rate, and taxes only the part above the last bound passed at the next rate.
                // Example with bounds 100 and 300 and rates 0, 10 and 20: an amount of 400 is case
                // 2, giving 0 + 200×10/100 + 100×20/100 = 40.
                switch (zero)
                {
                    case 0:
                        _IRPP_AT = _IRPP_NAT * Taux[0] / 100;
                        break;
                    case 1:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (_IRPP_NAT - baseImpot[0]) * Taux[1] / 100;
                        break;
                    case 2:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (_IRPP_NAT - baseImpot[1]) * Taux[2] / 100;
                        break;
                    case 3:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (_IRPP_NAT - baseImpot[2]) * Taux[3] / 100;
                        break;
                    case 4:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (baseImpot[3] - baseImpot[2]) * Taux[3] / 100 + (_IRPP_NAT - baseImpot[3]) * Taux[4] / 100;
                        break;
                    case 5:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (baseImpot[3] - baseImpot[2]) * Taux[3] / 100 + (baseImpot[4] - baseImpot[3]) * Taux[4] / 100 + (_IRPP_NAT - baseImpot[4]) * Taux[5] / 100;
                        break;
                    case 6:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (baseImpot[3] - baseImpot[2]) * Taux[3] / 100 + (baseImpot[4] - baseImpot[3]) * Taux[4] / 100 + (baseImpot[5] - baseImpot[4]) * Taux[5] / 100 + (_IRPP_NAT - baseImpot[5]) * Taux[6] / 100;
                        break;
                    case 7:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (baseImpot[3] - baseImpot[2]) * Taux[3] / 100 + (baseImpot[4] - baseImpot[3]) * Taux[4] / 100 + (baseImpot[5] - baseImpot[4]) * Taux[5] / 100 + (baseImpot[6] - baseImpot[5]) * Taux[6] / 100 + (_IRPP_NAT - baseImpot[6]) * Taux[7] / 100;
                        break;
                    case 8:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (baseImpot[3] - baseImpot[2]) * Taux[3] / 100 + (baseImpot[4] - baseImpot[3]) * Taux[4] / 100 + (baseImpot[5] - baseImpot[4]) * Taux[5] / 100 + (baseImpot[6] - baseImpot[5]) * Taux[6] / 100 + (baseImpot[7] - baseImpot[6]) * Taux[7] / 100 + (_IRPP_NAT - baseImpot[7]) * Taux[8] / 100;
                        break;
                    case 9:
                        _IRPP_AT = (baseImpot[0] - 0) * Taux[0] / 100 + (baseImpot[1] - baseImpot[0]) * Taux[1] / 100 + (baseImpot[2] - baseImpot[1]) * Taux[2] / 100 + (baseImpot[3] - baseImpot[2]) * Taux[3] / 100 + (baseImpot[4] - baseImpot[3]) * Taux[4] / 100 + (baseImpot[5] - baseImpot[4]) * Taux[5] / 100 + (baseImpot[6] - baseImpot[5]) * Taux[6] / 100 + (baseImpot[7] - baseImpot[6]) * Taux[7] / 100 + (baseImpot[8] - baseImpot[7]) * Taux[8] / 100 + (_IRPP_NAT - baseImpot[8]) * Taux[9] / 100;
                        break;
                }
                // Undoes the quotient. The yearly tax per part is divided by 12 and multiplied by
                // the parts, so the result is the monthly tax for the whole household.
                _IRPP_AT = _IRPP_AT / 12;
                _IRPP_AT = _IRPP_AT * _tauxAbatCharge;
                _IRPP = _IRPP_AT;

                tbTauxAbatCharge.Text = _tauxAbatCharge.ToString();
            }
            catch (Exception erreur)
            {
                // The user sees the exception message, and the method still returns normally with
                // whatever _IRPP held.
                MessageBox.Show(erreur.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // The cast truncates toward zero, so 1234.9 becomes 1234, even though the declared
            // return type is float.
            return (int)_IRPP;
        }
        //------------------------------------------------------------------------------------------------
        public float Calcul_IR_TD(float imposableBrut, int nbr_charge, bool isMarie)
        {
            // Computes monthly tax from bands written in the code rather than from the rate table.
            // Below 150000 it uses a flat rate, between 150000 and 300000 it shows a warning, and
            // above that it applies a coefficient and a deduction per part chosen by the income
            // per part.
            float _IRPP = 0, _IRPP_AT = 0;
            try
            {
                float chargeProf = 0;
                float abatExpat = 0;
                float abatCharge0 = 0;
                float abatCharge1 = 0;
                float abatCharge2 = 0;
                float abatCharge3 = 0;
                float abatCharge4 = 0;
                float abatCharge5 = 0;
                float abatCharge6 = 0;
                float abatCharge7 = 0;
                float abatCharge8 = 0;
                float abatCharge9 = 0;
                float abatCharge10 = 0;

                int I = 0;
                float[] baseImpot = new float[20];
                float[] Taux = new float[20];
                // Same reading as in Calcul_IR_CG: at most twenty rows, the bound in column 1 and
                // the rate in column 2. A bad cell ends in the catch block.
                foreach (DataRow myField in mesTauxImp.AsEnumerable())
                {
                    baseImpot[I] = float.Parse(myField[1].ToString());
                    Taux[I] = float.Parse(myField[2].ToString());
                    I++;
                }



                // As in Calcul_IR_CG, each row overwrites the settings, so only the last config
                // row counts.
                foreach (DataRow myField in mesConfig.AsEnumerable())
                {
                    chargeProf = float.Parse(myField["ChargeProf"].ToString());
                    abatExpat = float.Parse(myField["AbatExpat"].ToString());
                    abatCharge0 = float.Parse(myField["AbatCharge0"].ToString());
                    abatCharge1 = float.Parse(myField["AbatCharge1"].ToString());
                    abatCharge2 = float.Parse(myField["AbatCharge2"].ToString());
                    abatCharge3 = float.Parse(myField["AbatCharge3"].ToString());
                    abatCharge4 = float.Parse(myField["AbatCharge4"].ToString());
                    abatCharge5 = float.Parse(myField["AbatCharge5"].ToString());
                    abatCharge6 = float.Parse(myField["AbatCharge6"].ToString());
                    abatCharge7 = float.Parse(myField["AbatCharge7"].ToString());
                    abatCharge8 = float.Parse(myField["AbatCharge8"].ToString());
                    abatCharge9 = float.Parse(myField["AbatCharge9"].ToString());
                    abatCharge10 = float.Parse(myField["AbatCharge10"].ToString());

                }
                // Marriage adds one to the dependant count before the lookup, the same rule as in
                // Calcul_IR_CG.
                nbr_charge = isMarie ? nbr_charge + 1 : nbr_charge;

                float _tauxAbatCharge = 0;
                // Counts 0 to 10 use the matching setting. Unlike Calcul_IR_CG, any other count
                // gets half a part per dependant, so a count of 12 gives 6 parts.
                switch (nbr_charge)
                {
                    case 10:
                        _tauxAbatCharge = abatCharge10;
                        break;
                    case 9:
                        _tauxAbatCharge = abatCharge9;
                        break;
                    case 8:
                        _tauxAbatCharge = abatCharge8;
                        break;
                    case 7:
                        _tauxAbatCharge = abatCharge7;
                        break;
                    case 6:
                        _tauxAbatCharge = abatCharge6;
                        break;
                    case 5:
                        _tauxAbatCharge = abatCharge5;
                        break;
                    case 4:
                        _tauxAbatCharge = abatCharge4;
                        break;
                    case 3:
                        _tauxAbatCharge = abatCharge3;
                        break;
                    case 2:
                        _tauxAbatCharge = abatCharge2;
                        break;
                    case 1:
                        _tauxAbatCharge = abatCharge1;
                        break;
                    case 0:
                        _tauxAbatCharge = abatCharge0;
                        break;
                    default:
                        _tauxAbatCharge = nbr_charge * 0.5f;
                        break;
                }

                // The base shown is the amount passed in, with no percentage deduction applied in
                // this method.
                tbBaseImpot.Text = imposableBrut.ToString();

                _IRPP_AT = imposableBrut;
                // Below 150000 the tax is a flat 10.5 percent, so 100000 gives 10500. An amount of
                // exactly 150000 goes to the next branch.
                if (_IRPP_AT < 150000)
                { _IRPP = _IRPP_AT * 10.5f / 100; }
                else if (_IRPP_AT <= 300000)
                {
                    // From 150000 to 300000 inclusive no band is computed. The returned tax equals
                    // the taxable amount itself, and a red warning asking for the tax to be
                    // corrected from the scale is placed in front of the existing observation
                    // text. Each call that lands in this range adds the warning again.
                    _IRPP = _IRPP_AT;
                    tbObservation.Text = "CORRIGEZ L'IRPP AVEC LE BAREME !!! + " + tbObservation.Text;
                    tbObservation.Foreground = System.Windows.Media.Brushes.Red;                    
                }
                else
                {

                    // Above 300000 the amount is divided by the number of parts, and all bands
                    // below are read on this per-part value.
                    float _imposableMensuel=_IRPP_AT / _tauxAbatCharge;
                    float _x=0,_y=0;
                    // First level: nine bands whose upper bounds run from 83888 to 833472, with
                    // _ii set to 8 above the last bound. The first two bands are split again below
                    // into finer steps.
                    int _ii=(_imposableMensuel <= 83888f) ? 0 : (_imposableMensuel <= 84722f) ? 1 : (_imposableMensuel <= 111249f) ? 2 :
                    (_imposableMensuel <= 139027f) ? 3 : (_imposableMensuel <= 208472f) ? 4 :
                    (_imposableMensuel <= 277916f) ? 5 : (_imposableMensuel <= 416786f) ? 6 : (_imposableMensuel <= 833472f) ? 7 : 8;

                    // _jj keeps its starting value of -1 only when _ii is 2 or more, and those
                    // cases do not read it.
                    int _jj=-1;
                    switch (_ii)
                    {
                        case 0:
                            // The first band is split into four steps. For example, a per-part
                            // value of 83500 is above 83472 but not above 83611, so _jj is 1 and
                            // the pair used is 0.1125 and 1137.5.
                            _jj = (_imposableMensuel <= 83472f) ? 0 : (_imposableMensuel <= 83611f) ? 1 : (_imposableMensuel <= 83749f) ? 2 : 3;
                            switch (_jj)
                            {
                                case 0:
                                    _x = 0.111f;
                                    _y = 1125f;
                                    break;
                                case 1:
                                    _x = 0.1125f;
                                    _y = 1137.5f;
                                    break;
                                case 2:
                                    _x = 0.114f;
                                    _y = 1150f;
                                    break;
                                case 3:
                                    _x = 0.1155f;
                                    _y = 1162.5f;
                                    break;
                            }
                            break;
                        case 1:
                            // The second band is split into six steps of about 139 each. The
                            // coefficient rises by 0.0015 and the deduction by 12.5 per step,
                            // continuing the pattern of the first band.
                            _jj = (_imposableMensuel <= 84027f) ? 0 : (_imposableMensuel <= 84166f) ? 1 : (_imposableMensuel <= 84305f) ? 2 :
                                (_imposableMensuel <= 84444f) ? 3 : (_imposableMensuel <= 84583f) ? 4 : 5;
                            switch (_jj)
                            {
                                case 0:
                                    _x = 0.117f;
                                    _y = 1175f;
                                    break;
                                case 1:
                                    _x = 0.1185f;
                                    _y = 1187.5f;
                                    break;
                                case 2:
                                    _x = 0.12f;
                                    _y = 1200f;
                                    break;
                                case 3:
                                    _x = 0.1215f;
                                    _y = 1212.5f;
                                    break;
                                case 4:
                                    _x = 0.123f;
                                    _y = 1225f;
                                    break;
                                case 5:
                                    _x = 0.1245f;
                                    _y = 1237.5f;
                                    break;
                            }
                            break;
                        case 2:
                            // From the third band on, each band has a single coefficient and a
                            // single deduction per part.
                            _x = 0.126f;
                            _y = 1250f;
                            break;
                        case 3:
                            _x = 0.156f;
                            _y = 4583.33f;
                            break;
                        case 4:
                            _x = 0.216f;
                            _y = 12916.66f;
                            break;
                        case 5:
                            _x = 0.246f;
                            _y = 19166.66f;
                            break;
                        case 6:
                            _x = 0.276f;
                            _y = 27500f;
                            break;
                        case 7:
                            _x = 0.306f;
                            _y = 40000f;
                            break;
                        case 8:
                            _x = 0.366f;
                            _y = 90000f;
                            break;
                    }

                    // The tax is the coefficient times the whole amount, minus the deduction times
                    // the parts. Example: 1000000 with 2 parts gives 500000 per part, which is
                    // band 7, so the tax is 0.306×1000000 − 40000×2 = 226000.
                    _IRPP = _x * _IRPP_AT  - (_y * _tauxAbatCharge);
                }


                // Shows the number of parts. tbNbrCharge is built from the _chargeSen field, a " |
                // " separator and the parts.
                tbTauxAbatCharge.Text = _tauxAbatCharge.ToString(); tbNbrCharge.Text = _chargeSen + " | " + _tauxAbatCharge;
            }
            catch (Exception erreur)
            {
                MessageBox.Show(erreur.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // The cast truncates, as in Calcul_IR_CG, and a failure before the tax step returns 0.
            return (int)_IRPP;
        }
        //------------------------------------------------------------------------------------------------
        public int Calcul_ITS_MR(float _salaireImp)
        {
            // Taxes the whole part of the salary above the first bound at a single rate, the rate
            // of the bracket that excess reaches, rather than progressively. The two upper
            // brackets also subtract a fixed amount. There is no try block, so a bad cell, a
            // missing column or more than twenty rows throws to the caller.
            float _ITS = 0, chargeProf = 0, abatExpat = 0, abatCharge0 = 0, _IRPP_AT, _tauxAbs;

            int I = 0;
            int[] baseImpots = new int[20];
            float[] Taux = new float[20];
            foreach (DataRow myField in mesTauxImp.AsEnumerable())
            {
                // Bounds are parsed as integers here, so a decimal value in column 1 throws a
                // FormatException, whereas the float parsing in Calcul_IR_CG accepts it.
                baseImpots[I] = int.Parse(myField[1].ToString());
                Taux[I] = float.Parse(myField[2].ToString());
                I++;
            }
            foreach (DataRow myField in mesConfig.AsEnumerable())
            {
                chargeProf = float.Parse(myField["ChargeProf"].ToString());
                abatExpat = float.Parse(myField["AbatExpat"].ToString());
                abatCharge0 = float.Parse(myField["AbatCharge0"].ToString());
            }
            _IRPP_AT = _salaireImp - abatCharge0;

            // The taxed amount is the salary above baseImpots[0], floored at 0. A salary at or
            // under that bound gives 0.
            _IRPP_AT = _salaireImp - baseImpots[0];
            _IRPP_AT = (_IRPP_AT <= 0) ? 0 : _IRPP_AT;

            // The remaining bounds are compared with the excess, not with the salary. Example with
            // bounds 50000, 100000 and 200000: a salary of 130000 leaves 80000, which is at most
            // 100000, so the case is 1.
            int zero = (_IRPP_AT <= 0) ? 0 : (_IRPP_AT <= baseImpots[1]) ? 1 : (_IRPP_AT <= baseImpots[2]) ? 2 : 3;
            // These values stand for case 0, where the amount is 0 so the tax is 0 too, and
            // Taux[0] is shown as the rate.
            _ITS = _IRPP_AT * Taux[0] / 100;
            _tauxAbs = Taux[0];
            switch (zero)
            {
                case 1:
                    // Continuing the example with Taux[1] at 10: 80000 × 10 / 100 = 8000, applied
                    // to the whole excess.
                    _ITS = _IRPP_AT * Taux[1] / 100;
                    _tauxAbs = Taux[1];
                    break;
                case 2:
                    _ITS = _IRPP_AT * Taux[2] / 100;
                    // In this method ChargeProf and AbatExpat are subtracted from the tax as
                    // amounts, not applied to the base as percentages the way the other methods
                    // use them.
                    _ITS = _ITS - chargeProf;
                    _tauxAbs = Taux[2];
                    break;
                case 3:
                    _ITS = _IRPP_AT * Taux[3] / 100;
                    _ITS = _ITS - abatExpat;
                    _tauxAbs = Taux[3];
                    break;
            }
            // Shows the excess used as the base and the single rate that was applied.
            tbBaseImpot.Text = _IRPP_AT.ToString();
            tbTauxAbatCharge.Text = _tauxAbs.ToString();
            // The cast truncates toward zero.
            return (int)_ITS;
        }
        //------------------------------------------------------------------------------------------------
        public int Calcul_ITSorCN_CI(float _salaireImp, bool isITSnotCN)
        {
            // Computes one of two levies on the same base, chosen by isITSnotCN: a flat 1.5
            // percent, or a four-bracket progressive scale from mesTauxImp. The base is the salary
            // less the ChargeProf percentage. Each choice writes its own pair of boxes, so calling
            // the method once with each flag fills both pairs. There is no try block, so parse
            // failures reach the caller.
            float _ITS = 0, _IRPP_AT, chargeProf = 0, abatCharge0 = 0, baseImpot = 0;

            int I = 0;
            int[] baseImpots = new int[20];
            float[] Taux = new float[20];
            foreach (DataRow myField in mesConfig.AsEnumerable())
            {
                chargeProf = float.Parse(myField["ChargeProf"].ToString());
            }
            // Example: a salary of 200000 with ChargeProf 15 gives 170000.
            _IRPP_AT = _salaireImp * (100 - chargeProf) / 100;
            // The string returned by float_to_int is parsed back into a float before either rate
            // is applied.
            _IRPP_AT = float.Parse(float_to_int(_IRPP_AT));

            int zero;
            if (isITSnotCN)
            {
                // Flat branch: a base of 170000 gives 2550. This branch does not read the rate
                // table.
                _ITS = _IRPP_AT * 1.5f / 100;
                tbBaseImpot.Text = _IRPP_AT.ToString();
                // The rate is shown as fixed text written with a comma decimal separator, not
                // taken from a variable.
                tbTauxAbatCharge.Text = "1,5";
            }
            else
            {
                // Only this branch reads the rate table. Bounds are parsed as int, as in
                // Calcul_ITS_MR, and the same twenty-row limit applies.
                foreach (DataRow myField in mesTauxImp.AsEnumerable())
                {
                    baseImpots[I] = int.Parse(myField[1].ToString());
                    Taux[I] = float.Parse(myField[2].ToString());
                    I++;
                }

                // Only four brackets: the first of the three bounds that is at or above the base
                // gives 0, 1 or 2, and anything higher gives 3. Rows past the fourth rate are not
                // used.
                zero = (_IRPP_AT <= baseImpots[0]) ? 0 : (_IRPP_AT <= baseImpots[1]) ? 1 : (_IRPP_AT <= baseImpots[2]) ? 2 : 3;
                // In each case baseImpot first holds the tax of all the full lower brackets and is
                // then reused to hold the marginal rate for display. Example with bounds 50000,
                // 130000 and 200000 and rates 0, 1.5 and 5: a base of 170000 is case 2, the lower
                // brackets give 0 + 80000×1.5/100 = 1200, and the top part adds 40000×5/100 =
                // 2000, so the tax is 3200 and 5 is shown.
                switch (zero)
                {
                    case 0:
                        _ITS = _IRPP_AT * Taux[0] / 100;
                        baseImpot = Taux[0];
                        break;
                    case 1:
                        baseImpot = baseImpots[0] * Taux[0] / 100;
                        _ITS = baseImpot + (_IRPP_AT - baseImpots[0]) * Taux[1] / 100;
                        baseImpot = Taux[1];
                        break;
                    case 2:
                        baseImpot = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100;
                        _ITS = baseImpot + (_IRPP_AT - baseImpots[1]) * Taux[2] / 100;
                        baseImpot = Taux[2];
                        break;
                    case 3:
                        baseImpot = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 + (baseImpots[2] - baseImpots[1]) * Taux[2] / 100;
                        _ITS = baseImpot + (_IRPP_AT - baseImpots[2]) * Taux[3] / 100;
                        baseImpot = Taux[3];
                        break;
                }
                tbBaseImpot2.Text = _IRPP_AT.ToString();
                tbTauxAbatCharge2.Text = baseImpot.ToString();
            }
            
            // The result is turned into a whole number by passing float_to_int's string through
            // int.Parse.
            return int.Parse(float_to_int(_ITS));
        }
        //------------------------------------------------------------------------------------------------
        public float Calcul_IGR_CI(float imposableBrut, float lesImpot, int nbr_charge, bool isMarie)
        {
            // Computes a tax with a household quotient on the base left after ChargeProf, the
            // amount passed in lesImpot, and AbatExpat. The starting parts are 2 when married, 1.5
            // when single with at least one dependant, and 1 otherwise.
            float _IRPP = 0, _nbrPart = isMarie ? 2 : (nbr_charge > 0) ? 1.5f: 1;
            float chargeProf = 0;
            try
            {
                float abatExpat = 0;
                float abatCharge0 = 0;
                float abatCharge1 = 0;
                float abatCharge2 = 0;
                float abatCharge3 = 0;
                float abatCharge4 = 0;
                float abatCharge5 = 0;
                float abatCharge6 = 0;
                float abatCharge7 = 0;
                float abatCharge8 = 0;
                float abatCharge9 = 0;
                float abatCharge10 = 0;

                // Only the last config row counts. A parse failure ends in the catch block, and
                // the floor below then returns 0.
                foreach (DataRow myField in mesConfig.AsEnumerable())
                {
                    chargeProf = float.Parse(myField["ChargeProf"].ToString());
                    abatExpat = float.Parse(myField["AbatExpat"].ToString());
                    abatCharge0 = float.Parse(myField["AbatCharge0"].ToString());
                    abatCharge1 = float.Parse(myField["AbatCharge1"].ToString());
                    abatCharge2 = float.Parse(myField["AbatCharge2"].ToString());
                    abatCharge3 = float.Parse(myField["AbatCharge3"].ToString());
                    abatCharge4 = float.Parse(myField["AbatCharge4"].ToString());
                    abatCharge5 = float.Parse(myField["AbatCharge5"].ToString());
                    abatCharge6 = float.Parse(myField["AbatCharge6"].ToString());
                    abatCharge7 = float.Parse(myField["AbatCharge7"].ToString());
                    abatCharge8 = float.Parse(myField["AbatCharge8"].ToString());
                    abatCharge9 = float.Parse(myField["AbatCharge9"].ToString());
                    abatCharge10 = float.Parse(myField["AbatCharge10"].ToString());

                }

                float _tauxAbatCharge = 0;
                // Marriage is reflected only in the starting parts here, not in the count. Counts
                // 0 to 10 use the matching setting, and any other count gives half a part per
                // dependant.
                switch (nbr_charge)
                {
                    case 10:
                        _tauxAbatCharge = abatCharge10;
                        break;
                    case 9:
                        _tauxAbatCharge = abatCharge9;
                        break;
                    case 8:
                        _tauxAbatCharge = abatCharge8;
                        break;
                    case 7:
                        _tauxAbatCharge = abatCharge7;
                        break;
                    case 6:
                        _tauxAbatCharge = abatCharge6;
                        break;
                    case 5:
                        _tauxAbatCharge = abatCharge5;
                        break;
                    case 4:
                        _tauxAbatCharge = abatCharge4;
                        break;
                    case 3:
                        _tauxAbatCharge = abatCharge3;
                        break;
                    case 2:
                        _tauxAbatCharge = abatCharge2;
                        break;
                    case 1:
                        _tauxAbatCharge = abatCharge1;
                        break;
                    case 0:
                        _tauxAbatCharge = abatCharge0;
                        break;
                    default:
                        _tauxAbatCharge = nbr_charge * 0.5f;
                        break;
                }
                // The looked-up value is added to the starting parts and the sum is capped at 5.
                // Married with a setting of 1.5 gives 3.5 parts; married with a setting of 4 would
                // give 6 and is capped to 5.
                _nbrPart = _nbrPart + _tauxAbatCharge;
                _nbrPart = (_nbrPart > 5) ? 5 : _nbrPart;

                // Order matters here: the ChargeProf percentage comes off the gross, then lesImpot
                // is subtracted as an amount, then AbatExpat is applied to what remains, and the
                // base becomes a whole number. Example: 1000000 with ChargeProf 15, lesImpot 50000
                // and AbatExpat 0 gives 850000 and then 800000.
                imposableBrut = imposableBrut * (100 - chargeProf) / 100;
                imposableBrut = imposableBrut - lesImpot;
                imposableBrut *= (100 - abatExpat) / 100;
                imposableBrut = int.Parse(float_to_int(imposableBrut));
                tbBaseImpot3.Text = imposableBrut.ToString();
                // The income per part only chooses the bracket. The formulas below use the whole
                // base together with the number of parts.
                float _revenuParPart = imposableBrut / _nbrPart;

                // The first bracket is strict, so income under 25000 per part pays nothing, while
                // every other bracket includes its upper bound. Income above 842166 per part gives
                // index 7.
                int zero = (_revenuParPart < 25000) ? 0 : (_revenuParPart <= 45583) ? 1 : (_revenuParPart <= 81583) ? 2 :
                    (_revenuParPart <= 126583) ? 3 : (_revenuParPart <= 220333) ? 4 :
                    (_revenuParPart <= 389083) ? 5 : (_revenuParPart <= 842166) ? 6 : 7;
                // Each formula takes base × r/(100+r) and subtracts a fixed amount per part.
                // Example: a base of 700000 with 2 parts is 350000 per part, which is bracket 5,
                // so 700000×35/135 ≈ 181481 minus 24306×2 = 48612 gives about 132869.
                switch (zero)
                {
                    case 0:
                        _IRPP = 0;
                        break;
                    case 1:
                        _IRPP = imposableBrut * 10 / 110 - 2273 * _nbrPart;
                        break;
                    case 2:
                        _IRPP = imposableBrut * 15 / 115 - 4076 * _nbrPart;
                        break;
                    case 3:
                        _IRPP = imposableBrut * 20 / 120 - 7031 * _nbrPart;
                        break;
                    case 4:
                        _IRPP = imposableBrut * 25 / 125 - 11250 * _nbrPart;
                        break;
                    case 5:
                        _IRPP = imposableBrut * 35 / 135 - 24306 * _nbrPart;
                        break;
                    case 6:
                        _IRPP = imposableBrut * 45 / 145 - 44181 * _nbrPart;
                        break;
                    case 7:
                        _IRPP = imposableBrut * 60 / 160 - 98633 * _nbrPart;
                        break;
                }
                tbTauxAbatCharge3.Text = _nbrPart.ToString();
                tbNbrCharge.Text = _chargeSen + " | " + _nbrPart;
            }
            catch (Exception erreur)
            {
                MessageBox.Show(erreur.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Applied after the catch block, so a negative formula result and a failed call both
            // return 0 or more.
            _IRPP = (_IRPP < 0) ? 0 : _IRPP;
            // Rounded to a whole number through float_to_int and int.Parse.
            return int.Parse(float_to_int(_IRPP));
        }
        //------------------------------------------------------------------------------------------------
        public float Calcul_IRPP_RCA(float _ImposableBrut, float _cotizDeduc)
        {
            // Computes a progressive tax on one month's base, with no quotient. The base is the
            // gross less the ChargeProf percentage and less the deductible contributions passed
            // in, made a whole number, then taxed over ten brackets from mesTauxImp. There is no
            // try block, so failures reach the caller.
            float _ITS = 0, _IRPP_AT, chargeProf = 0;
            int zero;
            float taux1, taux2, taux3, tauxA1, tauxA2, resultat, abatCharge0, abatCharge1, abatCharge2, abatCharge3, abatCharge4, abatCharge5, abatCharge6, abatCharge7, _tauxAbs = 0;
            int[] baseImpots = new int[20];
            int I = 0;
            float[] Taux = new float[20];
            foreach (DataRow myField in mesTauxImp.AsEnumerable())
            {
                baseImpots[I] = int.Parse(myField[1].ToString());
                Taux[I] = float.Parse(myField[2].ToString());
                I++;
            }
            // Every column named here must exist in the config row, or the method throws to the
            // caller. Only the last row's values remain.
            foreach (DataRow myField in mesConfig.AsEnumerable())
            {
                taux1 = float.Parse(myField["TauxCotizSal"].ToString());
                taux2 = float.Parse(myField["TauxCotizSal2"].ToString());
                taux3 = float.Parse(myField["TauxCotizSal3"].ToString());
                chargeProf = float.Parse(myField["ChargeProf"].ToString());
                abatCharge0 = float.Parse(myField["AbatCharge0"].ToString());
                abatCharge1 = float.Parse(myField["AbatCharge1"].ToString());
                abatCharge2 = float.Parse(myField["AbatCharge2"].ToString());
                abatCharge3 = float.Parse(myField["AbatCharge3"].ToString());
                abatCharge4 = float.Parse(myField["AbatCharge4"].ToString());
                abatCharge5 = float.Parse(myField["AbatCharge5"].ToString());
                abatCharge6 = float.Parse(myField["AbatCharge6"].ToString());
                abatCharge7 = float.Parse(myField["AbatCharge7"].ToString());


            }
            // As in Calcul_IR_CG, the professional deduction is stored in the _abatPro field. Here
            // it is taken on the gross before the contributions are deducted.
            _abatPro =  _ImposableBrut * chargeProf / 100;
            _ImposableBrut = _ImposableBrut - _abatPro;
            // Example: 500000 with ChargeProf 10 and 40000 of contributions gives 450000 − 40000 =
            // 410000.
            _ImposableBrut = _ImposableBrut - (_cotizDeduc);
            int _NAT = int.Parse(float_to_int(_ImposableBrut));

            tbBaseImpot.Text = _NAT.ToString();

            // Same bracket choice as in Calcul_IR_CG, but applied directly to the monthly
            // whole-number base.
            zero = (_NAT <= baseImpots[0]) ? 0 : (_NAT <= baseImpots[1]) ? 1 : (_NAT <= baseImpots[2]) ? 2 :
                (_NAT <= baseImpots[3]) ? 3 : (_NAT <= baseImpots[4]) ? 4 :
                (_NAT <= baseImpots[5]) ? 5 : (_NAT <= baseImpots[6]) ? 6 : (_NAT <= baseImpots[7]) ? 7 :
                (_NAT <= baseImpots[8]) ? 8 : 9;
            // tauxA1 collects the tax of the full lower brackets, and the part above the last
            // bound passed is taxed at the next rate. Example with bounds 10000 and 30000 and
            // rates 0 and 10: a base of 25000 is case 1, giving 0 + 15000 × 10 / 100 = 1500.
            switch (zero)
            {
                case 0:
                    _ITS = _NAT * Taux[0] / 100;
                    break;
                case 1:
                    tauxA1 = baseImpots[0] * Taux[0] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[0]) * Taux[1] / 100;
                    _tauxAbs = Taux[1];
                    break;
                case 2:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[1]) * Taux[2] / 100;
                    _tauxAbs = Taux[2];
                    break;
                case 3:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 + (baseImpots[2] - baseImpots[1]) * Taux[2] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[2]) * Taux[3] / 100;
                    _tauxAbs = Taux[3];
                    break;
                case 4:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 +
                        (baseImpots[2] - baseImpots[1]) * Taux[2] / 100 + (baseImpots[3] - baseImpots[2]) * Taux[3] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[3]) * Taux[4] / 100;
                    _tauxAbs = Taux[4];
                    break;
                case 5:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 +
                        (baseImpots[2] - baseImpots[1]) * Taux[2] / 100 + (baseImpots[3] - baseImpots[2]) * Taux[3] / 100 +
                        (baseImpots[4] - baseImpots[3]) * Taux[4] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[4]) * Taux[5] / 100;
                    _tauxAbs = Taux[5];
                    break;
                case 6:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 +
                        (baseImpots[2] - baseImpots[1]) * Taux[2] / 100 + (baseImpots[3] - baseImpots[2]) * Taux[3] / 100 +
                        (baseImpots[4] - baseImpots[3]) * Taux[4] / 100 + (baseImpots[5] - baseImpots[4]) * Taux[5] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[5]) * Taux[6] / 100;
                    _tauxAbs = Taux[6];
                    break;
                case 7:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 +
                        (baseImpots[2] - baseImpots[1]) * Taux[2] / 100 + (baseImpots[3] - baseImpots[2]) * Taux[3] / 100 +
                        (baseImpots[4] - baseImpots[3]) * Taux[4] / 100 + (baseImpots[5] - baseImpots[4]) * Taux[5] / 100 +
                        (baseImpots[6] - baseImpots[5]) * Taux[6] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[6]) * Taux[7] / 100;
                    _tauxAbs = Taux[7];
                    break;
                case 8:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 +
                        (baseImpots[2] - baseImpots[1]) * Taux[2] / 100 + (baseImpots[3] - baseImpots[2]) * Taux[3] / 100 +
                        (baseImpots[4] - baseImpots[3]) * Taux[4] / 100 + (baseImpots[5] - baseImpots[4]) * Taux[5] / 100 +
                        (baseImpots[6] - baseImpots[5]) * Taux[6] / 100 + (baseImpots[7] - baseImpots[6]) * Taux[7] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[7]) * Taux[8] / 100;
                    break;
                case 9:
                    tauxA1 = baseImpots[0] * Taux[0] / 100 + (baseImpots[1] - baseImpots[0]) * Taux[1] / 100 +
                        (baseImpots[2] - baseImpots[1]) * Taux[2] / 100 + (baseImpots[3] - baseImpots[2]) * Taux[3] / 100 +
                        (baseImpots[4] - baseImpots[3]) * Taux[4] / 100 + (baseImpots[5] - baseImpots[4]) * Taux[5] / 100 +
                        (baseImpots[6] - baseImpots[5]) * Taux[6] / 100 + (baseImpots[7] - baseImpots[6]) * Taux[7] / 100 +
                        (baseImpots[8] - baseImpots[7]) * Taux[8] / 100;
                    _ITS = tauxA1 + (_NAT - baseImpots[8]) * Taux[9] / 100;
                    break;
            }
            // Shows the marginal rate held in _tauxAbs, which starts at 0.
            tbTauxAbatCharge.Text = _tauxAbs.ToString();
            // The cast truncates toward zero.
            return (int)_ITS;
        }
        //------------------------------------------------------------------------------------------------
        public bool IsNumeric(string leString)
        {
            // Returns true when int.Parse accepts the text with its default rules. Surrounding
            // spaces and a leading sign are allowed, so " -5 " counts as numeric. Decimals, null,
            // empty text and values outside the int range return false.
            try { int.Parse(leString); return true; }
            catch (Exception) { return false; }
        }
        //------------------------------------------------------------------------------------------------
        public bool IsFloat(string leString)
        {
            // The same test using float.Parse, which follows the current culture, so whether "1.5"
            // or "1,5" passes depends on the machine's settings.
            try { float.Parse(leString); return true; }
            catch (Exception) { return false; }
        }
        //------------------------------------------------------------------------------------------------
        public string IncrementNum(string lenum)
        {
            // Returns the next identifier. Plain integers are increased by one; any other text is
            // split into a prefix and a number. Any failure shows a message and returns the empty
            // string.
            string zero = "";
            try
            {
                if (IsNumeric(lenum))
                { zero = (int.Parse(lenum) + 1).ToString(); }
                else
                {
                    // b counts every non-digit anywhere in the text and is then used as the prefix
                    // length, so all the non-digits must come first. For "A1B2" the prefix would
                    // be "A1", and parsing "B2" fails.
                    int b = 0; int lon = lenum.Length;

                    foreach (char c in lenum)
                    {
                        if (!Char.IsDigit(c))
                        {
                            b++;
                        }
                    }

                    // Example: "BUL0041" has b = 3, so it keeps "BUL", parses "0041" as 41, and
                    // gives "BUL42". Leading zeros of the number are not kept.
                    zero = lenum.Substring(0, b) + (int.Parse(lenum.Substring(b, lon - b)) + 1).ToString();
                }
            }
            catch (Exception erreur) { MessageBox.Show(erreur.Message, "Salaire+ : Bulettin suivant", MessageBoxButton.OK, MessageBoxImage.Hand); }
            return (zero);
        }
        //------------------------------------------------------------------------------------------------
        public string DecrementNum(string lenum)
        {
            // Mirrors IncrementNum, subtracting one instead of adding; a failure shows a message
            // and returns the empty string.
            string zero = "";
            try
            {
                if (IsNumeric(lenum))
                {
                    zero = (int.Parse(lenum) - 1).ToString();                    
                    // In the all-digit branch a result of exactly "-1" is turned into "0", so "0"
                    // stays "0".
                    zero = (zero != "-1") ? zero : "0";
                }
                else
                {
                    int b = 0; int lon = lenum.Length;

                    foreach (char c in lenum)
                    {
                        if (!Char.IsDigit(c))
                        {
                            b++;
                        }
                    }

                    // Same prefix split as IncrementNum: "BUL0042" gives "BUL41".
                    zero = lenum.Substring(0, b) + (int.Parse(lenum.Substring(b, lon - b)) - 1).ToString();
                }
            }
            catch (Exception erreur) { MessageBox.Show(erreur.Message, "Salaire+ : Bulettin précédent", MessageBoxButton.OK, MessageBoxImage.Hand); }            
            return (zero);
        }


    }
}
