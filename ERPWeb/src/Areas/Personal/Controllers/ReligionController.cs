/*
 * Runs the religion screen. Index returns the page, Religion_Read pages its grid, the Save
 * overloads open and submit the form, Delete removes a religion, and GetReligions returns the full
 * list. All data goes through the injected IApiPersonalService. On submit, a non-null ReligionCode
 * edits an existing religion and returns early; otherwise a new one is added.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Models.Base.SignalR;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ReligionController : BaseController
    {

        /// <summary>
        /// Set once by the constructor and shared by every action.
        /// </summary>
        private readonly IApiPersonalService _apiPersonalService;


        public ReligionController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
        }
        /// <summary>
        /// The page is audited and gated by the listed privilege ID.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4011 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Religion_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {

            // The Kendo grid request is converted into the service's PagingRequest on the search
            // model.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<ReligionModel> result = (await _apiPersonalService.GetReligion_Read(searchModel)).Response;

            // This is Required if return Json is Empty
            if (result == null)
                result = new PagingResult<ReligionModel>();

            // Because a null result was replaced by an empty PagingResult, the grid always
            // receives a DataSourceResult.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4012, 4013 })]
        public async Task<ActionResult> Save(int? id)
        {
            ReligionModel _mapoda;

            // An id loads the stored religion for editing; no id gives a blank model for a new
            // one.
            if (id != null)
            {
                // id is never null here, so ?? default(int) simply yields its value.
                WebApiResponse<ReligionModel> res = await _apiPersonalService.GetReligion(id ?? default(int));
                // A failed lookup returns an error response instead of the form.
                if (!res.IsSucceded) return ResponseFailedMessage(res.Message, res.StatusCode);
                _mapoda = res.Response;
            }
            else
            {
                _mapoda = new ReligionModel();
            }

            return PartialView(_mapoda);
        }

        [Audit]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4015 })]
        public async Task<ActionResult> Save(ReligionModel model)
        {
            // Invalid input is answered with its binding errors and Success false, and the service
            // is not called.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, descr = GetModelError() });
            }

            try
            {

                // A ReligionCode value means edit, and this branch returns, so the add below runs
                // only when the code is null.
                if (model.ReligionCode != null)
                {
                    WebApiResponse<ReligionModel> res = await _apiPersonalService.EditReligion(model, model.ReligionCode);
                    return res.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);

                }
                // Reached only for a null ReligionCode, so the model is sent as a new religion.
                WebApiResponse<ReligionModel> add = await _apiPersonalService.AddReligion(model);

                return add.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(add.Message, add.StatusCode);

            }
            catch (Exception ex)
            {
                // Any exception is logged under CENTRAL, and the client receives the general
                // error.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Save Religion Error", false);
                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }
        }

        [Audit]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4014 })]
        public async Task<ActionResult> Delete(int id)
        {

            try
            {
                WebApiResponse<bool> response = await _apiPersonalService.RemoveReligion(id);

                // Delete replies in the same Success/descr JSON or failure-response shape as Save.
                return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Delete Religion Error", false);
                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }


        }

        /// <summary>
        /// The browser may reuse this list for 60 seconds, so religions changed through Save or
        /// Delete can take that long to appear in it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetReligions()
        {
            WebApiResponse<IList<ReligionModel>> response = await _apiPersonalService.GetReligions();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
