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
    /// The e-mail templates of the branch (EmailTemplate), several a template type
    /// (EmailTemplateType): one is the type's default, others may be kept for job levels or level
    /// groups (EmailTemplateLevel).
    /// </summary>
    public class EmailTemplateRepository : BaseRepository, IDisposable
    {
        private const string Columns =
            "t.[EmailTemplateCode], t.[Name], t.[Arabic_Name], t.[EmailTemplateTypeCode], t.[Subject], t.[Body], t.[IsDefault], t.[SubjectAppendCode], " +
            "tt.[AppModuleCode], tt.[RequestTypeCode], CASE WHEN @Arabic = 1 THEN tt.[Arabic_Name] ELSE tt.[Name] END AS [EmailTemplateType]";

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
            return DapperDataLayer.Query<EmailTemplateModel>(ConnectionString,
                    "SELECT " + Columns + From + "WHERE t.[EmailTemplateCode] = @EmailTemplateCode",
                    Parameters(new Dictionary<string, object> { { "EmailTemplateCode", emailTemplateCode } }))
                .FirstOrDefault();
        }

        /// <summary>
        /// The template of the type for the job level (or level group) when one is kept for it,
        /// else the type's default template, else any of its templates; null when the type has none.
        /// </summary>
        public EmailTemplateModel GetEmailTemplate(int emailTemplateTypeCode, byte? levelCode = null, int? LevelGroupCode = null)
        {
            var parameters = Parameters(new Dictionary<string, object> { { "EmailTemplateTypeCode", emailTemplateTypeCode } });

            if (levelCode.HasValue || LevelGroupCode.HasValue)
            {
                parameters.Add("LevelCode", levelCode);
                parameters.Add("LevelGroupCode", LevelGroupCode);
                var leveled = DapperDataLayer.Query<EmailTemplateModel>(ConnectionString,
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

            return DapperDataLayer.Query<EmailTemplateModel>(ConnectionString,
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

        public void Dispose()
        {
        }

        private Dictionary<string, object> Parameters(Dictionary<string, object> parameters)
        {
            parameters.Add("Arabic", LanguageId == Languages.Arabic);
            return parameters;
        }
    }
}
