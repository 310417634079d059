/*
 * Manages closing exceptions per request type. A grid lists the saved exceptions, and the add form
 * lets the user pick employees into a selection that TempData keeps across requests; a single call
 * then saves them. The GET Save clears that selection, Employee_Read hides already-picked
 * employees, SaveSelectedEmployeeToSave and DeleteSelectedEmployee change the selection, and
 * GridSelectedEmployeesToSave_Read shows it. The POST Save sends the selection with the chosen
 * request type to the workflow API service. The form must be opened through GET Save before
 * picking, or an earlier selection carries over.
 */
using BLL.Base;
using BLL.Personal;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
	public class ClosingExceptionsController : BaseController
    {
        readonly IApiWorkFlowService _apiWfService;
        /// <summary>
        /// Reads with Peek so the list survives later requests. A missing or null entry yields a
        /// fresh empty list that is not stored until the setter runs, which is why callers assign
        /// the list back after changing it.
        /// </summary>
        private List<EmployeeClosingExceptionModel> EmployeeClosingExceptionsList
        {
            get => (List<EmployeeClosingExceptionModel>)TempData.Peek("EmployeeClosingExceptionsList") ?? new List<EmployeeClosingExceptionModel>();
            set => TempData["EmployeeClosingExceptionsList"] = value;
        }
        public ClosingExceptionsController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15549 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15549 })]
        public async Task<ActionResult> RequestTypeClosingExceptions_Read([DataSourceRequest] DataSourceRequest request, RequestSearch search)
        {
            List<RequestTypeClosingExceptionModel> result = (await _apiWfService.GetRequestTypeClosingException_Read(search)).Response;

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15550 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Assigning null resets the selection, so the next read returns an empty list and each
            // newly opened form starts with no employees picked.
            EmployeeClosingExceptionsList = null;
            RequestTypeClosingExceptionModel model = null;

            if (id.HasValue)
                model = (await _apiWfService.GetRequestTypeClosingException(id.Value)).Response;
            else
                model = new RequestTypeClosingExceptionModel();


            // Ajax calls get the partial view for a popup; other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15550 })]
        public async Task<ActionResult> Save(RequestTypeClosingExceptionModel RequestTypeClosingExceptions)
        {
            if (!ModelState.IsValid)
                return Json(new G<bool, string>(false, GetModelError()));

            try
            {
                // The employees come from the TempData selection, not from the posted model; an
                // empty selection is refused before the API is called.
                if (EmployeeClosingExceptionsList.Count == 0)
                    return Json(new G<bool, string>(false, CommonRes.MsgSelectAtLeastOneRecord));

                RequestTypeClosingExceptionListModelDto objRequestTypeClosingExceptionsList = new RequestTypeClosingExceptionListModelDto
                {
                    RequestTypeId = RequestTypeClosingExceptions.RequestTypeId,
                    EmployeeClosingExceptions = EmployeeClosingExceptionsList
                };                
                WebApiResponse<RequestTypeClosingExceptionListModelDto> result = await _apiWfService.AddRequestTypeClosingException(objRequestTypeClosingExceptionsList);
                bool isSucceded = result.IsSucceded;
                string message = result.Message;

                // A blank API message is replaced by the standard success or failure text; a
                // non-blank one is passed through unchanged.
                if (isSucceded)
                {
                    isSucceded = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    isSucceded = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }

                return Json(new G<bool, string>(isSucceded, message));
            }
            catch (Exception e)
            {
                // Any exception is logged and answered with the general error instead of being
                // rethrown.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Request Type Closing Exception Error");
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15552 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> result = await _apiWfService.RemoveRequestTypeClosingException(id);
                bool isSucceded = result.IsSucceded;
                string message = result.Message;

                // Uses the same message fallback as Save, with the delete texts.
                if (isSucceded)
                {
                    isSucceded = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    isSucceded = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new G<bool, string>(isSucceded, message));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Request Type Closing Exceptions Error");
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        public ActionResult Employee_Read([DataSourceRequest] DataSourceRequest request, EmployeeSearchModel employeeSearch)
        {
            // The repository is queried only when at least one of division, department, section or
            // employee code is given; otherwise a plain message string is returned instead of grid
            // data.
            if ((employeeSearch.SrchDivisionCode != null || employeeSearch.SrchDepartmentCode != null || employeeSearch.SrchSectionCode != null || employeeSearch.EmpCode != null))
            {
                EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                List<EmployeeModel> employeesList = repo.GetEmployeesFilteres(employeeSearch);
                // Employees already in the selection are filtered out. For example, with codes 7
                // and 9 selected and the query returning 5, 7 and 9, only 5 reaches the grid.
                IEnumerable<int> lstSelectedEmployeeToSave = EmployeeClosingExceptionsList.Select(p => p.EmployeeCode);
                if (lstSelectedEmployeeToSave != null)
                {
                    employeesList = employeesList.Where(p => !lstSelectedEmployeeToSave.Contains(p.EmployeeCode)).ToList();
                }
                return Json(employeesList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(CommonRes.MsgNoDataAvailable);
        }
        public ActionResult GridSelectedEmployeesToSave_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Returns the TempData selection as grid data; right after the GET Save it is empty.
            List<EmployeeClosingExceptionModel> employeesList = EmployeeClosingExceptionsList;
            return Json(employeesList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


      
        [HttpPost]
        [JsonFilter(Param = "lstSelectedEmployeeToSave", JsonDataType = typeof(List<EmployeeClosingExceptionModel>))]
        public ActionResult SaveSelectedEmployeeToSave(List<EmployeeClosingExceptionModel> lstSelectedEmployeeToSave)
        {
            try
            {
                List<EmployeeClosingExceptionModel> tmpEmployeeList = EmployeeClosingExceptionsList;
                // AddRange does not check for duplicates, so Employee_Read's filtering is what
                // keeps a picked code from being offered again. A null posted list throws here and
                // ends in the general error.
                tmpEmployeeList.AddRange(lstSelectedEmployeeToSave);
                EmployeeClosingExceptionsList = tmpEmployeeList;
                return Json(new G<bool, string>(true, ValidationMessageRes.SaveSuccess));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save To Selected Employee Error");
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        public ActionResult DeleteSelectedEmployee(int employeeCode)
        {
            try
            {
                List<EmployeeClosingExceptionModel> tmpEmployeeList = EmployeeClosingExceptionsList;
                // If no record has the code, FirstOrDefault gives null, Remove changes nothing and
                // success is still reported; only the first matching record is removed.
                EmployeeClosingExceptionModel employeeRecord = tmpEmployeeList.FirstOrDefault(p => p.EmployeeCode == employeeCode);
                tmpEmployeeList.Remove(employeeRecord);
                EmployeeClosingExceptionsList = tmpEmployeeList;
                return Json(new G<bool, string>(true, ValidationMessageRes.DeleteSuccess));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Specific Employee");
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }
    }
}
