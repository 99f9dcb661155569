namespace Utility_Class
{
    /// <summary>
    /// Place de chaque champ patient dans le tableau de 15 chaines rendu par IniRead.Convert
    /// (13 = e-mail, 14 = remarque).
    /// </summary>
    public enum WinpodExchangeStringType
    {
        ACTION,
        NOM,
        PRENOM,
        DATENAISSANCE,
        SEXE,
        POIDS,
        TAILLE,
        POINTURE,
        ADRESSE,
        VILLE,
        CODEPOSTAL,
        FIXE,
        PORTABLE
    }
}
