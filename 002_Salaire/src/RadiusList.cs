namespace Salaire_
{
    /// <summary>
    /// Element de liste deroulante : un code et son libelle (InitialiseList de ConfigParam).
    /// La liste n'a pas de DisplayMemberPath, elle affiche donc ToString, le libelle.
    /// </summary>
    public class RadiusList
    {
        public string Code { get; set; }
        public string Libelle { get; set; }

        public override string ToString()
        {
            return Libelle;
        }
    }
}
