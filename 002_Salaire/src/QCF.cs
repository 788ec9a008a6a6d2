namespace Salaire_
{
    /// <summary>
    /// Counts used by the tax computations (number of dependants).
    /// </summary>
    public class QCF
    {
        public enum Nombre { Zero = 0, Un = 1, Deux = 2, Trois = 3, Quatre = 4, Cinq = 5, Six = 6, Sept = 7, Huit = 8, Neuf = 9, Dix = 10 }
    }
}
