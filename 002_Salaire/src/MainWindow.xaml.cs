/*
 * Estimates monthly payroll income tax under three different rule sets (Niger, Mali, Burkina) and
 * works back from a net salary to a gross one. Each estimator reloads bracket thresholds and rates
 * from mesTauxImp and allowance and contribution settings from mesConfig. As a side effect it
 * writes the contribution rates and ceilings into the window's shared fields. NetToBrut picks an
 * estimator by _lePays, repeats the tax on net plus the previous tax until it stops changing, and
 * then grosses up for contributions using those shared fields. Both tables must therefore be
 * filled before any of these methods is called.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

using DataTable = System.Data.DataTable;

namespace Salaire_
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
#region Calcul Impot
// Calcul Impot du NET
        public int Estimation_IUTSDUNET(float _salaireNet, int NbrCF, bool _expat)
        {
            // Takes the monthly net, removes the expat and professional percentages, floors the
            // result to the thousand, takes off the family-charge percentage, and then applies the
            // bracket table in whole-number arithmetic.
            int estimation = 0;
            float _TauxPreleveSourceChargeFamille = 0;
            float ChargeProf = 0;
            float _AbatExpat = 0;
            float _AbatCharge0 = 0;
            float _AbatCharge1 = 0;
            float _AbatCharge2 = 0;
            float _AbatCharge3 = 0;
            float _AbatCharge4 = 0;
            float _AbatCharge5 = 0;
            float _AbatCharge6 = 0;
            float _AbatCharge7 = 0;
            int _Tranche100 = 0;
            int j = 0;
            // Twenty slots hold the table, so a table with more rows throws on the twenty-first.
            // Slots past the loaded rows stay 0, so a value above the last loaded threshold fails
            // every later <= test.
            int[] SeuilTaux = new int[20];
            int[] TauxTranche = new int[20];
            foreach (DataRow row in mesTauxImp.AsEnumerable())
            {
                // Column 1 is the bracket's upper threshold and column 2 its percent, both whole
                // numbers for int.Parse. Rows must come in ascending threshold order for the
                // bracket search below.
                SeuilTaux[j] = int.Parse(row[1].ToString());
                TauxTranche[j] = int.Parse(row[2].ToString());
                j++;
            }

            // Every row overwrites the same values, so the last row wins. An empty table leaves
            // the percentages at 0 and the shared fields as they were. The shared rate and ceiling
            // fields set here are read later by NetToBrut.
            foreach (DataRow row in mesConfig.AsEnumerable())
            {
                _tauxSecu = float.Parse(row["TauxCotizSal"].ToString());
                _tauxSecu2 = float.Parse(row["TauxCotizSal2"].ToString());

                ChargeProf = float.Parse(row["ChargeProf"].ToString());
                // The expat percentage is read only when the flag is set, so non-expats keep 0 and
                // skip that reduction.
                _AbatExpat = _expat ? float.Parse(row["AbatExpat"].ToString()) : 0;
                _AbatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                _AbatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                _AbatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                _AbatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                _AbatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                _AbatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                _AbatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                _AbatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                // Cotisation à partir du plafond
                _MontantCotizMax = (row["MonantCotizMax"].ToString() != "0") ? float.Parse(row["MonantCotizMax"].ToString()) : 200000000;
                _MontantCotizMax2 = (row["MonantCotizMax2"].ToString() != "0") ? float.Parse(row["MonantCotizMax2"].ToString()) : 200000000;
            }
            // The two percentages apply one after the other, the second to the already reduced
            // value: 100000 with 10 and 20 gives 90000, then 72000.
            _salaireNet -= _salaireNet * _AbatExpat / 100;
            _salaireNet -= _salaireNet * ChargeProf / 100;
            // The cast drops the fraction. The next step keeps the thousands by integer division
            // and appends "000", so 187650 becomes 187000, and anything under 1000 becomes "0000",
            // which is 0.
            _Tranche100 = (int)(_salaireNet);
            // On arrondit au millier inférieur
            _Tranche100 = int.Parse((_Tranche100 / 1000).ToString() + "000");

            // Counts 0 to 6 select their own column; any other value, negative or above 6, takes
            // AbatCharge7.
            switch (NbrCF)
            {
                case 0: _TauxPreleveSourceChargeFamille = _AbatCharge0;
                    break;
                case 1: _TauxPreleveSourceChargeFamille = _AbatCharge1;
                    break;
                case 2: _TauxPreleveSourceChargeFamille = _AbatCharge2;
                    break;
                case 3: _TauxPreleveSourceChargeFamille = _AbatCharge3;
                    break;
                case 4: _TauxPreleveSourceChargeFamille = _AbatCharge4;
                    break;
                case 5: _TauxPreleveSourceChargeFamille = _AbatCharge5;
                    break;
                case 6: _TauxPreleveSourceChargeFamille = _AbatCharge6;
                    break;
                default: _TauxPreleveSourceChargeFamille = _AbatCharge7;
                    break;
            }
            
            // The product is cast to int before dividing by 100, so 187000 at 10 percent loses
            // 18700 and leaves 168300.
            _Tranche100 -= ((int)(_TauxPreleveSourceChargeFamille * _Tranche100) / 100);
            // The first threshold that is at least the taxable value picks the bracket; anything
            // above SeuilTaux[8] falls into bracket 9.
            int TrancheNB = (_Tranche100 <= SeuilTaux[0]) ? 0 : (_Tranche100 <= SeuilTaux[1]) ? 1 : (_Tranche100 <= SeuilTaux[2]) ? 2 : (_Tranche100 <= SeuilTaux[3]) ? 3 : (_Tranche100 <= SeuilTaux[4]) ? 4 :
                (_Tranche100 <= SeuilTaux[5]) ? 5 : (_Tranche100 <= SeuilTaux[6]) ? 6 : (_Tranche100 <= SeuilTaux[7]) ? 7 : (_Tranche100 <= SeuilTaux[8]) ? 8 : 9;
            // Each fixed amount is the tax already owed on all lower brackets. These amounts are
            // written in code rather than derived from SeuilTaux, so they must change together
            // with the table.
            switch (TrancheNB)
            {
                case 0: estimation = _Tranche100 * TauxTranche[0] / 100;
                    break;
                case 1: estimation = 250 + ((_Tranche100 - SeuilTaux[0]) * TauxTranche[1] / 100);
                    break;
                case 2: estimation = 750 + ((_Tranche100 - SeuilTaux[1]) * TauxTranche[2] / 100);
                    break;
                case 3: estimation = 3750 + ((_Tranche100 - SeuilTaux[2]) * TauxTranche[3] / 100);
                    break;
                case 4: estimation = 10250 + ((_Tranche100 - SeuilTaux[3]) * TauxTranche[4] / 100);
                    break;
                case 5: estimation = 47750 + ((_Tranche100 - SeuilTaux[4]) * TauxTranche[5] / 100);
                    break;
                case 6: estimation = 77750 + ((_Tranche100 - SeuilTaux[5]) * TauxTranche[6] / 100);
                    break;
                case 7: estimation = 173750 + ((_Tranche100 - SeuilTaux[6]) * TauxTranche[7] / 100);
                    break;
                case 8: estimation = 275750 + ((_Tranche100 - SeuilTaux[7]) * TauxTranche[8] / 100);
                    break;
                case 9: estimation = 625750 + ((_Tranche100 - SeuilTaux[8]) * TauxTranche[8] / 100);
                    break;
            }
            return estimation;
        }
        // Calcul Impot du MALI
        public int Estimation_ITSMali(float _salaireNet, int NbrCF, bool _isMarie)
        {
            // Floors the monthly net to a step of 250 and converts it to an annual figure. It then
            // taxes that figure by bracket, removes the family percentage, applies an
            // effective-rate reduction, and returns one twelfth of the result.
            float estimation = 0;
            float _TauxPreleveSourceChargeFamille = 0;
            float ChargeProf = 0;
            float _AbatCharge0 = 0;
            float _AbatCharge1 = 0;
            float _AbatCharge2 = 0;
            float _AbatCharge3 = 0;
            float _AbatCharge4 = 0;
            float _AbatCharge5 = 0;
            float _AbatCharge6 = 0;
            float _AbatCharge7 = 0;
            float _AbatCharge8 = 0;
            float _AbatCharge9 = 0;
            float _AbatCharge10 = 0;
            int j = 0;
            int _Tranche100 = 0;
            int[] SeuilTaux = new int[20];
            int[] TauxTranche = new int[20];
            foreach (DataRow row in mesTauxImp.AsEnumerable())
            {
                SeuilTaux[j] = int.Parse(row[1].ToString());
                TauxTranche[j] = int.Parse(row[2].ToString());
                j++;
            }

            foreach (DataRow row in mesConfig.AsEnumerable())
            {
                _tauxSecu = float.Parse(row["TauxCotizSal"].ToString());
                _tauxSecu2 = float.Parse(row["TauxCotizSal2"].ToString());

                ChargeProf = float.Parse(row["ChargeProf"].ToString());
                float.Parse(row["AbatExpat"].ToString());
                _AbatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                _AbatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                _AbatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                _AbatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                _AbatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                _AbatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                _AbatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                _AbatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                _AbatCharge8 = float.Parse(row["AbatCharge8"].ToString());
                _AbatCharge9 = float.Parse(row["AbatCharge9"].ToString());
                _AbatCharge10 = float.Parse(row["AbatCharge10"].ToString());
                // Cotisation à partir du plafond
                _MontantCotizMax = (row["MonantCotizMax"].ToString() != "0") ? float.Parse(row["MonantCotizMax"].ToString()) : 200000000;
                _MontantCotizMax2 = (row["MonantCotizMax2"].ToString() != "0") ? float.Parse(row["MonantCotizMax2"].ToString()) : 200000000;
            }
            _Tranche100 = (int)(_salaireNet);
            // On arrondit à 250
            float _Tranche0 = _Tranche100 % 1000;
            // The remainder within the thousand is floored to 0, 250, 500 or 750: 187650 leaves
            // 650 and gives 187500, and 187100 gives 187000.
            string _cent = (_Tranche0 >= 750) ? "750" : (_Tranche0 >= 500) ? "500" : (_Tranche0 >= 250) ? "250" : "000";
            _Tranche100 = int.Parse((_Tranche100 / 1000).ToString() + _cent);

//Calcul des Abbatements
// Abbatement charge familiale
            switch (NbrCF)
            {
                // Counts 0 to 9 select their own column; any other value takes AbatCharge10.
                case 0: _TauxPreleveSourceChargeFamille = _AbatCharge0;
                    break;
                case 1: _TauxPreleveSourceChargeFamille = _AbatCharge1;
                    break;
                case 2: _TauxPreleveSourceChargeFamille = _AbatCharge2;
                    break;
                case 3: _TauxPreleveSourceChargeFamille = _AbatCharge3;
                    break;
                case 4: _TauxPreleveSourceChargeFamille = _AbatCharge4;
                    break;
                case 5: _TauxPreleveSourceChargeFamille = _AbatCharge5;
                    break;
                case 6: _TauxPreleveSourceChargeFamille = _AbatCharge6;
                    break;
                case 7: _TauxPreleveSourceChargeFamille = _AbatCharge7;
                    break;
                case 8: _TauxPreleveSourceChargeFamille = _AbatCharge8;
                    break;
                case 9: _TauxPreleveSourceChargeFamille = _AbatCharge9;
                    break;
                default: _TauxPreleveSourceChargeFamille = _AbatCharge10;
                    break;
            }

            // Marriage adds the ChargeProf points to the family percentage instead of reducing the
            // income.
            _TauxPreleveSourceChargeFamille = _isMarie ? _TauxPreleveSourceChargeFamille + ChargeProf : _TauxPreleveSourceChargeFamille;
// Passage au revenu Annuel
            _Tranche100 = _Tranche100 * 12;

// Calcul de l'IUTS sur le revenu fiscal
            int TrancheNB = (_Tranche100 <= SeuilTaux[0]) ? 0 : (_Tranche100 <= SeuilTaux[1]) ? 1 : (_Tranche100 <= SeuilTaux[2]) ? 2 : (_Tranche100 <= SeuilTaux[3]) ? 3 : (_Tranche100 <= SeuilTaux[4]) ? 4 :
                (_Tranche100 <= SeuilTaux[5]) ? 5 : (_Tranche100 <= SeuilTaux[6]) ? 6 : (_Tranche100 <= SeuilTaux[7]) ? 6 : (_Tranche100 <= SeuilTaux[8]) ? 6 : 6;
            // The chain above sends every value beyond SeuilTaux[5] to bracket 6. Only six
            // thresholds and seven rates are therefore used, and bracket 1 carries no fixed amount
            // from bracket 0.
            switch (TrancheNB)
            {
                case 0: estimation = _Tranche100 * TauxTranche[0] / 100;
                    break;
                case 1: estimation = (_Tranche100 - SeuilTaux[0]) * TauxTranche[1] / 100;
                    break;
                case 2: estimation = 21250 + ((_Tranche100 - SeuilTaux[1]) * TauxTranche[2] / 100);
                    break;
                case 3: estimation = 99250 + ((_Tranche100 - SeuilTaux[2]) * TauxTranche[3] / 100);
                    break;
                case 4: estimation = 219250 + ((_Tranche100 - SeuilTaux[3]) * TauxTranche[4] / 100);
                    break;
                case 5: estimation = 387250 + ((_Tranche100 - SeuilTaux[4]) * TauxTranche[5] / 100);
                    break;
                case 6: estimation = 761250 + ((_Tranche100 - SeuilTaux[5]) * TauxTranche[6] / 100);
                    break;
            }
            // The family percentage comes off the tax itself: 240000 at 15 percent leaves 204000.
            estimation = estimation - (estimation * (_TauxPreleveSourceChargeFamille / 100));
// Calcul periodicité
            float _plafondCalcul = estimation / _Tranche100;
            // The effective rate is lowered by 0.02 before the tax is rescaled.
            float _plafondReduc = _plafondCalcul - 0.02f;
            // Scaling by (rate minus 0.02) over rate equals taking 2 percent of the annual base
            // off the tax. For a base of 2400000 and a tax of 240000, the rate 0.1 gives a factor
            // of 0.8 and a tax of 192000. A zero tax gives a factor of 0, which also covers a zero
            // base, where the division yields NaN.
            _plafondCalcul = (estimation != 0) ? _plafondReduc / _plafondCalcul : 0;
            estimation = _plafondCalcul * estimation;
            // The annual tax is brought back to a monthly amount, and the cast to int drops the
            // fraction.
            estimation = estimation / 12;
            return (int)estimation;
        }
// Calcul Impot du BURKINA
        public int Estimation_IUTSBF(float _salaireAbat, int NbrCF, float _salaireBaz)
        {
            // Takes three capped deductions and the professional percentage from the salary,
            // floors the result to the hundred, taxes it by bracket, and removes the family
            // percentage from the tax.
            float estimation = 0;
            float _TauxPreleveSourceChargeFamille = 0;
            float ChargeProf = 0;
            float _AbatExpat = 0;
            float _AbatCharge0 = 0;
            float _AbatCharge1 = 0;
            float _AbatCharge2 = 0;
            float _AbatCharge3 = 0;
            float _AbatCharge4 = 0;
            float _AbatCharge5 = 0;
            float _AbatCharge6 = 0;
            float _AbatCharge7 = 0;
            int _Tranche100 = 0;
            int j = 0;
            int[] SeuilTaux = new int[20];
            int[] TauxTranche = new int[20];
            foreach (DataRow row in mesTauxImp.AsEnumerable())
            {
                SeuilTaux[j] = int.Parse(row[1].ToString());
                TauxTranche[j] = int.Parse(row[2].ToString());
                j++;
            }

            foreach (DataRow row in mesConfig.AsEnumerable())
            {
                _tauxSecu = float.Parse(row["TauxCotizSal"].ToString());
                _tauxSecu2 = float.Parse(row["TauxCotizSal2"].ToString());

                ChargeProf = float.Parse(row["ChargeProf"].ToString());
                _AbatExpat = float.Parse(row["AbatExpat"].ToString());
                _AbatCharge0 = float.Parse(row["AbatCharge0"].ToString());
                _AbatCharge1 = float.Parse(row["AbatCharge1"].ToString());
                _AbatCharge2 = float.Parse(row["AbatCharge2"].ToString());
                _AbatCharge3 = float.Parse(row["AbatCharge3"].ToString());
                _AbatCharge4 = float.Parse(row["AbatCharge4"].ToString());
                _AbatCharge5 = float.Parse(row["AbatCharge5"].ToString());
                _AbatCharge6 = float.Parse(row["AbatCharge6"].ToString());
                _AbatCharge7 = float.Parse(row["AbatCharge7"].ToString());
                // Cotisation à partir du plafond
                _MontantCotizMax = (row["MonantCotizMax"].ToString() != "0") ? float.Parse(row["MonantCotizMax"].ToString()) : 200000000;
                _MontantCotizMax2 = (row["MonantCotizMax2"].ToString() != "0") ? float.Parse(row["MonantCotizMax2"].ToString()) : 200000000;
            }

            // All three deductions are computed from the same starting salary before any of them
            // is subtracted. At 1000000 with AbatExpat at 10 they come to 50000, 20000 and 30000
            // after their caps, 100000 in all.
            float _ImpInterTrimestr = _salaireAbat * _AbatExpat / 100;
            _ImpInterTrimestr = (_ImpInterTrimestr > 50000) ? 50000 : _ImpInterTrimestr;
            float _ImpInterHabit = _salaireAbat * 5 / 100;
            _ImpInterHabit = (_ImpInterHabit > 20000) ? 20000 : _ImpInterHabit;
            float _ImpAnnuel = _salaireAbat * 5 / 100;
            _ImpAnnuel = (_ImpAnnuel > 30000) ? 30000 : _ImpAnnuel;
            
            _salaireAbat -= _ImpInterTrimestr;
            _salaireAbat -= _ImpInterHabit;
            _salaireAbat -= _ImpAnnuel;
            // This percentage is taken from _salaireBaz and not from the reduced value, so callers
            // may pass a different base for it.
            _salaireAbat -= _salaireBaz * ChargeProf / 100;

            _Tranche100 = (int)(_salaireAbat);
            // On arrondit à 100
            float _Tranche0 = _Tranche100 % 1000;
            // The remainder is rounded down to the hundred, so 187650 gives 187600, while
            // 187050 gives 187000.
            string _cent = (_Tranche0 >= 100) ? ((int)_Tranche0 / 100 * 100).ToString() : "000";
            // Values under 1000 still parse correctly, because a leading "0" before the hundreds
            // is harmless: 650 becomes "0600", which is 600.
            _Tranche100 = int.Parse((_Tranche100 / 1000).ToString() + _cent);

            switch (NbrCF)
            {
                // Counts 0 to 6 select their own column; any other value takes AbatCharge7.
                case 0: _TauxPreleveSourceChargeFamille = _AbatCharge0;
                    break;
                case 1: _TauxPreleveSourceChargeFamille = _AbatCharge1;
                    break;
                case 2: _TauxPreleveSourceChargeFamille = _AbatCharge2;
                    break;
                case 3: _TauxPreleveSourceChargeFamille = _AbatCharge3;
                    break;
                case 4: _TauxPreleveSourceChargeFamille = _AbatCharge4;
                    break;
                case 5: _TauxPreleveSourceChargeFamille = _AbatCharge5;
                    break;
                case 6: _TauxPreleveSourceChargeFamille = _AbatCharge6;
                    break;
                default: _TauxPreleveSourceChargeFamille = _AbatCharge7;
                    break;
            }            
            // Values above SeuilTaux[7] land in bracket 8 whether or not they pass SeuilTaux[8],
            // so bracket 8 has no upper bound.
            int TrancheNB = (_Tranche100 <= SeuilTaux[0]) ? 0 : (_Tranche100 <= SeuilTaux[1]) ? 1 : (_Tranche100 <= SeuilTaux[2]) ? 2 : (_Tranche100 <= SeuilTaux[3]) ? 3 : (_Tranche100 <= SeuilTaux[4]) ? 4 :
                (_Tranche100 <= SeuilTaux[5]) ? 5 : (_Tranche100 <= SeuilTaux[6]) ? 6 : (_Tranche100 <= SeuilTaux[7]) ? 7 : (_Tranche100 <= SeuilTaux[8]) ? 8 : 8;
            // The fixed amounts are cumulative tax on the lower brackets, written in code, and
            // must follow any change to SeuilTaux or TauxTranche.
            switch (TrancheNB)
            {
                case 0: estimation = _Tranche100 * TauxTranche[0] / 100;
                    break;
                case 1: estimation = 200 + ((_Tranche100 - SeuilTaux[0]) * TauxTranche[1] / 100);
                    break;
                case 2: estimation = 700 + ((_Tranche100 - SeuilTaux[1]) * TauxTranche[2] / 100);
                    break;
                case 3: estimation = 1700 + ((_Tranche100 - SeuilTaux[2]) * TauxTranche[3] / 100);
                    break;
                case 4: estimation = 5100 + ((_Tranche100 - SeuilTaux[3]) * TauxTranche[4] / 100);
                    break;
                case 5: estimation = 10800 + ((_Tranche100 - SeuilTaux[4]) * TauxTranche[5] / 100);
                    break;
                case 6: estimation = 19200 + ((_Tranche100 - SeuilTaux[5]) * TauxTranche[6] / 100);
                    break;
                case 7: estimation = 31200 + ((_Tranche100 - SeuilTaux[6]) * TauxTranche[7] / 100);
                    break;
                case 8: estimation = 52800 + ((_Tranche100 - SeuilTaux[7]) * TauxTranche[8] / 100);
                    break;
            }
            // The family percentage reduces the computed tax, not the taxable income.
            estimation -= (estimation * (_TauxPreleveSourceChargeFamille / 100));
            return (int)estimation;
        }
#endregion

        public float NetToBrut(float _snet, int _nbrC, bool _isexpat, float _tauxCotiz)
        {
            // Finds the tax that, added to the net, is itself the tax on that sum. It then divides
            // by the share left after employee contributions, with a ceiling on the contribution
            // base.
            int imp = 0;
            int lastimp = 0;
            float Sb = 0;
            // Up to 101 passes. For example, if the tax on 100000 were 5000, on 105000 were 5500,
            // and on 105500 again 5500, the loop would stop on the third pass with a tax of 5500.
            for (int j = 0; j <= 100;j++)
            {
                // Only an exact country name runs an estimator. With no match the tax stays 0, the
                // loop exits on its first pass, and the shared rate and ceiling fields keep
                // whatever an earlier call left in them.
                if (_lePays == "Niger") imp = Estimation_IUTSDUNET(_snet + imp, _nbrC, _isexpat);
                if (_lePays == "Mali") imp = Estimation_ITSMali(_snet + imp, _nbrC, _isexpat);
                if (_lePays == "Burkina") imp = Estimation_IUTSBF(_snet + imp, _nbrC, (_snet + imp));
                if (imp == lastimp)break;
                lastimp = imp;
            }
            // A zero or negative rate argument falls back to the configured TauxCotizSal, and
            // TauxCotizSal2 is always added on top.
            _tauxCotiz = (_tauxCotiz > 0) ? _tauxCotiz : _tauxSecu;
            _tauxCotiz += _tauxSecu2;
            // Gross is net plus tax divided by the share left after contributions; at 10 percent,
            // 90000 gives 90000 * 100 / 90 = 100000.
            Sb = ((_snet + imp) * 100) / (100.0f - _tauxCotiz);
            // Cotisation à partir du plafond
            if (Sb > _MontantCotizMax)
            {
                // Above the ceiling, contributions are charged on the ceiling only: with a 500000
                // ceiling at 10 percent, net plus tax of 600000 gives 650000 instead of 666667.
                Sb = _snet + imp + (_MontantCotizMax * _tauxCotiz / 100);
            }
            return Sb;
        }
    }
}
