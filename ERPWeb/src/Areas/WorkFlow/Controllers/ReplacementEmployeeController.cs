/*
 * Lets a user assign replacement employees per section. It covers the index page, a grid read of
 * replacement rows for one employee and a set of sections, a bulk save of the chosen rows, and a
 * lookup of sections for an employee. The read and the lookup pass their parameters to the
 * workflow service, and the grid read then pages the result in memory. The save receives a JSON
 * list and reports back only whether it succeeded.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ReplacementEmployeeController : BaseController
    {
        #region Fields

        /// <summary>
        /// Workflow API client supplied through the constructor and shared by all data actions
        /// here.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        #endregion

        #region Constructors
        public ReplacementEmployeeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }

        #endregion

        #region Action Methods

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.ReplacementEmployee })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> SectionEmployee_Read([DataSourceRequest] DataSourceRequest request, int? employeeId, List<string> selectedSections)
        {

            // When no employee or no section list is given, the grid gets an empty list and the
            // service is not called.
            if (!employeeId.HasValue || selectedSections == null)
            {
                return Json(new List<ReplacementEmployeeModel>());
            }

            CustomReplacementEmployeeSearchModel search = new CustomReplacementEmployeeSearchModel();
            search.SelectedSections = selectedSections;
            search.EmployeeCode = employeeId.Value;

            // Paging, sorting and filtering are applied in memory by ToDataSourceResult over the
            // whole list the service returns.
            var result = (await _apiWfService.GetReplacementEmployeesBySections(search)).Response;

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The JsonFilter attribute is set to bind replacementEmployeeList from JSON as a list of
        /// ReplacementEmployeeModel.
        /// </summary>
        [JsonFilter(Param = "replacementEmployeeList", JsonDataType = typeof(List<ReplacementEmployeeModel>))]
        [AcceptVerbs(HttpVerbs.Post)]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.SaveReplacementEmployee })]
        public async Task<ActionResult> SaveReplacementEmployeeSections(List<ReplacementEmployeeModel> replacementEmployeeList)
        {
            try
            {
                var response = await _apiWfService.SaveReplacementEmployee(replacementEmployeeList);

                // Only the success flag is returned. The service's message is not passed on, so
                // the client learns nothing about why a save failed.
                var isSuccess = response.IsSucceded;
                return Json(new { Success = isSuccess });
            }
            catch (Exception ex)
            {

                // Exceptions are logged with their full text and reported as Success false.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save User Replacement Employee Error");
                return Json(new { Success = false });
            }
        }
        #endregion


        public async Task<JsonResult> GetReplacementSections(int? employeeId)
        {
            // A null employeeId is passed on to the service unchanged.
            var list = (await _apiWfService.GetReplacementSections(employeeId)).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
