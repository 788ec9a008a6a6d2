namespace Salaire_
{
    /// <summary>
    /// The signed-in user: the rights of his tb_Employe row and his name.
    /// </summary>
    public class lesUsers
    {
        public bool _AcesConf, _AcesTraitS, _AcesContrat, _AcesCV, _AcesSuivi, _AcesSalaire, _AcesAvantage,
            _AcesFraisEcri, _AcesAjoutP, _AcesModifP, _AcesAvance;
        public string _nomUser = "", _prenomUser = "";
    }
}
