/*
 * Serves the installment-type screens: a grid read, a form load, a save, a delete and a list.
 * Every action except Index calls the IApiPayrollService passed to the constructor. Privileges
 * 25021 to 25025 are declared through DALTATOPermissionAction attributes, and no method checks a
 * privilege in code. The grid read converts Kendo's request into a paging request and the paged
 * result back. The form load either fetches the next serial or loads a record by id, and the post
 * adds or edits depending on InstallmentTypeCode.
 */
using Models.Base;
using Models.Payroll;
using System;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.BasicData.Resources;
using ERPWeb.Areas.Payroll.IServices;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using BLL.Base;


namespace ERPWeb.Areas.Payroll.Controllers
{
    public class InstallmentTypeController : BaseController
    {
        /// <summary>
        /// Payroll API client set once by the constructor.
        /// </summary>
        private readonly IApiPayrollService _apiPayrollService;

        public InstallmentTypeController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }



        // GET: InstallmentType
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25021 })]

        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25021 })]
        public async Task<ActionResult> InstallmentType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The search model takes Kendo's paging, sorting and filtering so the API pages the
            // data; the model is changed in place.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = (await _apiPayrollService.InstallmentType_Read(searchModel)).Response;
            // A null API result becomes an empty paged result so the grid still gets a valid empty
            // data set.
            if (result == null) result = new DALTATOArchitectureBase.Paging.PagingResult<InstallmentTypeModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The attribute admits privilege 25022 or 25023; the method itself treats new and existing
        /// records the same for access.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25022, 25023 })]
        public async Task<ActionResult> Save(int? id)
        {

            // For a new record the form is prefilled only with the next serial from the API,
            // turned into a string.
            if (!id.HasValue)
            {
                var result = (await _apiPayrollService.GetNextSerialInstallmentType()).Response;
                var model = new InstallmentTypeModel();
                model.Serial = result.ToString();
                return PartialView(model);
            }


            var response = await _apiPayrollService.GetInstallmentType(id);
            // A failed load returns the API's message and status code instead of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);


            var installmentType = response.Response;

            return PartialView(installmentType);
        }

        // Saves a new or edited InstallmentType.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25025 })]
        public async Task<ActionResult> Save(InstallmentTypeModel model)
        {
            try
            {
                // Validation errors return as JSON with Result false so the client can show them
                // in place.
                if (!ModelState.IsValid)
                    return Json(new { Result = false, Message = GetModelError() });

                var dateTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<InstallmentTypeModel> response;
                // A non-null InstallmentTypeCode means an existing record is edited; null means a
                // new one is added.
                if (model.InstallmentTypeCode != null) //Edit
                {
                    response = await _apiPayrollService.EditInstallmentType(model, model.InstallmentTypeCode);
                }
                else
                {
                    response = await _apiPayrollService.AddInstallmentType(model);
                }
                // "priorityExist" is looked up in the CommonRes resources and returned as a JSON
                // result; other failures pass the API message and status code through
                // ResponseFailedMessage.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { Result = false, Message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error JSON, so
                // the client still gets a Result and Message object.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.APPLICATION, "Save Installment Type  Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }


        /// Deletes a specific InstallmentType.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25024 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPayrollService.RemoveInstallmentType(id);
                // Success returns DeleteSuccess; an API failure passes its message and status code
                // on, and an exception ends in the general error below.
                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.APPLICATION, "Delete Installment Type   Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may keep this list for 60 seconds, so changes made through Save or Delete
        /// can take up to a minute to reach callers of this action.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetInstallmentTypes()
        {
            var results = (await _apiPayrollService.GetInstallmentTypeList()).Response;
            return Json(results, JsonRequestBehavior.AllowGet);
        }
    }
}
