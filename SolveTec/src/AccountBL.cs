/*
 * Provides static account operations over users, roles, user-role links, user certificates and
 * per-corporation parameters, with most methods opening their own provider from
 * DataBase.DataAccessProvider() and disposing it when done. Reads load entities, convert them with
 * DtoMapper, and fill navigation properties such as Corporation, Role or ParameterType by matching
 * ids in memory. Most methods return a Result whose Status and Message carry caught exception text
 * instead of throwing. Writes run between BeginTransaction and CompleteTransaction, with
 * AbortTransaction on a validation failure or exception. SaveUser hands removed role links to
 * DeleteUserRoleList, GetParameterList calls GetParameterTypeList, and the certificate methods
 * delegate to UserCertificateDao and return plain values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveTec.Dto;
using SolveTec.Mapper;
using AlreTro.Dao;
using AlreTro.Entity;
using Syvotix.Common.Contract.Contract;
using Syvotix.DataAccess.Provider;
using AutoMapper;
using Syvotix.DataAccess.Provider.Abstract;

namespace SolveTec
{
    /// <summary>
    /// Holds no fields, so no state is carried between calls apart from what the database stores,
    /// and members can be called in any order.
    /// </summary>
    public static class AccountBL
    {
        #region User
        /// <summary>
        /// Returns every user with its Corporation attached. All corporations are loaded once and
        /// matched on CorporationId in memory, so a user whose corporation row is absent gets a
        /// null Corporation instead of being dropped.
        /// </summary>
        public static Result<UserDto> GetUserList()
        {
            Result<UserDto> result = new Result<UserDto>();
            // The using block disposes the provider after the catch has run, so a failing query
            // still releases it.
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<UserDto> userDtoList = DtoMapper.Map(dataAccessProvider.Select<User>().ToList());
                    List<CorporationDto> corporationDtoList = DtoMapper.Map(dataAccessProvider.Select<Corporation>().ToList());

                    foreach (var item in userDtoList)
                    {
                        // FirstOrDefault scans the whole corporation list for each user, so the
                        // work grows as users times corporations.
                        item.Corporation = corporationDtoList.FirstOrDefault(x => x.Id == item.CorporationId);
                    }

                    result.Items = userDtoList;
                }
                catch (Exception ex)
                {
                    // Any failure in the queries or mapping is reported through Status and Message
                    // with the exception text instead of being thrown to the caller.
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Works like GetUserList but filters users by corporation in the query. The corporation
        /// table is still loaded whole, so for corporationId 7 only users with CorporationId 7 come
        /// back, each pointing at corporation 7's DTO.
        /// </summary>
        public static Result<UserDto> GetUserListByCorporationId(int corporationId)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<UserDto> userDtoList = DtoMapper.Map(dataAccessProvider.Select<User>(x => x.CorporationId == corporationId).ToList());
                    List<CorporationDto> corporationDtoList = DtoMapper.Map(dataAccessProvider.Select<Corporation>().ToList());

                    foreach (var item in userDtoList)
                    {
                        item.Corporation = corporationDtoList.FirstOrDefault(x => x.Id == item.CorporationId);
                    }

                    result.Items = userDtoList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Narrows users by both corporation and role. The role is found by exact Name, its
        /// UserRole links supply the user ids, and the user query keeps only users in that
        /// corporation whose Id is in that list. For example, if the role links users 4 and 9 and
        /// corporationId is 2, user 4 is returned only if its CorporationId is 2.
        /// </summary>
        public static Result<UserDto> GetUserListByCorporationIdAndRoleName(int corporationId, string roleName)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    Role role = dataAccessProvider.Select<Role>(x => x.Name == roleName).FirstOrDefault();
                    List<UserRole> userRoleList = dataAccessProvider.Select<UserRole>(x => x.RoleId == role.Id).ToList();
                    List<int> userIds = userRoleList.Select(x => x.UserId).ToList();
                    // userIds is captured by the query predicate, and Contains expresses the
                    // membership test, so an empty id list yields no users.
                    List<UserDto> userDtoList = DtoMapper.Map(dataAccessProvider.Select<User>(x => x.CorporationId == corporationId && userIds.Contains(x.Id)).ToList());
                    List<CorporationDto> corporationDtoList = DtoMapper.Map(dataAccessProvider.Select<Corporation>().ToList());

                    foreach (var item in userDtoList)
                    {
                        item.Corporation = corporationDtoList.FirstOrDefault(x => x.Id == item.CorporationId);
                    }

                    result.Items = userDtoList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every user holding the named role, across all corporations, with Corporation
        /// filled the same way as in GetUserList.
        /// </summary>
        public static Result<UserDto> GetUserListByRoleName(string roleName)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    Role role = dataAccessProvider.Select<Role>(x => x.Name == roleName).FirstOrDefault();
                    // An unknown role name is not treated as an error. The method returns early
                    // with no items and no message.
                    if (role == null)
                        return result;
                    List<UserRole> userRoleList = dataAccessProvider.Select<UserRole>(x => x.RoleId == role.Id).ToList();
                    List<int> userIds = userRoleList.Select(x => x.UserId).ToList();
                    List<UserDto> userDtoList = DtoMapper.Map(dataAccessProvider.Select<User>(x => userIds.Contains(x.Id)).ToList());
                    List<CorporationDto> corporationDtoList = DtoMapper.Map(dataAccessProvider.Select<Corporation>().ToList());

                    foreach (var item in userDtoList)
                    {
                        item.Corporation = corporationDtoList.FirstOrDefault(x => x.Id == item.CorporationId);
                    }

                    result.Items = userDtoList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads one user and fills UserRoleId with the ids of its linked roles, in the order the
        /// UserRole query returns them.
        /// </summary>
        public static Result<UserDto> GetUserById(int Id)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    UserDto userDto = DtoMapper.Map(dataAccessProvider.Select<User>(x => x.Id == Id).FirstOrDefault());
                    // When no user has this Id, the result still gets an item, a fresh UserDto, so
                    // both success paths leave one element for the caller to read.
                    if (userDto != null)
                    {
                        List<UserRoleDto> userRoleList = DtoMapper.Map(dataAccessProvider.Select<UserRole>(x => x.UserId == Id).ToList());
                        // The array is sized to the link count before filling. A user linked to
                        // roles 3 and 5 ends with UserRoleId = [3, 5], and a user with no links
                        // gets an empty array rather than null.
                        userDto.UserRoleId = new int[userRoleList.Count];
                        int index = 0;
                        foreach (var item in userRoleList)
                        {
                            userDto.UserRoleId[index] = item.RoleId;
                            index += 1;
                        }

                        result.Items.Add(userDto);
                    }
                    else
                    {
                        result.Items.Add(new UserDto());
                    }
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Kullanıcı email ve şifresi ile DB'yi sorgular
        /// Login sonrası çağırılır
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        public static Result<UserDto> GetUserByEmailAndPassword(string email, string password)
        {
            // Email and password are matched in one query. A miss on either sets Status false with
            // the same fixed message, so the caller cannot tell which field was wrong.
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    User user = dataAccessProvider.Select<User>(x => x.Email == email && x.Password == password).FirstOrDefault();
                    if (user == null)
                    {
                        result.Status = false;
                        result.Message = "Email ve/veya şifre hatalı!";
                    }
                    else
                    {
                        UserDto dtoItem = DtoMapper.Map(user);
                        // First rather than FirstOrDefault means a user whose CorporationId has no
                        // corporation row throws here. The catch turns that into Status false with
                        // the exception text.
                        CorporationDto corporationDto = DtoMapper.Map(dataAccessProvider.Select<Corporation>(x => x.Id == dtoItem.CorporationId).First());
                        dtoItem.Corporation = corporationDto;
                        result.Items.Add(dtoItem);
                    }
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Kullanıcı emaili ile DB'yi sorgular
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static Result<UserDto> GetUserByEmail(string email)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    // Looks up by email alone and keeps the first match. No match sets Status
                    // false with the not-found message instead of returning an empty success.
                    User user = dataAccessProvider.Select<User>(x => x.Email == email).FirstOrDefault();
                    if (user == null)
                    {
                        result.Status = false;
                        result.Message = "Bu email ile kayıtlı kullanıcı bulunamadı!";
                    }
                    else
                    {
                        UserDto dtoItem = DtoMapper.Map(user);
                        result.Items.Add(dtoItem);
                    }
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts or updates a user, then synchronizes its role links with UserRoleId, all inside
        /// one transaction on this provider. An Id of 0 means a new user; any other Id is an update
        /// of an existing row.
        /// </summary>
        public static Result<UserDto> SaveUser(UserDto userDto)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    dataAccessProvider.BeginTransaction();
                    if (userDto.Id == 0)
                    {
                        // The duplicate check is scoped to the corporation. The same email may
                        // exist under another CorporationId, but a second user with that email in
                        // the same corporation is rejected and the transaction aborted before
                        // anything is written.
                        User user = dataAccessProvider.Select<User>(x => x.Email == userDto.Email && x.CorporationId == userDto.CorporationId).FirstOrDefault();
                        if (user != null)
                        {
                            result.Status = false;
                            result.Message = "Bu E-Posta adresi ile kayıtlı bir kullanıcı bulunmaktadır!";
                            dataAccessProvider.AbortTransaction();
                            return result;
                        }

                        // Guid in "N" format is 32 hex digits without hyphens, and keeping the
                        // first 12 gives a 12-character hex password.
                        if (string.IsNullOrEmpty(userDto.Password))
                        {
                            //Eğer password boş geliyorsa yeni kullanıcı rastgele bir şifreyle başlar, şifre sonuçta döner
                            userDto.Password = Guid.NewGuid().ToString("N").Substring(0, 12);
                        }
                    }
                    else
                    {
                        //Mevcut kullanıcıda DB'deki şifre değiştirilmez
                        User user = dataAccessProvider.Select<User>(x => x.Id == userDto.Id).First();
                        // First throws when no row has this Id, and the catch then aborts the
                        // transaction. ChangeUserPassword is the path that alters a stored
                        // password.
                        userDto.Password = user.Password;
                    }

                    User newUser = DtoMapper.Map(userDto);
                    // Save inserts when the mapped entity's Id is 0; otherwise Update rewrites the
                    // existing row.
                    if (newUser.Id == 0)
                    {
                        dataAccessProvider.Save(newUser);
                    }
                    else
                    {
                        dataAccessProvider.Update(newUser);
                    }

                    // Status is not set false anywhere on this path. This branch therefore follows
                    // whatever Status a new Result starts with, and the else message is reached
                    // only if that starting value is false.
                    if (result.Status)
                    {
                        // Copies the Id back so the returned DTO and the role links below use the
                        // key the entity holds after Save.
                        userDto.Id = newUser.Id;

                        //UserRole Ayarlanacak
                        if (userDto.UserRoleId != null)
                        {
                            // Example: with current links to roles 1 and 2 and UserRoleId [2, 3],
                            // the link for role 1 is removed, the link for role 2 keeps its Id and
                            // is updated, and a new link for role 3 is added with Id 0 so it gets
                            // saved.
                            List<UserRoleDto> userRoleList = DtoMapper.Map(dataAccessProvider.Select<UserRole>(x => x.UserId == newUser.Id).ToList());

                            //UserDto'dan role silindiyse siliyoruz
                            List<UserRoleDto> deletedUserRole = userRoleList.Where(x => !userDto.UserRoleId.Contains(x.RoleId)).ToList();
                            // Removal is delegated to DeleteUserRoleList, which deletes each
                            // listed link by its Id.
                            DeleteUserRoleList(deletedUserRole);
                            // RemoveAll drops the same DTO instances from the working list, so the
                            // later save loop does not write back links just deleted. Contains
                            // compares with Equals, which is by reference unless UserRoleDto
                            // overrides it.
                            userRoleList.RemoveAll(x => deletedUserRole.Contains(x));

                            foreach (var roleId in userDto.UserRoleId)
                            {
                                // A role id already in the working list is skipped. Duplicates in
                                // UserRoleId therefore add only one link, because after the first
                                // new link for a role is appended, later copies find it.
                                if (userRoleList.FirstOrDefault(x => x.RoleId == roleId) == null)
                                {
                                    //UserDto'da rol varsa UserRole'de yoksa ekliyoruz
                                    UserRoleDto userRoleDto = new UserRoleDto();
                                    userRoleDto.UserId = newUser.Id;
                                    userRoleDto.RoleId = roleId;
                                    userRoleList.Add(userRoleDto);
                                }
                            }

                            List<UserRole> userRole = DtoMapper.Map(userRoleList);
                            foreach (var ur in userRole)
                            {
                                // Id 0 marks links created in the loop above; existing links keep
                                // their Id and are updated.
                                if (ur.Id == 0)
                                {
                                    dataAccessProvider.Save(ur);
                                }
                                else
                                {
                                    dataAccessProvider.Update(ur);
                                }
                            }
                        }
                    }
                    else
                    {
                        result.Message = "Hata oluştu. Kaydedilemedi.";
                    }

                    // The DTO is returned on both branches, carrying the stored Id and, for a new
                    // user sent without a password, the generated password.
                    result.Items.Add(userDto);
                    dataAccessProvider.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    // The abort covers the user and role writes made on this provider, and it runs
                    // before Status and Message are set.
                    dataAccessProvider.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Changes a stored password after three checks in order: the user exists, oldPassword
        /// equals the stored value, and newPassword equals newPasswordConfirm. The first failing
        /// check aborts the transaction and returns its own message, so a wrong old password is
        /// reported even if the new pair also differs.
        /// </summary>
        public static Result<UserDto> ChangeUserPassword(int userId, string oldPassword, string newPassword, string newPasswordConfirm)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    dataAccessProvider.BeginTransaction();

                    User user = dataAccessProvider.Select<User>(x => x.Id == userId).FirstOrDefault();

                    if (user == null)
                    {
                        dataAccessProvider.AbortTransaction();
                        result.Status = false;
                        result.Message = "Kullanıcı bulunamadı!";
                        return result;
                    }

                    // This is plain string equality on the stored value, so a null oldPassword
                    // matches only a null stored password.
                    if (user.Password != oldPassword)
                    {
                        dataAccessProvider.AbortTransaction();
                        result.Status = false;
                        result.Message = "Mevcut şifreniz yanlış!";
                        return result;
                    }

                    if (newPassword != newPasswordConfirm)
                    {
                        dataAccessProvider.AbortTransaction();
                        result.Status = false;
                        result.Message = "Yeni şifre ile şifre tekrarı aynı değil!";
                        return result;
                    }

                    user.Password = newPassword;
                    dataAccessProvider.Save(user);

                    dataAccessProvider.CompleteTransaction();

                    // As in SaveUser, Status is untouched on this path, so the success message and
                    // mapped user depend on the Result's starting Status.
                    if (result.Status)
                    {
                        result.Message = "Şifreniz değiştirildi!";
                        result.Items.Add(DtoMapper.Map(user));
                    }
                    else
                    {
                        result.Message = "Şifre değiştirme başarısız!";
                    }
                }
                catch (Exception ex)
                {
                    dataAccessProvider.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes by query inside a transaction. An Id that matches no row is not reported, and on
        /// success the result carries no items.
        /// </summary>
        public static Result<UserDto> DeleteUser(int Id)
        {
            Result<UserDto> result = new Result<UserDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    dataAccessProvider.BeginTransaction();
                    dataAccessProvider.DeleteByQuery<User>(x => x.Id == Id);
                    dataAccessProvider.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    dataAccessProvider.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
        #endregion

        #region UserRole
        /// <summary>
        /// Returns the user's role links with each Role filled from a full load of the roles table.
        /// A link whose RoleId has no role gets a null Role.
        /// </summary>
        public static Result<UserRoleDto> GetUserRoleList(int userId)
        {
            Result<UserRoleDto> result = new Result<UserRoleDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<UserRoleDto> userRoleList = DtoMapper.Map(dataAccessProvider.Select<UserRole>(x => x.UserId == userId).ToList());
                    List<RoleDto> roleList = DtoMapper.Map(dataAccessProvider.Select<Role>().ToList());

                    foreach (var item in userRoleList)
                    {
                        item.Role = roleList.FirstOrDefault(x => x.Id == item.RoleId);
                    }

                    result.Items = userRoleList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes each link in one transaction, as an insert when its Id is 0 and as an update
        /// otherwise.
        /// </summary>
        public static Result<UserRoleDto> SaveUserRole(List<UserRoleDto> userRoleList)
        {
            Result<UserRoleDto> result = new Result<UserRoleDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<UserRole> userRole = DtoMapper.Map(userRoleList);

                    dataAccessProvider.BeginTransaction();
                    foreach (var item in userRole)
                    {
                        if (item.Id == 0)
                        {
                            dataAccessProvider.Save(item);
                        }
                        else
                        {
                            dataAccessProvider.Update(item);
                        }
                    }

                    if (result.Status)
                    {
                        result.Message = "Kaydedildi";
                        // Items are mapped back from the entities after the writes, so they carry
                        // the entity Ids as they stand after Save.
                        result.Items = DtoMapper.Map(userRole);
                    }
                    else
                    {
                        result.Message = "Hata oluştu. Kaydedilemedi.";
                    }

                    dataAccessProvider.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    dataAccessProvider.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
        #endregion

        #region Role
        /// <summary>
        /// Returns all roles unfiltered, in the order the provider yields them.
        /// </summary>
        public static Result<RoleDto> GetRoleList()
        {
            Result<RoleDto> result = new Result<RoleDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<RoleDto> dtoList = DtoMapper.Map(dataAccessProvider.Select<Role>().ToList());
                    result.Items = dtoList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Hides privileged roles from callers who are not administrators. Unless userRole is
        /// exactly "Administrator", the roles named "Administrator" and "Seller" are removed from
        /// the list. The comparison is case-sensitive, so "administrator" is treated as a
        /// non-administrator.
        /// </summary>
        public static Result<RoleDto> GetRoleListByUserRole(string userRole)
        {
            Result<RoleDto> result = new Result<RoleDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<RoleDto> roleList = DtoMapper.Map(dataAccessProvider.Select<Role>().ToList());

                    if (userRole != "Administrator")
                    {
                        // Only the first role with each name is removed, so a second role row with
                        // the same name would stay in the list.
                        RoleDto administratorRoleDto = roleList.FirstOrDefault(x => x.Name == "Administrator");
                        if (administratorRoleDto != null)
                        {
                            roleList.Remove(administratorRoleDto);
                        }

                        RoleDto sellerRoleDto = roleList.FirstOrDefault(x => x.Name == "Seller");
                        if (sellerRoleDto != null)
                        {
                            roleList.Remove(sellerRoleDto);
                        }
                    }

                    result.Items = roleList;
                }
                catch (Exception ex)
                {
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
        #endregion

        #region UserRole
        /// <summary>
        /// Deletes each link by its Id within one transaction and echoes the input list back in
        /// Items on success.
        /// </summary>
        public static Result<UserRoleDto> DeleteUserRoleList(List<UserRoleDto> userRoleList)
        {
            Result<UserRoleDto> result = new Result<UserRoleDto>();
            using (var dataAccessProvider = DataBase.DataAccessProvider())
            {
                try
                {
                    List<UserRole> userRole = DtoMapper.Map(userRoleList);

                    dataAccessProvider.BeginTransaction();
                    foreach (var item in userRole)
                    {
                        // Each delete is a separate query keyed on the entity Id. A DTO with Id 0,
                        // or one whose row is already gone, matches nothing and raises no error.
                        dataAccessProvider.DeleteByQuery<UserRole>(x => x.Id == item.Id);
                    }

                    if (result.Status)
                    {
                        result.Message = "Silindi.";
                        result.Items = userRoleList;
                    }
                    else
                    {
                        result.Message = "Hata oluştu. Silinemedi.";
                    }

                    dataAccessProvider.CompleteTransaction();
                }
                catch (Exception ex)
                {
                    dataAccessProvider.AbortTransaction();
                    result.Status = false;
                    result.Message = ex.Message;
                }
            }

            return result;
        }
        #endregion

        #region UserCertificate
        /// <summary>
        /// The certificate methods bypass the Result wrapper and the provider used elsewhere. They
        /// delegate to UserCertificateDao, and with no try blocks its exceptions reach the caller.
        /// </summary>
        public static UserCertificateDto GetUserCertificate(int id)
        {
            return DtoMapper.Map(UserCertificateDao.GetItem(id));
        }

        public static UserCertificateDto GetUserCertificateByUserId(int userId)
        {
            return DtoMapper.Map(UserCertificateDao.GetItemByUserId(userId));
        }

        public static void SaveUserCertificate(UserCertificateDto item)
        {
            UserCertificate userCertificate = DtoMapper.Map(item);
            UserCertificateDao.SaveItem(userCertificate);
            // Copies the entity's Id after SaveItem onto the caller's DTO, so the object passed in
            // reflects the stored row's key.
            item.Id = userCertificate.Id;
        }

        public static void DeleteUserCertificate(int id)
        {
            UserCertificateDao.DeleteItem(id);
        }
        #endregion

        #region ParameterType
        /// <summary>
        /// Reads all parameter types, disposes the provider, then maps with a MapperConfiguration
        /// built on each call. There is no try block, so exceptions propagate to the caller.
        /// </summary>
        public static List<ParameterTypeDto> GetParameterTypeList()
        {
            List<ParameterType> parameterTypeList;
            using (DataAccessProvider dataAccessProvider = DataBase.DataAccessProvider())
                parameterTypeList = dataAccessProvider.Select<ParameterType>().ToList();
            var mapper = new MapperConfiguration(cfg =>
                cfg.CreateMap<ParameterType, ParameterTypeDto>()).CreateMapper();

            return mapper.Map<List<ParameterType>, List<ParameterTypeDto>>(parameterTypeList);
        }
        #endregion

        #region Parameter
        /// <summary>
        /// Loads parameters for one corporation and attaches each ParameterType by id from
        /// GetParameterTypeList, which opens a second provider. A ParameterTypeId with no match
        /// leaves ParameterType null. Failures in either load or in mapping are caught into Status
        /// and Message.
        /// </summary>
        public static Result<ParameterDto> GetParameterList(int corporationId)
        {
            Result<ParameterDto> result = new Result<ParameterDto>();
            try
            {
                List<Parameter> parameterList;
                using (DataAccessProvider dataAccessProvider = DataBase.DataAccessProvider())
                    parameterList = dataAccessProvider.Select<Parameter>(x => x.CorporationId == corporationId).ToList();
                var mapper = new MapperConfiguration(cfg =>
                    cfg.CreateMap<Parameter, ParameterDto>()).CreateMapper();
                var mapped = mapper.Map<List<Parameter>, List<ParameterDto>>(parameterList);

                //ParameterType list
                var parameterTypeList = GetParameterTypeList();
                foreach (var item in mapped)
                {
                    // Matching happens in memory against the full type list fetched just above,
                    // once per parameter.
                    item.ParameterType = parameterTypeList.FirstOrDefault(x => x.Id == item.ParameterTypeId);
                }

                result.Items = mapped;
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Inserts parameters with Id 0 and updates the rest in a single transaction. Unlike the
        /// Result-returning methods, a write failure aborts and rethrows the original exception, so
        /// a return of true means no exception occurred and the transaction completed.
        /// </summary>
        public static bool SaveParameterList(List<ParameterDto> parameterDtoList)
        {
            using (DataAccessProvider dataAccessProvider = DataBase.DataAccessProvider())
            {
                var mapper = new MapperConfiguration(cfg =>
                    cfg.CreateMap<ParameterDto, Parameter>()).CreateMapper();

                // Mapping happens before BeginTransaction and outside the try, so a mapping error
                // propagates without starting a transaction.
                var entityList = mapper.Map<List<ParameterDto>, List<Parameter>>(parameterDtoList);

                dataAccessProvider.BeginTransaction();
                try
                {
                    foreach (var item in entityList)
                    {
                        if (item.Id == 0)
                        {
                            dataAccessProvider.Save(item);
                        }
                        else
                        {
                            dataAccessProvider.Update(item);
                        }
                    }
                    dataAccessProvider.CompleteTransaction();
                }
                catch
                {
                    dataAccessProvider.AbortTransaction();
                    throw;
                }
            }

            return true;
        }
        #endregion
    }
}
