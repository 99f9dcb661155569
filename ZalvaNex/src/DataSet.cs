/*
 * Holds one byte-array payload and an optional short counter, linked to one MesureSet.
 */
using System;

namespace ZalvaNex
{
    public class DataSet
    {
        public int DataId { get; set; }
        public byte[] Acquisition { get; set; }
        public Nullable<short> Numwinshoe { get; set; }
    
        public virtual MesureSet MesureSet { get; set; }
    }
}
