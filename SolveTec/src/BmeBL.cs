/*
 * Reads the person-detail lookup lists (blood group, educational status, gender, job and marital
 * status) from the AlreTro data access classes and turns the entities into DTOs with AutoMapper,
 * matching properties by name. Each method builds its own mapping configuration on every call, so
 * the methods share no state and can be called in any order. Jobs can also be fetched one at a
 * time by id, or filtered by name and paged, with a separate count for the same filter.
 */
using AutoMapper;
using AlreTro.Entity;
using SolveTec.Dto;
using System.Collections.Generic;

namespace SolveTec
{
    public static class BmeBL
    {

        #region Kan Grubu
        /// <summary>
        /// Fetches every blood group and maps the entity list to a DTO list of the same length and
        /// order.
        /// </summary>
        public static List<BloodGroupDto> GetBloodGroupList()
        {
            List<BloodGroup> bloodGroupList = AlreTro.Dao.BloodGroupDao.GetItemList();

            // The configuration is rebuilt on every call and holds only this one entity-to-DTO
            // map, so a change to the DTO shape only needs a matching property name here.
            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<BloodGroup, BloodGroupDto>();
            });
            var mapper = config.CreateMapper();
            List<BloodGroupDto> result = mapper.Map<List<BloodGroup>, List<BloodGroupDto>>(bloodGroupList);

            return result;
        }
        #endregion
        #region Eğitim durumu
        /// <summary>
        /// Returns all educational statuses as DTOs, built the same way as the blood group list.
        /// </summary>
        public static List<EducationalStatusDto> GetEducationalStatusList()
        {
            List<EducationalStatus> educationalStatusList = AlreTro.Dao.EducationalStatusDao.GetItemList();

            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<EducationalStatus, EducationalStatusDto>();
            });
            var mapper = config.CreateMapper();
            List<EducationalStatusDto> result = mapper.Map<List<EducationalStatus>, List<EducationalStatusDto>>(educationalStatusList);

            return result;
        }
        #endregion
        #region Cinsiyet
        /// <summary>
        /// Returns all genders as DTOs, with one DTO for each entity the DAO returns.
        /// </summary>
        public static List<GenderDto> GetGenderList()
        {
            List<Gender> genderList = AlreTro.Dao.GenderDao.GetItemList();

            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<Gender, GenderDto>();
            });
            var mapper = config.CreateMapper();
            List<GenderDto> result = mapper.Map<List<Gender>, List<GenderDto>>(genderList);

            return result;
        }
        #endregion

        #region Meslek
        /// <summary>
        /// Loads a single job by its key and maps it with a single-object map rather than a list
        /// map.
        /// </summary>
        public static Dto.JobDto GetJobById(int id)
        {
            Job job = AlreTro.Dao.JobDao.GetItem(id);

            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<Job, JobDto>();
            });
            var mapper = config.CreateMapper();
            JobDto result = mapper.Map<Job, JobDto>(job);

            return result;

        }

        /// <summary>
        /// Returns every job, unfiltered and unpaged.
        /// </summary>
        public static List<JobDto> GetJobList()
        {
            List<Job> jobList = AlreTro.Dao.JobDao.GetItemList();

            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<Job, JobDto>();
            });
            var mapper = config.CreateMapper();
            List<JobDto> result = mapper.Map<List<Job>, List<JobDto>>(jobList);

            return result;

        }
        /// <summary>
        /// Passes the name filter and paging values unchanged to the DAO, so how the page number is
        /// counted and how the name is matched are decided there.
        /// </summary>
        public static List<JobDto> GetJobList(string name, int pageSize, int pageNumber)
        {
            List<Job> jobList = AlreTro.Dao.JobDao.GetItemList(name, pageSize, pageNumber);

            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<Job, JobDto>();
            });
            var mapper = config.CreateMapper();
            List<JobDto> result = mapper.Map<List<Job>, List<JobDto>>(jobList);

            return result;
        }
        /// <summary>
        /// Pair this with the paged GetJobList using the same name: for example, a count of 45 with
        /// a page size of 20 means the caller needs 3 pages.
        /// </summary>
        public static int GetJobListCount(string name)
        {
            return AlreTro.Dao.JobDao.GetItemListCount( name);
        }
        #endregion
        #region Medeni Durum
        /// <summary>
        /// Returns all marital statuses as DTOs, mapped by matching property names.
        /// </summary>
        public static List<MeritalStatusDto> GetMeritalStatusList()
        {
            List<MeritalStatus> meritalStatusList = AlreTro.Dao.MeritalStatusDao.GetItemList();

            var config = new MapperConfiguration(cfg => {
                // Auto maps all the fields with same name
                cfg.CreateMap<MeritalStatus, MeritalStatusDto>();
            });
            var mapper = config.CreateMapper();
            List<MeritalStatusDto> result = mapper.Map<List<MeritalStatus>, List<MeritalStatusDto>>(meritalStatusList);

            return result;
        }
        #endregion
    }

}
