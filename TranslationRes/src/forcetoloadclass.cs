namespace TranslationRes
{
    /// <summary>
    ///   Créer une instance charge l'assembly TranslationRes (et ses ressources) avant usage.
    /// </summary>
    public class forcetoloadclass
    {
        public forcetoloadclass()
        {
        }
    }
}
