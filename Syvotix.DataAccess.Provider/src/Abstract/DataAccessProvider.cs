/*
 * Abstract contract that storage back ends implement so callers can filter, order, page, count,
 * total and change entities without knowing the store. Writes can be grouped between
 * BeginTransaction and either CompleteTransaction or AbortTransaction.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Syvotix.DataAccess.Provider.Abstract
{
    public abstract class DataAccessProvider : IDisposable
    {
        /// <summary>
        /// With the defaults, page 1 with a page size of int.MaxValue asks for every matching row
        /// at once.
        /// </summary>
        public abstract IList<T> Select<T>(Expression<Func<T, bool>> whereExpression = null,
                                           Expression<Func<T, object>> orderExpression = null,
                                            int page = 1, int pageSize = int.MaxValue, int skipTopNRow = 0)
                                           where T : BaseEntity;
        public abstract int Count<T>(Expression<Func<T, bool>> whereExpression = null);
        /// <summary>
        /// The selector is a compiled delegate rather than an expression tree, so it cannot be read
        /// as a query expression.
        /// </summary>
        public abstract decimal Sum<T>(Func<T, decimal> sumExpression, Expression<Func<T, bool>> whereExpression = null);

        public abstract void Save(BaseEntity data);
        public abstract void Update(BaseEntity data);
        public abstract void Delete(BaseEntity data);
        public abstract void DeleteByQuery<T>(Expression<Func<T, bool>> whereExpression) where T : BaseEntity;

        public abstract void BeginTransaction();
        public abstract void CompleteTransaction();
        public abstract void AbortTransaction();

        /// <summary>
        /// Dispose suppresses finalization; a back end overrides it to release its store's
        /// connection first.
        /// </summary>
        ~DataAccessProvider()
        {
            Dispose();
        }
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
