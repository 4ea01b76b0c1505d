/*
 * Entity Framework context for one database, with a DbSet for each mapped entity class. Its model
 * is not built from these classes by convention. OnModelCreating throws, so the mapping must come
 * from the metadata named in the "Database1Entities" connection string.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace NordaVex.Models
{
    public class Database1Entities : DbContext
    {
        /// <summary>
        /// The "name=" form requires that connection string in the config file; if it is missing,
        /// construction fails instead of falling back to a default database.
        /// </summary>
        public Database1Entities()
            : base("name=Database1Entities")
        {
        }

        /// <summary>
        /// EF calls this only when building a model in Code First mode, so reaching it means the
        /// connection string lacks the mapping metadata.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// The sets are virtual so test doubles can override them.
        /// </summary>
        public virtual DbSet<Add> Adds { get; set; }
        public virtual DbSet<BuyNewCar> BuyNewCars { get; set; }
        public virtual DbSet<BuyOldCar> BuyOldCars { get; set; }
        public virtual DbSet<clientCompany> clientCompanies { get; set; }
        public virtual DbSet<clientPrivate> clientPrivates { get; set; }
        public virtual DbSet<companyService> companyServices { get; set; }
        public virtual DbSet<feebdback> feebdbacks { get; set; }
        public virtual DbSet<InovicePvt> InovicePvts { get; set; }
        public virtual DbSet<InvoiceCmpy> InvoiceCmpies { get; set; }
        public virtual DbSet<NewOrderCmpy> NewOrderCmpies { get; set; }
        public virtual DbSet<NewOrderPvt> NewOrderPvts { get; set; }
        public virtual DbSet<privateService> privateServices { get; set; }
        public virtual DbSet<User> Users { get; set; }
    }
}
