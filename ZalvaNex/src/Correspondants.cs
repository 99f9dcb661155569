/*
 * Holds a Nom with free-text Notes and an optional Date, which may be null.
 */
using System;

namespace ZalvaNex
{
    public class Correspondants
    {
        public int Id { get; set; }
        public string Nom { get; set; }
        public string Notes { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
    }
}
