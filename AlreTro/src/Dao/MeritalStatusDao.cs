/*
 * Handles MeritalStatus rows: fetching one by Id, fetching all, deleting by Id, and saving one or
 * many, with each method getting its own provider from DataAccessProvider(). Paging is effectively
 * off, because every read asks for page 1 with int.MaxValue rows.
 */
using AlreTro.Entity;
using Syvotix.DataAccess.Provider.Abstract;
using static Syvotix.DataAccess.Provider.DataBase;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class MeritalStatusDao : BaseEntity
    {
        public static MeritalStatus GetItem(int id)
        {
            return DataAccessProvider()
              .Select<MeritalStatus>(x => x.Id == id, null, page: 1, pageSize: int.MaxValue)
              .FirstOrDefault();
        }

        public static List<MeritalStatus> GetItemList()
        {
            return DataAccessProvider()
              .Select<MeritalStatus>(null, null, page: 1, pageSize: int.MaxValue)
              .ToList();
        }

        public static void DeleteItem(long id)
        {
            DataAccessProvider()
                .DeleteByQuery<MeritalStatus>(x => x.Id == id);
        }

        public static void SaveItem(MeritalStatus item)
        {
            var provider = DataAccessProvider();
            // Zero is the Id of a record that has never been saved, so that record is inserted;
            // any non-zero Id is updated in place.
            if (item.Id == 0)
            {
                provider.Save(item);
            }
            else
            {
                provider.Update(item);
            }
        }

        public static void SaveItem(List<MeritalStatus> itemList)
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
                // Completion comes only after the loop, so the batch is completed once, after the
                // last item is written.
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
