/*
 * Pairs an integer Id with Numeroserie and Placement strings.
 */
namespace ZalvaNex
{
    public class Semelle
    {
        public int Id { get; set; }
        public string Numeroserie { get; set; }
        public string Placement { get; set; }
    }
}
