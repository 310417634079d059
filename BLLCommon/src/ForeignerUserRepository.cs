/*
 * Reads and updates applicant accounts in ForeignerUser with Dapper. AuthenticateUser finds an
 * active account by e-mail, then PasswordMatches decrypts the stored value with
 * EncryptionManagerNew and compares it with the given password. The private ForeignerUserRow
 * carries the Password column only inside this class, and the returned ForeignerLoggedUser leaves
 * it out. Other methods fetch accounts and e-mail addresses, read and set the terms-approval flag,
 * and read the newest terms row, with writes reported through OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The job applicants' accounts of the online recruitment portal (ForeignerUser). Their
    /// passwords are kept with EncryptionManagerNew.
    /// </summary>
    public class ForeignerUserRepository : BaseRepository
    {
        /// <summary>
        /// Password is not listed, so GetForeignerById never loads it.
        /// </summary>
        private const string Columns =
            "[ForeignerUserCode], [UserName], [Name], [Arabic_Name], [Email], [IsActive], [PersonalPhoto]";

        public ForeignerUserRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The active applicant with this e-mail and password, or null.
        /// </summary>
        public ForeignerLoggedUser AuthenticateUser(string email, string password)
        {
            // Inactive accounts never match. If several active rows share the e-mail, only the
            // first one returned is checked.
            var user = DapperDataLayer.Query<ForeignerUserRow>(ConnectionString,
                    "SELECT [ForeignerUserCode], [UserName], [Email], [Password], [PersonalPhoto] FROM [dbo].[ForeignerUser] " +
                    "WHERE [Email] = @Email AND [IsActive] = 1",
                    new Dictionary<string, object> { { "Email", email } })
                .FirstOrDefault();

            // An unknown e-mail, an empty password and a wrong password all give the same null. An
            // empty password is refused before any decryption.
            if (user == null || string.IsNullOrEmpty(password) || !PasswordMatches(user.Password, password))
            {
                return null;
            }

            return new ForeignerLoggedUser
            {
                ForeignerUserCode = user.ForeignerUserCode,
                UserName = user.UserName,
                Email = user.Email,
                PersonalPhoto = user.PersonalPhoto
            };
        }

        private static bool PasswordMatches(string storedPassword, string password)
        {
            try
            {
                // The comparison is exact and ordinal, so letter case matters.
                return EncryptionManagerNew.Decrypt(storedPassword) == password;
            }
            catch (FormatException)
            {
                // A stored value that is not in the expected format counts as a mismatch instead
                // of ending the login with an exception. Other exception types still propagate.
                return false;
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // A value that fails to decrypt is likewise treated as a wrong password.
                return false;
            }
        }

        public ForeignerUserModel GetForeignerById(int foreignerUserCode)
        {
            return DapperDataLayer.Query<ForeignerUserModel>(ConnectionString,
                    $"SELECT {Columns} FROM [dbo].[ForeignerUser] WHERE [ForeignerUserCode] = @ForeignerUserCode",
                    new Dictionary<string, object> { { "ForeignerUserCode", foreignerUserCode } })
                .FirstOrDefault();
        }

        public string GetEmailForeignerUser(int foreignerUserCode)
        {
            // Null when no account has the code.
            return DapperDataLayer.Query<string>(ConnectionString,
                    "SELECT [Email] FROM [dbo].[ForeignerUser] WHERE [ForeignerUserCode] = @ForeignerUserCode",
                    new Dictionary<string, object> { { "ForeignerUserCode", foreignerUserCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The names and e-mail addresses of the applicants given.
        /// </summary>
        public List<ForeignerUserModel> GetEmailForeignerUser(List<int> foreignerUserCodes)
        {
            // The list is expanded into the IN clause. Codes without a row are simply absent from
            // the result.
            return DapperDataLayer.Query<ForeignerUserModel>(ConnectionString,
                    "SELECT [ForeignerUserCode], [Name], [Arabic_Name], [Email] FROM [dbo].[ForeignerUser] WHERE [ForeignerUserCode] IN @ForeignerUserCodes",
                    new Dictionary<string, object> { { "ForeignerUserCodes", foreignerUserCodes } })
                .ToList();
        }

        /// <summary>
        /// Saves the applicant's names, e-mail, photo and state.
        /// </summary>
        public void UpdateForeignerUser(ForeignerUserModel model)
        {
            // Every listed column is overwritten, so a null in the model clears that column. The
            // password is not touched.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[ForeignerUser] SET [UserName] = @UserName, [Name] = @Name, [Arabic_Name] = @Arabic_Name, [Email] = @Email, " +
                "[IsActive] = @IsActive, [PersonalPhoto] = @PersonalPhoto WHERE [ForeignerUserCode] = @ForeignerUserCode",
                new Dictionary<string, object>
                {
                    { "ForeignerUserCode", model.ForeignerUserCode },
                    { "UserName", model.UserName },
                    { "Name", model.Name },
                    { "Arabic_Name", model.Arabic_Name },
                    { "Email", model.Email },
                    { "IsActive", model.IsActive },
                    { "PersonalPhoto", model.PersonalPhoto }
                });
        }

        public bool IsApproveTermsAndConditions(string email)
        {
            // Gives false both when the e-mail is unknown and when the terms are not yet approved.
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[ForeignerUser] WHERE [Email] = @Email AND [IsApproveTermsAndConditions] = 1",
                new Dictionary<string, object> { { "Email", email } }) > 0;
        }

        public int UpdateIsApproveTermsAndConditions(int foreignerUserCode)
        {
            // The row count goes both to OperationResult and to the caller. It is 0 for an unknown
            // code.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[ForeignerUser] SET [IsApproveTermsAndConditions] = 1 WHERE [ForeignerUserCode] = @ForeignerUserCode",
                new Dictionary<string, object> { { "ForeignerUserCode", foreignerUserCode } });
            return OperationResult;
        }

        /// <summary>
        /// The recruitment portal's terms in force: the newest; null when there are none.
        /// </summary>
        public TermAndConditionModel GetTermAndCondition()
        {
            // "Newest" means the highest TermsAndConditionsId, and only that row is read.
            return DapperDataLayer.Query<TermAndConditionModel>(ConnectionString,
                    "SELECT TOP 1 [TermsAndConditionsId], [TermsAndConditions], [Arabic_TermsAndConditions], [Attachment] " +
                    "FROM [dbo].[Rec_TermsAndConditions] ORDER BY [TermsAndConditionsId] DESC")
                .FirstOrDefault();
        }

        /// <summary>
        /// A mapping type for AuthenticateUser's query; it is the only place in this class that
        /// holds the password column.
        /// </summary>
        private class ForeignerUserRow
        {
            public int ForeignerUserCode { get; set; }
            public string UserName { get; set; }
            public string Email { get; set; }
            public string Password { get; set; }
            public string PersonalPhoto { get; set; }
        }
    }
}
