/*
 * Static helpers for Entity.Drug rows: fetch by Id, list all rows or one name-prefix page, count
 * that prefix, delete by Id, and save singly or as a transactional batch. A null provider is
 * replaced with one from DataBase.DataAccessProvider(), so callers can share one provider across
 * calls.
 */
using Syvotix.DataAccess.Provider;
using Syvotix.DataAccess.Provider.Abstract;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class DrugDao : BaseEntity
    {
        public static Entity.Drug GetItem(int id, DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            // Returns null if no drug has this Id.
            return provider.Select<Entity.Drug>(x => x.Id == id).FirstOrDefault();
        }

        public static List<Entity.Drug> GetItemList(DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            return provider.Select<Entity.Drug>().ToList();
        }

        public static List<Entity.Drug> GetItemList(string name, int pageSize, int pageNumber, DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            // A prefix such as "Para" keeps "Paracetamol"; pageNumber and pageSize are handed to
            // the provider as page and pageSize.
            return provider.Select<Entity.Drug>(x => x.Name.StartsWith(name), page:pageNumber, pageSize:pageSize).ToList();
        }

        public static int GetItemListCount(string name, DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            // Counts with the paged query's predicate, so the total matches the rows that paging
            // walks through.
            return provider.Count<Entity.Drug>(x => x.Name.StartsWith(name));
        }

        public static void DeleteItem(long id, DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            provider.DeleteByQuery<Entity.Drug>(x => x.Id == id);
        }

        public static void SaveItem(Entity.Drug item, DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            // The Id decides the write: 0 goes to Save, anything else to Update.
            if (item.Id == 0)
                provider.Save(item);
            else
                provider.Update(item);
        }

        public static void SaveItem(List<Entity.Drug> itemList, DataAccessProvider provider = null)
        {
            if (provider == null)
                provider = DataBase.DataAccessProvider();

            provider.BeginTransaction();

            try
            {
                foreach (var item in itemList)
                {
                    if (item.Id == 0)
                        provider.Save(item);
                    else
                        provider.Update(item);
                }

                provider.CompleteTransaction();
            }
            catch
            {
                // On any exception the transaction is aborted first, then the bare throw passes
                // the original exception and stack trace on.
                provider.AbortTransaction();
                throw;
            }
        }
    }
}
