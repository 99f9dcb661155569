/*
 * Holds a person's identity, contact and body details, mostly as strings, at the top of a chain.
 * Each PatientSet holds ExamenSet entries, each ExamenSet holds MesureSet entries, and each
 * MesureSet holds DataSet payloads.
 */
using System;
using System.Collections.Generic;

namespace ZalvaNex
{
    public class PatientSet
    {
        /// <summary>
        /// ExamenSet starts empty, so exams can be added at once. Because the set compares by
        /// reference, each instance is held only once.
        /// </summary>
        public PatientSet()
        {
            this.ExamenSet = new HashSet<ExamenSet>();
        }
    
        public int PatientId { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string NumeroDossier { get; set; }
        public Nullable<System.DateTime> DateCreation { get; set; }
        public Nullable<int> CreateurId { get; set; }
        public string Sexe { get; set; }
        /// <summary>
        /// DateNaissance is not nullable, unlike DateCreation, so an unset value reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime DateNaissance { get; set; }
        public string LieuNaissance { get; set; }
        public string Pointure { get; set; }
        public string Taille { get; set; }
        public string Masse { get; set; }
        public string Profession { get; set; }
        public string Adresse { get; set; }
        public string CodePostal { get; set; }
        public string TelPortable { get; set; }
        public string TelFixe { get; set; }
        public string Notes { get; set; }
        public string Titre { get; set; }
        public string Patronyme { get; set; }
        public string Fax { get; set; }
        public string Adresse2 { get; set; }
        public string Ville { get; set; }
        /// <summary>
        /// Age is stored as text beside DateNaissance, and nothing in this class keeps the two in
        /// step.
        /// </summary>
        public string Age { get; set; }
        public string Mail { get; set; }
        public string Lateralisation { get; set; }
    
        public virtual ICollection<ExamenSet> ExamenSet { get; set; }
    }
}
