/*
 * Serves the admin track screens: Index returns the page, and Track_Read converts the Kendo grid
 * request into a paging request for the API service and converts the paged result back for the
 * grid. GET Save checks the Add or Edit privilege, loads an existing track or creates a blank one,
 * and lists the employee user types not yet on that track. POST Save and Delete forward to the API
 * service and answer with JSON holding a success flag and a message. Exceptions are logged and
 * reported as a general error.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.Recruitment;
using Models.Recruitment.ViewModels;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using TrackModel = Models.AdminComm.TrackModel;
namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ACTrackController : BaseController
    {
        /// <summary>
        /// Injected service for every track read and write here; user types come from
        /// LookupRepository instead.
        /// </summary>
        private readonly IApiAdminCommService _apiService;

        public ACTrackController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.View })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// TransactionTypeCode goes to the service unchanged, null included; AllowGet lets the grid
        /// read with a GET request.
        /// </summary>
        public async Task<ActionResult> Track_Read([DataSourceRequest]  DataSourceRequest request, int? TransactionTypeCode)
        {

            var getAcTracksTask = _apiService.GetAcTracks(ConvertDataSourceRequestToPagingRequest(request), TransactionTypeCode);
            // Awaiting WhenAll on one task just awaits it, so the .Result read below does not
            // block.
            await Task.WhenAll(getAcTracksTask);

            var acTracksResult = getAcTracksTask.Result.Response;
            var result = ConvertPagingResultToDataSourceResult(acTracksResult);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> Save(int? id)
        {
            // Whether an id is given picks the privilege: null means Add, otherwise Edit.
            AdminCommPrivileges privileges = AdminCommPrivileges.Add;
            if (id != null)
                privileges = AdminCommPrivileges.Edit;

            if (!CheckAuthorization((int)privileges))
                return View(UnAuthorized);
            TrackModel model;
            if (id != null)
            {
                var getAcTrackByIdTask = _apiService.GetAcTrackById(id.Value);
                await Task.WhenAll(getAcTrackByIdTask);
                model = getAcTrackByIdTask.Result.Response;
            }
            else
                model = new TrackModel();




            // Only user types not already on the track are offered, so a blank track lists every
            // available type; this relies on AC_TrackDetail being non-null.
            ViewBag.LstUserTypes = TrackDetailModels(model);

            // AJAX calls get the partial view for embedding; plain requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        private IEnumerable<TrackDetailModel> TrackDetailModels(TrackModel track)
        {

            int[] employeesUserTypes = new int[]
              {
                (int)EmployeesUserTypes.Manager,
                (int)EmployeesUserTypes.Employee,
                (int)EmployeesUserTypes.Solider,
                (int)EmployeesUserTypes.Academic
              };
            // The lookup is limited to the four employee user types, then any type whose code
            // already appears in the track details is dropped; a track with a Manager detail
            // leaves Employee, Solider and Academic. The query is deferred until the view
            // enumerates it.
            var userTypes = new LookupRepository(ConnectionString, CurrentLanguage).GetUserTypesAvailable(employeesUserTypes).Where(p => track.AC_TrackDetail.All(x => x.UserTypeCode != p.UserTypeCode));
            return userTypes.Select(p => new TrackDetailModel()
            {
                UserTypeName = (CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name),
                UserTypeCode = p.UserTypeCode
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.Save })]
        public async Task<ActionResult> Save(TrackModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, responseText = GetModelError() });
            }

            try
            {
                // A null TrackCode marks a new track, which goes to AddAcTrack; any value is an
                // edit of that code.
                if (model.TrackCode != null)
                {
                    var response = await _apiService.EditAcTrack(model, model.TrackCode.Value);
                    return response.IsSucceded ? Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);

                }
                else
                {
                    // New tracks are sent with TrackCode 0 instead of null.
                    model.TrackCode = 0;
                    var response = await _apiService.AddAcTrack(model);
                    return response.IsSucceded ? Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Save Track Error", false);
            }

            // Reached only after a caught exception, since both branches above return.
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.Delete })]
        public async Task<ActionResult> Delete(int id)
        {

            try
            {
                var response = await _apiService.DeleteAcTrack(id);
                // A failed API response goes through ResponseFailedMessage with its message and
                // status code; a thrown exception falls through to the general error.
                return response.IsSucceded ? Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Delete  Track  Error", false);
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
    }
}
