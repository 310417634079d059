/*
 * Serves the residency fee type page and its JSON endpoints, passing every read and edit to the
 * injected workflow API service. Reads return the service's fee list, either shaped by a Kendo
 * grid request or whole. Save stamps each row with the current user and a client-local time, sends
 * the list for editing, and answers with a Result flag and a resource message.
 */
using ERPWeb.Controllers;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using BLL.Base;
using Models.Base.Resources;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TypeResidencyFeesController : BaseController
    {
        #region -- Variable --
        /// <summary>
        /// Set once by the constructor; every action uses it to fetch or edit fee types.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        #endregion

        #region -- Constructor --
        public TypeResidencyFeesController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        #endregion

        #region -- Action Result --
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)eSecurityPrivileges.PRMTypeResidencyFees })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// ToDataSourceResult applies the grid's paging, sorting and filtering to the returned list
        /// on the server.
        /// </summary>
        public async Task<ActionResult> TypeResidencyFees_Read([DataSourceRequest] DataSourceRequest request)
        {
            var _apiResponse = await _apiWfService.GetTypeResidencyFees();
            return Json(_apiResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter binds typeResidencyFeesList from the posted JSON.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "TypeResidencyFeesList", JsonDataType = typeof(List<TypeResidencyFeesModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)eSecurityPrivileges.PRMTypeResidencyFees_Edit })]
        public async Task<ActionResult> Save(List<TypeResidencyFeesModel> typeResidencyFeesList)
        {
            try
            {
                // Computed once so all rows in one save share the same modification time.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                typeResidencyFeesList.ForEach(p => p.ModifiedBy = CurrentUser.UserCode);
                typeResidencyFeesList.ForEach(p => p.ModificationDate = clientDateTime);
                var returned = await _apiWfService.EditTypeResidencyFees(typeResidencyFeesList);
                bool _result = returned.IsSucceded;
                string _resultMsg = returned.Message;
                // Both branches replace the service message, so the client only ever sees a
                // resource text.
                if (_result)
                {
                    _result = true;
                    _resultMsg = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    _result = false;
                    _resultMsg = ValidationMessageRes.SaveFailed;
                }
                return Json(new { Result = _result, ResultMsg = _resultMsg });
            }
            catch (Exception ex)
            {
                // Logged, then control falls through to the general error response.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Save Type Residency Fees Error", false);
            }
            return Json(new { Result = false, ResultMsg = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Returns the full unshaped list, unlike TypeResidencyFees_Read.
        /// </summary>
        public async Task<JsonResult> GetTypeResidencyFeess()
        {
            var ser = await _apiWfService.GetTypeResidencyFees();
            return Json(ser.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
