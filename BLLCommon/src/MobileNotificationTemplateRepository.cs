/*
 * Stores and reads push-notification text templates, each tied to a notification type and
 * optionally to a request type, and picks the template a request should use. Every template read
 * joins the type table and names the type in the user's language, through the @Arabic flag that
 * Parameters() supplies; Add and Edit build their parameters from the model instead.
 * GetDynamicFieldsByRequestType maps a request type code to the field object that goes with its
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    /// The texts of the mobile (push) notifications (MobileNotificationTemplate), one a
    /// notification type (MobileNotificationType) and request type, in English and Arabic.
    /// </summary>
    public class MobileNotificationTemplateRepository : BaseRepository
    {
        private const string Columns =
            "t.[MobileNotificationTemplateCode], t.[MobileNotificationTypeCode], t.[RequestTypeCode], t.[Body], t.[Arabic_Body], " +
            "CASE WHEN @Arabic = 1 THEN nt.[Arabic_Name] ELSE nt.[Name] END AS [MobileNotificationType]";

        /// <summary>
        /// INNER JOIN means that no read returns a template whose notification type row is missing.
        /// The leading and trailing spaces let this text sit between Columns and a WHERE clause.
        /// </summary>
        private const string From =
            " FROM [dbo].[MobileNotificationTemplate] t INNER JOIN [dbo].[MobileNotificationType] nt ON nt.[MobileNotificationTypeCode] = t.[MobileNotificationTypeCode] ";

        public MobileNotificationTemplateRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The templates of the request type (all when null), a page of them.
        /// </summary>
        public PagingResult<MobileNotificationTemplateModel> GetAll(PagingRequest pagingRequest, int? requestTypeCode)
        {
            // Starts from the language flag that Columns needs, then adds the filter.
            var parameters = Parameters();
            parameters.Add("RequestTypeCode", requestTypeCode);
            // A null request type makes the WHERE true for every row; the matching rows are read
            // into a list before ToPagingResult applies the page.
            return DapperDataLayer.Query<MobileNotificationTemplateModel>(ConnectionString,
                    "SELECT " + Columns + From + "WHERE @RequestTypeCode IS NULL OR t.[RequestTypeCode] = @RequestTypeCode ORDER BY t.[MobileNotificationTemplateCode]",
                    parameters)
                .AsQueryable().ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The template with this code, or null when none matches.
        /// </summary>
        public MobileNotificationTemplateModel GetById(int mobileNotificationTemplateCode)
        {
            var parameters = Parameters();
            parameters.Add("MobileNotificationTemplateCode", mobileNotificationTemplateCode);
            return DapperDataLayer.Query<MobileNotificationTemplateModel>(ConnectionString,
                    "SELECT " + Columns + From + "WHERE t.[MobileNotificationTemplateCode] = @MobileNotificationTemplateCode",
                    parameters)
                .FirstOrDefault();
        }

        /// <summary>
        /// The template of the notification type for the request type, else the type's template
        /// kept for no request type; null when there is none.
        /// </summary>
        public MobileNotificationTemplateModel GetTemplateByNotificationTypeForRequest(int mobileNotificationTypeCode, int requestTypeCode)
        {
            var parameters = Parameters();
            parameters.Add("MobileNotificationTypeCode", mobileNotificationTypeCode);
            parameters.Add("RequestTypeCode", requestTypeCode);
            // Both the request-specific and the general template match. The ORDER BY ranks rows
            // that have a request type as 0 and the NULL one as 1, and TOP 1 takes the first; for
            // type 3 and request 10, a (3,10) template wins over (3,NULL), and (3,NULL) is used
            // only when (3,10) is absent.
            return DapperDataLayer.Query<MobileNotificationTemplateModel>(ConnectionString,
                    "SELECT TOP 1 " + Columns + From +
                    "WHERE t.[MobileNotificationTypeCode] = @MobileNotificationTypeCode AND (t.[RequestTypeCode] = @RequestTypeCode OR t.[RequestTypeCode] IS NULL) " +
                    "ORDER BY CASE WHEN t.[RequestTypeCode] IS NULL THEN 1 ELSE 0 END",
                    parameters)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns both names of every notification type and passes no parameters, since this query
        /// does not use Columns.
        /// </summary>
        public List<LookupModel> GetMobileNotificationTypes()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                    "SELECT [MobileNotificationTypeCode] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] " +
                    "FROM [dbo].[MobileNotificationType] ORDER BY [MobileNotificationTypeCode]")
                .ToList();
        }

        /// <summary>
        /// Returns the new code; OperationResult is the rows saved.
        /// </summary>
        public int Add(MobileNotificationTemplateModel model)
        {
            // SCOPE_IDENTITY gives the identity created by this insert in the same batch, and that
            // value becomes the new template code.
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[MobileNotificationTemplate] ([MobileNotificationTypeCode], [RequestTypeCode], [Body], [Arabic_Body]) " +
                "VALUES (@MobileNotificationTypeCode, @RequestTypeCode, @Body, @Arabic_Body); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                Parameters(model));
            // Counts one saved row when a positive code came back, else 0.
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        /// <summary>
        /// Rewrites all four fields of the template found by its code; OperationResult is the rows
        /// updated, 0 when no template has that code.
        /// </summary>
        public void Edit(MobileNotificationTemplateModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[MobileNotificationTemplate] SET [MobileNotificationTypeCode] = @MobileNotificationTypeCode, [RequestTypeCode] = @RequestTypeCode, " +
                "[Body] = @Body, [Arabic_Body] = @Arabic_Body WHERE [MobileNotificationTemplateCode] = @MobileNotificationTemplateCode",
                Parameters(model));
        }

        /// <summary>
        /// The fields a template of the request type may name (the model its texts are rendered
        /// with); an empty object for a request type that has none.
        /// </summary>
        public object GetDynamicFieldsByRequestType(int requestType)
        {
            // The int is cast to RequestType without a check, so any value without a case,
            // including an undefined number, falls to default.
            switch ((RequestType)requestType)
            {
                case RequestType.PermissionRequest: return new PermissionRequestFields();
                // Both overtime request kinds share one field model.
                case RequestType.OverTimeRequest:
                case RequestType.OverTimeRequestFinal: return new OverTimeRequestFields();
                case RequestType.FingerPrintRequest: return new FingerPrintRequestFields();
                case RequestType.ResignationRequest: return new ResignationRequestFields();
                case RequestType.LoanRequest: return new LoanRequestFields();
                case RequestType.PromotionRequest: return new PromotionRequestFields();
                case RequestType.CombinedVacationRequest: return new CombinedVacationsRequestFields();
                case RequestType.PenaltyRequest: return new PenaltyRequestFields();
                case RequestType.DisclaimerRequest: return new DisclaimerRequestFields();
                // Both compensation request kinds share one field model.
                case RequestType.CompensationRequestForADayOff:
                case RequestType.CompensationFromAdministration: return new CompensationRequestDayFields();
                case RequestType.MonthlyEffectsRequest: return new MonthlyEffectsRequestFields();
                case RequestType.NewHireRequest: return new NewHireRequestFields();
                default: return new object();
            }
        }

        private Dictionary<string, object> Parameters()
        {
            return new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic ? 1 : 0 } };
        }

        /// <summary>
        /// Parameters for Add and Edit, with no Arabic key because neither statement uses Columns.
        /// A null template code becomes 0, which only Edit's WHERE reads.
        /// </summary>
        private static Dictionary<string, object> Parameters(MobileNotificationTemplateModel model)
        {
            return new Dictionary<string, object>
            {
                { "MobileNotificationTemplateCode", model.MobileNotificationTemplateCode.GetValueOrDefault() },
                { "MobileNotificationTypeCode", model.MobileNotificationTypeCode },
                { "RequestTypeCode", model.RequestTypeCode },
                { "Body", model.Body },
                { "Arabic_Body", model.Arabic_Body }
            };
        }
    }
}
