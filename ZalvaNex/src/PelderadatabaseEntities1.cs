/*
 * Opens the database through a connection string named in the application's config file and
 * exposes ten entity sets that callers query and save through.
 */
namespace ZalvaNex
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class WinshoedatabaseEntities1 : DbContext
    {
        /// <summary>
        /// The connection string entry named WinshoedatabaseEntities1 must exist in the
        /// application's config file.
        /// </summary>
        public WinshoedatabaseEntities1()
            : base("name=WinshoedatabaseEntities1")
        {
        }
    
        /// <summary>
        /// Throwing here stops Entity Framework from building the model from these classes by
        /// convention.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<DataSet> DataSet { get; set; }
        public virtual DbSet<ExamenSet> ExamenSet { get; set; }
        public virtual DbSet<MesureSet> MesureSet { get; set; }
        public virtual DbSet<PatientSet> PatientSet { get; set; }
        public virtual DbSet<villes_france> villes_france { get; set; }
        /// <summary>
        /// Callers reach sets by property name, not type name, so Praticien rows come through
        /// PraticienSet.
        /// </summary>
        public virtual DbSet<Praticien> PraticienSet { get; set; }
        public virtual DbSet<Correspondants> CorrespondantsSet { get; set; }
        public virtual DbSet<Pathologies> PathologiesSet { get; set; }
        public virtual DbSet<Bddversion> BddversionSet { get; set; }
        public virtual DbSet<Semelle> SemelleSet { get; set; }
    }
}
