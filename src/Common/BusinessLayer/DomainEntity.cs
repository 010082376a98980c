using Cyrovio.Common.BusinessLayer.Exceptions;
using Cyrovio.Common.DataAccessLayer;
using System.Collections.Generic;
using System.Data.Entity;

namespace Cyrovio.Common.BusinessLayer
{
    /// <summary>
    /// Business wrapper over one row of TContext; all wrappers of a manager share its context.
    /// </summary>
    public abstract class DomainEntity<TContext, TEntity>
        where TContext : DbContext
        where TEntity : class, IEntity
    {
        /// <param name="entityPropName">When given, names the property of entity that holds the wrapped row.</param>
        protected DomainEntity(TContext context, IEntity entity, string entityPropName = null)
        {
            Context = context;
            Entity = (TEntity)(entityPropName == null ? entity : entity.GetType().GetProperty(entityPropName).GetValue(entity));
        }

        public TContext Context { get; private set; }

        public TEntity Entity { get; private set; }

        public int ID
        {
            get { return Entity.ID; }
        }

        /// <summary>
        /// Adds a row that the context does not track yet to its set; overrides stamp it after.
        /// </summary>
        protected virtual void Commit(ref List<ServerError> errors)
        {
            if (Context.Entry(Entity).State == EntityState.Detached)
                Context.Set<TEntity>().Add(Entity);
        }

        /// <summary>
        /// Runs Commit and, when it reported no error, saves the shared context.
        /// </summary>
        public List<ServerError> Save()
        {
            var errors = new List<ServerError>();
            Commit(ref errors);
            if (errors.Count == 0)
                Context.SaveChanges();
            return errors;
        }
    }
}
