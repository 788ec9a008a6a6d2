/*
 * Computes payroll tax amounts under several bracket schemes for the Cloture window, plus small
 * parsing and numbering helpers. Each tax method reads bracket rows from mesTauxImp and settings
 * from mesConfig. It reduces the taxable figure by percentage or fixed deductions, picks a
 * bracket, and returns the amount as an int value, even where the declared type is float. Most
 * methods write the base and a rate or part count into one of four box sets chosen by a _codBase
 * index from 0 to 3, and Calcul_IR_CG and Calcul_IRPP_RCA both set the shared _abatPro field. The
 * rows must be loaded first, since empty tables leave every setting and limit at 0.
 */
namespace Salaire_
{
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Logique d'interaction pour Cloture.xaml
    /// </summary>
    public partial class Cloture
    {

        /****************************************
         * FONNCTION LIEE A LES IMPOTS
         ***************************************/

        /// <summary>
        /// CALCUL IR bareme progrissif generale Congo Brazza
        /// </summary>
        public float Calcul_IR_CG(float imposableBrut, int nbr_charge, bool isMarie, int _codBase)
        {
             // Works out a monthly amount by the parts method. The base is cut by two percentages,
             // annualised and divided by a part count from the settings. It then goes through the
             // cumulative bracket table, is brought back to a month and is multiplied by the same
             // part count. Everything after the locals is inside the try, so a parse failure, a
             // missing column or too many rate rows shows a message box, and the method returns 0
             // when the failure comes before the final amount is stored.
             float _temp = 0F;
             float _impotAnnuel = 0F;
            float impotMensuel = 0F;

            try
            {
                float _chargeProf = 0F;
                float _cumulTranche = 0F;
                float _nbExpat = 0F;
                float _AbatCharge0 = 0F;
                float _AbatCharge1 = 0F;
                float _AbatCharge2 = 0F;
                float _AbatCharge3 = 0F;
                float _AbatCharge4 = 0F;
                float _AbatCharge5 = 0F;
                float _AbatCharge6 = 0F;
                float _AbatCharge7 = 0F;
                float _AbatCharge8 = 0F;
                float _AbatCharge9 = 0F;
                float _AbatCharge10 = 0F;

                int _tj = 0;
                // Each table has twenty slots, so a twenty-first row in mesTauxImp throws
                // IndexOutOfRangeException, which the catch turns into a message. Unfilled slots
                // stay 0, so a positive _temp that no filled limit holds falls through to tranche
                // 9.
                var tab_taux = new float[20];
                var tab_limite = new float[20];

                //RECDUPERATION DES CHARGES
                foreach (DataRow dr in mesTauxImp.AsEnumerable())
                {
                    // Column 1 is read as the upper limit and column 2 as the rate in percent.
                    // Rows are taken in table order, so they must be sorted by ascending limit for
                    // the bracket search below to pick the right tranche.
                    tab_limite[_tj] = float.Parse(dr[1].ToString());
                    tab_taux[_tj] = float.Parse(dr[2].ToString());
                    _tj++;
                }
                // Every row overwrites the same variables, so only the last row of mesConfig
                // counts; with no rows every setting stays 0.
                foreach (DataRow dr in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(dr["ChargeProf"].ToString());
                    _nbExpat = float.Parse(dr["AbatExpat"].ToString());
                    _AbatCharge0 = float.Parse(dr["AbatCharge0"].ToString());
                    _AbatCharge1 = float.Parse(dr["AbatCharge1"].ToString());
                    _AbatCharge2 = float.Parse(dr["AbatCharge2"].ToString());
                    _AbatCharge3 = float.Parse(dr["AbatCharge3"].ToString());
                    _AbatCharge4 = float.Parse(dr["AbatCharge4"].ToString());
                    _AbatCharge5 = float.Parse(dr["AbatCharge5"].ToString());
                    _AbatCharge6 = float.Parse(dr["AbatCharge6"].ToString());
                    _AbatCharge7 = float.Parse(dr["AbatCharge7"].ToString());
                    _AbatCharge8 = float.Parse(dr["AbatCharge8"].ToString());
                    _AbatCharge9 = float.Parse(dr["AbatCharge9"].ToString());
                    _AbatCharge10 = float.Parse(dr["AbatCharge10"].ToString());
                }

                //NBRE DE CHARGES
                nbr_charge += (isMarie) ? 1 : 0;

                // nbr_charge was raised by one for a spouse just above; it is a by-value copy, so
                // the caller's count is unchanged. Counts 0 to 10 pick AbatCharge0 to
                // AbatCharge10, and any other count, negative included, falls back to
                // AbatCharge10. Example: married with 2 charges gives 3, so _AbatCharge3 becomes
                // the part count used both to split and to rebuild the tax.
                var _abatPro_ = (nbr_charge == 10) ? _AbatCharge10 : (nbr_charge == 9)
                    ? _AbatCharge9 : (nbr_charge == 8)
                    ? _AbatCharge8 : (nbr_charge == 7)
                    ? _AbatCharge7 : (nbr_charge == 6)
                    ? _AbatCharge6 : (nbr_charge == 5)
                    ? _AbatCharge5 : (nbr_charge == 4)
                    ? _AbatCharge4 : (nbr_charge == 3)
                    ? _AbatCharge3 : (nbr_charge == 2)
                    ? _AbatCharge2 :
                    (nbr_charge == 1) ? _AbatCharge1 : (nbr_charge == 0) ? _AbatCharge0 : _AbatCharge10;

                //*******CALCUL******
                //ABATTEMENT CET TAUX
                _abatPro = (((imposableBrut*_chargeProf)/100));
                // The _abatPro field above is taken from the gross before this line reduces
                // imposableBrut, so the two steps must stay in this order. Example: 500000 with
                // ChargeProf 20 gives _abatPro 100000 and a base of 400000; AbatExpat 10 then cuts
                // it to 360000.
                imposableBrut = imposableBrut * (100 - _chargeProf) / 100;
                imposableBrut = (float) (imposableBrut*((100 - _nbExpat)/100));

                //*******CALCUL******
                switch (_codBase)
                {
                    // _codBase 0 to 3 chooses which of the four base boxes shows the reduced
                    // monthly base; any other value updates no box, but the calculation carries
                    // on.
                    case 0:
                        tbBaseImpot.Text = imposableBrut.ToString();
                        break;
                    case 1:
                        tbBaseImpot2.Text = imposableBrut.ToString();
                        break;
                    case 2:
                        tbBaseImpot3.Text = imposableBrut.ToString();
                        break;
                    case 3:
                        tbBaseImpot4.Text = imposableBrut.ToString();
                        break;
                }

                // The monthly base is annualised and then divided by the part count. With 360000
                // and 3 parts, _temp = 4320000 / 3 = 1440000. A part count of 0 gives infinity
                // under float division instead of an exception, and that lands in tranche 9.
                _temp = imposableBrut*12;
                _temp /= _abatPro_;

                //*******IMPOT ANNUELLE
                var tranche = (_temp <= tab_limite[0])
                    ? 0
                    : (_temp <= tab_limite[1])
                        ? 1
                        : (_temp <= tab_limite[2])
                            ? 2
                            : (_temp <= tab_limite[3])
                                ? 3
                                : (_temp <= tab_limite[4])
                                    ? 4
                                    : (_temp <= tab_limite[5])
                                        ? 5
                                        : (_temp <= tab_limite[6])
                                            ? 6
                                            : (_temp <= tab_limite[7])
                                                ? 7
                                                : (_temp <= tab_limite[8])
                                                    ? 8
                                                    : 9;
                // tranche is the first index k from 0 to 8 with _temp <= tab_limite[k], else 9, so
                // only the first ten rows take part. Each case adds the full tax of every lower
                // bracket (width times rate / 100) and then the part of _temp above the previous
                // limit at its own rate. Example with limits 100 and 200 and rates 1 and 10: _temp
                // 150 gives tranche 1, a cumul of 100 * 1 / 100 = 1, plus (150 - 100) * 10 / 100 =
                // 5, for a total of 6.
                switch (tranche)
                {
                    case 0:
                        // The first bracket starts at zero, so the whole _temp is taxed at
                        // tab_taux[0].
                        _impotAnnuel = (_temp*tab_taux[0])/100;
                        break;
                    case 1:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100;
                        _impotAnnuel = (float) (_cumulTranche + (((_temp - tab_limite[0])*tab_taux[1])/100));
                        break;
                    case 2:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[1])*tab_taux[2])/100;
                        break;
                    case 3:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[2])*tab_taux[3])/100;
                        break;
                    case 4:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100 + (tab_limite[3] - tab_limite[2])*
                                tab_taux[3]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[3])*tab_taux[4])/100;
                        break;
                    case 5:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100 + (tab_limite[3] - tab_limite[2])*
                                tab_taux[3]/100 + (tab_limite[4] - tab_limite[3])*tab_taux[4]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[4])*tab_taux[5])/100;
                        break;
                    case 6:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100 + (tab_limite[3] - tab_limite[2])*
                                tab_taux[3]/100 + (tab_limite[4] - tab_limite[3])*tab_taux[4]/100 + (tab_limite[5] -
                                                                                                     tab_limite[4])*
                                tab_taux[5]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[5])*tab_taux[6])/100;
                        break;
                    case 7:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100 + (tab_limite[3] - tab_limite[2])*
                                tab_taux[3]/100 + (tab_limite[4] - tab_limite[3])*tab_taux[4]/100 + (tab_limite[5] -
                                                                                                     tab_limite[4])*
                                tab_taux[5]/100 + (tab_limite[6] - tab_limite[5])*tab_taux[6]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[6])*tab_taux[7])/100;
                        break;
                    case 8:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100 + (tab_limite[3] - tab_limite[2])*
                                tab_taux[3]/100 + (tab_limite[4] - tab_limite[3])*tab_taux[4]/100 + (tab_limite[5] -
                                                                                                     tab_limite[4])*
                                tab_taux[5]/100 + (tab_limite[6] - tab_limite[5])*tab_taux[6]/100 + (tab_limite[7] -
                                                                                                     tab_limite[6])*
                                tab_taux[7]/100;
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[7])*tab_taux[8])/100;
                        break;
                    case 9:
                        _cumulTranche = (tab_limite[0] - 0)*tab_taux[0]/100 + (tab_limite[1] - tab_limite[0])*tab_taux[1]/100 +
                                (tab_limite[2] - tab_limite[1])*tab_taux[2]/100 + (tab_limite[3] - tab_limite[2])*
                                tab_taux[3]/100 + (tab_limite[4] - tab_limite[3])*tab_taux[4]/100 + (tab_limite[5] -
                                                                                                     tab_limite[4])*
                                tab_taux[5]/100 + (tab_limite[6] - tab_limite[5])*tab_taux[6]/100 + (tab_limite[7] -
                                                                                                     tab_limite[6])*
                                tab_taux[7]/100 + (tab_limite[8] - tab_limite[7])*tab_taux[8]/100;
                        // Tranche 9 is open-ended: the excess over tab_limite[8] is taxed at
                        // tab_taux[9], and tab_limite[9] is never compared.
                        _impotAnnuel = _cumulTranche + ((_temp - tab_limite[8])*tab_taux[9])/100;
                        break;
                }
                //RECUPERATION IMPOT MENSUELLE
                _impotAnnuel /= 12;
                // The annual tax on one part becomes a monthly figure and is scaled back by the
                // part count, which undoes the split made before the bracket search. Continuing
                // the example, 6 on one part with 3 parts gives 6 / 12 * 3 = 1.5.
                _impotAnnuel *= _abatPro_;

                impotMensuel = _impotAnnuel;

                //SORTIR
                tbTauxAbatCharge.Text = _abatPro_.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The float is truncated toward zero to an int and widened back to the declared float,
            // so 1.5 is returned as 1.
            return (int) impotMensuel;
        }
        /// <summary>
        /// CALCUL IR bareme progrissif Territoire Douane
        /// </summary>
        public float Calcul_IR_TD(float imposableBrut, int nbr_charge, bool isMarie, int _codBase)
        {
            // Computes an amount straight from imposableBrut, with no percentage deduction applied
            // here. Below 150000 it takes a flat 10.5 percent. Above 300000 it applies a rate
            // minus an offset, with the offset scaled by the part count. In between, it writes a
            // red notice into the observation box. Failures inside the try show a message box, and
            // 0 is returned.
            float _temp = 0F;
            float _impotAnnuel = 0F;
            float impotMensuel = 0F;

            try
            {
                float _ChargeProfCGI = 0F;
                float _NombreExpatCGI = 0F;
                float _AbattementPlancherCGI = 0F;
                float _AbattementCalVilleCGI = 0F, _AbattementCalCampagneCGI = 0F;
                float _AbattementCharge1CGI = 0F;
                float _AbattementCharge2CGI = 0F;
                float _AbattementCharge3CGI = 0F;
                float _AbattementCharge4CGI = 0F;
                float _AbattementCharge5CGI = 0F;
                float _AbattementCharge6CGI = 0F;
                float _AbattementCharge7CGI = 0F;
                float _AbattementCharge8CGI = 0F;

                int _tj = 0;
                var tab_taux = new float[20];
                var tab_limite = new float[20];

                //RECDUPERATION DES CHARGES
                foreach (DataRow dr in mesTauxImp.AsEnumerable())
                {
                    // Here column 1 goes into tab_taux and column 2 into tab_limite. A
                    // twenty-first row throws, and the catch below reports it.
                    tab_taux[_tj] = float.Parse(dr[1].ToString());
                    tab_limite[_tj] = float.Parse(dr[2].ToString());
                    _tj++;
                }
                // The last row wins. AbatCharge0 to AbatCharge10 map in order onto the eleven
                // local part values, so AbatCharge1 feeds _AbattementCalVilleCGI and AbatCharge3
                // feeds _AbattementCharge1CGI.
                foreach (DataRow dr in mesConfig.AsEnumerable())
                {
                    _ChargeProfCGI = float.Parse(dr["ChargeProf"].ToString());
                    _NombreExpatCGI = float.Parse(dr["AbatExpat"].ToString());
                    _AbattementPlancherCGI = float.Parse(dr["AbatCharge0"].ToString());
                    _AbattementCalVilleCGI = float.Parse(dr["AbatCharge1"].ToString());
                    _AbattementCalCampagneCGI = float.Parse(dr["AbatCharge2"].ToString());   
                     _AbattementCharge1CGI = float.Parse(dr["AbatCharge3"].ToString());
                    _AbattementCharge2CGI = float.Parse(dr["AbatCharge4"].ToString());
                    _AbattementCharge3CGI = float.Parse(dr["AbatCharge5"].ToString());
                    _AbattementCharge4CGI = float.Parse(dr["AbatCharge6"].ToString());
                    _AbattementCharge5CGI = float.Parse(dr["AbatCharge7"].ToString());
                    _AbattementCharge6CGI = float.Parse(dr["AbatCharge8"].ToString());
                    _AbattementCharge7CGI = float.Parse(dr["AbatCharge9"].ToString());
                    _AbattementCharge8CGI = float.Parse(dr["AbatCharge10"].ToString());
                }

                // The count is nbr_charge plus one when married. Counts 0 to 10 select the
                // matching AbatCharge column, and any other count gives 0.5 per charge. Example:
                // married with 2 charges gives 3 and selects the AbatCharge3 value; a single
                // person with 12 charges gets 0.5 * 12 = 6.
                var _AbatCharge = ( isMarie ? nbr_charge + 1 : nbr_charge) == 10 ? _AbattementCharge8CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 9)
                                      ? _AbattementCharge7CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 8)
                                      ? _AbattementCharge6CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 7)
                                      ? _AbattementCharge5CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 6)
                                      ? _AbattementCharge4CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 5)
                                      ? _AbattementCharge3CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 4)
                                      ? _AbattementCharge2CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 3)
                                      ? _AbattementCharge1CGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 2)
                                      ? _AbattementCalCampagneCGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 1)
                                      ? _AbattementCalVilleCGI : (( isMarie ? nbr_charge + 1 : nbr_charge) == 0) ? _AbattementPlancherCGI : (float)(0.5 * ( isMarie ? nbr_charge + 1 : nbr_charge));

                //*******CALCUL******
                switch (_codBase)
                {
                    // _codBase 0 to 3 picks the box that shows imposableBrut unchanged; other
                    // values update none.
                    case 0:
                        tbBaseImpot.Text = imposableBrut.ToString();
                        break;
                    case 1:
                        tbBaseImpot2.Text = imposableBrut.ToString();
                        break;
                    case 2:
                        tbBaseImpot3.Text = imposableBrut.ToString();
                        break;
                    case 3:
                        tbBaseImpot4.Text = imposableBrut.ToString();
                        break;
                }

                _temp = imposableBrut; 
                // Below 150000 the amount is a flat 10.5 percent of the base and the part count
                // plays no role: 100000 gives 10500.
                if (_temp < 150000)
                {
                    _impotAnnuel = (_temp*10.5f)/100;
                }
                else if (_temp <= 300000)
                {
                    _impotAnnuel = _temp;
                    // The current observation text is kept after the notice, so each call in this
                    // range prepends it again; the box is also turned red.
                    tbObservation.Text = "CORRIGEZ L'IRPP AVEC LE BAREME !!! + " + tbObservation.Text;
                    tbObservation.Foreground = Brushes.Red;
                }
                else
                {
                    // Above 300000 the base is split per part only to choose the band. A zero part
                    // count gives infinity here, which lands in band 8.
                    var vTempSalaire = _temp/_AbatCharge;

                    float _ts, _to;
                    _ts = 0;
                    _to = 0;

                    // _ttc is the first band whose upper bound holds vTempSalaire, or 8 beyond
                    // 833472. Bands 0 and 1 are refined below through _tt_, while the other bands
                    // set the rate _ts and offset _to directly.
                    int _ttc = vTempSalaire <= 83888
                        ? 0
                        : vTempSalaire <= 84722
                            ? 1
                            : vTempSalaire <= 111249
                                ? 2
                                : vTempSalaire <= 139027
                                    ? 3
                                    : vTempSalaire <= 208472
                                        ? 4
                                        : vTempSalaire <= 277916
                                            ? 5
                                            : vTempSalaire <= 416786
                                                ? 6
                                                : vTempSalaire <= 833472 ? 7 : 8;
                    var _tt_ = -1;
                    switch (_ttc)
                    {
                        case 0:
                            // Band 0 has four sub-bands, each raising _ts by 0.0015 and _to by
                            // 12.5. Values above 83749 and up to 83888 take sub-band 3, and
                            // anything at or below 83472 takes sub-band 0.
                            _tt_ = vTempSalaire <= 83472 ? 0 : vTempSalaire <= 83611 ? 1 : vTempSalaire <= 83749 ? 2 : 3;
                            switch (_tt_)
                            {
                                case 0:
                                    _ts = (float) 0.111;
                                    _to = 1125;
                                    break;
                                case 1:
                                    _ts = (float) 0.1125;
                                    _to = 1137.5f;
                                    break;
                                case 2:
                                    _ts = (float) 0.114;
                                    _to = 1150;
                                    break;
                                case 3:
                                    _ts = (float) 0.1155;
                                    _to = 1162.5f;
                                    break;
                            }
                            break;
                        case 1:
                            // Band 1 covers values above 83888 and up to 84722 in six sub-bands.
                            // They continue the same 0.0015 and 12.5 steps from where band 0
                            // stops, starting at 0.117 and 1175.
                            _tt_ = (vTempSalaire <= 84027)
                                ? 0
                                : (vTempSalaire <= 84166)
                                    ? 1
                                    : (vTempSalaire <= 84305) ? 2 : (vTempSalaire <= 84444) ? 3 : (vTempSalaire <= 84583) ? 4 : 5;
                            switch (_tt_)
                            {
                                case 0:
                                    _ts = (float) 0.117;
                                    _to = 1175;
                                    break;
                                case 1:
                                    _ts = (float) 0.1185;
                                    _to = 1187.5f;
                                    break;
                                case 2:
                                    _ts = (float) 0.12;
                                    _to = 1200;
                                    break;
                                case 3:
                                    _ts = (float) 0.1215;
                                    _to = 1212.5f;
                                    break;
                                case 4:
                                    _ts = (float) 0.123;
                                    _to = 1225;
                                    break;
                                case 5:
                                    _ts = (float) 0.1245;
                                    _to = 1237.5f;
                                    break;
                            }
                            break;
                        case 2:
                            _ts = (float) 0.126;
                            _to = 1250;
                            break;
                        case 3:
                            _ts = (float) 0.156;
                            _to = (float) 4583.33;
                            break;
                        case 4:
                            _ts = (float) 0.216;
                            _to = (float) 12916.66;
                            break;
                        case 5:
                            _ts = (float) 0.246;
                            _to = (float) 19166.66;
                            break;
                        case 6:
                            _ts = (float) 0.276;
                            _to = 27500;
                            break;
                        case 7:
                            _ts = (float) 0.306;
                            _to = 40000;
                            break;
                        case 8:
                            _ts = (float) 0.366;
                            _to = 90000;
                            break;
                    }
                    // The rate applies to the whole base and the offset is multiplied by the part
                    // count. Example: base 400000 with 2 parts gives vTempSalaire 200000, which is
                    // band 4, so 0.216 * 400000 - 12916.66 * 2 = 60566.68.
                    _impotAnnuel = (_ts*_temp) - (_to*_AbatCharge);
                }
                // These boxes are written after every branch, including the flat-rate one where
                // the part count did not enter the amount; the count box shows _chargeSen followed
                // by the part count.
                tbTauxAbatCharge.Text = _AbatCharge.ToString(); 
                tbNbrCharge.Text = _chargeSen + " | " + _AbatCharge;
                //RECUPERATION IMPOT MENSUELLE
                impotMensuel = (int)_impotAnnuel; 
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The amount has already been truncated once to an int, so 60566.68 is returned as
            // 60566. Nothing divides it by 12, so it is on the same period as imposableBrut.
            return (int)impotMensuel;
        }

        /// <summary>
        /// CONGO BRAZZA ITS-CNSSWORD 
        /// </summary>
        public int Calcul_ITS_MR(float _salaireImp, int _codBase)
        {
            // Taxes the amount above the first table limit at a single rate picked by band, then
            // subtracts a fixed setting in the two top bands. There is no try here, so a bad
            // number, a missing column or more than twenty rate rows throws to the caller.
            float vTemp = 0;
            float vImpot = 0;
            float _chargeProf = 0F;
            float _nbExpat = 0F;
            float _AbatCharge = 0F;

            //INITIALISATION DES TABLEAUX AVEC LES DONNEES DE LA BASE
            int _tj = 0;
            // Limits are parsed with int.Parse, so a stored limit with a fractional part throws
            // FormatException.
            var tabLimite = new int[20];
            var _tabTaux = new float[20];
            foreach (DataRow dr in mesTauxImp.AsEnumerable())
            {
                tabLimite[_tj] = int.Parse(dr[1].ToString());
                _tabTaux[_tj] = float.Parse(dr[2].ToString());
                _tj++;
            }
            // The last row wins. ChargeProf and AbatExpat are used below as amounts subtracted
            // from the tax, not as percentages.
            foreach (DataRow dr in mesConfig.AsEnumerable())
            {
                _chargeProf = float.Parse(dr["ChargeProf"].ToString());
                _nbExpat = float.Parse(dr["AbatExpat"].ToString());
                _AbatCharge = float.Parse(dr["AbatCharge0"].ToString());
            }

            //CALCUL SUBTANCE
            vTemp = _salaireImp - _AbatCharge;

            // vTemp is the salary minus tabLimite[0], floored at 0. This excess is both the
            // displayed base and the amount taxed below.
            vTemp = _salaireImp - (tabLimite[0]);
            vTemp = (vTemp <= 0) ? 0 : vTemp;
            float _taux = 0F;
            // The band compares the excess vTemp, not the salary, with tabLimite[1] and
            // tabLimite[2], and the whole excess is taxed at that band's single rate rather than
            // bracket by bracket. Example with limits 50000, 100000 and 500000 and rates 0, 10, 20
            // and 30: a salary of 600000 gives vTemp 550000, band 3, and 165000 minus AbatExpat.
            int _cas = vTemp <= 0 ? 0 : vTemp <= tabLimite[1] ? 1 : vTemp <= tabLimite[2] ? 2 : 3;
            // Band 0 is reached only when vTemp is 0, so this default gives 0 whatever _tabTaux[0]
            // holds.
            vImpot = (vTemp * _tabTaux[0]) / 100;
            _taux = _tabTaux[0];
            switch (_cas)
            {
                case 1:
                    vImpot = (vTemp * _tabTaux[1]) / 100;
                    _taux = _tabTaux[1];
                    break;
                case 2:
                    vImpot = (vTemp * _tabTaux[2]) / 100;
                    // No floor follows, so the returned amount is negative when the subtracted
                    // setting exceeds the product.
                    vImpot -= _chargeProf;
                    _taux = _tabTaux[2];
                    break;
                case 3:
                    vImpot = (vTemp * _tabTaux[3]) / 100;
                    vImpot -= _nbExpat;
                    _taux = _tabTaux[3];
                    break;
            }

            // _codBase 0 to 3 picks which base and rate boxes receive the excess and the band
            // rate; other values update nothing.
            switch (_codBase)
            {
                case 0:
                    tbBaseImpot.Text = vTemp.ToString();
                    tbTauxAbatCharge.Text = _taux.ToString(); break;
                case 1:
                    tbBaseImpot2.Text = vTemp.ToString();
                    tbTauxAbatCharge2.Text = _taux.ToString(); break;
                case 2:
                    tbBaseImpot3.Text = vTemp.ToString();
                    tbTauxAbatCharge3.Text = _taux.ToString(); break;
                case 3:
                    tbBaseImpot4.Text = vTemp.ToString();
                    tbTauxAbatCharge4.Text = _taux.ToString(); break;
            }
            // Truncation is toward zero, so 165000.7 becomes 165000 and -0.5 becomes 0.
            return (int)vImpot; 
        }

        
        /// <summary>
        /// COTE D'IVOIRE CAL CNSS & ITS
        /// </summary>
        public int Calcul_ITSorCN_CI(float _salaireImp, bool isITSnotCN, int _codBase)
        {
            // Computes either a flat 1.5 percent or a progressive amount on the salary reduced by
            // ChargeProf percent, chosen by isITSnotCN. There is no try, so parse errors, and in
            // the progressive branch a twenty-first rate row, reach the caller.
            float temp = 0, temp_, vBase = 0;
            float _chargeProf = 0F;

            int _tj = 0;
            var tabLimite = new int[20];
            var taux = new float[20];

            //CATEGORIE DES CONFIGURATIONS
            foreach (DataRow dr in mesConfig.AsEnumerable())
            {
                // Only ChargeProf is needed here. The last row wins, and with no rows it stays 0,
                // so the base equals the salary.
                _chargeProf = float.Parse(dr["ChargeProf"].ToString());
            }

            // The base is cut by ChargeProf percent and passed through float_to_int as a string,
            // then float.Parse, before use. Example: 250000 with ChargeProf 20 gives 200000.
            var _salaireBase = (_salaireImp * ((100 - _chargeProf) / 100));
            _salaireBase = (float)(float.Parse(float_to_int(_salaireBase)));
            
            //CALCUL ITS 
            if (isITSnotCN)
            {
               // The flat branch ignores both the rate table and _codBase and writes to the first
               // base and rate boxes. Example: a base of 200000 gives 3000.
               temp = _salaireBase * 1.5f / 100;

                tbBaseImpot.Text = _salaireBase.ToString();
                tbTauxAbatCharge.Text = "1,5";
            }
            else
            {
                // Rows fill limits and rates in order. Limits parse as int, so a fractional limit
                // throws FormatException.
                foreach (DataRow dr in mesTauxImp.AsEnumerable())
                {
                    tabLimite[_tj] = int.Parse(dr[1].ToString());
                    taux[_tj] = float.Parse(dr[2].ToString());
                    _tj++;
                }

                // The band is the first k with the base at or below tabLimite[k], and anything
                // above tabLimite[2] is band 3. Each case adds the full lower bands and then the
                // excess at its own rate. Example with limits 50000, 130000 and 200000 and rates
                // 0, 1.5, 5 and 10: a base of 300000 gives 0 + 1200 + 3500 = 4700, plus 100000 *
                // 10 / 100 = 10000, for 14700.
                var _cas = (_salaireBase <= tabLimite[0])
                               ? 0
                               : ((_salaireBase <= tabLimite[1])
                                      ? 1
                                      : ((_salaireBase <= tabLimite[2])
                                             ? 2
                                             : (_salaireBase > tabLimite[3]) ? 3 : 3));
                switch (_cas)
                {
                    case 0:
                        temp = _salaireBase * taux[0] / 100;
                        vBase = taux[0];
                        break;
                    case 1:
                        // tabLimite is int and taux is float, so each product is computed in
                        // float.
                        temp_ = tabLimite[0] * taux[0] / 100;
                        temp = temp_ + (_salaireBase - tabLimite[0]) * taux[1] / 100;
                        vBase = taux[1];
                        break;
                    case 2:
                        temp_ = (tabLimite[0] * taux[0] / 100) + ((tabLimite[1] - tabLimite[0]) * taux[1] / 100);
                        temp = temp_ + (_salaireBase - tabLimite[1]) * taux[2] / 100;
                        vBase = taux[2];
                        break;
                    case 3:
                        temp_ = (tabLimite[0] * taux[0] / 100) + ((tabLimite[1] - tabLimite[0]) * taux[1] / 100) + ((tabLimite[2] - tabLimite[1]) * taux[2] / 100);
                        temp = temp_ + (_salaireBase - tabLimite[2]) * taux[3] / 100;
                        vBase = taux[3];
                        break;
                }

                // _codBase 0 to 3 selects which box shows the base; other values update none.
                switch (_codBase)
                {
                    case 0:
                        tbBaseImpot.Text = _salaireBase.ToString();
                        tbTauxAbatCharge.Text = "1,5";
                        break;
                    case 1:
                        tbBaseImpot2.Text = _salaireBase.ToString();
                        tbTauxAbatCharge2.Text = "1,5";
                        break;
                    case 2:
                        tbBaseImpot3.Text = _salaireBase.ToString();
                        tbTauxAbatCharge3.Text = "1,5";
                        break;
                    case 3:
                        tbBaseImpot4.Text = _salaireBase.ToString();
                        tbTauxAbatCharge4.Text = "1,5";
                        break;
                }
            }
            
            // temp is converted through float_to_int and int.Parse; a string that int.Parse
            // rejects throws to the caller.
            return int.Parse(float_to_int(temp));
        }

        /// <summary>
        /// CALCUL IGR Regime reel simplifier
        /// </summary>
        /// <param name="imposableBrut"> Base impossable</param>
        /// <param name="lesImpot">Ensemble des autres imspots Ex: TUS </param>
        /// <param name="nbr_charge">Nbr de charges</param>
        /// <param name="isMarie">Statut matrimonial</param>
        /// <returns></returns>
        public float Calcul_IGR_CI(float imposableBrut, float lesImpot, int nbr_charge, bool isMarie)
        {
            // Computes an amount by a part-count method, using formulas of the form base * r /
            // (100 + r) minus an offset per part. Exceptions inside the try show a message box and
            // keep whatever amount was assigned, and negatives are then floored at 0.
            float _temp = 0F;
            // The starting part is 2 when married, 1.5 when unmarried with at least one charge,
            // and 1 otherwise. It is set before the settings are read, so it does not depend on
            // them.
            float _part = isMarie ? 2 : nbr_charge > 0 ? 1.5F : 1;
            float _temp_imp;
            float _impotAnnuel = 0F;

            try
            {
                var _chargeProf = 0F;
                var _nbExpat = 0F;
                var _AbatCharge0 = 0F;
                var _AbatCharge1 = 0F;
                var _AbatCharge2 = 0F;
                var _AbatCharge3 = 0F;
                var _AbatCharge4 = 0F;
                var _AbatCharge5 = 0F;
                var _AbatCharge6 = 0F;
                var _AbatCharge7 = 0F;
                var _AbatCharge8 = 0F;
                var _AbatCharge9 = 0F;
                var _AbatCharge10 = 0F;

                // The last row wins; here ChargeProf and AbatExpat act as percentages of the base.
                foreach (DataRow dr in mesConfig.AsEnumerable())
                {
                    _chargeProf = float.Parse(dr["ChargeProf"].ToString());
                    _nbExpat = float.Parse(dr["AbatExpat"].ToString());
                    _AbatCharge0 = float.Parse(dr["AbatCharge0"].ToString());
                    _AbatCharge1 = float.Parse(dr["AbatCharge1"].ToString());
                    _AbatCharge2 = float.Parse(dr["AbatCharge2"].ToString());
                    _AbatCharge3 = float.Parse(dr["AbatCharge3"].ToString());
                    _AbatCharge4 = float.Parse(dr["AbatCharge4"].ToString());
                    _AbatCharge5 = float.Parse(dr["AbatCharge5"].ToString());
                    _AbatCharge6 = float.Parse(dr["AbatCharge6"].ToString());
                    _AbatCharge7 = float.Parse(dr["AbatCharge7"].ToString());
                    _AbatCharge8 = float.Parse(dr["AbatCharge8"].ToString());
                    _AbatCharge9 = float.Parse(dr["AbatCharge9"].ToString());
                    _AbatCharge10 = float.Parse(dr["AbatCharge10"].ToString());
                }

                //INITIALISATION DES ARIABLES
                var _temp1 = _part;
                // Unlike the Calcul_IR methods, the spouse is not added to the count. Counts 0 to
                // 10 take AbatCharge0 to AbatCharge10, and other counts take 0.5 per charge; the
                // result is added to the starting part and capped at 5. Example: married with 3
                // charges and AbatCharge3 = 1.5 gives 2 + 1.5 = 3.5, while a starting part of 2
                // plus an AbatCharge8 of 4 gives 6, which is capped to 5.
                var _temp2 = (nbr_charge == 10) ? _AbatCharge10 : (nbr_charge == 9)
                                 ? _AbatCharge9 : (nbr_charge == 8)
                                 ? _AbatCharge8 : (nbr_charge == 7)
                                 ? _AbatCharge7 : (nbr_charge == 6)
                                 ? _AbatCharge6 : (nbr_charge == 5)
                                 ? _AbatCharge5 : (nbr_charge == 4)
                                 ? _AbatCharge4 : (nbr_charge == 3)
                                 ? _AbatCharge3 : (nbr_charge == 2)
                                 ? _AbatCharge2 :
                                 (nbr_charge == 1) ? _AbatCharge1 : (nbr_charge == 0) ? _AbatCharge0 : (float) 0.5*nbr_charge;
                _part = _temp1 + _temp2;
                _part = _part > 5 ? 5 : _part;

                //CALCUL
                _temp = (imposableBrut * ((100 - _chargeProf) / 100));
                // lesImpot is subtracted after the ChargeProf cut and before the AbatExpat cut, so
                // it is itself reduced by the second percentage. Example: 500000 with ChargeProf
                // 15, lesImpot 5000 and AbatExpat 0 gives 425000 - 5000 = 420000.
                _temp -= lesImpot; 
                _temp = (_temp * ((100 - _nbExpat) / 100));
                // The base goes through float_to_int and int.Parse before both the per-part split
                // and the formulas. It is always shown in tbBaseImpot3, because this method takes
                // no _codBase.
                _temp = int.Parse(float_to_int(_temp));
                tbBaseImpot3.Text = _temp.ToString();
                _temp_imp = _temp / _part;

                // The band is chosen on the base per part, but the formulas apply to the whole
                // base with the offset multiplied by _part. Example: base 300000 and _part 2 give
                // 150000 per part, which is band 4, so 300000 * 25 / 125 - 11250 * 2 = 60000 -
                // 22500 = 37500. Below 25000 per part the amount is 0.
                var _tab2 = (_temp_imp < 25000)
                                ? 0
                                : (_temp_imp <= 45583)
                                      ? 1
                                      : (_temp_imp <= 81583)
                                            ? 2 : (_temp_imp <= 126583) ? 3 : (_temp_imp <= 220333) ? 4 : (_temp_imp <= 389083) ? 5 : (_temp_imp <= 842166) ? 6 : 7;
                switch (_tab2)
                {
                    case 0:
                        _impotAnnuel = 0; break;
                    case 1:
                        _impotAnnuel = _temp * 10 / 110 - 2273 * _part; break;
                    case 2:
                        _impotAnnuel = _temp * 15 / 115 - 4076 * _part; break;
                    case 3:
                        _impotAnnuel = _temp * 20 / 120 - 7031 * _part; break;
                    case 4:
                        _impotAnnuel = _temp * 25 / 125 - 11250 * _part; break;
                    case 5:
                        _impotAnnuel = _temp * 35 / 135 - 24306 * _part; break;
                    case 6:
                        _impotAnnuel = _temp * 45 / 145 - 44181 * _part; break;
                    case 7:
                        _impotAnnuel = _temp * 60 / 160 - 98633 * _part; break;
                }
                tbTauxAbatCharge3.Text = _part.ToString();
                tbNbrCharge.Text = _chargeSen + " | " + _part;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Impôt progressif", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // This runs after the catch as well. It also clears small negatives just above 25000
            // per part, where 25000 * 10 / 110 is about 2272.7, below the 2273 offset.
            _impotAnnuel = _impotAnnuel < 0 ? 0 : _impotAnnuel;
            // The amount is converted through float_to_int and int.Parse, then widened to float
            // for the declared return type.
            return int.Parse(float_to_int(_impotAnnuel));
        }

        /// <summary>
        /// CALCUL IRPP Regime reel simplifier
        /// </summary>
        /// <param name="_ImposableBrut"></param>
        /// <param name="_cotizDeduc"></param>
        /// <returns></returns>
        public float Calcul_IRPP_RCA(float _ImposableBrut, float _cotizDeduc, int _codBase)
        {
            // Reduces the base by ChargeProf percent and by the deductible contributions, floors
            // it at 0, and runs it through the cumulative bracket scheme with no annual or
            // per-part steps. There is no try, so parse failures, a missing column or more than
            // twenty rate rows throw to the caller.
            float _impot;
            float _chargeProf = 0F;
            int imposableBrut = 0;
            float _temp;
            float _impotAnnuel = 0F;
            float taux_imposition = 0F;

            int _tj = 0;
            var tab_limite = new int[20];
            var tab_taux = new float[20];

            //CHARGEMENT DES CONFIGURATIONS
            foreach (DataRow dr in mesTauxImp.AsEnumerable())
            {
                // Column 1 is the limit, parsed as int so a fractional value throws, and column 2
                // is the rate. Rows must be in ascending limit order.
                tab_limite[_tj] = int.Parse(dr[1].ToString());
                tab_taux[_tj] = float.Parse(dr[2].ToString());
                _tj++;
            }
            // The last row wins, and ChargeProf from that row drives the deduction below.
            foreach (DataRow dr in mesConfig.AsEnumerable())
            {
                var _taux_taux_sal_mo = (float.Parse(dr["TauxCotizSal"].ToString()));
                var _tauxCotizSalSansBase = (float.Parse(dr["TauxCotizSal2"].ToString()));
                var _tauxCotizSalAvecBase = (float.Parse(dr["TauxCotizSal3"].ToString()));
                _chargeProf = float.Parse(dr["ChargeProf"].ToString());
                float _AbatCharge0 = float.Parse(dr["AbatCharge0"].ToString());
                float _AbatCharge1 = float.Parse(dr["AbatCharge1"].ToString());
                float _AbatCharge2 = float.Parse(dr["AbatCharge2"].ToString());
                float _AbatCharge3 = float.Parse(dr["AbatCharge3"].ToString());
                float _AbatCharge4 = float.Parse(dr["AbatCharge4"].ToString());
                float _AbatCharge5 = float.Parse(dr["AbatCharge5"].ToString());
                float _AbatCharge6 = float.Parse(dr["AbatCharge6"].ToString());
                float _AbatCharge7 = float.Parse(dr["AbatCharge7"].ToString());
            }

            //CALCUL
            //******

            _abatPro = (((_ImposableBrut*_chargeProf)/100));
            // The shared _abatPro field is computed on the gross just above, before this
            // subtraction. Calcul_IR_CG writes the same field, so it holds the value from
            // whichever method ran last. Example: 400000 with ChargeProf 20 and 30000 of
            // contributions gives _abatPro 80000 and a base of 400000 - 80000 - 30000 = 290000.
            _ImposableBrut -= _abatPro;
            _ImposableBrut -= _cotizDeduc;
            // A deduction larger than the base gives 0, which falls in tranche 0 and yields 0
            // whenever tab_limite[0] is not negative.
            _ImposableBrut = _ImposableBrut < 0 ? 0 : _ImposableBrut;
            imposableBrut = int.Parse(float_to_int(_ImposableBrut));

            // The first base box is filled on every call, even when _codBase later selects another
            // box.
            tbBaseImpot.Text = imposableBrut.ToString();

            //*******IMPOT TRANCHE
            var tranche = (imposableBrut <= tab_limite[0])
                              ? 0
                              : ((imposableBrut <= tab_limite[1])
                                     ? 1
                                     : ((imposableBrut <= tab_limite[2])
                                            ? 2
                                            : ((imposableBrut <= tab_limite[3])
                                                   ? 3
                                                   : ((imposableBrut <= tab_limite[4])
                                                          ? 4
                                                          : ((imposableBrut <= tab_limite[5])
                                                                 ? 5
                                                                 : ((imposableBrut <= tab_limite[6])
                                                                        ? 6
                                                                        : ((imposableBrut <= tab_limite[7])
                                                                               ? 7
                                                                               : (imposableBrut <= tab_limite[8])
                                                                                     ? 8
                                                                                     : 9)))))));
            // The tranche is the first limit at or above the base among indices 0 to 8, else 9.
            // The tax is the full lower brackets plus the excess at the tranche rate, and
            // taux_imposition keeps that rate for display. Example with limits 100 and 200 and
            // rates 1 and 10: a base of 150 gives 1 + (150 - 100) * 10 / 100 = 6.
            switch (tranche)
            {
                case 0:
                    _impotAnnuel = (imposableBrut*tab_taux[0])/100;
                    break;
                case 1:
                    // tab_limite is int and tab_taux is float, so limit differences stay in int
                    // and each product is computed in float.
                    _temp = ((tab_limite[0] - 0)*tab_taux[0])/100;
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[0])*tab_taux[1])/100);
                    taux_imposition = (tab_taux[1]);
                    break;
                case 2:
                    _temp = ((tab_limite[0] - 0)*tab_taux[0])/100 + (((tab_limite[1] - tab_limite[0])*tab_taux[1])/100);
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[1])*tab_taux[2])/100);
                    taux_imposition = (tab_taux[2]);
                    break;
                case 3:
                    _temp = (((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                            (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100);
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[2])*tab_taux[3])/100);
                    taux_imposition = (tab_taux[3]);
                    break;
                case 4:
                    _temp = (((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                            (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100) +
                            (((tab_limite[3] - tab_limite[2])*tab_taux[3])/100);
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[3])*tab_taux[4])/100);
                    taux_imposition = (tab_taux[4]);
                    break;
                case 5:
                    _temp = ((((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                             (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100) +
                             (((tab_limite[3] - tab_limite[2])*tab_taux[3])/100)) +
                            (((tab_limite[4] - tab_limite[3])*tab_taux[4])/100);
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[4])*tab_taux[5])/100);
                    taux_imposition = (tab_taux[5]);
                    break;
                case 6:
                    _temp = (((((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                             (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100) +
                             (((tab_limite[3] - tab_limite[2])*tab_taux[3])/100)) +
                            (((tab_limite[4] - tab_limite[3])*tab_taux[4])/100)) +
                            (((tab_limite[5] - tab_limite[4])*tab_taux[5])/100);
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[5])*tab_taux[6])/100);
                    taux_imposition = (tab_taux[6]);
                    break;
                case 7:
                    _temp = ((((((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                              (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100) +
                              (((tab_limite[3] - tab_limite[2])*tab_taux[3])/100) +
                              (((tab_limite[4] - tab_limite[3])*tab_taux[4])/100)) + (((tab_limite[5] - tab_limite[4])*
                                                                                       tab_taux[5])/100)) +
                             (((tab_limite[6] - tab_limite[5])*tab_taux[6])/100));
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[6])*tab_taux[7])/100);
                    taux_imposition = (tab_taux[7]);
                    break;
                case 8:
                    _temp = (((((((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                               (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100) + (((tab_limite[3] - tab_limite[2])*
                                                                                       tab_taux[3])/100) +
                               (((tab_limite[4] - tab_limite[3])*tab_taux[4])/100) +
                               (((tab_limite[5] - tab_limite[4])*tab_taux[5])/100)) + (((tab_limite[6] - tab_limite[5])*
                                                                                        tab_taux[6])/100)) +
                              (((tab_limite[7] - tab_limite[6])*tab_taux[7])/100)));
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[7])*tab_taux[8])/100);
                    break;
                case 9:
                    _temp = ((((((((tab_limite[0] - 0)*tab_taux[0])/100 + ((tab_limite[1] - tab_limite[0])*tab_taux[1])/100) +
                                (((tab_limite[2] - tab_limite[1])*tab_taux[2])/100) + (((tab_limite[3] - tab_limite[2])*
                                                                                        tab_taux[3])/100) +
                                (((tab_limite[4] - tab_limite[3])*tab_taux[4])/100) + (((tab_limite[5] - tab_limite[4])*
                                                                                        tab_taux[5])/100)) +
                               (((tab_limite[6] - tab_limite[5])*tab_taux[6])/100)) +
                              (((tab_limite[7] - tab_limite[6])*tab_taux[7])/100)) +
                             (((tab_limite[8] - tab_limite[7])*tab_taux[8])/100)));
                    _impotAnnuel = (float) (_temp + ((imposableBrut - tab_limite[8])*tab_taux[9])/100);
                    break;
            }

            //RECUPERATION IMPOT MENSUELLE 
            _impot = _impotAnnuel;

            //SORTIR
            switch (_codBase)
            {
                // _codBase 0 to 3 picks the boxes for the base and the recorded rate; other values
                // update none.
                case 0:
                    tbBaseImpot.Text = imposableBrut.ToString();
                    tbTauxAbatCharge.Text = taux_imposition.ToString();
                    break;
                case 1:
                    tbBaseImpot2.Text = imposableBrut.ToString();
                    tbTauxAbatCharge2.Text = taux_imposition.ToString();
                    break;
                case 2:
                    tbBaseImpot3.Text = imposableBrut.ToString();
                    tbTauxAbatCharge3.Text = taux_imposition.ToString();
                    break;
                case 3:
                    tbBaseImpot4.Text = imposableBrut.ToString();
                    tbTauxAbatCharge4.Text = taux_imposition.ToString();
                    break;
            }
            // Nothing divides the amount by 12, so it stays on the period of _ImposableBrut; it is
            // truncated toward zero before being widened to float.
            return (int) _impot;
        }

        /// <summary>
        /// VERIFIE SI LA CHAINE EST UN ENTIER
        /// </summary>
        public bool IsNumeric(string leString)
        {
            // int.Parse uses the current culture and the default integer style. Surrounding spaces
            // and a leading sign pass, while decimals, values beyond the int range and null throw
            // and give false.
            try
            {
                int.Parse(leString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// VERIFIE SI LA CHAINE EST UN REEL
        /// </summary>
        public bool IsFloat(string leString)
        {
            // float.Parse follows the current culture, so whether "1,5" or "1.5" passes depends on
            // its decimal separator; null throws and gives false.
            try
            {
                float.Parse(leString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// INCREMENTE LE NUMERO (PREFIXE + NUMERO)
        /// </summary>
        public string IncrementNum(string lenum)
        {
            // On any failure the method shows a message box and returns the empty string.
            string _resultat = "";
            try
            {
                // A purely numeric value is incremented without keeping its width, so "0041" gives
                // "42".
                if (IsNumeric(lenum))
                {
                    _resultat = (int.Parse(lenum) + 1).ToString();
                }
                else
                {
                    // Every non-digit character anywhere in the string is counted, and that many
                    // leading characters are kept as the prefix, so the prefix must come before
                    // all digits. Example: "BUL0041" has 3 non-digits, giving the prefix "BUL",
                    // the suffix 41 and the result "BUL42". "A1B2" gives the prefix "A1" and the
                    // suffix "B2", which fails to parse.
                    int _nbLettres = 0;
                    int _longueur = lenum.Length;
                    foreach (char _car in lenum)
                    {
                        if (!char.IsDigit(_car))
                        {
                            _nbLettres++;
                        }
                    }
                    // An empty string, a prefix with no digits after it, or a null lenum (where
                    // Length throws) all end in the catch with "". Zero padding in the suffix is
                    // lost, as in the numeric branch.
                    _resultat = lenum.Substring(0, _nbLettres) + (int.Parse(lenum.Substring(_nbLettres, _longueur - _nbLettres)) + 1).ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Salaire+ : Bulettin suivant", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return _resultat;
        }
    }
}
