/*
 * Helpers that turn an integer amount given as a string into French words, turn a grid selection
 * index into a sort expression of a column name followed by asc or desc, and set the shared
 * currency suffix varsGlobe._devise from a country name. MontantLettre works recursively: each
 * range writes its leading group of digits in words and calls itself on the remainder. QuelDevise
 * changes shared state, so any text built from varsGlobe._devise should be built after it runs.
 */
using Microsoft.Win32;
using System;
using System.Windows;

namespace Salaire_
{
    public class lesFonctions
    {
        /// <summary>
        /// Builds the words by range: units, teens, tens, hundreds, thousands, millions and
        /// billions, each recursing on the part left after its prefix. Each recursive call has its
        /// own try block, so an error deep inside shows its own message box.
        /// </summary>
        public string MontantLettre(string _mChiffre)
        {
            // Returned unchanged when parsing throws or the amount is 10^12 or more; an amount of
            // 0 returns an empty string instead, because the units chain ends in "".
            string iLettre = "zero";
            try
            {
                long i;
                i = long.Parse(_mChiffre);
                // A zero remainder adds nothing, so 20 gives "vingt " and 100 gives "cent ", each
                // with a trailing space.
                if (i < 10)
                    iLettre = (i == 1 ? "un" : (i == 2 ? "deux" : (i == 3 ? "trois" : (i == 4 ? "quatre" : (i == 5 ? "cinq" : (i == 6 ? "six" : (i == 7 ? "sept" : (i == 8 ? "huit" : (i == 9 ? "neuf" : "")))))))));
                else if (i < 20)
                    iLettre = (i == 10 ? "dix" : (i == 11 ? "onze" : (i == 12 ? "douze" : (i == 13 ? "treize" : (i == 14 ? "quatorze" : (i == 15 ? "quinze" : (i == 16 ? "seize" : (i == 17 ? "dix-sept" : (i == 18 ? "dix-huit" : "dix-neuf")))))))));
                else if (i < 100)
                {
                    // For two-digit values this tests whether the units digit is 1, which takes
                    // the "et un" or "et onze" forms, for example 71 gives "soixante et onze".
                    if (i.ToString().Substring(1) == "1")
                        iLettre = (i == 21 ? "vingt et un" : (i == 31 ? "trente et un" : (i == 41 ? "quarante et un" : (i == 51 ? "cinquante et un" : (i == 61 ? "soixante et un" : (i == 71 ? "soixante et onze" : (i == 81 ? "quatre vingt et un" : "quatre vingt et onze")))))));
                    else
                    {
                        if (i < 30)
                            iLettre = "vingt " + MontantLettre((i - 20).ToString());
                        if (i >= 30 && i < 40)
                            iLettre = "trente " + MontantLettre((i - 30).ToString());
                        if (i >= 40 && i < 50)
                            iLettre = "quarante " + MontantLettre((i - 40).ToString());
                        if (i >= 50 && i < 60)
                            iLettre = "cinquante " + MontantLettre((i - 50).ToString());
                        // 60 to 79 and 80 to 99 recurse on the rest up to 19, so 75 gives
                        // "soixante quinze" and 92 gives "quatre vingt douze".
                        if (i >= 60 && i < 80)
                            iLettre = "soixante " + MontantLettre((i - 60).ToString());
                        if (i >= 80 && i < 100)
                            iLettre = "quatre vingt " + MontantLettre((i - 80).ToString());
                    }
                }
                else if (i < 1000)
                {
                    // The first digit counts the hundreds: 250 gives MontantLettre("2") + " cent "
                    // + MontantLettre("50"), that is "deux cent cinquante ".
                    string nbcent = i.ToString().Substring(0, 1);
                    if (nbcent == "1")
                        iLettre = "cent " + MontantLettre((i - 100).ToString());
                    else
                        iLettre = MontantLettre(nbcent) + " cent " + MontantLettre((i - int.Parse(nbcent + "00")).ToString());
                }
                else if (i < 1000000)
                {
                    string milles;
                    int lmill = i.ToString().Length;
                    // The digit count (4, 5 or 6) says how many leading digits form the thousands
                    // group.
                    switch(lmill.ToString())
                    {
                        case "4": milles = i.ToString().Substring(0, 1); break;
                        case "5": milles = i.ToString().Substring(0, 2); break;
                        default: milles = i.ToString().Substring(0, 3); break;
                    }
                    if (milles == "1")
                        iLettre = "mille " + MontantLettre((i - 1000).ToString());
                    else
                    {
                        string zmilles = "000";
                        // Example: 12345 gives milles "12", then "douze mille " +
                        // MontantLettre("345"); appending "000" rebuilds 12000 for the
                        // subtraction.
                        iLettre = MontantLettre(milles) + " mille " + MontantLettre((i - int.Parse(milles + zmilles)).ToString());
                    }
                }
                else if (i < 1000000000)
                {
                    string milliers;
                    int lmillr = i.ToString().Length;
                    switch(lmillr.ToString())
                    {
                        case "7": milliers = i.ToString().Substring(0, 1); break;
                        case "8": milliers = i.ToString().Substring(0, 2); break;
                        default: milliers = i.ToString().Substring(0, 3); break;
                    }
                    // A single million still goes through the recursion, so it reads "un million"
                    // followed by the rest.
                    if (milliers == "1")
                        iLettre = MontantLettre(milliers) + " million " + MontantLettre((i - 1000000).ToString());
                    else
                    {
                        string zmillier = "000000";
                        iLettre = MontantLettre(milliers) + " millions " + MontantLettre((i - int.Parse(milliers + zmillier)).ToString());
                    }
                }
                else if (i < 1000000000000)
                {
                    string milliards;
                    string zmilliard = i.ToString().Length.ToString();
                    switch(zmilliard)
                    {
                        case "10": milliards = i.ToString().Substring(0, 1); break;
                        case "11": milliards = i.ToString().Substring(0, 2); break;
                        default: milliards = i.ToString().Substring(0, 3); break;
                    }
                    if (milliards == "1")
                        iLettre = MontantLettre(milliards) + " milliard " + MontantLettre((i - 1000000000).ToString());
                    else
                    {
                        string zmillier = "000000000";
                        // long.Parse is needed here because a billions group followed by nine
                        // zeros can go beyond the int range.
                        iLettre = MontantLettre(milliards) + " milliards " + MontantLettre((i - long.Parse(milliards + zmillier)).ToString());
                    }
                }
                else
                {
                    // Amounts of 10^12 or more only show a warning and return "zero".
                    MessageBox.Show("Ce programme ne gère pas les trillions !!!\n" +
                                    "Contactez quatetor si nécessaire...", "Salaire+ : Montant en lettre", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (System.Exception)
            {
                // Reached when the input is not an integer that long.Parse accepts, for example
                // one with a decimal separator; "zero" is returned.
                MessageBox.Show("Erreur survenue lors de la convertion du montant en lettre, vérifiez le montant ou la virgule", "Salaire+ : Montant en lettre", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return iLettre;
        }

        /// <summary>
        /// Each column takes two indices in a row: an even index sorts ascending and the next odd
        /// one descending.
        /// </summary>
        public string OrdreRHdata(int _idexSelect)
        {
            string _pdata = "DateSortieEmp desc";
            // Example: 5 gives plusTriRec 4 and " desc", then 4 / 2 = 2 gives "DateEntreEmp desc".
            int plusTriRec = _idexSelect % 2 == 0 ? _idexSelect : _idexSelect - 1;
            string _stens = _idexSelect == plusTriRec ? " asc" : " desc";
            plusTriRec = plusTriRec / 2;
            // Any index outside 0 to 19 matches no case, negative ones included, and keeps
            // "DateSortieEmp desc".
            switch(plusTriRec)
            {
                case 0:
                    _pdata = "NumIdent";
                    _pdata += _stens;
                    break;
                case 1:
                    _pdata = "NumMatricule";
                    _pdata += _stens;
                    break;
                case 2:
                    _pdata = "DateEntreEmp";
                    _pdata += _stens;
                    break;
                case 3:
                    _pdata = "DateSortieEmp";
                    _pdata += _stens;
                    break;
                case 4:
                    _pdata = "LocalEmp";
                    _pdata += _stens;
                    break;
                case 5:
                    _pdata = "DepartementEmp";
                    _pdata += _stens;
                    break;
                case 6:
                    _pdata = "CategorieEmp";
                    _pdata += _stens;
                    break;
                case 7:
                    _pdata = "SexeEmp";
                    _pdata += _stens;
                    break;
                case 8:
                    _pdata = "NomEmp";
                    _pdata += _stens;
                    break;
                case 9:
                    _pdata = "PrenomEmp";
                    _pdata += _stens;
                    break;
            }

            return _pdata;
        }

        // On définie la devise du montant en fonction du pays
        public void QuelDevise(string _lepays)
        {
            try
            {
                // The country is matched on its first four characters; null, empty or an "Autr"
                // prefix gives index 0, and any other unmatched name gives index 5.
                int idx = string.IsNullOrEmpty(_lepays) || _lepays.StartsWith("Autr") ? 0 : _lepays.StartsWith("Maur") ? 1 : 
                    _lepays.StartsWith("Maro") ? 2 : _lepays.StartsWith("Algé") ? 3 : _lepays.StartsWith("Tuni") ? 4 : 5 ;
                // Index 0 clears the suffix; the other indices add a bracketed currency code, with
                // the default used for every country not matched above.
                switch (idx)
                {
                    case 0: varsGlobe._devise = "" ; break;
                    case 1: varsGlobe._devise = " [EN MRO]"; break;
                    case 2: varsGlobe._devise = " [EN MAD]"; break;
                    case 3: varsGlobe._devise = " [EN DZD]"; break;
                    case 4: varsGlobe._devise = " [EN TND]"; break;
                    default: varsGlobe._devise = " [EN FCFA]"; break;
                }

            }
            catch (Exception ) {}
        }

        
    }
}
