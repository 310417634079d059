/*
 * Manages employee track assignments, in which each employee gets one track per transaction type,
 * through the injected IApiAdminCommService, with one direct EmployeeRepository lookup for an
 * employee's section. The grid read turns the Kendo DataSourceRequest into a paging request and
 * turns the paged result back into grid data. The GET Save builds one row for every transaction
 * type and fills in existing track codes when editing. The POST Save sends that whole list,
 * together with the current user's section and location scope, to either the add or the edit
 * endpoint. Save and Delete log any exception and then return a general error as JSON.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ACEmployeeTrackController : ERPWeb.Controllers.BaseController
    {
        #region page

        #region Private Fields

        /// <summary>
        /// Every remote call in this controller goes through this service, which the constructor
        /// assigns once.
        /// </summary>
        private readonly ERPWeb.Areas.AdminComm.IServices.IApiAdminCommService
            _apiService;

        #endregion Private Fields

        #region Constructors

        public ACEmployeeTrackController(ERPWeb.Areas.AdminComm.IServices.IApiAdminCommService
            adminCommService) => _apiService = adminCommService;


        #endregion Constructors

        #region Actions

        /// <summary>
        /// Only renders the page; the grid fetches its rows afterwards through EmployeeTrack_Read.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int) global::Models.Base.AdminCommPrivileges.ViewEmployeeTrack
        })]
        [Audit]
        public ActionResult Index() => View();

        #endregion Actions

        #region Methods

        public async Task<ActionResult> EmployeeTrack_Read(
            [DataSourceRequest]
               DataSourceRequest request,
            global::Models.AdminComm.AcEmployeeTrackSearchModel empTrackSearch)
        {
            // A list whose first entry is null or empty, such as [""] from an unselected
            // multiselect, counts as no section filter and is replaced by an empty list.
            if (empTrackSearch.SectionCode.Any() &&
                string.IsNullOrEmpty(empTrackSearch.SectionCode[0]))
            {
                empTrackSearch.SectionCode = new List<string>();
            }

            DALTATOArchitectureBase.Paging.PagingResult<global::Models.AdminComm.EmployeeTrackModel> response;
            // When this is not an explicit search, as on first load, the filter is narrowed to the
            // current user's employee code and the user's sections are appended; for example, user
            // sections ["A","B"] with nothing selected give SectionCode ["A","B"].
            if (!empTrackSearch.IsSearch)
            {
                empTrackSearch.EmployeeCode = CurrentUser.EmployeeCode;

                foreach (var item in CurrentUser.UserSections)
                {
                    empTrackSearch.SectionCode.Add(item);
                }
            }

            // Kendo paging, sorting and filtering are translated before the call, and the result
            // is converted back before it is returned.
            empTrackSearch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            response = (await _apiService.GetAcEmpTracks(empTrackSearch)).Response;
            // A null result becomes an empty paging result, so the grid gets an empty data set
            // instead of null.
            if (response == null) response = new DALTATOArchitectureBase.Paging.PagingResult<global::Models.AdminComm.EmployeeTrackModel>();
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the service's single track for this employee and transaction type as JSON,
        /// without any change.
        /// </summary>
        public async Task<JsonResult> GetEmployeeTrack(int employeeCode, int transactionTypeCode)
        {
            var employeeTrackResponse = await _apiService.GetAcEmpTrack(employeeCode, transactionTypeCode);

            var employeeTrack = employeeTrackResponse.Response;

            return Json(employeeTrack, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The privilege depends on whether an id is given (update when editing, add otherwise), so
        /// it is checked here at runtime rather than through an attribute.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            var requiredPrivilege = id.HasValue ? global::Models.Base.AdminCommPrivileges.UpdateEmployeeTrack :
                global::Models.Base.AdminCommPrivileges.AddEmployeeTrack;
            if (!CheckAuthorization((int)requiredPrivilege))
            {
                return View(UnAuthorized);
            }
            // The transaction types decide how many rows the form has: one row per type.
            var responseTransactionTypes = await _apiService.GetTransactionTypes();

            var lstRequestTypes = responseTransactionTypes.Response;
            List<EmployeeTrackModel> employeeTrackList = new List<EmployeeTrackModel>();
            global::Models.AdminComm.EmployeeTrackModel empTrack;

            if (id != null)
            {
                // The id is treated as an employee id. The first returned record becomes the form
                // model, so First() throws if the service returns no records.
                var empTrackResponse = await _apiService.GetAcEmpTrackByEmpId(id.Value);

                var empTrackList = empTrackResponse.Response;
                empTrack = empTrackList.First();

                foreach (global::Models.AdminComm.TransactionTypeModel item in lstRequestTypes)
                {
                    employeeTrackList.Add(new global::Models.AdminComm.EmployeeTrackModel
                    {
                        // Each transaction type takes the track code from the employee's matching
                        // record. For example, with records for types 1 and 3 and types 1, 2 and 3
                        // defined, the row for type 2 gets the default TrackCode.
                        TrackCode = empTrackList
                    .Where(p => p.TransactionTypeCode == item.TransactionTypeCode)
                    .Select(p => p.TrackCode).FirstOrDefault(),
                        TransactionTypeCode = item.TransactionTypeCode ?? 0,
                        TransactionTypeName = CurrentLanguage == global::Models.Base.Languages.Arabic ? item.Arabic_Name : item.Name,
                    });
                }
                // The employee's section code is read directly from the repository and passed to
                // the view through ViewBag.
                var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);

                ViewBag.SectionCode = empRepo.GetEmployeeSectionCode(empTrack.EmployeeCode ?? 0);
            }
            else
            {
                // For a new entry the model is blank, and every transaction-type row starts with a
                // null TrackCode.
                empTrack = new global::Models.AdminComm.EmployeeTrackModel();

                foreach (global::Models.AdminComm.TransactionTypeModel item in lstRequestTypes)
                {
                    employeeTrackList.Add(new global::Models.AdminComm.EmployeeTrackModel
                    {
                        TrackCode = null,
                        TransactionTypeCode = item.TransactionTypeCode ?? 0,
                        TransactionTypeName = CurrentLanguage == global::Models.Base.Languages.Arabic ? item.Arabic_Name : item.Name,
                    });
                }
            }

            // The view reads these ViewBag entries for the per-type rows and for the choice of
            // tracks.
            ViewBag.employeeTrackDetails = employeeTrackList;

            var tracks = await _apiService.GetAcTrackList();
            ViewBag.Tracks = tracks.Response;

            // Ajax requests get a partial view, for example for a dialog, and other requests get
            // the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(empTrack);
            }

            return View(empTrack);
        }

        /// <summary>
        /// A single SaveEmployeeTrack privilege guards this action whether isAdd is true or false.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int) global::Models.Base.AdminCommPrivileges.SaveEmployeeTrack
        })]
        public async Task<ActionResult> Save(List<global::Models.AdminComm.EmployeeTrackModel> employeeTrack,
            int statusId, bool isAdd,
            string sectionCode, int? employeeId)
        {
            if (!ModelState.IsValid)
                return Json(new { Success = false, Message = GetModelError() });

            // EmployeeSearch repeats the section code and adds the user's employees and locations,
            // which passes the caller's scope to the service; LocationCode becomes 0 when the user
            // has none.
            var empTrackSaveModel = new AcEmployeeTrackSaveModel
            {
                SectionCode = sectionCode,
                StatusId = statusId,
                EmployeeTrack = employeeTrack,
                IsAdd = isAdd,
                EmployeeId = employeeId,
                CurrentCountry = CurrentCountry,
                EmployeeSearch = new global::Models.AdminComm.CheckEmployeesHaveTrackSearchModel
                {

                    SectionCode = sectionCode,
                    UserEmployees = CurrentUser.UserEmployees,
                    LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
                    SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList()

                }
            };

            try
            {
                // The client's isAdd flag chooses between AddAcEmpTracks and EditAcEmpTracks. Both
                // give the same success JSON, and failures return the service's message and status
                // code through ResponseFailedMessage.
                if (isAdd)
                {
                    var responseAdd = await _apiService.AddAcEmpTracks(empTrackSaveModel);

                    return responseAdd.IsSucceded ? Json(new { Success = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage(responseAdd.Message, responseAdd.StatusCode);
                }
                else
                {
                    var responseSave = await _apiService.EditAcEmpTracks(empTrackSaveModel);

                    return responseSave.IsSucceded ? Json(new { Success = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                       ResponseFailedMessage(responseSave.Message, responseSave.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Employee Tracks Error");
            }

            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int) global::Models.Base.AdminCommPrivileges.DeleteEmployeeTrack
        })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                // Success returns DeleteSuccess; a service failure returns its own message and
                // status code.
                var response = await _apiService.DeleteEmpTrack(id);

                return response.IsSucceded ? Json(new
                {
                    Success = true,
                    Message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete  Employee Tracks  Error");
            }

            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        public async Task<ActionResult> CheckEmployeesHaveTrack(string sectionCode)
        {
            // Builds the same scope as Save's EmployeeSearch and also sets Country, then returns
            // the service's Response under the key "result".
            var empCheckSearchModel = new global::Models.AdminComm.CheckEmployeesHaveTrackSearchModel()
            {
                SectionCode = sectionCode,
                UserEmployees = CurrentUser.UserEmployees,
                LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
                Country = CurrentCountry,
                SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList()

            };

            var response = await _apiService.CheckEmployeesHaveTrack(empCheckSearchModel);

            var isEmpHaveTrack = response.Response;

            return Json(new
            {
                result = isEmpHaveTrack
            });
        }


        #endregion Methods
        #endregion Page   
    }
}
