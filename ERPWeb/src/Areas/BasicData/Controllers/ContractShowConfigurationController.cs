/*
 * Lets users view and edit contract display settings and the projects attached to each contract,
 * passing every read and write to the workflow API service. The grid read applies Kendo paging,
 * sorting and filtering to the returned contracts on the server. Both save actions turn the
 * service's success flag into a JSON success flag with a save-success or save-failed message. Any
 * exception they hit is logged and answered with the general error. SaveProjectContracts has a GET
 * overload that renders the editing partial and a POST overload that stores what that partial
 * submits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow.ApiDto;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
namespace ERPWeb.Areas.BasicData.Controllers
{
    public class ContractShowConfigurationController : BaseController
    {
        private readonly IApiWorkFlowService _apiWFService;

        public ContractShowConfigurationController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ContractShowConfiguration })]
        [Audit]
        public ActionResult Index()
        {

            return View();
        }


 
        /// <summary>
        /// A null service response becomes a DataSourceResult that carries only an error string, so
        /// the grid shows the error instead of rows. The service's own message is used, and the
        /// general error replaces it when it is null or empty.
        /// </summary>
        public async Task<ActionResult> ContractShowConfiguration_Read([DataSourceRequest] DataSourceRequest request )
        {
            var result = await _apiWFService.GetContractConfiguration_Read();
            var contracts = result.Response;
            if (contracts == null)
                return Json(new DataSourceResult { Errors = !string.IsNullOrEmpty(result.Message) ? result.Message : ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);

            return Json(contracts.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.UpdateContractShowConfiguration })]
        [JsonFilter(Param = "contractCodeList", JsonDataType = typeof(List<ContractModel>))]
        public async Task<ActionResult> Save(List<ContractModel> contractCodeList)
        {
            try
            {
             
                bool success;
                string message;

                    // An unsuccessful status yields the save-failed message, not the general
                    // error; the general error is kept for exceptions.
                    var getStatus = (await _apiWFService.EditContractConfiguration(contractCodeList));
                    if (getStatus.IsSucceded)
                    {
                        success = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        success = false;
                        message = ValidationMessageRes.SaveFailed;
                    }
               
                  return Json(new { success, Message = message });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Contract Configuration Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.UpdateProjectContracts })]
        public async Task<ActionResult> SaveProjectContracts(byte contractCode)
        {
            // When the service returns null, the model keeps its default ProjectContracts, so the
            // partial still renders for the contract code without a project list filled in.
            var model = new ContractModel();

            var projectContractsList = (await _apiWFService.GetProjectContractByContractCode(contractCode)).Response;

            if (projectContractsList != null)
            {
                model.ProjectContracts = projectContractsList;
            }
            model.ContractCode = contractCode;
            return PartialView("ContractProjects", model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.UpdateProjectContracts })]
        public async Task<ActionResult> SaveProjectContracts(ContractModel projectsContract)
        {
            try
            {
                bool success;
                string message;

                // ProjectContracts is copied with ToList before sending; if it is null, the
                // ArgumentNullException is caught, logged and answered with the general error.
                var getStatus = (await _apiWFService.SaveProjectContracts(projectsContract.ProjectContracts.ToList()));
                if (getStatus.IsSucceded)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success, Message = message });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Project Contracts  Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
