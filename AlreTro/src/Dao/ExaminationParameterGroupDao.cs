/*
 * Loads, removes and stores ExaminationParameterGroup rows through a provider that each method
 * fetches afresh from DataAccessProvider(). Reads use either no filter or an Id filter, with a
 * single unbounded page, and writes branch on whether Id is still 0. A list of groups is saved
 * inside one transaction, which is completed only after every item is written.
 */
using AlreTro.Entity;
using Syvotix.DataAccess.Provider.Abstract;
using static Syvotix.DataAccess.Provider.DataBase;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class ExaminationParameterGroupDao : BaseEntity
    {
        public static ExaminationParameterGroup GetItem(int id)
        {
            return DataAccessProvider()
              .Select<ExaminationParameterGroup>(x => x.Id == id, null, page: 1, pageSize: int.MaxValue)
              .FirstOrDefault();
        }

        public static List<ExaminationParameterGroup> GetItemList()
        {
            return DataAccessProvider()
              .Select<ExaminationParameterGroup>(null, null, page: 1, pageSize: int.MaxValue)
              .ToList();
        }

        public static void DeleteItem(long id)
        {
            // The long id is compared with Id inside the query, so every row with that Id is
            // targeted, and nothing happens when there is none.
            DataAccessProvider()
                .DeleteByQuery<ExaminationParameterGroup>(x => x.Id == id);
        }

        public static void SaveItem(ExaminationParameterGroup item)
        {
            var provider = DataAccessProvider();
            // Id 0 means the group has not been stored yet, so it is inserted; otherwise the
            // existing row is updated.
            if (item.Id == 0)
            {
                provider.Save(item);
            }
            else
            {
                provider.Update(item);
            }
        }

        public static void SaveItem(List<ExaminationParameterGroup> itemList)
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
