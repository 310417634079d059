using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using Dapper;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The e-mail templates of the branch (EmailTemplate), several a template type
    /// (EmailTemplateType): one is the type's default, others may be kept for job levels or level
    /// groups (EmailTemplateLevel).
    /// </summary>
    public class EmailTemplateRepository : BaseRepository, IDisposable
    {
        // The template's columns, then (from the second EmailTemplateTypeCode on) its type's, which
        // Query maps onto EmailTemplateType.
        private const string Columns =
            "t.[EmailTemplateCode], t.[Name], t.[Arabic_Name], t.[EmailTemplateTypeCode], t.[Subject], t.[Body], t.[IsDefault], t.[SubjectAppendCode], t.[JobTypeCode], " +
            "tt.[AppModuleCode], tt.[RequestTypeCode], " +
            "tt.[EmailTemplateTypeCode], tt.[Name], tt.[Arabic_Name], tt.[IsEditable], tt.[AppModuleCode], tt.[RequestTypeCode]";

        private const string From =
            " FROM [dbo].[EmailTemplate] t INNER JOIN [dbo].[EmailTemplateType] tt ON tt.[EmailTemplateTypeCode] = t.[EmailTemplateTypeCode] ";

        public EmailTemplateRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Writes the log row of one sent (or failed) request e-mail, as CommonFunctionRepository does.
        /// </summary>
        public void SaveEmailNotificationLog(Models.WorkFlow.EmailNotificationLogDto model)
        {
            new CommonFunctionRepository(ConnectionString, LanguageId).SaveEmailNotificationLog(model);
        }

        public EmailTemplateModel GetById(int emailTemplateCode)
        {
            return Query(
                    "SELECT " + Columns + From + "WHERE t.[EmailTemplateCode] = @EmailTemplateCode",
                    new Dictionary<string, object> { { "EmailTemplateCode", emailTemplateCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The template of the type for the job level (or level group) when one is kept for it,
        /// else the type's default template, else any of its templates; null when the type has none.
        /// </summary>
        public EmailTemplateModel GetEmailTemplate(int emailTemplateTypeCode, byte? levelCode = null, int? LevelGroupCode = null)
        {
            var parameters = new Dictionary<string, object> { { "EmailTemplateTypeCode", emailTemplateTypeCode } };

            if (levelCode.HasValue || LevelGroupCode.HasValue)
            {
                parameters.Add("LevelCode", levelCode);
                parameters.Add("LevelGroupCode", LevelGroupCode);
                var leveled = Query(
                        "SELECT TOP 1 " + Columns + From +
                        "INNER JOIN [dbo].[EmailTemplateLevel] l ON l.[EmailTemplateCode] = t.[EmailTemplateCode] " +
                        "WHERE t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode " +
                        "AND ((@LevelCode IS NOT NULL AND l.[LevelCode] = @LevelCode) OR (@LevelGroupCode IS NOT NULL AND l.[LevelGroupCode] = @LevelGroupCode)) " +
                        "ORDER BY CASE WHEN l.[LevelCode] = @LevelCode THEN 0 ELSE 1 END",
                        parameters)
                    .FirstOrDefault();
                if (leveled != null)
                {
                    return leveled;
                }
            }

            return Query(
                    "SELECT TOP 1 " + Columns + From + "WHERE t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode ORDER BY t.[IsDefault] DESC, t.[EmailTemplateCode]",
                    parameters)
                .FirstOrDefault();
        }

        /// <summary>
        /// The template of the type for the job level, as GetEmailTemplate picks it.
        /// </summary>
        public EmailTemplateModel GetEmailTemplate(int emailTemplateTypeCode, byte leveltype)
        {
            return GetEmailTemplate(emailTemplateTypeCode, leveltype, null);
        }

        /// <summary>
        /// The body of the type's template (as GetEmailTemplate picks it); null when the type has none.
        /// </summary>
        public string GetEmailTemplateBodyById(int emailTemplateTypeCode)
        {
            return GetEmailTemplate(emailTemplateTypeCode)?.Body;
        }

        /// <summary>
        /// The e-mail types of the module, by name.
        /// </summary>
        public List<EmailTemplateTypeModel> GetEmailTemplateTypesByModule(byte appModuleCode)
        {
            return DapperDataLayer.Query<EmailTemplateTypeModel>(ConnectionString,
                    "SELECT [EmailTemplateTypeCode], [Name], [Arabic_Name], [IsEditable], [AppModuleCode] FROM [dbo].[EmailTemplateType] " +
                    "WHERE [AppModuleCode] = @AppModuleCode ORDER BY [EmailTemplateTypeCode]",
                    new Dictionary<string, object> { { "AppModuleCode", appModuleCode } })
                .ToList();
        }

        /// <summary>
        /// The e-mail types of the module, by code.
        /// </summary>
        public List<EmailTemplateTypeModel> GetEmailTemplateTypes(int appModuleCode, int securityUserCode)
        {
            return GetEmailTemplateTypesByModule((byte)appModuleCode);
        }

        /// <summary>
        /// The templates the job level uses for the e-mail types of the module.
        /// </summary>
        public List<EmailTemplateLevelModel> GetEmailTemplatesByLevel(byte levelCode, int appModuleCode)
        {
            return DapperDataLayer.Query<EmailTemplateLevelModel>(ConnectionString,
                    LevelSelect + "WHERE l.[LevelCode] = @LevelCode AND tt.[AppModuleCode] = @AppModuleCode",
                    new Dictionary<string, object> { { "LevelCode", levelCode }, { "AppModuleCode", appModuleCode } })
                .ToList();
        }

        /// <summary>
        /// Every template the job level uses.
        /// </summary>
        public List<EmailTemplateLevelModel> GetEmailTemplateLevels(byte levelCode)
        {
            return DapperDataLayer.Query<EmailTemplateLevelModel>(ConnectionString,
                    LevelSelect + "WHERE l.[LevelCode] = @LevelCode",
                    new Dictionary<string, object> { { "LevelCode", levelCode } })
                .ToList();
        }

        /// <summary>
        /// Every template as a look-up list (code and names) for drop-downs.
        /// </summary>
        public List<LookupModel> GetEmailTemplatesDropDown()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT [EmailTemplateCode] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[EmailTemplate] ORDER BY " +
                (LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]")).ToList();
        }

        /// <summary>
        /// Saves the templates of a job level from the posted form: "LevelCode" names the level and
        /// every other key that is an e-mail type code gives the template chosen for that type
        /// (0 or empty: none, the type's default applies). OperationResult is 1 when saved.
        /// </summary>
        public void Save(Dictionary<string, string> model)
        {
            byte levelCode = Convert.ToByte(model["LevelCode"]);
            foreach (var item in model.Where(p => p.Key != "LevelCode"))
            {
                if (!int.TryParse(item.Key, out int emailTemplateTypeCode))
                {
                    continue;
                }
                int.TryParse(item.Value, out int emailTemplateCode);
                DapperDataLayer.Execute(ConnectionString,
                    "DELETE l FROM [dbo].[EmailTemplateLevel] l INNER JOIN [dbo].[EmailTemplate] t ON t.[EmailTemplateCode] = l.[EmailTemplateCode] " +
                    "WHERE l.[LevelCode] = @LevelCode AND t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode; " +
                    "INSERT INTO [dbo].[EmailTemplateLevel] ([EmailTemplateCode], [LevelCode]) " +
                    "SELECT [EmailTemplateCode], @LevelCode FROM [dbo].[EmailTemplate] WHERE [EmailTemplateCode] = @EmailTemplateCode AND [EmailTemplateTypeCode] = @EmailTemplateTypeCode",
                    new Dictionary<string, object> { { "LevelCode", levelCode }, { "EmailTemplateTypeCode", emailTemplateTypeCode }, { "EmailTemplateCode", emailTemplateCode } });
            }
            OperationResult = 1;
        }

        private const string LevelSelect =
            "SELECT l.[EmailTemplateLevelCode], l.[EmailTemplateCode], t.[EmailTemplateTypeCode], l.[LevelCode] " +
            "FROM [dbo].[EmailTemplateLevel] l INNER JOIN [dbo].[EmailTemplate] t ON t.[EmailTemplateCode] = l.[EmailTemplateCode] " +
            "INNER JOIN [dbo].[EmailTemplateType] tt ON tt.[EmailTemplateTypeCode] = t.[EmailTemplateTypeCode] ";

        /// <summary>
        /// The templates of the grid, narrowed by module, e-mail type and request type where given.
        /// </summary>
        public List<EmailTemplateModel> GetAll(int? appModuleCode, int? emailTemplateTypeCode, int? requestTypeCode)
        {
            return Query("SELECT " + Columns + From +
                    "WHERE (@AppModuleCode IS NULL OR tt.[AppModuleCode] = @AppModuleCode) " +
                    "AND (@EmailTemplateTypeCode IS NULL OR t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode) " +
                    "AND (@RequestTypeCode IS NULL OR tt.[RequestTypeCode] = @RequestTypeCode) ORDER BY t.[EmailTemplateCode]",
                    new Dictionary<string, object> { { "AppModuleCode", appModuleCode }, { "EmailTemplateTypeCode", emailTemplateTypeCode }, { "RequestTypeCode", requestTypeCode } })
                .ToList();
        }

        /// <summary>
        /// The templates of the type kept for the job type.
        /// </summary>
        public List<EmailTemplateModel> GetEmailTemplateJobType(int emailTemplateTypeCode, int jobTypeCode)
        {
            return Query("SELECT " + Columns + From + "WHERE t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode AND t.[JobTypeCode] = @JobTypeCode",
                    new Dictionary<string, object> { { "EmailTemplateTypeCode", emailTemplateTypeCode }, { "JobTypeCode", jobTypeCode } })
                .ToList();
        }

        /// <summary>
        /// The template of the type for the job's general type and job type: one kept for both
        /// before one kept for either, before the type's default; null when the type has none.
        /// </summary>
        public EmailTemplateModel GetEmailTemplateByJobType(int emailTemplateTypeCode, int? generalTypeCode, int? jobTypeCode)
        {
            return Query("SELECT TOP 1 " + Columns + From + "WHERE t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode " +
                    "AND (t.[JobTypeCode] IS NULL OR t.[JobTypeCode] = @JobTypeCode) AND (t.[GeneralTypeCode] IS NULL OR t.[GeneralTypeCode] = @GeneralTypeCode) " +
                    "ORDER BY CASE WHEN t.[JobTypeCode] = @JobTypeCode THEN 0 ELSE 1 END, CASE WHEN t.[GeneralTypeCode] = @GeneralTypeCode THEN 0 ELSE 1 END, t.[IsDefault] DESC, t.[EmailTemplateCode]",
                    new Dictionary<string, object> { { "EmailTemplateTypeCode", emailTemplateTypeCode }, { "GeneralTypeCode", generalTypeCode }, { "JobTypeCode", jobTypeCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The templates of the type.
        /// </summary>
        public List<EmailTemplateModel> GetEmailTemplateByType(int? emailTemplateTypeCode)
        {
            return Query("SELECT " + Columns + From + "WHERE t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode ORDER BY t.[EmailTemplateCode]",
                    new Dictionary<string, object> { { "EmailTemplateTypeCode", emailTemplateTypeCode } })
                .ToList();
        }

        /// <summary>
        /// The templates of the request type's e-mail types, one of which a track may send after it.
        /// </summary>
        public List<EmailTemplateModel> GetEmailTemplateAfterTrack(int requestTypeCode)
        {
            return Query("SELECT " + Columns + From + "WHERE tt.[RequestTypeCode] = @RequestTypeCode ORDER BY t.[EmailTemplateCode]",
                    new Dictionary<string, object> { { "RequestTypeCode", requestTypeCode } })
                .ToList();
        }

        /// <summary>
        /// As GetEmailTemplateAfterTrack, with the templates of the general request types
        /// (EmailTemplateTypeGeneral) that such requests send.
        /// </summary>
        public List<EmailTemplateModel> GetEmailTemplateGeneralType(int requestTypeCode)
        {
            return Query("SELECT " + Columns + From +
                    "WHERE tt.[RequestTypeCode] = @RequestTypeCode OR t.[EmailTemplateTypeCode] IN @GeneralTypes ORDER BY t.[EmailTemplateCode]",
                    new Dictionary<string, object>
                    {
                        { "RequestTypeCode", requestTypeCode },
                        { "GeneralTypes", Enum.GetValues(typeof(EmailTemplateTypeGeneral)).Cast<int>().ToList() }
                    })
                .ToList();
        }

        /// <summary>
        /// The e-mail types of the module (every module when none is given), of the request type
        /// when one is given, by code.
        /// </summary>
        public List<EmailTemplateTypeModel> GetEmailTemplateTypes(int? appModuleCode, int securityUserCode, int? requestTypeCode = null)
        {
            return DapperDataLayer.Query<EmailTemplateTypeModel>(ConnectionString,
                    "SELECT [EmailTemplateTypeCode], [Name], [Arabic_Name], [IsEditable], [AppModuleCode], [RequestTypeCode] FROM [dbo].[EmailTemplateType] " +
                    "WHERE (@AppModuleCode IS NULL OR [AppModuleCode] = @AppModuleCode) AND (@RequestTypeCode IS NULL OR [RequestTypeCode] = @RequestTypeCode) " +
                    "ORDER BY [EmailTemplateTypeCode]",
                    new Dictionary<string, object> { { "AppModuleCode", appModuleCode }, { "RequestTypeCode", requestTypeCode } })
                .ToList();
        }

        /// <summary>
        /// Adds the template and returns its code; a default template takes the default from the
        /// type's others. OperationResult is 1 when added.
        /// </summary>
        public int Add(EmailTemplateModel model)
        {
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[EmailTemplate] ([Name], [Arabic_Name], [EmailTemplateTypeCode], [Subject], [Body], [IsDefault], [SubjectAppendCode], [JobTypeCode]) " +
                "VALUES (@Name, @Arabic_Name, @EmailTemplateTypeCode, @Subject, @Body, @IsDefault, @SubjectAppendCode, @JobTypeCode); SELECT CAST(SCOPE_IDENTITY() AS int)",
                SaveParameters(model));
            ClearOtherDefaults(model, code);
            OperationResult = 1;
            return code;
        }

        /// <summary>
        /// Saves the template's fields; a default template takes the default from the type's others.
        /// OperationResult is the rows changed (0: no such template).
        /// </summary>
        public void Edit(EmailTemplateModel model)
        {
            var parameters = SaveParameters(model);
            parameters.Add("EmailTemplateCode", model.EmailTemplateCode);
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[EmailTemplate] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name, [EmailTemplateTypeCode] = @EmailTemplateTypeCode, [Subject] = @Subject, " +
                "[Body] = @Body, [IsDefault] = @IsDefault, [SubjectAppendCode] = @SubjectAppendCode, [JobTypeCode] = @JobTypeCode WHERE [EmailTemplateCode] = @EmailTemplateCode",
                parameters);
            if (OperationResult > 0)
            {
                ClearOtherDefaults(model, model.EmailTemplateCode.Value);
            }
        }

        /// <summary>
        /// Deletes the template. OperationResult is AlreadyUsed for the type's default template,
        /// ReferenceToChildRecords while a job level uses it, else the rows deleted.
        /// </summary>
        public void Delete(int emailTemplateCode)
        {
            var parameters = new Dictionary<string, object> { { "EmailTemplateCode", emailTemplateCode } };
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                    "SELECT COUNT(*) FROM [dbo].[EmailTemplate] WHERE [EmailTemplateCode] = @EmailTemplateCode AND [IsDefault] = 1", parameters) > 0)
            {
                OperationResult = (int)BLL.Base.OperationResult.AlreadyUsed;
                return;
            }
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                    "SELECT COUNT(*) FROM [dbo].[EmailTemplateLevel] WHERE [EmailTemplateCode] = @EmailTemplateCode", parameters) > 0)
            {
                OperationResult = (int)BLL.Base.OperationResult.ReferenceToChildRecords;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[EmailTemplate] WHERE [EmailTemplateCode] = @EmailTemplateCode", parameters);
        }

        private static Dictionary<string, object> SaveParameters(EmailTemplateModel model)
        {
            return new Dictionary<string, object>
            {
                { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "EmailTemplateTypeCode", model.EmailTemplateTypeCode },
                { "Subject", model.Subject }, { "Body", model.Body }, { "IsDefault", model.IsDefault },
                { "SubjectAppendCode", model.SubjectAppendCode }, { "JobTypeCode", model.JobTypeCode }
            };
        }

        private void ClearOtherDefaults(EmailTemplateModel model, int emailTemplateCode)
        {
            if (model.IsDefault)
            {
                DapperDataLayer.Execute(ConnectionString,
                    "UPDATE [dbo].[EmailTemplate] SET [IsDefault] = 0 WHERE [EmailTemplateTypeCode] = @EmailTemplateTypeCode AND [EmailTemplateCode] <> @EmailTemplateCode",
                    new Dictionary<string, object> { { "EmailTemplateTypeCode", model.EmailTemplateTypeCode }, { "EmailTemplateCode", emailTemplateCode } });
            }
        }

        /// <summary>
        /// Rows of the template query (Columns) with each template's type filled in.
        /// </summary>
        private List<EmailTemplateModel> Query(string sql, Dictionary<string, object> parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.Query<EmailTemplateModel, EmailTemplateTypeModel, EmailTemplateModel>(sql,
                        (template, type) => { template.EmailTemplateType = type; return template; },
                        new DynamicParameters(parameters), splitOn: "EmailTemplateTypeCode")
                    .ToList();
            }
        }

        public void Dispose()
        {
        }
    }
}
