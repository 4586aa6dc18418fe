/*
 * Covers the business-logic classes for lookup data: corporations, danger classes, genders,
 * workplaces, events and the BmeBL lists. Each Save call returns the saved DTO in Items with its
 * Id set, so saving that DTO again updates the same row. Reads fill in related objects, such as a
 * workplace's DangerClass or an event's User, Person, Workplace and Corporation. A new corporation
 * from Samples.Corporation() or a unique name scopes each check to this test's rows.
 */
using System;
using System.Linq;
using AlreTro.Dao;
using AlreTro.Entity;
using SolveTec;
using SolveTec.Dto;
using Xunit;

namespace Backend.Tests
{
    [Collection("db")]
    public class LookupTests
    {
        [Fact]
        public void Corporations_danger_classes_and_genders_are_saved_found_listed_and_deleted()
        {
            // The returned DTO carries the new Id; renaming it and saving it again updates that
            // corporation.
            var corporation = CorporationBL.SaveCorporation(new CorporationDto { Name = "A" }).Items.Single();
            corporation.Name = "B";
            CorporationBL.SaveCorporation(corporation);
            Assert.Equal("B", CorporationBL.GetCorporation(corporation.Id).Items.Single().Name);
            Assert.Contains(CorporationBL.GetCorporationList().Items, x => x.Id == corporation.Id);
            Assert.True(CorporationBL.DeleteCorporation(corporation.Id).Status);
            // After the delete, GetCorporation still returns one item, and that item is null.
            Assert.Null(CorporationBL.GetCorporation(corporation.Id).Items.Single());

            var dangerClass = DangerClassBL.SaveDangerClass(new DangerClassDto { Name = "Az tehlikeli" }).Items.Single();
            dangerClass.Name = "Tehlikeli";
            DangerClassBL.SaveDangerClass(dangerClass);
            Assert.Equal("Tehlikeli", DangerClassBL.GetDangerClassById(dangerClass.Id).Items.Single().Name);
            Assert.Contains(DangerClassBL.GetDangerClassList().Items, x => x.Id == dangerClass.Id);
            DangerClassBL.DeleteDangerClass(dangerClass.Id);
            // The deletion is checked by the danger class no longer appearing in the full list.
            Assert.DoesNotContain(DangerClassBL.GetDangerClassList().Items, x => x.Id == dangerClass.Id);

            var gender = GenderBL.SaveGender(new GenderDto { Name = "Kadın" }).Items.Single();
            gender.Name = "Erkek";
            GenderBL.SaveGender(gender);
            Assert.Equal("Erkek", GenderBL.GetGenderById(gender.Id).Items.Single().Name);
            Assert.Contains(GenderBL.GetGenderList().Items, x => x.Id == gender.Id);
            GenderBL.DeleteGender(gender.Id);
            Assert.DoesNotContain(GenderBL.GetGenderList().Items, x => x.Id == gender.Id);
        }

        [Fact]
        public void Workplaces_carry_their_danger_class()
        {
            var corporationId = Samples.Corporation();
            var dangerClass = DangerClassBL.SaveDangerClass(new DangerClassDto { Name = "Çok tehlikeli" }).Items.Single();
            // The saved workplace comes back with DangerClass filled from the DangerClassId it was
            // given.
            var workplace = WorkplaceBL.SaveWorkplace(new WorkplaceDto { Name = "Atölye", Email = "a@mail.example", CorporationId = corporationId, DangerClassId = dangerClass.Id }).Items.Single();
            Assert.Equal("Çok tehlikeli", workplace.DangerClass.Name);

            workplace.Tel = "0212";
            WorkplaceBL.SaveWorkplace(workplace);
            var found = WorkplaceBL.GetWorkplace(workplace.Id).Items.Single();
            Assert.Equal("0212", found.Tel);
            Assert.Equal(dangerClass.Id, found.DangerClass.Id);
            // The corporation is new, so its list holds just this workplace, and listed workplaces
            // also carry their danger class.
            Assert.Equal("Çok tehlikeli", WorkplaceBL.GetWorkplaceList(corporationId).Items.Single().DangerClass.Name);
            Assert.Contains(WorkplaceBL.GetWorkplaceList().Items, x => x.Id == workplace.Id);

            WorkplaceBL.DeleteWorkplace(workplace.Id);
            // After the delete, the corporation has no workplaces left.
            Assert.Empty(WorkplaceBL.GetWorkplaceList(corporationId).Items);
        }

        [Fact]
        public void Events_carry_their_corporation_user_person_and_workplace()
        {
            var corporationId = Samples.Corporation();
            // These rows are written through Samples.Saved, and the event refers to them by Id.
            var user = Samples.Saved(new User { Name = "Ayşe", CorporationId = corporationId });
            var person = Samples.Saved(new Person { Name = "Ali", CorporationId = corporationId });
            var workplace = Samples.Saved(new Workplace { Name = "Atölye", CorporationId = corporationId });
            var start = new DateTime(2024, 5, 6, 9, 0, 0);
            // The saved event comes back with User and Person filled from the ids it was given.
            var saved = EventBL.SaveEvent(new EventDto { CorporationId = corporationId, UserId = user.Id, PersonId = person.Id, WorkplaceId = workplace.Id, StartDate = start, EndDate = start.AddHours(1), Description = "Muayene" }).Items.Single();
            Assert.Equal("Ayşe", saved.User.Name);
            Assert.Equal("Ali", saved.Person.Name);

            saved.Description = "Kontrol";
            EventBL.SaveEvent(saved);
            var found = EventBL.GetEventById(saved.Id).Items.Single();
            Assert.Equal("Kontrol", found.Description);
            Assert.Equal(corporationId, found.Corporation.Id);
            // StartDateTmp holds the start time given on save.
            Assert.Equal(start, found.StartDateTmp);
            // Listing by the new corporation yields this single event, with its workplace and user
            // filled.
            var listed = EventBL.GetEventListByCorporationId(corporationId).Items.Single();
            Assert.Equal("Atölye", listed.Workplace.Name);
            Assert.Equal("Ayşe", listed.User.Name);
            // GetEventList covers every corporation, so the event is picked out by its Id.
            Assert.Equal("Ali", EventBL.GetEventList().Items.Single(x => x.Id == saved.Id).Person.Name);

            EventBL.DeleteEvent(saved.Id);
            Assert.Empty(EventBL.GetEventListByCorporationId(corporationId).Items);
        }

        [Fact]
        public void Personal_lookups_and_jobs_are_listed_found_and_searched_by_name()
        {
            // One unique name is shared by a row in each lookup table, and each BmeBL list must
            // include it.
            var name = DatabaseFixture.Unique("L");
            BloodGroupDao.SaveItem(new BloodGroup { Name = name });
            EducationalStatusDao.SaveItem(new EducationalStatus { Name = name });
            GenderDao.SaveItem(new Gender { Name = name });
            MeritalStatusDao.SaveItem(new MeritalStatus { Name = name });
            Assert.Contains(BmeBL.GetBloodGroupList(), x => x.Name == name);
            Assert.Contains(BmeBL.GetEducationalStatusList(), x => x.Name == name);
            Assert.Contains(BmeBL.GetGenderList(), x => x.Name == name);
            Assert.Contains(BmeBL.GetMeritalStatusList(), x => x.Name == name);

            var job = new Job { Name = name + "Hekim", SkrsCode = 2211 };
            JobDao.SaveItem(job);
            JobDao.SaveItem(new Job { Name = name + "Hemşire" });
            Assert.Equal(2211, BmeBL.GetJobById(job.Id).SkrsCode);
            Assert.Contains(BmeBL.GetJobList(), x => x.Id == job.Id);
            // Two jobs share the prefix. With a page size of 1, page 2 holds exactly one of them.
            Assert.Equal(2, BmeBL.GetJobListCount(name));
            Assert.Single(BmeBL.GetJobList(name, 1, 2));
        }
    }
}
