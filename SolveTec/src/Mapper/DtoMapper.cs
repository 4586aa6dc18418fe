/*
 * Converts between the AlreTro.Entity entity types and their SolveTec.Dto counterparts with
 * AutoMapper, in both directions and for single objects or List collections. Every public method
 * is an overload of Map, chosen by the compiler from the parameter type. Each overload builds the
 * full configuration through GetMapperConfiguration, creates a mapper from it and passes the
 * argument to that mapper. No state is kept between calls, so there is no setup step and the
 * overloads can be called in any order. Adding a new pair means registering both directions in the
 * configuration and writing the overloads callers need.
 */
using AutoMapper;
using AlreTro.Entity;
using SolveTec.Dto;
using System.Collections.Generic;

namespace SolveTec.Mapper
{
    /// <summary>
    /// Has no fields, and its only shared member is the private configuration builder, so
    /// everything is static and no instance is created. The overloads differ only in parameter
    /// type, so a bare null literal cannot be resolved by the compiler; callers must pass a typed
    /// value or a cast null.
    /// </summary>
    public static class DtoMapper
    {
        /// <summary>
        /// Builds a new MapperConfiguration that registers every entity and DTO pair this class
        /// handles, one map per direction. The result is not cached, so each Map call gets its own
        /// configuration object with its own compiled maps.
        /// </summary>
        private static MapperConfiguration GetMapperConfiguration()
        {
            // The lambda runs inside the constructor, and the configuration is fixed once the
            // constructor returns, so every map has to be registered here inside this lambda.
            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                // CreateMap matches members by name and flattens nested names, so a source member
                // Address.City can fill a destination AddressCity. Each call is one-way, which is
                // why every pair appears twice; without the reverse line, mapping a UserDto to a
                // User would throw a missing-map error at run time. The configuration is never
                // validated, so destination members with no matching source member keep their
                // default values.
                cfg.CreateMap<User, UserDto>();
                cfg.CreateMap<UserDto, User>();


                // If a mapped type has a member whose type is one of these registered pairs, that
                // member is mapped through the pair's map in the same call. A nested member whose
                // types are neither registered nor assignable makes the whole Map call throw.
                cfg.CreateMap<UserRole, UserRoleDto>();
                cfg.CreateMap<UserRoleDto, UserRole>();


                cfg.CreateMap<Role, RoleDto>();
                cfg.CreateMap<RoleDto, Role>();

                // Registration order does not matter. All maps are compiled together when the
                // constructor finishes, so a nested type registered further down, such as Person,
                // still resolves for types registered above it.
                cfg.CreateMap<UserCertificate, UserCertificateDto>();
                cfg.CreateMap<UserCertificateDto, UserCertificate>();



                cfg.CreateMap<BloodGroup, BloodGroupDto>();
                cfg.CreateMap<BloodGroupDto, BloodGroup>();


                cfg.CreateMap<Corporation, CorporationDto>();
                cfg.CreateMap<CorporationDto, Corporation>();


                cfg.CreateMap<DangerClass, DangerClassDto>();
                cfg.CreateMap<DangerClassDto, DangerClass>();


                cfg.CreateMap<EducationalStatus, EducationalStatusDto>();
                cfg.CreateMap<EducationalStatusDto, EducationalStatus>();


                cfg.CreateMap<Event, EventDto>();
                cfg.CreateMap<EventDto, Event>();


                cfg.CreateMap<ExaminationDetail, ExaminationDetailDto>();
                cfg.CreateMap<ExaminationDetailDto, ExaminationDetail>();


                cfg.CreateMap<Examination, ExaminationDto>();
                cfg.CreateMap<ExaminationDto, Examination>();


                cfg.CreateMap<ExaminationParameterGroup, ExaminationParameterGroupDto>();
                cfg.CreateMap<ExaminationParameterGroupDto, ExaminationParameterGroup>();


                cfg.CreateMap<ExaminationParameter, ExaminationParameterDto>();
                cfg.CreateMap<ExaminationParameterDto, ExaminationParameter>();


                cfg.CreateMap<ExaminationParameterValue, ExaminationParameterValueDto>();
                cfg.CreateMap<ExaminationParameterValueDto, ExaminationParameterValue>();

                cfg.CreateMap<Gender, GenderDto>();
                cfg.CreateMap<GenderDto, Gender>();


                cfg.CreateMap<Job, JobDto>();
                cfg.CreateMap<JobDto, Job>();


                cfg.CreateMap<MeritalStatus, MeritalStatusDto>();
                cfg.CreateMap<MeritalStatusDto, MeritalStatus>();


                cfg.CreateMap<Parameter, ParameterDto>();
                cfg.CreateMap<ParameterDto, Parameter>();


                cfg.CreateMap<ParameterType, ParameterTypeDto>();
                cfg.CreateMap<ParameterTypeDto, ParameterType>();


                cfg.CreateMap<Person, PersonDto>();
                cfg.CreateMap<PersonDto, Person>();


                cfg.CreateMap<Workplace, WorkplaceDto>();
                cfg.CreateMap<WorkplaceDto, Workplace>();

            });
            // The caller owns the returned configuration; nothing else in the class keeps a
            // reference to it.
            return config;
        }

        /// <summary>
        /// Maps one User to a new UserDto. Like every overload below, it builds the configuration,
        /// then the mapper, then maps the argument, all within one call, so each call rebuilds
        /// every registered map and not only the User one.
        /// </summary>
        public static UserDto Map(User user)
        {
            var config = GetMapperConfiguration();
            // CreateMapper gives an IMapper bound to this configuration. It is used once and
            // dropped when the method returns.
            var mapper = config.CreateMapper();
            // The two-type-argument form picks the map from the declared types User and UserDto.
            // With AutoMapper's default settings a null user comes back as null rather than
            // throwing.
            return (mapper.Map<User, UserDto>(user));
        }
        /// <summary>
        /// Maps a list of users. No separate list map is needed, because AutoMapper walks the list
        /// and maps each element through the User to UserDto map, keeping the order. For example, a
        /// list of three users gives a new list of three UserDto objects in the same positions, and
        /// the input list is left unchanged.
        /// </summary>
        public static List<UserDto> Map(List<User> users)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();

            // With AutoMapper's default settings a null users list produces an empty list, not
            // null, so the result can be iterated without a null check.
            return (mapper.Map<List<User>, List<UserDto>>(users));
        }
        /// <summary>
        /// Builds a new User from the DTO and never updates an existing User instance. A caller
        /// that needs an object it already holds to change must copy the values across itself.
        /// </summary>
        public static User Map(UserDto userDto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();

            // The one-type-argument form reads the source type from the object at run time, here
            // UserDto, and looks up the UserDto to User map registered above.
            return (mapper.Map<User>(userDto));
        }
        /// <summary>
        /// Maps a list of DTOs back to users, element by element, through the UserDto to User map.
        /// </summary>
        public static List<User> Map(List<UserDto> userDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();

            var mapper = config.CreateMapper();

            // Each element becomes a new User; an empty input list gives an empty output list.
            return (mapper.Map<List<User>>(userDtoList));
        }

        /// <summary>
        /// The Role overloads follow the same four-way pattern as User: a list and a single object
        /// in each direction.
        /// </summary>
        public static List<RoleDto> Map(List<Role> RoleList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Role>, List<RoleDto>>(RoleList));

        }

        /// <summary>
        /// The parameter has exactly the name of its type, Role. Inside the body the name means the
        /// parameter, so the call below passes the argument and not the type.
        /// </summary>
        public static RoleDto Map(Role Role)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Role, RoleDto>(Role));

        }

        public static List<Role> Map(List<RoleDto> RoleDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Role>>(RoleDtoList));

        }

        /// <summary>
        /// Returns a fresh Role whose members come from the DTO's same-named members. Any Role
        /// member that has no counterpart in the DTO stays at its default value.
        /// </summary>
        public static Role Map(RoleDto RoleDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Role>(RoleDto));

        }

        /// <summary>
        /// UserRole has only list overloads, one in each direction. A single UserRole or
        /// UserRoleDto matches no Map overload in this class and would have to be wrapped in a
        /// one-item list.
        /// </summary>
        public static List<UserRoleDto> Map(List<UserRole> userRoleList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            // The source type comes from the runtime type of the list, List<UserRole>, and each
            // element is mapped through the UserRole to UserRoleDto map.
            return (mapper.Map<List<UserRoleDto>>(userRoleList));

        }

        public static List<UserRole> Map(List<UserRoleDto> userRoleDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<UserRole>>(userRoleDtoList));

        }

        /// <summary>
        /// UserCertificate has only single-object overloads. A list of certificates matches no Map
        /// overload here, so a caller maps such a list element by element.
        /// </summary>
        public static UserCertificate Map(UserCertificateDto userCertificateDto)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<UserCertificate>(userCertificateDto));

        }

        public static UserCertificateDto Map(UserCertificate userCertificate)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<UserCertificateDto>(userCertificate));

        }


        /// <summary>
        /// From BloodGroup on, every pair has all four overloads: entity list to DTO list, entity
        /// to DTO, DTO list to entity list, and DTO to entity.
        /// </summary>
        public static BloodGroupDto Map(BloodGroup item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<BloodGroup, BloodGroupDto>(item));

        }

        public static List<BloodGroupDto> Map(List<BloodGroup> items)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<BloodGroup>, List<BloodGroupDto>>(items));

        }


        /// <summary>
        /// The compiler picks this overload over the List&lt;BloodGroup&gt; one purely from the
        /// list's element type. List&lt;T&gt; is invariant, so a List&lt;BloodGroupDto&gt; can
        /// never bind to the entity-list overload.
        /// </summary>
        public static List<BloodGroup> Map(List<BloodGroupDto> dtos)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<BloodGroup>>(dtos));

        }
        
        public static BloodGroup Map(BloodGroupDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<BloodGroup>(dto));

        }



        /// <summary>
        /// The returned list is newly allocated, so adding or removing items in it leaves
        /// CorporationList untouched.
        /// </summary>
        public static List<CorporationDto> Map(List<Corporation> CorporationList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Corporation>, List<CorporationDto>>(CorporationList));

        }

        public static CorporationDto Map(Corporation Corporation)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Corporation, CorporationDto>(Corporation));

        }

        public static List<Corporation> Map(List<CorporationDto> CorporationDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Corporation>>(CorporationDtoList));

        }

        /// <summary>
        /// Any Corporation member without a same-named counterpart in the DTO keeps its default
        /// value, such as 0 for an int or null for a reference.
        /// </summary>
        public static Corporation Map(CorporationDto CorporationDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Corporation>(CorporationDto));

        }


        /// <summary>
        /// A list of two DangerClass items gives a list of two DangerClassDto items in the same
        /// order, each built by the DangerClass to DangerClassDto map.
        /// </summary>
        public static List<DangerClassDto> Map(List<DangerClass> DangerClassList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<DangerClass>, List<DangerClassDto>>(DangerClassList));

        }

        public static DangerClassDto Map(DangerClass DangerClass)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<DangerClass, DangerClassDto>(DangerClass));

        }

        public static List<DangerClass> Map(List<DangerClassDto> DangerClassDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<DangerClass>>(DangerClassDtoList));

        }

        public static DangerClass Map(DangerClassDto DangerClassDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<DangerClass>(DangerClassDto));

        }


        /// <summary>
        /// The parameter is typed List&lt;EducationalStatus&gt;, so an array or another IEnumerable
        /// of EducationalStatus does not bind here. No Map overload in this class accepts those
        /// shapes.
        /// </summary>
        public static List<EducationalStatusDto> Map(List<EducationalStatus> EducationalStatusList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<EducationalStatus>, List<EducationalStatusDto>>(EducationalStatusList));

        }

        public static EducationalStatusDto Map(EducationalStatus EducationalStatus)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<EducationalStatus, EducationalStatusDto>(EducationalStatus));

        }

        public static List<EducationalStatus> Map(List<EducationalStatusDto> EducationalStatusDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<EducationalStatus>>(EducationalStatusDtoList));

        }

        public static EducationalStatus Map(EducationalStatusDto EducationalStatusDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<EducationalStatus>(EducationalStatusDto));

        }


        /// <summary>
        /// Event items go through the Event to EventDto pair. Under the default settings a null
        /// EventList yields an empty list, as with the other list overloads.
        /// </summary>
        public static List<EventDto> Map(List<Event> EventList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Event>, List<EventDto>>(EventList));

        }

        public static EventDto Map(Event Event)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Event, EventDto>(Event));

        }

        public static List<Event> Map(List<EventDto> EventDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Event>>(EventDtoList));

        }

        /// <summary>
        /// Produces a new Event each call, so two calls with the same EventDto return two distinct
        /// Event objects with equal member values.
        /// </summary>
        public static Event Map(EventDto EventDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Event>(EventDto));

        }


        /// <summary>
        /// The Examination family (detail, examination, parameter group, parameter and parameter
        /// value) is registered pair by pair like the rest. Any nesting among these types is
        /// resolved through the same registrations within one call.
        /// </summary>
        public static List<ExaminationDetailDto> Map(List<ExaminationDetail> list)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<ExaminationDetail>, List<ExaminationDetailDto>>(list));

        }

        public static ExaminationDetailDto Map(ExaminationDetail item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<ExaminationDetail, ExaminationDetailDto>(item));

        }

        public static List<ExaminationDetail> Map(List<ExaminationDetailDto> dtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            // This reverse overload uses the two-type-argument form, unlike the DTO-list overloads
            // of the earlier pairs. For a non-null list both forms reach the same
            // ExaminationDetailDto to ExaminationDetail map, because the runtime type matches the
            // declared one.
            return (mapper.Map<List<ExaminationDetailDto>, List<ExaminationDetail>>(dtoList));
        }
        public static ExaminationDetail Map(ExaminationDetailDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<ExaminationDetail>(dto));
        }


        /// <summary>
        /// Each Examination in the list is mapped through the Examination to ExaminationDto pair,
        /// and the list order is kept.
        /// </summary>
        public static List<ExaminationDto> Map(List<Examination> list)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Examination>, List<ExaminationDto>>(list));

        }

        public static ExaminationDto Map(Examination item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Examination, ExaminationDto>(item));

        }

        /// <summary>
        /// Builds only new Examination objects; it does not merge values into Examination objects
        /// the caller already has.
        /// </summary>
        public static List<Examination> Map(List<ExaminationDto> dtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<List<ExaminationDto>, List<Examination>>(dtoList));
        }
        public static Examination Map(ExaminationDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<Examination>(dto));
        }


        /// <summary>
        /// Each group in the list is mapped through the ExaminationParameterGroup to
        /// ExaminationParameterGroupDto pair. If a group holds nested examination parameters, those
        /// are mapped through their own registered pairs in the same call.
        /// </summary>
        public static List<ExaminationParameterGroupDto> Map(List<ExaminationParameterGroup> list)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<ExaminationParameterGroup>, List<ExaminationParameterGroupDto>>(list));

        }

        public static ExaminationParameterGroupDto Map(ExaminationParameterGroup item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<ExaminationParameterGroup, ExaminationParameterGroupDto>(item));

        }

        public static List<ExaminationParameterGroup> Map(List<ExaminationParameterGroupDto> dtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<List<ExaminationParameterGroupDto>, List<ExaminationParameterGroup>>(dtoList));
        }
        /// <summary>
        /// Uses the run-time type of dto to find the ExaminationParameterGroupDto to
        /// ExaminationParameterGroup map, then returns a newly built group.
        /// </summary>
        public static ExaminationParameterGroup Map(ExaminationParameterGroupDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<ExaminationParameterGroup>(dto));
        }


        /// <summary>
        /// ExaminationParameter and Parameter are separate registered pairs. The map is chosen by
        /// the exact declared types, so an ExaminationParameter is never mapped through the
        /// Parameter pair.
        /// </summary>
        public static List<ExaminationParameterDto> Map(List<ExaminationParameter> list)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<ExaminationParameter>, List<ExaminationParameterDto>>(list));

        }

        public static ExaminationParameterDto Map(ExaminationParameter item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<ExaminationParameter, ExaminationParameterDto>(item));

        }

        public static List<ExaminationParameter> Map(List<ExaminationParameterDto> dtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<List<ExaminationParameterDto>, List<ExaminationParameter>>(dtoList));
        }
        public static ExaminationParameter Map(ExaminationParameterDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<ExaminationParameter>(dto));
        }


        /// <summary>
        /// A list of n ExaminationParameterValue items yields n ExaminationParameterValueDto items;
        /// an empty list yields an empty list.
        /// </summary>
        public static List<ExaminationParameterValueDto> Map(List<ExaminationParameterValue> list)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<ExaminationParameterValue>, List<ExaminationParameterValueDto>>(list));

        }

        public static ExaminationParameterValueDto Map(ExaminationParameterValue item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<ExaminationParameterValue, ExaminationParameterValueDto>(item));

        }

        public static List<ExaminationParameterValue> Map(List<ExaminationParameterValueDto> dtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<List<ExaminationParameterValueDto>, List<ExaminationParameterValue>>(dtoList));
        }
        /// <summary>
        /// Returns a new ExaminationParameterValue filled from the same-named members of dto.
        /// </summary>
        public static ExaminationParameterValue Map(ExaminationParameterValueDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<ExaminationParameterValue>(dto));
        }


        /// <summary>
        /// The Gender overloads follow the four-way pattern; the list forms allocate a new list on
        /// every call.
        /// </summary>
        public static List<GenderDto> Map(List<Gender> GenderList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Gender>, List<GenderDto>>(GenderList));

        }

        public static GenderDto Map(Gender Gender)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Gender, GenderDto>(Gender));

        }

        public static List<Gender> Map(List<GenderDto> GenderDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Gender>>(GenderDtoList));

        }

        /// <summary>
        /// The parameter name matches its type, GenderDto; inside the body it refers to the
        /// argument.
        /// </summary>
        public static Gender Map(GenderDto GenderDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Gender>(GenderDto));

        }


        /// <summary>
        /// The Job to JobDto pair is applied to each element in order.
        /// </summary>
        public static List<JobDto> Map(List<Job> JobList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Job>, List<JobDto>>(JobList));

        }

        public static JobDto Map(Job Job)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Job, JobDto>(Job));

        }

        public static List<Job> Map(List<JobDto> JobDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Job>>(JobDtoList));

        }

        public static Job Map(JobDto JobDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Job>(JobDto));

        }


        /// <summary>
        /// MeritalStatus is used as it stands in both the entity and the DTO. Maps are keyed by
        /// these exact type names, so renaming either side means updating the registration and
        /// these overloads together.
        /// </summary>
        public static List<MeritalStatusDto> Map(List<MeritalStatus> MeritalStatusList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<MeritalStatus>, List<MeritalStatusDto>>(MeritalStatusList));

        }

        public static MeritalStatusDto Map(MeritalStatus MeritalStatus)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<MeritalStatus, MeritalStatusDto>(MeritalStatus));

        }

        public static List<MeritalStatus> Map(List<MeritalStatusDto> MeritalStatusDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<MeritalStatus>>(MeritalStatusDtoList));

        }

        public static MeritalStatus Map(MeritalStatusDto MeritalStatusDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<MeritalStatus>(MeritalStatusDto));

        }


        /// <summary>
        /// Parameter items are mapped element by element. If a Parameter holds a ParameterType
        /// member, that member is mapped through the ParameterType pair registered alongside it.
        /// </summary>
        public static List<ParameterDto> Map(List<Parameter> ParameterList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Parameter>, List<ParameterDto>>(ParameterList));

        }

        public static ParameterDto Map(Parameter Parameter)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Parameter, ParameterDto>(Parameter));

        }

        public static List<Parameter> Map(List<ParameterDto> ParameterDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Parameter>>(ParameterDtoList));

        }

        public static Parameter Map(ParameterDto ParameterDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Parameter>(ParameterDto));

        }


        /// <summary>
        /// The ParameterType overloads mirror the Parameter ones, each building its own
        /// configuration before mapping.
        /// </summary>
        public static List<ParameterTypeDto> Map(List<ParameterType> ParameterTypeList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<ParameterType>, List<ParameterTypeDto>>(ParameterTypeList));

        }

        public static ParameterTypeDto Map(ParameterType ParameterType)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<ParameterType, ParameterTypeDto>(ParameterType));

        }

        public static List<ParameterType> Map(List<ParameterTypeDto> ParameterTypeDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<ParameterType>>(ParameterTypeDtoList));

        }

        public static ParameterType Map(ParameterTypeDto ParameterTypeDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<ParameterType>(ParameterTypeDto));

        }


        /// <summary>
        /// Maps a list of Person entities to new PersonDto objects in the same order.
        /// </summary>
        public static List<PersonDto> Map(List<Person> list)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Person>, List<PersonDto>>(list));

        }

        public static PersonDto Map(Person item)
        {

            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Person, PersonDto>(item));

        }

        /// <summary>
        /// The reverse direction names both types explicitly, so the PersonDto to Person map is
        /// chosen from the declared types.
        /// </summary>
        public static List<Person> Map(List<PersonDto> dtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<List<PersonDto>, List<Person>>(dtoList));
        }
        public static Person Map(PersonDto dto)
        {
            MapperConfiguration config = GetMapperConfiguration();
            var mapper = config.CreateMapper();
            return (mapper.Map<Person>(dto));
        }


        /// <summary>
        /// The Workplace overloads are the last four-way set and follow the same steps as the
        /// earlier pairs.
        /// </summary>
        public static List<WorkplaceDto> Map(List<Workplace> WorkplaceList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Workplace>, List<WorkplaceDto>>(WorkplaceList));

        }

        public static WorkplaceDto Map(Workplace Workplace)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Workplace, WorkplaceDto>(Workplace));

        }

        public static List<Workplace> Map(List<WorkplaceDto> WorkplaceDtoList)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<List<Workplace>>(WorkplaceDtoList));

        }

        /// <summary>
        /// Returns a new Workplace built from the DTO. Members absent from the DTO stay at their
        /// defaults, because the configuration is never validated for unmapped members.
        /// </summary>
        public static Workplace Map(WorkplaceDto WorkplaceDto)
        {
            MapperConfiguration config = GetMapperConfiguration();


            var mapper = config.CreateMapper();

            return (mapper.Map<Workplace>(WorkplaceDto));

        }


    }
}
