/*
 * Manages health card records through the injected personal service. The grid reads pages of
 * records. The form is either prefilled for a new card or loaded for an existing one. Saves and
 * deletes reply with a JSON object carrying IsValid and Message. A new card's issue date is the
 * current UTC day, and its expiry date comes from the service, falling back to the issue date,
 * with a Hijri copy of each. A posted model with HealthCardCode set is edited under that code, and
 * otherwise it is added. Every action is gated by a privilege ID list.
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
    public class HealthCardController : BaseController
    {
        /// <summary>
        /// The one service instance injected by the constructor and shared by every action.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        public HealthCardController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        /// <summary>
        /// Index and the grid read carry the same privilege ID, so page and data are gated alike.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4358 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4358 })]
        public async Task<ActionResult> HealthCard_Read([DataSourceRequest] DataSourceRequest request, HealthCardSearchModel searchModel)
        {
            // The Kendo grid request is converted into the service's paging request, which carries
            // paging, sorting and filters.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = (await _apiPersonlaService.HealthCard_Read(searchModel)).Response;
            // A null response becomes an empty PagingResult so the grid shows no rows instead of
            // receiving null.
            if (response == null)
                response = new PagingResult<HealthCardGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Both Save actions carry the same two privilege IDs, gating display and submission of the
        /// form alike.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4360, 4359 })]
        public async Task<ActionResult> Save(int? id)
        {

            if (id == null)
            {
                var model = new HealthCardSaveModel();

                // The issue date is the current UTC calendar day with the time dropped, and it
                // serves as the expiry fallback too.
                var issueDate = DateTime.UtcNow.Date;
                // The service returns the expiry date for this issue date with 2 as the first
                // argument; if it fails, expiry stays equal to the issue date.
                var result = await _apiPersonlaService.GetExpirationDurationDocument(2, issueDate);
                var expiryDate = issueDate;
                if (result.IsSucceded)
                {
                    var date = result.Response;
                    expiryDate = result.Response;
                }

                model.IssueDate = issueDate;
                // Each Gregorian date gets its Hijri form so both calendar fields open matching.
                model.IssueDateHijri = issueDate.ConvertDateToHijri();

                model.ExpireDate = expiryDate;
                model.ExpireDateHijri = expiryDate.ConvertDateToHijri();

                return PartialView(model);
            }
            else
            {
                var serviceResult = await _apiPersonlaService.GetHealthCard(id);

                // Failure yields an error result from the service message and status code; success
                // fills the same partial view with the stored card.
                return !serviceResult.IsSucceded ? ResponseFailedMessage<CommonRes>(serviceResult.Message, serviceResult.StatusCode) : PartialView(serviceResult.Response);
            }
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4360, 4359 })]
        public async Task<ActionResult> Save(HealthCardSaveModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { IsValid = false, Message = GetModelError() });

                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<HealthCardSaveModel> result;
                // A set HealthCardCode marks an existing card and doubles as the key for the edit
                // call; without it the card is added.
                if (model.HealthCardCode != null)
                {
                    result = await _apiPersonlaService.EditHealthCard(model, model.HealthCardCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddHealthCard(model);
                }

                // priorityExist takes its text from CommonRes and returns an IsValid false JSON
                // reply instead of going through ResponseFailedMessage.
                if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    return Json(new { IsValid = false, Message = ResourceMessage<CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Health Card  Error");
            }

            // Reached only when an exception was caught and logged, since the try block returns on
            // every path.
            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4361 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var serviceResult = await _apiPersonlaService.RemoveHealthCard(id);
                // A failed delete resolves its message against OrganizationCategoryRes rather than
                // CommonRes.
                return serviceResult.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(serviceResult.Message, serviceResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete  Health Card   Error");
            }

            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
    }
}
