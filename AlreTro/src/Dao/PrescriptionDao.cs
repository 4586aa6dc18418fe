/*
 * Reads and saves Prescription rows and filters lists by corporation and a date window. Every
 * method takes an optional provider and falls back to DataAccessProvider() when none is given, so
 * a caller can run several of these calls on a provider it already holds. The paged list and the
 * count build the same predicates from the same arguments, which keeps the total in step with the
 * pages returned.
 */
using AlreTro.Entity;
using Syvotix.DataAccess.Provider.Abstract;
using static Syvotix.DataAccess.Provider.DataBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTro.Dao
{
    public class PrescriptionDao : BaseEntity
    {
        /// <summary>
        /// Reçete No
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Prescription GetItem(int id, DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataAccessProvider();
            }

            // Returns null when no row has this Id.
            return provider
              .Select<Prescription>(x => x.Id == id, null, page: 1, pageSize: int.MaxValue)
              .FirstOrDefault();
        }

        /// <summary>
        /// Firmaya ait reçeteler
        /// </summary>
        /// <param name="corporationId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static List<Prescription> GetItemListByCorporationId(int corporationId, DateTime startDate, DateTime? endDate, int page = 1, int pageSize = 10, DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataAccessProvider();
            }
            List<Prescription> list = new List<Prescription>();
            // The window includes startDate and excludes endDate: a startDate at midnight of one
            // day and an endDate at midnight seven days later cover exactly those seven days. With
            // no endDate, every later prescription matches.
            if (endDate.HasValue)
            {
                // page and pageSize are passed through unchanged, so the defaults return the first
                // ten matches.
                list = provider.Select<Prescription>(x => x.CorporationId == corporationId && x.PrescriptionDate >= startDate && x.PrescriptionDate < endDate.Value, null, page, pageSize).ToList();
            }
            else
            {
                list = provider.Select<Prescription>(x => x.CorporationId == corporationId && x.PrescriptionDate >= startDate, null, page, pageSize).ToList();
            }
            return list;
        }

        /// <summary>
        /// Firmaya ait reçeteler toplam sayı
        /// </summary>
        /// <param name="corporationId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static int GetItemListCountByCorporationId(int corporationId, DateTime startDate, DateTime? endDate, DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataAccessProvider();
            }

            var count = 0;
            if (endDate.HasValue)
            {
                // This mirrors the predicate of GetItemListByCorporationId, so 25 matches at its
                // default pageSize of 10 mean three pages, and the last holds five.
                count = provider.Count<Prescription>(x => x.CorporationId == corporationId && x.PrescriptionDate >= startDate && x.PrescriptionDate < endDate.Value);
            }
            else
            {
                count = provider.Count<Prescription>(x => x.CorporationId == corporationId && x.PrescriptionDate >= startDate);
            }

            return count;
        }

        /// <summary>
        /// Kaydet
        /// </summary>
        /// <param name="itemList"></param>
        /// <param name="provider"></param>
        public static void SaveItem(List<Prescription> itemList, DataAccessProvider provider = null)
        {
            if (provider == null)
            {
                provider = DataAccessProvider();
            }
            // The transaction begins on whichever provider is in use, including one passed in by
            // the caller, and is completed only after every item has been saved or updated.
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
                // On any failure, the batch is aborted on that same provider and the original
                // exception is rethrown.
                provider.AbortTransaction();
                throw;
            }
        }
    }
}
