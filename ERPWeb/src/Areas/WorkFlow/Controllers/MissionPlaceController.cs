/*
 * Manages mission place records: grid listing, an add/edit form, delete, and several JSON lookups,
 * all served through the injected workflow API service. The GET Save stamps the model with both
 * Gregorian and Hijri creation or modification dates. It also loads salary band and level lookups
 * for the form. When the WF_MissionPlaceBandWithLevel configuration flag is on, the POST Save
 * rejects a level list that repeats a band/level pair before calling the service. Write actions
 * keep the service's message when it is non-empty and fall back to resource texts otherwise. The
 * request type lookups are cached in the browser for 60 seconds.
 */
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.DALTATOWebClients;
using ERPWeb.Helper;
using Microsoft.AspNet.SignalR;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using System.Threading.Tasks;

using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using Models.BasicData;
using static BLL.Base.LogInterface;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MissionPlaceController : BaseController
    {
        /// <summary>
        /// The only data access path; every action below goes through this service.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        public MissionPlaceController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFService = apiWorkFlowService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3536 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> MissionPlace_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The quick search filter is applied by the service; the Kendo request is then applied
            // in memory to the returned list.
            var result = (await _apiWFService.GetMissionPlace_Read(search)).Response;
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3537, 3538 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A single client-local time feeds both the Gregorian and the Hijri stamp, so the two
            // always describe the same instant.
            var clientTime = GetClientDateTime(DateTime.UtcNow);
            MissionPlaceModel MissionPlace;

            if (id != null)
            {
                // Edit path: the stored record is fetched and its modification fields are
                // overwritten. The new-record branch below fills the creation fields instead.
                MissionPlace = (await _apiWFService.GetMissionPlace(id.Value)).Response;
                MissionPlace.ModifiedBy = CurrentUser.UserCode;
                MissionPlace.ModificationDate = clientTime;
                MissionPlace.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientTime);
            }
            else
            {
                MissionPlace = new MissionPlaceModel();
                MissionPlace.CreatedBy = CurrentUser.UserCode;
                MissionPlace.CreationDate = clientTime;
                MissionPlace.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientTime);
            }

            // The lookup is fetched for both new and edited records. Salary bands reach the view
            // as ViewBag.Basis and levels as ViewBag.Levels.
            var missionPlaceLookUp = await _apiWFService.GetMissionPlaceLookUp();
            ViewBag.Basis = missionPlaceLookUp.Response.SalaryBand;
            ViewBag.Levels = missionPlaceLookUp.Response.levels;

            // AJAX callers get a partial view for embedding; other requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(MissionPlace);
            }

            return View(MissionPlace);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3540 })]
        public async Task<ActionResult> Save(MissionPlaceModel MissionPlace)
        {
            // Model errors are returned before the configuration check or any service call runs.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    Success = false,
                    Message = GetModelError()
                });
            }

            try
            {
                // The flag is parsed with Convert.ToBoolean. A value other than "true" or "false"
                // (in any case) throws a FormatException, which the catch below reports as a
                // general error.
                if (System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_MissionPlaceBandWithLevel").ConfigValue))
                {
                    // Groups levels by band and level and flags any group of two or more. Example:
                    // [(1,A),(2,A),(1,A)] gives group (1,A) a count of 2, so the save is rejected.
                    // A null MissionPlaceLevels makes GroupBy throw, which ends in the general
                    // error response.
                    var duplicationCount = MissionPlace.MissionPlaceLevels.GroupBy(x => new { x.BandCode, x.LevelCode }).Any(x => x.Count() >= 2);
                    if (duplicationCount)
                    {
                        return Json(new
                        {
                            Success = false,
                            Message = WFCommonRes.CantDublicatedLevelWithBand
                        });
                    }
                }

                bool succ;
                string msg;
                // A non-null MissionPlaceCode means edit with that code; null means add.
                if (MissionPlace.MissionPlaceCode != null)
                {
                    var updateMissionPlace = await _apiWFService.EditMissionPlace(MissionPlace, MissionPlace.MissionPlaceCode.Value);
                    succ = updateMissionPlace.IsSucceded;
                    msg = updateMissionPlace.Message;
                }
                else
                {
                    var addMissionPlace = await _apiWFService.AddMissionPlace(MissionPlace);
                    succ = addMissionPlace.IsSucceded;
                    msg = addMissionPlace.Message;
                }

                // The service message wins when non-empty. For example, a successful save with an
                // empty message yields SaveSuccess, and a failure with "X" yields "X".
                if (succ == true)
                {
                    succ = true;
                    msg = string.IsNullOrEmpty(msg) ? ValidationMessageRes.SaveSuccess : msg;
                }
                else
                {
                    succ = false;
                    msg = string.IsNullOrEmpty(msg) ? ValidationMessageRes.SaveFailed : msg;
                }

                return Json(new { Success = succ, Message = msg });

            }
            catch (Exception error)
            {
                // Logs the full exception; execution then continues to the general error response.
                BLL.Base.LogInterface.WriteLog(error.ToString(), LogCategory.Error, "Save Mission Place Error");
            }

            // Reached only when the try block threw.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3539 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var delete = await _apiWFService.RemoveMissionPlace(id);
                bool IsSucceded = delete.IsSucceded;
                string message = delete.Message;
                // Applies the same fallback as Save: a non-empty service message is kept,
                // otherwise DeleteSuccess or DeleteFailed is used.
                if (IsSucceded == true)
                {
                    IsSucceded = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    IsSucceded = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new { Success = IsSucceded, Message = message });
            }
            catch (Exception error)
            {
                BLL.Base.LogInterface.WriteLog(error.ToString(), LogCategory.Error, "Delete Mission Place Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns every mission place without filtering.
        /// </summary>
        public async Task<JsonResult> GetMissionPlace()
        {
            var data = (await _apiWFService.GetMissionPlace()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetMissionPlaceByLevel(int employeecode)
        {
            // The employee code is passed as is; the service decides which places match that
            // employee's level.
            var data = (await _apiWFService.GetMissionPlaceByLevel(employeecode)).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetByLevel(int missionPlaceCode, int employeeCode)
        {
            // Looks up the level entry for one place and one employee and returns the service
            // response as it is.
            var missionPlace = (await _apiWFService.GetMissionPlaceLevelByLevel(missionPlaceCode, employeeCode)).Response;
            return Json(missionPlace, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds. Only request types whose id is 11 or
        /// 2 are returned.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypes()
        {
            var data = (await _apiWFService.GetRequestTypeList()).Response.Where(x => x.RequestTypeId == 11 ||
                                                                                       x.RequestTypeId == 2).ToList();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Client caching is keyed on the full URL, so each employeeCode is cached separately for
        /// 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMissionPlaceRequestType(int employeeCode)
        {
            var data = (await _apiWFService.GetMissionPlaceRequestType(employeeCode)).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMissionPlaceByRequestType(int employeeCode, int requestTypeId)
        {
            // Fetches the same per-employee list as GetMissionPlaceRequestType, then keeps only
            // the entries whose RequestTypeCode equals requestTypeId.
            var data = (await _apiWFService.GetMissionPlaceRequestType(employeeCode)).Response;
            data = data.Where(x => x.RequestTypeCode == requestTypeId).ToList();
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
