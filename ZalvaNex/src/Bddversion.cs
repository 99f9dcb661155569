/*
 * Holds an integer Id with a Version string and an IDcode string.
 */
using System;

namespace ZalvaNex
{
    public class Bddversion
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public string IDcode { get; set; }
    }
}
