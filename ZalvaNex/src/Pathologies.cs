/*
 * Pairs an integer Id with a Nompathologie string and has no other behaviour.
 */
namespace ZalvaNex
{
    public class Pathologies
    {
        public int Id { get; set; }
        public string Nompathologie { get; set; }
    }
}
