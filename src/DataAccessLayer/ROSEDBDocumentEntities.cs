/*
 * Database-first Entity Framework context that exposes the project, user, transmittal,
 * purpose-of-issue and engineering document tables, plus the document view that GetDocuments
 * reads.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using Cyrovio.Common.DataAccessLayer;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class ROSEDBDocumentEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework read the connection string of that name from the
        /// application configuration.
        /// </summary>
        public ROSEDBDocumentEntities()
            : base("name=ROSEDBDocumentEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Entity Framework from building the model in code, so the mapping
            // must come from the database-first model.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<t0001Projects> t0001Projects { get; set; }
        public virtual DbSet<t100SecurityUsers> t100SecurityUsers { get; set; }
        public virtual DbSet<TTransmittal> TTransmittals { get; set; }
        public virtual DbSet<VEngineeringDocument> VEngineeringDocuments { get; set; }
        public virtual DbSet<TPurposeOfIssue> TPurposeOfIssues { get; set; }
        public virtual DbSet<TEngineeringDocument> TEngineeringDocuments { get; set; }

    }
}
