/*
 * Reads, deletes and saves EducationalStatus rows through DataAccessProvider(), and each method
 * gets its own provider, so no state carries over between calls. Lookups ask for page 1 with a
 * page size of int.MaxValue, so every match arrives in a single page. Saves choose insert or
 * update from the Id, and the list save runs all of its writes inside one transaction.
 */
using AlreTro.Entity;
using Syvotix.DataAccess.Provider.Abstract;
using static Syvotix.DataAccess.Provider.DataBase;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class EducationalStatusDao : BaseEntity
    {
        /// <summary>
        /// Yields null when no row has this Id, because FirstOrDefault returns the default on an
        /// empty result.
        /// </summary>
        public static EducationalStatus GetItem(int id)
        {
            return DataAccessProvider()
              .Select<EducationalStatus>(x => x.Id == id, null, page: 1, pageSize: int.MaxValue)
              .FirstOrDefault();
        }

        public static List<EducationalStatus> GetItemList()
        {
            return DataAccessProvider()
              .Select<EducationalStatus>(null, null, page: 1, pageSize: int.MaxValue)
              .ToList();
        }

        public static void DeleteItem(long id)
        {
            DataAccessProvider()
                .DeleteByQuery<EducationalStatus>(x => x.Id == id);
        }

        public static void SaveItem(EducationalStatus item)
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

        public static void SaveItemList(List<EducationalStatus> itemList)
        {
            var provider = DataAccessProvider();
            // The transaction opens before the loop, so a failure on the third item also aborts
            // the writes already made for the first two.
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
