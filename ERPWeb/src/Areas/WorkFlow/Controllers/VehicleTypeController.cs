/*
 * Manages vehicle types through the workflow API. Index shows the grid, and VehicleType_Read
 * fetches the list for a quick search and lets Kendo page, sort and filter it in memory. The GET
 * Save loads an existing record or a blank model. The POST Save adds or edits depending on
 * VehicleTypeCode, and Delete removes by id. Save and Delete catch exceptions, log them and answer
 * with GeneralError.
 */
using System.Threading.Tasks;
using System;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Base;
using Models.WorkFlow;
using Models.Base;
using Models.Base.Resources;
using System.Collections.Generic;
using System.Web.Mvc;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class VehicleTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWFService;
        public VehicleTypeController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { ((int)Security.Workflow.VacctionsPolicy) })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> VehicleType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            var res = await _apiWFService.GetVehicleType_Read(search);
            var data = res.Response;
            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory to the
            // full list the API returned.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Workflow.VacctionsPolicyEdit, (int)Security.Workflow.VacctionsPolicyAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            VehicleTypeModel vehicleType;
            // A null id gives an empty model, so the same form serves adding a vehicle type.
            if (id != null)
            {
                var res = await _apiWFService.GetVehicleType(id);
                vehicleType = res.Response;
            }
            else
            {
                vehicleType = new VehicleTypeModel();
            }

            return Request.IsAjaxRequest() ? (ActionResult)PartialView(vehicleType) : View(vehicleType);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Workflow.VacctionsPolicySave })]
        public async Task<ActionResult> Save(VehicleTypeModel vehicleType)
        {
            bool isSaved = false;

            // An invalid model is answered with its error text without calling the API.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    success = false,
                    responseText = GetModelError()
                });
            }
            try
            {

                // A null VehicleTypeCode means a new record and goes to Add; otherwise Edit uses
                // the code as the key.
                if (vehicleType.VehicleTypeCode != null)
                {
                    var editRes = await _apiWFService.EditVehicleType(vehicleType, vehicleType.VehicleTypeCode);
                    isSaved = editRes.IsSucceded;
                }
                else
                {
                    var addRes = await _apiWFService.AddVehicleType(vehicleType);
                    isSaved = addRes.IsSucceded;
                }

                // The success flag follows the API's IsSucceded, with no exception thrown.
                return Json(new
                {
                    success = isSaved,
                    responseText = isSaved ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed,
                });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Vehicle Type Error");
            }

            // Reached only after an exception has been caught and logged.
            return Json(new
            {
                success = false,
                responseText = ValidationMessageRes.GeneralError
            });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { ((int)Security.Workflow.VacctionsPolicyDelete) })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var res = await _apiWFService.RemoveVehicleType(id);
                var isDeleted = res.IsSucceded;

                // The delete result follows the API's IsSucceded.
                return Json(new
                {
                    success = isDeleted,
                    responseText = isDeleted ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed,
                });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Vehicle Type Error");
            }

            // Reached only after an exception in the delete call.
            return Json(new
            {
                success = false,
                responseText = ValidationMessageRes.GeneralError
            });
        }

        public async Task<JsonResult> GetVehicleTypes()
        {
            // Returns the whole unfiltered list as JSON, with no paging.
            var res = await _apiWFService.GetVehicleType();
            IList<VehicleTypeModel> vehicleTypes = res.Response;
            return Json(vehicleTypes, JsonRequestBehavior.AllowGet);
        }
    }
}
