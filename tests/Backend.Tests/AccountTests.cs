/*
 * Tests the account and parameter business logic against the database: users, roles, passwords,
 * certificates and per-corporation parameters. Each test builds its own corporation through
 * Samples and its users through NewUser. As a result, assertions on one corporation see only that
 * test's users. Role-wide lists span all corporations, so tests of them check with Contains and
 * DoesNotContain instead of exact contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveTec;
using SolveTec.Dto;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The "db" collection puts these tests in one xUnit collection with the other database test
    /// classes, so they run one after another instead of in parallel over the shared data.
    /// </summary>
    [Collection("db")]
    public class AccountTests
    {
        /// <summary>
        /// Single throws unless exactly one role carries the name, which fails the calling test at
        /// once.
        /// </summary>
        private static int RoleId(string name) => AccountBL.GetRoleList().Items.Single(x => x.Name == name).Id;

        /// <summary>
        /// No Password is set, so the saved user's password is whatever SaveUser assigns. The email
        /// from DatabaseFixture.Unique keeps the used-email refusal from hitting an earlier run's
        /// user.
        /// </summary>
        private static UserDto NewUser(int corporationId, params string[] roles)
        {
            var result = AccountBL.SaveUser(new UserDto
            {
                Name = "Ayşe",
                LastName = "Yılmaz",
                Email = DatabaseFixture.Unique("user") + "@mail.example",
                CorporationId = corporationId,
                UserRoleId = roles.Select(RoleId).ToArray()
            });
            // The message argument makes a failed save show SaveUser's own text in the test
            // output.
            Assert.True(result.Status, result.Message);
            return result.Items.Single();
        }

        [Fact]
        public void Users_are_listed_all_by_corporation_and_by_role()
        {
            var corporationId = Samples.Corporation();
            var doctor = NewUser(corporationId, "Doctor");
            var administrator = NewUser(corporationId, "Administrator");
            // A doctor under a second corporation lets the corporation filters be told apart from
            // the role-only filter.
            var elsewhere = NewUser(Samples.Corporation(), "Doctor");

            Assert.NotNull(AccountBL.GetUserList().Items.Single(x => x.Id == doctor.Id).Corporation);
            // Assert.Equal compares in order, and the expected array is in save order. The test
            // therefore relies on ids growing as users are saved. The user of the other
            // corporation must not appear.
            Assert.Equal(new[] { doctor.Id, administrator.Id }, AccountBL.GetUserListByCorporationId(corporationId).Items.Select(x => x.Id).OrderBy(x => x));
            var doctors = AccountBL.GetUserListByCorporationIdAndRoleName(corporationId, "Doctor").Items;
            Assert.Equal(doctor.Id, doctors.Single().Id);
            Assert.Equal(corporationId, doctors.Single().Corporation.Id);
            // The role-only list spans corporations, so it must include the other corporation's
            // doctor. It must exclude the administrator, whose only role is Administrator.
            var allDoctors = AccountBL.GetUserListByRoleName("Doctor").Items.Select(x => x.Id).ToList();
            Assert.Contains(elsewhere.Id, allDoctors);
            Assert.DoesNotContain(administrator.Id, allDoctors);
        }

        [Fact]
        public void SaveUser_gives_a_new_user_a_password_of_its_own_refuses_a_used_email_and_matches_the_roles()
        {
            var corporationId = Samples.Corporation();
            var user = NewUser(corporationId, "Administrator", "Doctor");
            var password = user.Password;
            Assert.True(AccountBL.GetUserByEmailAndPassword(user.Email, password).Status);
            // A fixed guess that is expected to differ from the assigned password.
            Assert.False(AccountBL.GetUserByEmailAndPassword(user.Email, "123456").Status);
            // A second user, saved with no roles, must get a different password than the first.
            Assert.NotEqual(password, NewUser(corporationId).Password);

            // Reusing the first user's email must be refused with this exact message.
            var twin = AccountBL.SaveUser(new UserDto { Name = "B", LastName = "C", Email = user.Email, CorporationId = corporationId });
            Assert.False(twin.Status);
            Assert.Equal("Bu E-Posta adresi ile kayıtlı bir kullanıcı bulunmaktadır!", twin.Message);

            user.Name = "Fatma";
            user.Password = "değişmez";
            user.UserRoleId = new[] { RoleId("Doctor"), RoleId("Seller") };
            Assert.True(AccountBL.SaveUser(user).Status);

            var saved = AccountBL.GetUserById(user.Id).Items.Single();
            Assert.Equal("Fatma", saved.Name);
            Assert.Equal(user.UserRoleId.OrderBy(x => x), saved.UserRoleId.OrderBy(x => x));
            Assert.True(AccountBL.GetUserByEmailAndPassword(user.Email, password).Status);
        }

        [Fact]
        public void A_user_is_found_by_email_and_password_or_by_email_alone()
        {
            var corporationId = Samples.Corporation();
            var user = NewUser(corporationId);

            var found = AccountBL.GetUserByEmailAndPassword(user.Email, user.Password);
            Assert.Equal(user.Id, found.Items.Single().Id);
            Assert.Equal(corporationId, found.Items.Single().Corporation.Id);
            var wrong = AccountBL.GetUserByEmailAndPassword(user.Email, "654321");
            Assert.False(wrong.Status);
            Assert.Equal("Email ve/veya şifre hatalı!", wrong.Message);

            Assert.Equal(user.Id, AccountBL.GetUserByEmail(user.Email).Items.Single().Id);
            Assert.Equal("Bu email ile kayıtlı kullanıcı bulunamadı!", AccountBL.GetUserByEmail("yok" + user.Email).Message);
            // An unknown id still gives one item, with no name, instead of an empty list. The ??
            // "" lets a null name pass the string assertion.
            Assert.Empty(AccountBL.GetUserById(-1).Items.Single().Name ?? "");
        }

        [Fact]
        public void A_password_changes_only_with_the_old_one_and_a_deleted_user_is_gone()
        {
            var user = NewUser(Samples.Corporation());

            // A wrong current password is refused even when the new password and its confirmation
            // match.
            var refused = AccountBL.ChangeUserPassword(user.Id, "000000", "yeni", "yeni");
            Assert.False(refused.Status);
            Assert.Equal("Mevcut şifreniz yanlış!", refused.Message);
            var changed = AccountBL.ChangeUserPassword(user.Id, user.Password, "yeni", "yeni");
            Assert.Equal("Şifreniz değiştirildi!", changed.Message);
            Assert.True(AccountBL.GetUserByEmailAndPassword(user.Email, "yeni").Status);

            Assert.True(AccountBL.DeleteUser(user.Id).Status);
            // After deletion the lookup by email fails.
            Assert.False(AccountBL.GetUserByEmail(user.Email).Status);
        }

        [Fact]
        public void Only_an_administrator_is_offered_the_administrator_and_seller_roles()
        {
            // Only the first three roles in the list are checked, in this order. An administrator
            // is offered three roles; a doctor is offered only Doctor.
            Assert.Equal(new[] { "Administrator", "Seller", "Doctor" }, AccountBL.GetRoleList().Items.Select(x => x.Name).Take(3));
            Assert.Equal(3, AccountBL.GetRoleListByUserRole("Administrator").Items.Count);
            Assert.Equal(new[] { "Doctor" }, AccountBL.GetRoleListByUserRole("Doctor").Items.Select(x => x.Name));
        }

        [Fact]
        public void User_roles_are_saved_listed_with_their_role_and_deleted()
        {
            var user = NewUser(Samples.Corporation());
            // The saved rows come back with their new ids.
            var saved = AccountBL.SaveUserRole(new List<UserRoleDto> { new UserRoleDto { UserId = user.Id, RoleId = RoleId("Seller") } });
            Assert.True(saved.Items.Single().Id > 0);

            var roles = AccountBL.GetUserRoleList(user.Id).Items;
            Assert.Equal("Seller", roles.Single().Role.Name);

            // The rows read back, with their ids, are what gets deleted.
            AccountBL.DeleteUserRoleList(roles);
            Assert.Empty(AccountBL.GetUserRoleList(user.Id).Items);
        }

        [Fact]
        public void User_certificates_are_saved_found_and_deleted()
        {
            var user = NewUser(Samples.Corporation());
            var certificate = new UserCertificateDto { UserId = user.Id, CertificateNumber = "D-42", CertificateDate = new DateTime(2010, 6, 1) };
            // The return value is not used. The test relies on SaveUserCertificate setting Id on
            // the object it is given.
            AccountBL.SaveUserCertificate(certificate);

            Assert.Equal("D-42", AccountBL.GetUserCertificate(certificate.Id).CertificateNumber);
            Assert.Equal(certificate.Id, AccountBL.GetUserCertificateByUserId(user.Id).Id);

            AccountBL.DeleteUserCertificate(certificate.Id);
            // Once deleted, the lookup by user gives null, not an empty object.
            Assert.Null(AccountBL.GetUserCertificateByUserId(user.Id));
        }

        [Fact]
        public void Parameters_are_listed_with_their_types_and_saved()
        {
            var corporationId = Samples.Corporation();
            // Both type lists, one from each business class, must hold eight types.
            Assert.Equal(8, ParameterBL.GetParameterTypeList().Items.Count);
            Assert.Equal(8, AccountBL.GetParameterTypeList().Count);

            var parameters = ParameterBL.GetParameterList(corporationId).Items;
            // A new corporation must already have exactly one PinCode parameter, with its type
            // loaded.
            var pin = parameters.Single(x => x.ParameterTypeId == (int)ParameterTypeEnum.PinCode);
            Assert.Equal("Pin Kodu", pin.ParameterType.Name);
            pin.Value = "4321";
            // The saved items keep the order they were passed in. Items[1] is therefore the new
            // type-1 parameter, whose type name must be filled in.
            var saved = ParameterBL.SaveParameterList(new List<ParameterDto> { pin, new ParameterDto { CorporationId = corporationId, ParameterTypeId = 1, Value = "1" } });
            Assert.Equal("Kaydedildi", saved.Message);
            Assert.Equal("Tesis Kodu", saved.Items[1].ParameterType.Name);

            var accountParameters = AccountBL.GetParameterList(corporationId).Items;
            // Nine rows after the save, counting the added type-1 parameter as a row of its own.
            Assert.Equal(9, accountParameters.Count);
            Assert.Equal("4321", accountParameters.Single(x => x.Id == pin.Id).Value);
            accountParameters[0].Value = "99";
            // AccountBL's SaveParameterList answers a bool, unlike ParameterBL's Result.
            Assert.True(AccountBL.SaveParameterList(accountParameters.Take(1).ToList()));
            // A value saved through AccountBL must be read back through ParameterBL, so both work
            // on the same rows.
            Assert.Equal("99", ParameterBL.GetParameterList(corporationId).Items.Single(x => x.Id == accountParameters[0].Id).Value);
        }
    }
}
