using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    /// Common records of the branch: the log of e-mails that could not be sent
    /// (EmailNotificationLog) and the last payroll closing (Closing).
    /// </summary>
    public class CommonFunctionRepository : BaseRepository
    {
        public CommonFunctionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// True when a target request (WF_TargetRequest) was made on any of these measure setting
        /// assignations, so they can no longer be taken back.
        /// </summary>
        public bool CheckMeasureSettingAssHaveTargetRequest(List<int> measureSettingAssignationCodes)
        {
            if (measureSettingAssignationCodes == null || measureSettingAssignationCodes.Count == 0)
            {
                return false;
            }
            return DapperDataLayer.Query<int>(ConnectionString,
                       "SELECT COUNT(1) FROM [dbo].[WF_TargetRequest] WHERE [MeasureSettingAssignationCode] IN @Codes",
                       new Dictionary<string, object> { { "Codes", measureSettingAssignationCodes } })
                   .FirstOrDefault() > 0;
        }

        /// <summary>
        /// The last closed payroll month: the latest year of the payroll database's Closing and its
        /// latest period. With isGetStartPeriodTransaction, also the branch's start day of the
        /// transaction period (WFStartPeriodTransaction) and the close date it gives in that month
        /// (none while no month is closed). Null when it can't be read.
        /// </summary>
        public ClosingModel GetMaxClosingYearMonthByConfig(bool isGetStartPeriodTransaction = false)
        {
            try
            {
                string payrollConnection = CommonFunctions.GetConnectionStringByConfig();
                int year = DapperDataLayer.Query<int?>(payrollConnection, "SELECT MAX([PYear]) FROM [dbo].[Closing]").FirstOrDefault() ?? 0;
                byte month = DapperDataLayer.Query<byte?>(payrollConnection, "SELECT MAX([Period]) FROM [dbo].[Closing] WHERE [PYear] = @PYear",
                    new Dictionary<string, object> { { "PYear", year } }).FirstOrDefault() ?? 0;

                var model = new ClosingModel { PYear = year, Period = month };
                if (isGetStartPeriodTransaction)
                {
                    model.StartPeriodTransaction = DapperDataLayer.Query<int>(ConnectionString,
                        "SELECT [ConfigValue] FROM [dbo].[ConfigParameter] WHERE [ConfigKey] = @ConfigKey",
                        new Dictionary<string, object> { { "ConfigKey", "WFStartPeriodTransaction" } }).FirstOrDefault();
                    model.FillCloseDate();
                }
                return model;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Logs an e-mail send and its error. A failure to log is swallowed so that it never
        /// interrupts the mail that called it.
        /// </summary>
        public void SaveEmailNotificationLog(EmailNotificationLogDto model)
        {
            try
            {
                OperationResult = DapperDataLayer.Execute(ConnectionString,
                    "INSERT INTO [dbo].[EmailNotificationLog] ([TransactionCode], [ToUsers], [CCUsers], [Status], [ErrorMessage], [AppModuleCode], [RequestTypeId], [CreationDate], [CreatedBy]) " +
                    "VALUES (@TransactionCode, @ToUsers, @CCUsers, @Status, @ErrorMessage, @AppModuleCode, @RequestTypeId, GETDATE(), @CreatedBy)",
                    new Dictionary<string, object>
                    {
                        { "TransactionCode", model.TransactionCode },
                        { "ToUsers", model.ToUsers },
                        { "CCUsers", model.CCUsers },
                        { "Status", model.Status ? 1 : 0 },
                        { "ErrorMessage", model.ErrorMessage },
                        { "AppModuleCode", model.AppModuleCode },
                        { "RequestTypeId", model.RequestTypeId },
                        { "CreatedBy", model.CreatedBy }
                    });
            }
            catch (Exception)
            {
            }
        }
    

        /// <summary>
        /// The health insurance types (HealthInsuranceType).
        /// </summary>
        public List<HealthInsuranceTypeModel> GetHealthInsuranceTypes()
        {
            return DapperDataLayer.Query<HealthInsuranceTypeModel>(ConnectionString,
                       "SELECT [HealthInsuranceTypeCode], [Name], [Arabic_Name] FROM [dbo].[HealthInsuranceType] ORDER BY [HealthInsuranceTypeCode]")
                   .ToList();
        }

        /// <summary>
        /// The establishments (Establishment).
        /// </summary>
        public List<LookUpModel> GetEstablishment()
        {
            return DapperDataLayer.Query<LookUpModel>(ConnectionString,
                       "SELECT [EstablishmentCode] AS [LookUpCode], [Name], [Arabic_Name] FROM [dbo].[Establishment] ORDER BY [EstablishmentCode]")
                   .ToList();
        }

        /// <summary>
        /// The residence types (ResidenceTypes) of the database the connection string names, not
        /// the one the repository holds.
        /// </summary>
        public List<ResidenceTypeFromPayrollModel> GetResidenceTypes(string connectionString)
        {
            return DapperDataLayer.Query<ResidenceTypeFromPayrollModel>(connectionString,
                       "SELECT [ResidenceTypeCode], [Name], [Arabic_Name] FROM [dbo].[ResidenceTypes] ORDER BY [ResidenceTypeCode]")
                   .ToList();
        }
    }
}
