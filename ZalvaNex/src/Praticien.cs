namespace ZalvaNex
{
    /// <summary>
    /// Practitioner account used to log in; an Autorisation below 1 marks an administrator.
    /// </summary>
    public class Praticien
    {
        public int Id { get; set; }
        public string Identifiant { get; set; }
        public string Mdp { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public int Autorisation { get; set; }
    }
}
