/*
 * Manages employee health ID card records through the injected personal service. The grid reads
 * pages of records. The form is either prefilled for a new card or loaded for an existing one.
 * Saves and deletes reply with a JSON object carrying IsValid and Message. A new card's issue date
 * is the current UTC day, and its expiry date comes from the service, falling back to the issue
 * date; both get Hijri copies. A posted model with OldValue null is added, otherwise edited under
 * that value. A static helper also derives an expiry date from a year and month length.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using DALTATO.Integration.Dto;
using DALTATO.Utilities;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeHealthIDCardController : BaseController
    {
        /// <summary>
        /// The one service instance injected by the constructor and used by every action.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        public EmployeeHealthIDCardController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        /// <summary>
        /// Index and the grid read share privilege ID 4388, so page and rows are gated alike.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4388 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4388 })]
        public async Task<ActionResult> EmployeeHealthIDCard_Read([DataSourceRequest] DataSourceRequest request, EmployeeHealthIDCardSearchModel searchModel)
        {
            // The Kendo grid request is converted into the service's paging request, which carries
            // paging, sorting and filters.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = (await _apiPersonlaService.EmployeeHealthIDCard_Read(searchModel)).Response;
            // A null response becomes an empty PagingResult so the grid receives no rows instead
            // of null.
            if (response == null)
                response = new PagingResult<EmployeeHealthIDCardGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The same two privilege IDs guard both Save actions, so showing and submitting the form
        /// are gated alike.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4390, 4389 })]
        public async Task<ActionResult> Save(int? id)
        {

            if (id == null)
            {
                var model = new EmployeeHealthIDCardSaveModel();

                // The current UTC calendar day, time removed, is the issue date and also the
                // expiry fallback.
                var issueDate = DateTime.UtcNow.Date;
                // The expiry date is requested for this issue date with 15 as the first argument;
                // a failed call leaves expiry equal to the issue date.
                var result = await _apiPersonlaService.GetExpirationDurationDocument(15, issueDate);
                var expiryDate = issueDate;
                if (result.IsSucceded)
                {
                    var date = result.Response;
                    expiryDate = result.Response;
                }

                model.IssueDate = issueDate;
                // Gregorian and Hijri fields are filled together so the form opens with both
                // calendars matching.
                model.IssueDateHijri = issueDate.ConvertDateToHijri();

                model.ExpireDate = expiryDate;
                model.ExpireDateHijri = expiryDate.ConvertDateToHijri();

                return PartialView(model);
            }
            else
            {
                var serviceResult = await _apiPersonlaService.GetEmployeeHealthIDCard(id);

                // Failure turns the service message and status code into the error result; success
                // fills the same partial view with the stored card.
                return !serviceResult.IsSucceded ? ResponseFailedMessage<CommonRes>(serviceResult.Message, serviceResult.StatusCode) : PartialView(serviceResult.Response);
            }
        }
        /// <summary>
        /// Adds years first, then months, then takes off one day. Example: from day 10 of a month,
        /// years 1 and months 6 reach day 10 eighteen months on, and the result is day 9. With both
        /// values zero, the result is the day before issueDate, and negative values move backward.
        /// The order matters when DateTime clamps to a shorter month: from 29 February in a leap
        /// year, years 1 then months 1 gives 28 March, whereas adding 13 months at once would give
        /// 29 March.
        /// </summary>
        public static DateTime CalculateExpirationDate(DateTime issueDate, int years, int months)
        {
            DateTime expirationDate = issueDate;

            // A zero part is skipped; adding zero would leave the date unchanged anyway.
            if (years != 0)
            {
                expirationDate = expirationDate.AddYears(years);
            }

            if (months != 0)
            {
                expirationDate = expirationDate.AddMonths(months);
            }

            // الطرح بيوم واحد لتحديد يوم الانتهاء
            expirationDate = expirationDate.AddDays(-1);

            return expirationDate;
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4390, 4389 })]
        public async Task<ActionResult> Save(EmployeeHealthIDCardSaveModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { IsValid = false, Message = GetModelError() });

                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<EmployeeHealthIDCardSaveModel> result;
                // A null OldValue means a new card; otherwise its value is the key for the edit
                // call.
                if (model.OldValue == null)
                {

                    result = await _apiPersonlaService.AddEmployeeHealthIDCard(model);
                }
                else
                {
                    result = await _apiPersonlaService.EditEmployeeHealthIDCard(model, model.OldValue.GetValueOrDefault());
                }

                // priorityExist is answered with its CommonRes text as an IsValid false JSON reply
                // instead of through ResponseFailedMessage.
                if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    return Json(new { IsValid = false, Message = ResourceMessage<CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Employee Health ID Card  Error");
            }

            // Reached only when an exception was caught and logged, since the try block returns on
            // every path.
            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4391 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var serviceResult = await _apiPersonlaService.RemoveEmployeeHealthIDCard(id);
                // A failed delete resolves its message against OrganizationCategoryRes rather than
                // CommonRes.
                return serviceResult.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(serviceResult.Message, serviceResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete  Employee Health ID Card   Error");
            }

            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
    }
}
