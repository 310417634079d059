/*
 * Serves the department status change screens, whose records use the Promotion models. It provides
 * an index page, a Kendo grid read, a create and edit form, a details page, delete, and two
 * per-employee lookups. Every action forwards to IApiPersonalService and turns the result into a
 * view or JSON. Failed service calls go through ResponseFailedMessage with the service's message
 * and status code. The save and delete posts answer with a JSON object holding success and a
 * message. Any exception they raise is logged and answered with a general error message instead of
 * propagating.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Personal.PersonalApi;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ChangeDepartmentStatusController : BaseController
    {

        private readonly IApiPersonalService _apiPersonlaService;



        public ChangeDepartmentStatusController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.ViewPromotion })]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.ViewPromotion })]
        public async Task<ActionResult> ChangeDepartmentStatus_Read([DataSourceRequest]DataSourceRequest request, PromotionSearchModel searchModel)
        {
            // The Kendo grid's paging, sorting and filter request is converted and carried inside
            // the search model, so the service receives a single object.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response becomes an empty paging result, so the grid receives zero rows
            // instead of a null.
            var response = (await _apiPersonlaService.ChangeDepartmentStatus_Read(searchModel)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<PromotionModel>();
            return Json(ConvertPagingResultToDataSourceResult(response, request), JsonRequestBehavior.AllowGet);



        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.AddPromotion, (int)eSecurityPrivilege.EditPromotion,(int)eSecurityPrivilege.ViewPromotion })]
        public async Task<ActionResult> Save(int? id)
        {
            // No id means create: the form opens on a blank model and no service call is made.
            if (!id.HasValue)
            {
                var newModel = new PromotionModel();
                return View(newModel);
            }
            // With an id the stored record is loaded for editing, and a failed load returns the
            // failure response instead of the form.
            var responce = await _apiPersonlaService.GetChangeDepartmentStatus(id.Value);
            if (!responce.IsSucceded)
                return ResponseFailedMessage(responce.Message, responce.StatusCode);
            return View(responce.Response);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {(int)eSecurityPrivilege.ViewPromotion })]
        public async Task<ActionResult> Details(int? id)
        {
            // Details needs an id; without one the user is sent back to the index list.
            if (id == null)
            {
                return RedirectToAction("Index");
            }
            var responce = await _apiPersonlaService.GetChangeDepartmentStatus(id.Value);
            if (!responce.IsSucceded)
                return ResponseFailedMessage(responce.Message, responce.StatusCode);
            return View(responce.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.AddPromotion, (int)eSecurityPrivilege.EditPromotion })]
        public async Task<ActionResult> Save(PromotionModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, errorMessage = GetModelError() });
                }
                // PromotionCode decides the branch: with a value the record is edited under that
                // code, and without one it is added. A posted model with an empty code therefore
                // always creates a new record.
                var responce = model.PromotionCode.HasValue ? await _apiPersonlaService.EditChangeDepartmentStatus(model, model.PromotionCode) : await _apiPersonlaService.AddChangeDepartmentStatus(model);
                return responce.IsSucceded ? Json(new { success = true, successMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(responce.Message, responce.StatusCode);
            }
            catch (System.Exception ex)
            {
                // The full exception text is logged, then control falls through to the general
                // error JSON below, so the client gets the same response shape as a validation
                // failure.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, $"Save ChangeDepartmentStatus Error");
            }
            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

     






        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.DeletePromotion })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var responce = await _apiPersonlaService.RemoveChangeDepartmentStatus(id);
                // The failure message is resolved with OrganizationCategoryRes as the generic
                // resource type, unlike the other failure paths in this controller, which use the
                // non-generic overload.
                return responce.IsSucceded
                    ? Json(new { success = true, successMessage = Models.Base.Resources.ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(responce.Message, responce.StatusCode);
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, $"Delete ChangeDepartmentStatus Error");
            }
            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        public async Task<ActionResult> GetChangeDepartmentStatusForNew(int employeeCode)
        {
            // Fetches the service's data for starting a new record for this employee and returns
            // it as JSON over GET.
            var responce = await _apiPersonlaService.GetChangeDepartmentStatusForNew(employeeCode);
            return !responce.IsSucceded
                ? ResponseFailedMessage(responce.Message, responce.StatusCode)
                : Json(responce.Response, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> CheckExistingOpenPromotion(int employeeCode)
        {
            // Passes the service's result for this employee straight through as JSON; only a
            // failed call is turned into an error response.
            var responce = await _apiPersonlaService.CheckExistingOpenPromotion(employeeCode);
            return !responce.IsSucceded
                ? ResponseFailedMessage(responce.Message, responce.StatusCode)
                : Json(responce.Response, JsonRequestBehavior.AllowGet);
        }
    }


}
