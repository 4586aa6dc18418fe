/*
 * Reads, deletes and saves UserCertificate rows, looking them up either by their own Id or by the
 * UserId they belong to. Each method fetches its own provider from DataAccessProvider(), and reads
 * pull one unbounded page before taking either the first row or the whole list. Saves split on Id
 * 0 versus any other value, and a list save is wrapped in one transaction.
 */
using AlreTro.Entity;
using Syvotix.DataAccess.Provider.Abstract;
using static Syvotix.DataAccess.Provider.DataBase;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class UserCertificateDao : BaseEntity
    {
        public static UserCertificate GetItem(int id)
        {
            return DataAccessProvider()
              .Select<UserCertificate>(x => x.Id == id, null, page: 1, pageSize: int.MaxValue)
              .FirstOrDefault();
        }
        /// <summary>
        /// When several certificates share the UserId, only the first row the provider returns is
        /// kept; when none do, the result is null.
        /// </summary>
        public static UserCertificate GetItemByUserId(int userId)
        {
            return DataAccessProvider()
                .Select<UserCertificate>(x => x.UserId == userId, null, page: 1, pageSize: int.MaxValue)
                .FirstOrDefault();
        }

        public static List<UserCertificate> GetItemList()
        {
            return DataAccessProvider()
              .Select<UserCertificate>(null, null, page: 1, pageSize: int.MaxValue)
              .ToList();
        }

        public static void DeleteItem(long id)
        {
            DataAccessProvider()
                .DeleteByQuery<UserCertificate>(x => x.Id == id);
        }

        public static void SaveItem(UserCertificate item)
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

        public static void SaveItem(List<UserCertificate> itemList)
        {
            var provider = DataAccessProvider();
            // Opening the transaction before the loop means an error on any item also aborts the
            // earlier writes of the same batch.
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
