/*
 * Tests the provider that DataBase.DataAccessProvider() returns, working directly on Drug rows. It
 * covers filtered Select with ordering, paging and row skipping, Count and Sum, insert, update and
 * deletes, and transactions that are completed, aborted or left open at dispose. SaveDrugs writes
 * numbered rows under a unique prefix so that each test knows its data exactly. A second provider
 * or a raw Npgsql connection shows what other connections see.
 */
using System.Linq;
using AlreTro.Entity;
using Npgsql;
using Syvotix.DataAccess.Provider;
using Xunit;

namespace Backend.Tests
{
    [Collection("db")]
    public class DataAccessTests
    {
        /// <summary>
        /// Row i gets Barcode i and PackingQuantity i × 1.5. For a count of 3 that gives 1.5, 3 and
        /// 4.5, which sum to 9.
        /// </summary>
        private static string SaveDrugs(int count)
        {
            var name = DatabaseFixture.Unique("Drug");
            var db = DataBase.DataAccessProvider();
            for (int i = 1; i <= count; i++)
            {
                var drug = new Drug { Name = name + i, Barcode = i, PackingQuantity = i * 1.5m };
                db.Save(drug);
                Assert.True(drug.Id > 0);
            }
            return name;
        }

        [Fact]
        public void Select_filters_orders_descending_pages_and_skips_rows()
        {
            var name = SaveDrugs(5);
            var db = DataBase.DataAccessProvider();

            Assert.Equal(5, db.Select<Drug>(x => x.Name.StartsWith(name)).Count);
            // Select without a filter loads every row, and filtering them in memory must agree
            // with the query filter.
            Assert.True(db.Select<Drug>().Count(x => x.Name.StartsWith(name)) == 5);
            // Ordering by Barcode yields the rows from highest to lowest: 5, 4, 3, 2, 1.
            Assert.Equal(new long[] { 5, 4, 3, 2, 1 }, db.Select<Drug>(x => x.Name.StartsWith(name), x => x.Barcode).Select(x => x.Barcode));
            // Page 2 of size 2 over 5, 4, 3, 2, 1 is 3, 2.
            Assert.Equal(new long[] { 3, 2 }, db.Select<Drug>(x => x.Name.StartsWith(name), x => x.Barcode, page: 2, pageSize: 2).Select(x => x.Barcode));
            // The skip is applied before paging: dropping 5 leaves 4, 3, 2, 1, and page 1 of size
            // 2 is 4, 3.
            Assert.Equal(new long[] { 4, 3 }, db.Select<Drug>(x => x.Name.StartsWith(name), x => x.Barcode, page: 1, pageSize: 2, skipTopNRow: 1).Select(x => x.Barcode));
            Assert.Equal(4, db.Select<Drug>(x => x.Name.StartsWith(name), skipTopNRow: 1).Count);
            // With a null filter and no order, paging still caps the result at two rows.
            Assert.Equal(2, db.Select<Drug>(null, null, page: 1, pageSize: 2).Count);
        }

        [Fact]
        public void Count_and_Sum_take_the_filter()
        {
            var name = SaveDrugs(3);
            var db = DataBase.DataAccessProvider();

            Assert.Equal(3, db.Count<Drug>(x => x.Name.StartsWith(name)));
            Assert.True(db.Count<Drug>() >= 3);
            Assert.Equal(9m, db.Sum<Drug>(x => x.PackingQuantity, x => x.Name.StartsWith(name)));
        }

        [Fact]
        public void Save_inserts_then_updates_and_the_rows_can_be_deleted()
        {
            var db = DataBase.DataAccessProvider();
            var drug = new Drug { Name = DatabaseFixture.Unique("Drug") };
            db.Save(drug);
            drug.Barcode = 77;
            // The second Save sees the Id set by the first and updates that row instead of
            // inserting a new one.
            db.Save(drug);
            Assert.Equal(77, db.Select<Drug>(x => x.Id == drug.Id).Single().Barcode);

            drug.Barcode = 78;
            db.Update(drug);
            Assert.Equal(78, db.Select<Drug>(x => x.Id == drug.Id).Single().Barcode);

            db.Delete(drug);
            Assert.Empty(db.Select<Drug>(x => x.Id == drug.Id));

            var name = SaveDrugs(2);
            // DeleteByQuery removes every row that matches the filter, not a single entity.
            db.DeleteByQuery<Drug>(x => x.Name.StartsWith(name));
            Assert.Equal(0, db.Count<Drug>(x => x.Name.StartsWith(name)));
        }

        [Fact]
        public void A_completed_transaction_keeps_its_rows_and_an_aborted_one_rolls_them_back()
        {
            var kept = new Drug { Name = DatabaseFixture.Unique("Drug") };
            var db = DataBase.DataAccessProvider();
            db.BeginTransaction();
            db.Save(kept);
            db.CompleteTransaction();

            var dropped = new Drug { Name = DatabaseFixture.Unique("Drug") };
            db.BeginTransaction();
            db.Save(dropped);
            db.AbortTransaction();

            // A separate provider shows that the completed row was committed and the aborted one
            // was not.
            var other = DataBase.DataAccessProvider();
            Assert.Single(other.Select<Drug>(x => x.Name == kept.Name));
            Assert.Empty(other.Select<Drug>(x => x.Name == dropped.Name));
        }

        [Fact]
        public void A_disposed_provider_releases_the_rows_of_a_transaction_it_left_open()
        {
            var drug = Samples.Saved(new Drug { Name = DatabaseFixture.Unique("Drug") });
            // The transaction is neither completed nor aborted; the provider is disposed with the
            // Drug row's update still pending.
            using (var db = DataBase.DataAccessProvider())
            {
                db.BeginTransaction();
                drug.Barcode = 1;
                db.Update(drug);
            }

            using (var connection = new NpgsqlConnection(DataBase.ConnectionString))
            {
                connection.Open();
                // If the row lock were still held, the update would fail after 2 seconds instead
                // of waiting indefinitely.
                new NpgsqlCommand("SET lock_timeout = '2s'", connection).ExecuteNonQuery();
                var update = new NpgsqlCommand("UPDATE \"Drug\" SET \"Barcode\" = 2 WHERE \"Id\" = @id", connection);
                update.Parameters.AddWithValue("id", drug.Id);
                // One row updated shows that disposing the provider released the lock of its open
                // transaction.
                Assert.Equal(1, update.ExecuteNonQuery());
            }
        }
    }
}
