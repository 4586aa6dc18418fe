/*
 * Exercises the DAO classes against the shared database. JobDao works on the static provider,
 * while the DiagnosisDao overloads take a provider passed in. The PrescriptionDao list save and
 * its corporation and date queries are tested, and so is the UserCertificateDao lookup by user.
 * Rows from earlier runs are not removed, so each test keeps its rows apart with a unique name
 * prefix or a random corporation or user id, and counts only those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTro.Dao;
using AlreTro.Entity;
using Syvotix.DataAccess.Provider;
using Xunit;

namespace Backend.Tests
{
    [Collection("db")]
    public class DaoTests
    {
        [Fact]
        public void A_lookup_dao_on_the_static_provider_saves_finds_pages_counts_and_deletes()
        {
            // The unique prefix limits the name-filtered counts below to this test's three jobs.
            var name = DatabaseFixture.Unique("Job");
            var job = new Job { Name = name + "0", SkrsCode = 1 };
            // A save with no Id inserts the row and sets the Id on the object; the next save of
            // the same object updates that row.
            JobDao.SaveItem(job);
            Assert.True(job.Id > 0);
            job.SkrsCode = 2;
            JobDao.SaveItem(job);
            Assert.Equal(2, JobDao.GetItem(job.Id).SkrsCode);
            Assert.Contains(JobDao.GetItemList(), x => x.Id == job.Id);

            JobDao.SaveItem(new List<Job> { new Job { Name = name + "1" }, new Job { Name = name + "2" } });
            Assert.Equal(3, JobDao.GetItemListCount(name));
            // The arguments are the filter, then the page size, then the page. With three matches
            // and a page size of 2, page 1 holds two rows and page 2 holds the third.
            Assert.Equal(2, JobDao.GetItemList(name, 2, 1).Count);
            Assert.Single(JobDao.GetItemList(name, 2, 2));

            // After the delete, GetItem returns null rather than throwing, and the count drops
            // from 3 to 2.
            JobDao.DeleteItem(job.Id);
            Assert.Null(JobDao.GetItem(job.Id));
            Assert.Equal(2, JobDao.GetItemListCount(name));
        }

        [Fact]
        public void A_dao_that_takes_a_provider_saves_finds_pages_counts_and_deletes()
        {
            var provider = DataBase.DataAccessProvider();
            var name = DatabaseFixture.Unique("Diagnosis");
            var diagnosis = new Diagnosis { Code = "A00", Name = name + "0" };
            DiagnosisDao.SaveItem(diagnosis, provider);
            diagnosis.Code = "A01";
            DiagnosisDao.SaveItem(diagnosis, provider);
            Assert.Equal("A01", DiagnosisDao.GetItem(diagnosis.Id, provider).Code);
            Assert.Contains(DiagnosisDao.GetItemList(provider), x => x.Id == diagnosis.Id);

            DiagnosisDao.SaveItem(new List<Diagnosis> { new Diagnosis { Name = name + "1" }, new Diagnosis { Name = name + "2" } }, provider);
            Assert.Equal(3, DiagnosisDao.GetItemListCount(name, provider));
            Assert.Equal(2, DiagnosisDao.GetItemList(name, 2, 1, provider).Count);
            // The overload without a provider sees the rows saved through the passed provider.
            Assert.Single(DiagnosisDao.GetItemList(name, 2, 2));

            DiagnosisDao.DeleteItem(diagnosis.Id, provider);
            // Deleting through the passed provider must also be visible to the overload without
            // one.
            Assert.Null(DiagnosisDao.GetItem(diagnosis.Id));
        }

        [Fact]
        public void A_list_save_that_fails_rolls_back_and_leaves_the_callers_provider_without_a_transaction()
        {
            var provider = DataBase.DataAccessProvider();
            // A random id from 100000 upward makes a clash with rows left by earlier runs
            // unlikely.
            var corporationId = new Random().Next(100000, int.MaxValue);
            // The NUL character in the second row's ProtocolNumber makes its save throw after the
            // first row has been written in the same list save.
            Assert.ThrowsAny<Exception>(() => PrescriptionDao.SaveItem(new List<Prescription> { new Prescription { CorporationId = corporationId }, new Prescription { ProtocolNumber = "\0" } }, provider));
            // Only the row saved here may exist, which shows that the first list row was rolled
            // back. Because a second provider can see this row, this plain save did not run inside
            // a transaction left open on the passed provider.
            provider.Save(new Prescription { CorporationId = corporationId });
            Assert.Single(DataBase.DataAccessProvider().Select<Prescription>(x => x.CorporationId == corporationId));
        }

        [Fact]
        public void Prescriptions_of_a_corporation_are_listed_from_a_date_with_or_without_an_end_date()
        {
            var corporationId = new Random().Next(100000, int.MaxValue);
            // Worked example: from Feb 1 with no end, Feb 10 and Mar 10 match, giving 2; ending at
            // Mar 1 leaves only Feb 10. Starting at Jan 10 gives all three rows, so the start date
            // is inclusive, and page 2 with a page size of 2 holds one row.
            var days = new[] { new DateTime(2024, 1, 10), new DateTime(2024, 2, 10), new DateTime(2024, 3, 10) };
            PrescriptionDao.SaveItem(days.Select(d => new Prescription { CorporationId = corporationId, PrescriptionDate = d }).ToList());

            var start = new DateTime(2024, 2, 1);
            Assert.Equal(2, PrescriptionDao.GetItemListByCorporationId(corporationId, start, null).Count);
            Assert.Equal(2, PrescriptionDao.GetItemListCountByCorporationId(corporationId, start, null));
            var untilMarch = PrescriptionDao.GetItemListByCorporationId(corporationId, start, new DateTime(2024, 3, 1));
            Assert.Equal(days[1], untilMarch.Single().PrescriptionDate);
            Assert.Equal(1, PrescriptionDao.GetItemListCountByCorporationId(corporationId, start, new DateTime(2024, 3, 1)));
            Assert.Single(PrescriptionDao.GetItemListByCorporationId(corporationId, days[0], null, page: 2, pageSize: 2));
            Assert.Equal(corporationId, PrescriptionDao.GetItem(untilMarch[0].Id).CorporationId);
        }

        [Fact]
        public void A_user_certificate_is_found_by_its_user()
        {
            var userId = new Random().Next(100000, int.MaxValue);
            var certificate = new UserCertificate { UserId = userId, CertificateNumber = "D-1", CertificateDate = new DateTime(2020, 5, 4) };
            UserCertificateDao.SaveItem(certificate);

            var found = UserCertificateDao.GetItemByUserId(userId);
            Assert.Equal(certificate.Id, found.Id);
            Assert.Equal(new DateTime(2020, 5, 4), found.CertificateDate);
            // The negated id was never saved, so the lookup returns null instead of throwing.
            Assert.Null(UserCertificateDao.GetItemByUserId(-userId));
        }
    }
}
