/*
 * Static, writable defaults for a card: header text, an _annees string, _longeur and _hauteur
 * sizes, and a relative logo path.
 */
namespace Salaire_
{
    public class lesCarte
    {
        // Variables carte Personnel
        public static string _entete = "Carte professionnelle";
        public static string _annees = "";
        public static double _longeur = 510.00;
        public static double _hauteur = 320.00;
        public static string _logoCarte = @"Resources\logoToReplace.png";
    }

}
