/*
 * Static helpers read and write BloodGroup rows, each call getting its own provider from
 * DataBase.DataAccessProvider() with no state kept between calls. Reads call Select with arguments
 * 1 and Int32.MaxValue. Writes choose Save or Update by Id, and the list overload runs all its
 * writes in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syvotix.DataAccess.Provider.Abstract;
using AlreTro.Entity;
using NPoco;
using Syvotix.DataAccess.Provider;

namespace AlreTro.Dao
{
    public class BloodGroupDao : BaseEntity
    {
        public static BloodGroup GetItem(int id)
        {

            // FirstOrDefault yields null when no row has this id.
            return DataBase.DataAccessProvider().Select<BloodGroup>(x => x.Id == id, null, 1, Int32.MaxValue).FirstOrDefault();
        }
        public static List<BloodGroup> GetItemList()
        {

            return DataBase.DataAccessProvider().Select<BloodGroup>(null, null, 1, Int32.MaxValue).ToList();
        }
        public static void DeleteItem(long id)
        {
            DataBase.DataAccessProvider().DeleteByQuery<BloodGroup>(x => x.Id == id);
        }
        public static void SaveItem(BloodGroup item)
        {
            var db = DataBase.DataAccessProvider();


            // Id 0 marks an item not yet stored, so it goes to Save; any other id goes to Update.
            if (item.Id == 0)
            {
                db.Save(item);
            }
            else
            {
                db.Update(item);
            }

        }
        public static void SaveItem(List<BloodGroup> itemList)
        {
            var db = DataBase.DataAccessProvider();



            // If any Save or Update throws, the catch aborts the transaction and rethrows the same
            // exception.
            db.BeginTransaction();
            try
            {
                // An empty list still begins and completes a transaction, with no writes.
                foreach (var item in itemList)
                {

                    if (item.Id == 0)
                    {
                        db.Save(item);
                    }
                    else
                    {
                        db.Update(item);
                    }
                }
                db.CompleteTransaction();
            }
            catch
            {
                db.AbortTransaction();
                throw;
            }

        }
    }
}
