/*
 * Describes one measurement under an ExamenSet, with a required timestamp and text fields for
 * counts, duration, frequency, sensor placement, videos, triggers and frame bounds. Each MesureSet
 * holds a collection of DataSet payloads, which makes it the middle level between exams and raw
 * data.
 */
using System;
using System.Collections.Generic;

namespace ZalvaNex
{
    public class MesureSet
    {
        /// <summary>
        /// Starting with an empty set lets DataSet entries be added directly.
        /// </summary>
        public MesureSet()
        {
            this.DataSet = new HashSet<DataSet>();
        }
    
        public int MesureId { get; set; }
        public string Type { get; set; }
        public System.DateTime Heure { get; set; }
        /// <summary>
        /// NbImages, Duree and Frequence are strings, so a caller must parse them before doing any
        /// arithmetic.
        /// </summary>
        public string NbImages { get; set; }
        public string Duree { get; set; }
        public string Frequence { get; set; }
        public string PlaceCapteurs { get; set; }
        public string Commentaire { get; set; }
        public string Fondadresse { get; set; }
        public string Video1 { get; set; }
        public string Video2 { get; set; }
        public string Video3 { get; set; }
        public string Triggers { get; set; }
        public string Synchrovideo { get; set; }
        public string Cadremin { get; set; }
        public string Cadremax { get; set; }
    
        public virtual ICollection<DataSet> DataSet { get; set; }
        public virtual ExamenSet ExamenSet { get; set; }
    }
}
