/*
 * Describes one examination with a required date, a title, free-text fields and three report
 * strings. Each ExamenSet links back to one PatientSet and holds a collection of MesureSet
 * entries. Body measures such as PointureExam, TailleExam and MasseExam are kept as text.
 */
using System;
using System.Collections.Generic;

namespace ZalvaNex
{
    public class ExamenSet
    {
        /// <summary>
        /// MesureSet starts as an empty HashSet, so callers can add entries without a null check.
        /// No Equals override is present, so the set compares entries by reference and keeps a
        /// given instance only once.
        /// </summary>
        public ExamenSet()
        {
            this.MesureSet = new HashSet<MesureSet>();
        }
    
        public int ExamenId { get; set; }
        public System.DateTime Date { get; set; }
        public string Titre { get; set; }
        public string PointureExam { get; set; }
        public string TailleExam { get; set; }
        public string MasseExam { get; set; }
        public string interrogatoire { get; set; }
        public string notes { get; set; }
        public string Examinateur { get; set; }
        public string Correspondant { get; set; }
        public string Pathologie { get; set; }
        public string Rapport1 { get; set; }
        public string Rapport2 { get; set; }
        public string Rapport3 { get; set; }
    
        public virtual ICollection<MesureSet> MesureSet { get; set; }
        public virtual PatientSet PatientSet { get; set; }
    }
}
