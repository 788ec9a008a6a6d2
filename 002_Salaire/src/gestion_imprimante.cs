using System.Printing;

namespace Salaire_
{
    /// <summary>
    /// Makes the named printer the Windows default printer (the printouts go to the default queue).
    /// </summary>
    public class gestion_imprimante
    {
        public gestion_imprimante(string printerName)
        {
            LocalPrintServer serveur = new LocalPrintServer();
            serveur.DefaultPrintQueue = serveur.GetPrintQueue(printerName);
            serveur.Commit();
        }
    }
}
