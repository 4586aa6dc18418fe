/*
 * Implements DataAccessProvider over one NPoco Database that the constructor builds, and every
 * query, write and transaction call passes through it. Select pages either by an absolute start
 * row or by page number, depending on whether rows are skipped. Sum and DeleteByQuery first load
 * the matching rows into memory. Dispose and the finalizer release the database.
 */
using Syvotix.DataAccess.Provider.Abstract;
using Syvotix.DataAccess.Provider.Enumeration;
using NPoco;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Syvotix.DataAccess.Provider
{
    public sealed class NPocoDataAccessProvider : DataAccessProvider
    {
        /// <summary>
        /// Created once in the constructor and used by every method, so a transaction begun on this
        /// instance covers its later calls.
        /// </summary>
        private NPoco.Database persisterPoco { get; set; }
        public NPocoDataAccessProvider(EDatabaseType eDatabaseType, string connectionString)
        {
            DatabaseType databaseType;
            switch (eDatabaseType)
            {
                case EDatabaseType.Firebird:
                    databaseType = DatabaseType.Firebird;
                    break;
                case EDatabaseType.MySQL:
                    databaseType = DatabaseType.MySQL;
                    break;
                case EDatabaseType.Oracle:
                    databaseType = DatabaseType.Oracle;
                    break;
                case EDatabaseType.OracleManaged:
                    databaseType = DatabaseType.OracleManaged;
                    break;
                case EDatabaseType.PostgreSQL:
                    databaseType = DatabaseType.PostgreSQL;
                    break;
                case EDatabaseType.SQLCe:
                    databaseType = DatabaseType.SQLCe;
                    break;
                case EDatabaseType.SQLite:
                    databaseType = DatabaseType.SQLite;
                    break;
                case EDatabaseType.SqlServer2005:
                    databaseType = DatabaseType.SqlServer2005;
                    break;
                case EDatabaseType.SqlServer2008:
                    databaseType = DatabaseType.SqlServer2008;
                    break;
                case EDatabaseType.SqlServer2012:
                // SqlServer2012 and any value without its own case both map to NPoco's
                // SqlServer2012.
                default:
                    databaseType = DatabaseType.SqlServer2012;
                    break;
            }
            // The ADO.NET factory is looked up by the provider name NPoco gives the database type,
            // so that provider must be registered with DbProviderFactories or this lookup fails.
            persisterPoco = DatabaseFactory.Config(x => x.UsingDatabase(() => new NPoco.Database(connectionString, databaseType, System.Data.Common.DbProviderFactories.GetFactory(databaseType.GetProviderName())))).GetDatabase();
        }

        /// <summary>
        /// Call this before CompleteTransaction or AbortTransaction; all three delegate directly to
        /// the NPoco database.
        /// </summary>
        public override void BeginTransaction()
        {
            persisterPoco.BeginTransaction();
        }

        public override void CompleteTransaction()
        {
            persisterPoco.CompleteTransaction();
        }

        public override void AbortTransaction()
        {
            persisterPoco.AbortTransaction();
        }

        /// <summary>
        /// Ordering is always descending. When skipTopNRow is positive, rows are fetched by
        /// absolute offset: with skipTopNRow 5, page 3 and pageSize 10, startRow is 5 + 2 * 10 =
        /// 25, so rows 26 to 35 come back. Otherwise NPoco's ToPage works out the page and its
        /// Items are returned.
        /// </summary>
        public override IList<T> Select<T>(Expression<Func<T, bool>> whereExpression = null, Expression<Func<T, object>> orderExpression = null, int page = 1, int pageSize = int.MaxValue, int skipTopNRow = 0)
        {
            int startRow = skipTopNRow + (page - 1) * pageSize;

            if (orderExpression != null)
            {
                if (whereExpression != null)
                {
                    if (skipTopNRow > 0)
                        return persisterPoco.Query<T>().Where(whereExpression).OrderByDescending(orderExpression).Limit(startRow, pageSize).ToList();
                    else
                        return persisterPoco.Query<T>().Where(whereExpression).OrderByDescending(orderExpression).ToPage(page, pageSize).Items;
                }
                else
                {
                    if (skipTopNRow > 0)
                        return persisterPoco.Query<T>().OrderByDescending(orderExpression).Limit(startRow, pageSize).ToList();
                    else
                        return persisterPoco.Query<T>().OrderByDescending(orderExpression).ToPage(page, pageSize).Items;
                }
            }
            else
            {
                // With no filter and no order, Limit is used even when skipTopNRow is zero; on
                // page 1 that gives startRow 0.
                if (whereExpression == null)
                    return persisterPoco.Query<T>().Limit(startRow, pageSize).ToList();
                else if (skipTopNRow > 0)
                    return persisterPoco.Query<T>().Where(whereExpression).Limit(startRow, pageSize).ToList();
                else
                    return persisterPoco.Query<T>().Where(whereExpression).ToPage(page, pageSize).Items;
            }
        }

        public override int Count<T>(Expression<Func<T, bool>> whereExpression = null)
        {
            return persisterPoco.Query<T>().Where(whereExpression).Count();
        }

        /// <summary>
        /// sumExpression is a delegate rather than an expression tree, so it cannot be translated
        /// to SQL: every matching row is loaded by ToList and summed in memory.
        /// </summary>
        public override decimal Sum<T>(Func<T, decimal> sumExpression, Expression<Func<T, bool>> whereExpression = null)
        {
            return persisterPoco.Query<T>().Where(whereExpression).ToList().Sum(sumExpression);
        }

        /// <summary>
        /// Matching rows are loaded first and then removed with one Delete call per row.
        /// </summary>
        public override void DeleteByQuery<T>(Expression<Func<T, bool>> whereExpression)
        {
            var removeList = persisterPoco.Query<T>().Where(whereExpression).ToList();
            foreach (var item in removeList)
                persisterPoco.Delete(item);
        }

        public override void Save(BaseEntity data)
        {
            persisterPoco.Save(data);
        }

        public override void Update(BaseEntity data)
        {
            persisterPoco.Update(data);
        }

        public override void Delete(BaseEntity data)
        {
            persisterPoco.Delete(data);
        }
        /// <summary>
        /// The null check covers a constructor that failed before the database was assigned.
        /// </summary>
        public override void Dispose()
        {
            persisterPoco?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Closes any shared connection that is still open and disposes the database, then runs the
        /// Dispose override.
        /// </summary>
        ~NPocoDataAccessProvider()
        {
            persisterPoco?.CloseSharedConnection();
            persisterPoco?.Dispose();
            Dispose();
        }
    }
}
