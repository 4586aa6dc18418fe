/*
 * Stores and queries Job rows through DataAccessProvider(), with one provider per call. Besides
 * the Id lookup and the full list, it offers a paged search by name prefix and a matching count.
 * Both use the same StartsWith filter, so the count is the total that the pages divide up. Single
 * saves pick insert or update from the Id, and list saves run in one transaction.
 */
using AlreTro.Entity;
using Syvotix.DataAccess.Provider.Abstract;
using static Syvotix.DataAccess.Provider.DataBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class JobDao : BaseEntity
    {
        public static Job GetItem(int id)
        {
            return DataAccessProvider()
              .Select<Job>(x => x.Id == id, null, page: 1, pageSize: int.MaxValue)
              .FirstOrDefault();
        }

        public static List<Job> GetItemList()
        {
            return DataAccessProvider()
              .Select<Job>(null, null, page: 1, pageSize: int.MaxValue)
              .ToList();
        }

        /// <summary>
        /// Returns page pageNumber of pageSize Jobs whose Name starts with name; the other reads
        /// here number their pages from 1.
        /// </summary>
        public static List<Job> GetItemList(string name, int pageSize, int pageNumber)
        {
            return DataAccessProvider()
              .Select<Job>(x => x.Name.StartsWith(name), null, page: pageNumber, pageSize: pageSize)
              .ToList();
        }

        /// <summary>
        /// Callers can derive the page count from this: 23 matching Jobs at pageSize 10 give 3
        /// pages, and the last one holds 3.
        /// </summary>
        public static int GetItemListCount(string name)
        {
            return DataAccessProvider()
              .Count<Job>(x => x.Name.StartsWith(name));
        }

        public static void DeleteItem(long id)
        {
            DataAccessProvider()
                .DeleteByQuery<Job>(x => x.Id == id);
        }

        public static void SaveItem(Job item)
        {
            var provider = DataAccessProvider();
            if (item.Id == 0)
            {
                provider.Save(item);
            }
            else
            {
                provider.Update(item);
            }
        }

        public static void SaveItem(List<Job> itemList)
        {
            var provider = DataAccessProvider();
            provider.BeginTransaction();

            try
            {
                foreach (var item in itemList)
                {
                    if (item.Id == 0)
                    {
                        provider.Save(item);
                    }
                    else
                    {
                        provider.Update(item);
                    }
                }
                provider.CompleteTransaction();
            }
            catch
            {
                provider.AbortTransaction();
                throw;
            }
        }
    }
}
