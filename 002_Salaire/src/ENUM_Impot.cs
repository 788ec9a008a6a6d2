namespace Salaire_
{
    /// <summary>
    /// Indexes of the tax brackets (valImpot) and of their rates (rangeImpot).
    /// </summary>
    public enum ENUM_Impot
    {
        Tranche1 = 0, Tranche2 = 1, Tranche3 = 2, Tranche4 = 3, Tranche5 = 4, Tranche6 = 5, Tranche7 = 6, Tranche8 = 7, Tranche9 = 8,
        Rnage0 = 0, Rnage1 = 1, Rnage2 = 2, Rnage3 = 3, Rnage4 = 4, Rnage5 = 5, Rnage6 = 6, Rnage7 = 7, Rnage8 = 8, Rnage9 = 9
    }
}
