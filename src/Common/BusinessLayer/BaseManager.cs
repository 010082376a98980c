using System.Data.Entity;

namespace Cyrovio.Common.BusinessLayer
{
    /// <summary>
    /// Business logic over one context instance.
    /// </summary>
    public abstract class BaseManager<TContext> where TContext : DbContext
    {
        protected BaseManager(TContext context)
        {
            Context = context;
        }

        public TContext Context { get; private set; }
    }
}
