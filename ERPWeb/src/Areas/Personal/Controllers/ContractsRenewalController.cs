/*
 * Serves the contracts renewal screen: an index view, a Kendo grid read paged by the personal API,
 * partial forms for new or existing records, and JSON endpoints for save, delete and marking
 * documentation done. Each action hands its work to the injected IApiPersonalService and turns the
 * returned WebApiResponse into a view, a DataSourceResult or a { success, errorMessage } JSON
 * object. A form from Details or the GET Save feeds the POST Save, where the model's
 * ContractsRenewalCode decides between edit and add. Failures reported by the API go out through
 * ResponseFailedMessage, while exceptions are logged and answered with the general error message.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Personal;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Personal.Controllers
{
    public class ContractsRenewalController : BaseController
    {
        /// <summary>
        /// Set once by the constructor; every data read and write in this controller goes through
        /// this service.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public ContractsRenewalController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4376 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4376 })]
        public async Task<ActionResult> ContractsRenewal_Read([DataSourceRequest] DataSourceRequest request, ContractsRenewalSearchModel searchModel)
        {
            // The grid's request is converted and attached to the search model, so paging is done
            // by the API rather than in memory here.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiRequest = await _apiPersonlaService.ContractsRenewal_Read(searchModel);

            // A null Response becomes an empty PagingResult, so the helper below gets an object to
            // work on instead of a null reference.
            var pagingresult = apiRequest.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ContractsRenewalGridModel>();
            return Json(ToDataSourceResultPaging(pagingresult, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Wraps one page that the API has already cut into the shape the Kendo grid expects; null
        /// Items yields an empty DataSourceResult.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<ContractsRenewalGridModel> pagingResult, DataSourceRequest request)
        {
            if (pagingResult.Items != null)
            {
                var List = pagingResult.Items.ToList();
                // Items holds only the requested page. Asked for page 3 with size 20, Kendo would
                // otherwise skip 40 rows of a 20-row list and show nothing, so the page is reset
                // to 1 on the request object itself.
                request.Page = 1;
                var result = List.ToDataSourceResult(request);
                // Total is replaced with the API's full Count so the pager still knows how many
                // rows exist beyond this page.
                result.Total = pagingResult.Count;
                return result;
            }
            else
                return new DataSourceResult();
        }

        /// <summary>
        /// With no id, returns a blank form whose employee code is the current user's, or 0 when
        /// the user has none; otherwise loads the record and returns the API's failure message if
        /// the load fails.
        /// </summary>
        public async Task<ActionResult> Details(int? id)
        {
            if (!id.HasValue)
            {
                var model = new ContractsRenewalSaveModel();
                model.EmployeeCode = CurrentUser.EmployeeCode??0;
                return PartialView(model);
            }
            WebApiResponse<ContractsRenewalSaveModel> response =
                await _apiPersonlaService.GetContractsRenewal(id);
            if (response.IsSucceded == false)
            {
                return ResponseFailedMessage(response.Message, response.StatusCode);
            }

            var apiResult = response.Response;

            return PartialView(apiResult);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4378, 4377 })]
        public async Task<ActionResult> Save(int? id)
        {

            if (!id.HasValue)
            {
                var model = new ContractsRenewalSaveModel();
                model.EmployeeCode = CurrentUser.EmployeeCode ?? 0;
                return PartialView(model);
            }
            WebApiResponse<ContractsRenewalSaveModel> response =
                await _apiPersonlaService.GetContractsRenewal(id);
            if (response.IsSucceded == false)
            {
                return ResponseFailedMessage(response.Message, response.StatusCode);
            }

            var apiResult = response.Response;
            return PartialView(apiResult);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4378, 4377 })]
        public async Task<ActionResult> Save(ContractsRenewalSaveModel model)
        {
            try
            {
                // Invalid input is answered with success false and the model errors before any API
                // call is made.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, errorMessage = GetModelError() });
                }
                WebApiResponse<ContractsRenewalSaveModel> response;
                // A code on the model means the record already exists: code 12 calls
                // EditContractsRenewal with 12, while a null code calls AddContractsRenewal.
                if (model.ContractsRenewalCode.HasValue)
                {
                    response = await _apiPersonlaService.EditContractsRenewal(model, model.ContractsRenewalCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddContractsRenewal(model);
                }

                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccess }
                        );
                }

                // The API answered but did not succeed, so its message and status code are passed
                // on to the client.
                return ResponseFailedMessage(response.Message, response.StatusCode);


            }
            catch (Exception ex)
            {
                // Exceptions, including any thrown by the service calls above, are logged here and
                // then fall through to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Contracts Renewal  Error");
            }

            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4379 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only IsSucceded decides the reply; the bool payload of the response is not read.
                WebApiResponse<bool> response = await _apiPersonlaService.RemoveContractsRenewal(id);
                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                }

                return ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save  Contracts Renewal Error");
            }

            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        public async Task<ActionResult> GetContractsRenewalByEmployeeCode_Read(
            [DataSourceRequest] DataSourceRequest request, int? employeeCode)
        {
            // Without an employee code no API call is made and an empty JSON array is returned.
            if (!employeeCode.HasValue)
            {
                var list = new List<ContractsRenewalGridModel>();
                return Json(list, JsonRequestBehavior.AllowGet);
            }
            var response = await _apiPersonlaService.GetContractsRenewalByEmployeeCode(employeeCode.Value);
            return GetJsonResultFromResponseList(response);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4394 })]
        public async Task<ActionResult> SaveDocumentationDone(List<int> contractsRenewalCodes)
        {
            try
            {
                // All selected codes are sent in one call; only IsSucceded is read from the
                // response, not the returned list.
                WebApiResponse<List<int>> response = await _apiPersonlaService.SaveDocumentationDone(contractsRenewalCodes);
                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }

                return ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Documentation Donel  Error");
            }

            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
