using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.ERP.GL;
using Models.WorkFlow;
using Models.WorkFlow.AcademicResources;

namespace BLL.Common
{
    /// <summary>
    /// Look-up lists of the branch database.
    /// </summary>
    public class LookupRepository : BaseRepository
    {
        public LookupRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The contract types (CentralContract) with their period, names in both languages.
        /// </summary>
        public List<Models.WorkFlow.ApiDto.ContractModel> GetContracts()
        {
            return DapperDataLayer.Query<Models.WorkFlow.ApiDto.ContractModel>(ConnectionString,
                    "SELECT [ContractCode], [Name], [Arabic_Name] AS [ArabicName], [Period], [Serial] FROM [dbo].[CentralContract] ORDER BY [ContractCode]",
                    new Dictionary<string, object>())
                .ToList();
        }

        /// <summary>
        /// The contract types a new hire of the project may get: those linked to it (ProjectContract),
        /// all of them when no project is given.
        /// </summary>
        public List<Models.WorkFlow.ApiDto.ContractModel> GetNewHireContracts(int? projectCode)
        {
            return DapperDataLayer.Query<Models.WorkFlow.ApiDto.ContractModel>(ConnectionString,
                    "SELECT c.[ContractCode], c.[Name], c.[Arabic_Name] AS [ArabicName], c.[Period], c.[Serial] FROM [dbo].[CentralContract] AS c " +
                    "WHERE @ProjectCode IS NULL OR EXISTS (SELECT 1 FROM [dbo].[ProjectContract] AS p WHERE p.[ContractCode] = c.[ContractCode] AND p.[ProjectCode] = @ProjectCode) ORDER BY c.[ContractCode]",
                    new Dictionary<string, object> { { "ProjectCode", projectCode } })
                .ToList();
        }

        /// <summary>
        /// The resignation reasons (ResignationReasons) with their names in both languages.
        /// </summary>
        public List<ResignationReasonModel> GetResignationReasons()
        {
            return DapperDataLayer.Query<ResignationReasonModel>(ConnectionString,
                    "SELECT [ResignationCode], [Name], [Arabic_Name], [HaveDifferentTrack] FROM [dbo].[ResignationReasons] ORDER BY [ResignationCode]",
                    new Dictionary<string, object>())
                .ToList();
        }

        /// <summary>
        /// The employee levels, with LevelName as the kind asks: the code alone (Code), the code and
        /// the name (WithCode, WithCodeFully, CodeAndName), both names (ArabicEnglishName), else the
        /// name in the language.
        /// </summary>
        public List<LevelModel> GetLevels(Languages language, DropDownTextKinds kind = DropDownTextKinds.NameOnly)
        {
            var levels = DapperDataLayer.Query<LevelModel>(ConnectionString,
                    "SELECT [LevelCode], [Name], [Arabic_Name] FROM [dbo].[Levels] ORDER BY [LevelCode]",
                    new Dictionary<string, object>())
                .ToList();
            foreach (var level in levels)
            {
                string name = language == Languages.Arabic ? level.Arabic_Name : level.Name;
                switch (kind)
                {
                    case DropDownTextKinds.Code:
                        level.LevelName = level.LevelCode.ToString();
                        break;
                    case DropDownTextKinds.WithCode:
                    case DropDownTextKinds.WithCodeFully:
                    case DropDownTextKinds.CodeAndName:
                        level.LevelName = level.LevelCode + " - " + name;
                        break;
                    case DropDownTextKinds.ArabicEnglishName:
                        level.LevelName = level.Arabic_Name + " - " + level.Name;
                        break;
                    default:
                        level.LevelName = name;
                        break;
                }
            }
            return levels;
        }

        /// <summary>
        /// The number of the last database update applied to the branch (ConfigurationUpdate, the
        /// updates the latest-SQL-update screen runs and lists), shown as the application's version;
        /// empty when none was applied.
        /// </summary>
        public string GetUpdateNumberConfigurationUpdate()
        {
            return Convert.ToString(DapperDataLayer.Query<int?>(ConnectionString,
                       "SELECT MAX([UpdateNumber]) FROM [dbo].[ConfigurationUpdate]").FirstOrDefault());
        }

        /// <summary>
        /// The HR statuses of an employee (HRStatus), named in the user's language.
        /// </summary>
        public List<LookupModel> GetHRStatuses()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [HRStatusCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[HRStatus] ORDER BY [HRStatusCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The data sources a request form field may take its values from, named in the user's language.
        /// </summary>
        public List<FieldsDataSourceModel> GetFieldsDataSource()
        {
            return DapperDataLayer.Query<FieldsDataSourceModel>(ConnectionString,
                       "SELECT [DataSourceId], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [DataSourceName] FROM [dbo].[FieldsDataSource] ORDER BY [DataSourceId]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The mapping resources (MappingResource) of every mapping table.
        /// </summary>
        public List<Models.Common.MappingResourcesModel> GetAllMappingResources()
        {
            return DapperDataLayer.Query<Models.Common.MappingResourcesModel>(ConnectionString,
                       "SELECT [MappingResourceCode], [TableCode], [Name], [Arabic_Name] FROM [dbo].[MappingResource] ORDER BY [TableCode], [MappingResourceCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The nationalities, named in the user's language.
        /// </summary>
        public List<LookupModel> GetNationality()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [NationalityCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[Nationality] ORDER BY [NationalityCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The languages of the system (SystemLanguage); a language has one name, kept in both name fields.
        /// </summary>
        public List<LookupModel> GetLanguages()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [LanguageCode] AS [LookupCode], [Name] AS [LookupName], [Name] AS [LookupNameAr] FROM [dbo].[SystemLanguage] ORDER BY [LanguageCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The religions, named in the user's language.
        /// </summary>
        public List<LookupModel> GetReligion()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [ReligionCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[Religion] ORDER BY [ReligionCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The accounts of the chart that are no other account's parent (the accounts entries are posted to).
        /// </summary>
        public List<AccountsChartModel> GetAccountsChartNotParentId(string connectionString)
        {
            return DapperDataLayer.Query<AccountsChartModel>(connectionString,
                       "SELECT [AccountsChartCode], [Name], [Arabic_Name], [ParentId], [CategoryCode], [IsClassified], [IsRelatedToTaxes], [IsVisible] FROM [dbo].[AccountsChart] AS a WHERE NOT EXISTS (SELECT 1 FROM [dbo].[AccountsChart] AS c WHERE c.[ParentId] = a.[AccountsChartCode]) ORDER BY [AccountsChartCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The marital statuses, named in the user's language.
        /// </summary>
        public List<LookupModel> GetMaritalStatus()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [MaritalCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[MaritalStatus] ORDER BY [MaritalCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The military service statuses, named in the user's language.
        /// </summary>
        public List<LookupModel> GetMilitary()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [MilitaryCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[Military] ORDER BY [MilitaryCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The education statuses (graduated, studying, ...), named in the user's language.
        /// </summary>
        public List<LookupModel> GetEducationStatus()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [EducationStatusCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[EducationStatus] ORDER BY [EducationStatusCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The grades of a qualification, named in the user's language.
        /// </summary>
        public List<LookupModel> GetGrades()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [GradeCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[Grade] ORDER BY [GradeCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }

        /// <summary>
        /// The branch's currencies (as CurrencyRepository.GetCurrencies).
        /// </summary>
        public List<CurrencyModel> GetCurriences()
        {
            return new CurrencyRepository(ConnectionString, LanguageId).GetCurrencies();
        }

        /// <summary>
        /// The rate of the currency on the date: its latest rate dated on or before it; 1 for the
        /// default currency (code 0), null when the currency has no rate yet.
        /// </summary>
        public double? GetCurriencyRate(int currencyCode, DateTime date)
        {
            if (currencyCode == 0)
            {
                return 1;
            }
            return DapperDataLayer.Query<double?>(ConnectionString,
                       "SELECT TOP 1 [Rate] FROM [dbo].[ExchangeRate] WHERE [CurrencyCode] = @CurrencyCode AND [RateDate] <= @RateDate ORDER BY [RateDate] DESC",
                       new Dictionary<string, object> { { "CurrencyCode", currencyCode }, { "RateDate", date } })
                   .FirstOrDefault();
        }

        /// <summary>
        /// The user types with these codes (UserType), by code.
        /// </summary>
        public List<UserTypeModel> GetUserTypesAvailable(int[] userTypeCodes)
        {
            return DapperDataLayer.Query<UserTypeModel>(ConnectionString,
                    "SELECT [UserTypeCode], [Name], [Arabic_Name] FROM [dbo].[UserType] WHERE [UserTypeCode] IN @UserTypeCodes ORDER BY [UserTypeCode]",
                    new Dictionary<string, object> { { "UserTypeCodes", userTypeCodes } })
                .ToList();
        }

        /// <summary>
        /// The chart of cost centers.
        /// </summary>
        public List<Models.WorkFlow.ApiDto.ChartOfCostCenterModel> GetChartOfCostCenters()
        {
            return DapperDataLayer.Query<Models.WorkFlow.ApiDto.ChartOfCostCenterModel>(ConnectionString,
                    "SELECT [CostCenterChartCode], [Name], [Arabic_Name] FROM [dbo].[CostCenterChart] ORDER BY [CostCenterChartCode]").ToList();
        }

        /// <summary>
        /// The cost center of the chart of cost centers with this code, or null.
        /// </summary>
        public Models.WorkFlow.ApiDto.ChartOfCostCenterModel GetChartOfCostCentersByID(int costCenterChartCode)
        {
            return DapperDataLayer.Query<Models.WorkFlow.ApiDto.ChartOfCostCenterModel>(ConnectionString,
                    "SELECT TOP 1 [CostCenterChartCode], [Name], [Arabic_Name] FROM [dbo].[CostCenterChart] WHERE [CostCenterChartCode] = @CostCenterChartCode",
                    new Dictionary<string, object> { { "CostCenterChartCode", costCenterChartCode } })
                .FirstOrDefault();
        }
    

        /// <summary>
        /// The items of a look-up table (its code column and Name / Arabic_Name), by code, named in
        /// the user's language; with withCodes the code comes before the name.
        /// </summary>
        private List<LookupModel> GetLookups(string table, string codeColumn, bool withCodes = false, string where = null)
        {
            var items = DapperDataLayer.Query<LookupModel>(ConnectionString,
                    "SELECT [" + codeColumn + "] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[" + table + "] " +
                    (where == null ? "" : "WHERE " + where + " ") + "ORDER BY [" + codeColumn + "]",
                    new Dictionary<string, object>())
                .ToList();
            foreach (var item in items)
            {
                string name = LanguageId == Languages.Arabic ? item.LookupNameAr : item.LookupName;
                item.LookupName = withCodes ? item.LookupCode + " - " + name : name;
            }
            return items;
        }

        /// <summary>
        /// Every user type (UserType), by code: the employee's own, the organization's and the others.
        /// </summary>
        public List<UserTypeModel> GetAllUserTypesAndOrg()
        {
            return DapperDataLayer.Query<UserTypeModel>(ConnectionString,
                    "SELECT [UserTypeCode], [Name], [Arabic_Name] FROM [dbo].[UserType] ORDER BY [UserTypeCode]",
                    new Dictionary<string, object>())
                .ToList();
        }

        /// <summary>
        /// The user types a notification may be sent to: those with these codes (GetUserTypesAvailable).
        /// </summary>
        public List<UserTypeModel> GetUserTypesNotification(int[] userTypeCodes)
        {
            return GetUserTypesAvailable(userTypeCodes);
        }

        /// <summary>
        /// The promotion reasons (PromotionReasons).
        /// </summary>
        public List<LookupModel> GetPromotionResons()
        {
            return GetLookups("PromotionReasons", "PromotionReasonCode");
        }

        /// <summary>
        /// The promotion reason given to the promotions calculated from the appraisal (PromotionReasons.IsFromAppraisal).
        /// </summary>
        public Models.Personal.PromotionReasonModel GetPromotionResonForApparisal()
        {
            return DapperDataLayer.Query<Models.Personal.PromotionReasonModel>(ConnectionString,
                    "SELECT TOP 1 [PromotionReasonCode] FROM [dbo].[PromotionReasons] WHERE [IsFromAppraisal] = 1 ORDER BY [PromotionReasonCode]",
                    new Dictionary<string, object>())
                .FirstOrDefault();
        }

        /// <summary>
        /// The time permission types of the payroll (TimePermissionsTypes).
        /// </summary>
        public List<LookupModel> GetPermissionTypesFromPayroll()
        {
            return GetLookups("TimePermissionsTypes", "TimePermissionCode");
        }

        /// <summary>
        /// The cities (Cities).
        /// </summary>
        public List<LookupModel> GetCities()
        {
            return GetLookups("Cities", "CityCode");
        }

        /// <summary>
        /// The banks (Banks).
        /// </summary>
        public List<LookupModel> GetBanks()
        {
            return GetLookups("Banks", "BankCode");
        }

        /// <summary>
        /// The nationalities, the code before the name.
        /// </summary>
        public List<LookupModel> GetNationalityWithCodes()
        {
            return GetLookups("Nationality", "NationalityCode", true);
        }

        /// <summary>
        /// The general types of employee (GeneralType).
        /// </summary>
        public List<LookupModel> GetGeneralTypes()
        {
            return GetLookups("GeneralType", "GeneralTypeCode");
        }

        /// <summary>
        /// The ways vacations are calculated (VacationCalculationWay): each named after its two
        /// month periods, "Months1 - Months2".
        /// </summary>
        public List<LookupModel> GetVacationCalculationWays()
        {
            return DapperDataLayer.Query(ConnectionString,
                    "SELECT [VacationCalcCode], [Months1], [Months2] FROM [dbo].[VacationCalculationWay] ORDER BY [VacationCalcCode]",
                    new Dictionary<string, object>())
                .Select(p => new LookupModel { LookupCode = (int)p.VacationCalcCode, LookupName = p.Months1 + " - " + p.Months2, LookupNameAr = p.Months1 + " - " + p.Months2 })
                .ToList();
        }

        /// <summary>
        /// The kinds of identity document, the passport among them (IDType).
        /// </summary>
        public List<LookupModel> GetPassportIdType()
        {
            return GetLookups("IDType", "IDTypeCode");
        }

        /// <summary>
        /// The insurance types (InsuranceType).
        /// </summary>
        public List<LookupModel> GetInsuranceTypes()
        {
            return GetLookups("InsuranceType", "InsuranceTypeCode");
        }

        /// <summary>
        /// The insurance types, the code before the name.
        /// </summary>
        public List<LookupModel> GetInsuranceWithCodes()
        {
            return GetLookups("InsuranceType", "InsuranceTypeCode", true);
        }

        /// <summary>
        /// The insurers (Insurer).
        /// </summary>
        public List<LookupModel> GetInsurers()
        {
            return GetLookups("Insurer", "InsurerCode");
        }

        /// <summary>
        /// The setup types (SetUpType).
        /// </summary>
        public List<LookupModel> GetSetUpType()
        {
            return GetLookups("SetUpType", "SetUpTypeCode");
        }

        /// <summary>
        /// The training courses (Courses).
        /// </summary>
        public List<LookupModel> GetTrainingCourses()
        {
            return GetLookups("Courses", "CourseCode");
        }

        /// <summary>
        /// The qualifications (Qualifications).
        /// </summary>
        public List<LookupModel> GetQualifications()
        {
            return GetLookups("Qualifications", "QualificationCode");
        }

        /// <summary>
        /// The consolidated reports (ConsolidatedReport).
        /// </summary>
        public List<LookupModel> GetConsolidatedReport()
        {
            return GetLookups("ConsolidatedReport", "ReportCode");
        }

        /// <summary>
        /// The consolidated reports that run over all the branches at once (ForAllBranchs).
        /// </summary>
        public List<LookupModel> GetConsolidatedReportForAllBranchs()
        {
            return GetLookups("ConsolidatedReport", "ReportCode", false, "[ForAllBranchs] = 1");
        }

        /// <summary>
        /// The active foreigner users (applicants) marked as hired (IsHired). The user code is taken
        /// for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<Models.Common.ForeignerUserModel> GetIsHiredForeignerUser(int securityUserCode)
        {
            return DapperDataLayer.Query<Models.Common.ForeignerUserModel>(ConnectionString,
                    "SELECT [ForeignerUserCode], [Name], [Arabic_Name], [UserName], [Email], [IsActive] FROM [dbo].[ForeignerUser] WHERE [IsHired] = 1 AND [IsActive] = 1 ORDER BY [ForeignerUserCode]",
                    new Dictionary<string, object>())
                .ToList();
        }

        /// <summary>
        /// The salary bands (Basis) that add to the salary when isAdd, the deductions otherwise, in code order.
        /// </summary>
        public List<Models.Payroll.BasicData.BasisModel> GetSalaryBasis(bool isAdd)
        {
            return DapperDataLayer.Query<Models.Payroll.BasicData.BasisModel>(ConnectionString,
                "SELECT [BandCode], [Name], [Arabic_Name], [SystemEffect], [ShowInAssignmentRequest] FROM [dbo].[Basis] WHERE [IsAdd] = @IsAdd ORDER BY [BandCode]",
                new Dictionary<string, object> { { "IsAdd", isAdd } }).ToList();
        }

        /// <summary>
        /// Today's rate of each of the branch's currencies (GetCurriencyRate), by currency code.
        /// </summary>
        public Dictionary<int, double?> GetCurriencesRates()
        {
            return GetCurriences().ToDictionary(p => (int)p.CurrencyCode.GetValueOrDefault(), p => GetCurriencyRate(p.CurrencyCode.GetValueOrDefault(), DateTime.Today));
        }
    }
}
