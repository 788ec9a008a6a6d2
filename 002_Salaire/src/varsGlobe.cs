using System.Data;

namespace Salaire_
{
    /// <summary>
    /// Session values shared by the windows, filled at sign-in (Accueil) and by the configuration.
    /// </summary>
    public static class varsGlobe
    {
        // Condition on tb_Emp for the employees the user covers; pasted after "where", so never empty.
        public static string _CovEmp = "NumIdent like '%'";
        public static string _lsortData = "";
        public static string _TcodeLicence = "";
        public static string _codePaie = "";
        public static string _devise = "";
        public static string l_nomUser = "";
        public static string l_preUser = "";
        public static string ForfaitSMS = "";
        public static bool _ccAfter;
        public static bool _normSal;
        public static DataTable mesAvtgVar = new DataTable();
    }
}
