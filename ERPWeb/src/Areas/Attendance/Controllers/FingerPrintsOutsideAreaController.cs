/*
 * Lists fingerprints that employees recorded outside their areas, saves area codes for them in
 * bulk, and builds map links that show an area's outline together with a recorded point. Data
 * comes through IApiWorkFlowService. Index and AddFingerAreaEmployee check privilege 13107 in
 * code. GetFingerAreaCoordinates and GetFingerAreaUrl share GetFingerAreaPointUrl; one returns a
 * ready HTML link and the other only the URL.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using NodaTime;
using Org.BouncyCastle.Ocsp;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ValidationMessageRes = Models.Base.Resources.ValidationMessageRes;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerPrintsOutsideAreaController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public FingerPrintsOutsideAreaController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        public async Task<ActionResult> Index()
        {
            // A user without privilege 13107 gets the UnAuthorized view, and no area data is
            // loaded.
            if(!CheckAuthorization(13107))
                return View(UnAuthorized);

            // An empty search model is sent to fetch the finger areas, which the view reads from
            // ViewBag.FingerAreaCodes.
            var result = await _apiWorkFlowService.GetAllFingerArea(new FingerAreaProjectsSerchModel());
            ViewBag.FingerAreaCodes = result.Response;
            return View();
        }

        /// <summary>
        /// Follows the same paging flow as the project grid read: dates are copied, a null employee
        /// becomes 0, and the API pages the data.
        /// </summary>
        public async Task<ActionResult> FingerPrintsOutsideArea_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            if (searchModel.SrchEmployeeId == null)
                searchModel.SrchEmployeeId = 0;
            request.Page = searchModel.PagingRequest.Page;
            request.PageSize = searchModel.PagingRequest.PageSize;
            var result = await _apiWorkFlowService.GetEmployeeFingerPrintOutSideArea(searchModel);
            var data = result.Response;
            if (data == null)
                data = new PagingResult<EmployeeFingerAreaPointModel>();

            // Each returned row gets area code 0, whatever the API sent; when Items is null this
            // step is skipped.
            if (data.Items != null)
            {
                data.Items.ForEach(x => x.FingerAreaCode = 0);
            }

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> AddFingerAreaEmployee(List<EmployeeFingerAreaPointModel> model)
        {
            // The privilege check runs before model validation, and a failed check gets the
            // general error rather than a specific message.
            if (!CheckAuthorization(13107))
                return Json(new { result = false, messageText = ValidationMessageRes.GeneralError });

            var result = false;
            var message = string.Empty;

            if (!ModelState.IsValid)
                return Json(new { result = false, messageText = GetModelError() });

            try
            {
                // The whole posted list is saved in one API call; its message is stored, but the
                // reply below uses only resource texts.
                var updateResult = await _apiWorkFlowService.EditEmployeeFingerPrintOutSideAreaList(model);
                result = updateResult.IsSucceded;
                message = updateResult.Message;
            }
            catch (Exception ex)
            {
                result = false;
            }

            // An API failure and a caught exception both give the same general-error reply.
            if (!result)
                return Json(new { result, messageText = ValidationMessageRes.GeneralError });

            return Json(new { result, messageText = ValidationMessageRes.SaveSuccess });
        }


        public async Task<ActionResult> GetFingerAreaCoordinates(int id, double longitude, double latitude)
        {
            var url = await GetFingerAreaPointUrl(id, longitude, latitude);

            // The result is an HTML anchor, sent as a JSON string, that opens the map in a new tab
            // with CommonRes.LinkLabel and a map-marker icon.
            return Json($"<a class='btn btn-sm btn-primary shadow rounded' style='display: block;' target='_blank' href='{url}'>{CommonRes.LinkLabel} <i class=\"fa fa-map-marker\" aria-hidden=\"true\"></i></a>"
                , JsonRequestBehavior.AllowGet);

        }

        public async Task<ActionResult> GetFingerAreaUrl(int id, double longitude, double latitude)
        {
            var url = await GetFingerAreaPointUrl(id, longitude, latitude);
            return Json(url, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Loads the area by id and writes one "longitude, latitude" line per vertex in stored
        /// order, then the given point last. For example, vertices (1,2) and (3,4) with point (5,6)
        /// give the lines "1, 2", "3, 4" and "5, 6". Passing the single builder to string.Join
        /// yields its text, which is URL-encoded, line breaks included, into the map tool's
        /// coordinates parameter.
        /// </summary>
        private async Task<string> GetFingerAreaPointUrl(int id, double longitude, double latitude)
        {
            var result = await _apiWorkFlowService.GetFingerAreaById(id);
            var fingerArea = result.Response;

            StringBuilder sb = new StringBuilder();
            fingerArea.FingerAreaPoints.ForEach(p =>
            {
                sb.AppendLine($"{p.Longitude}, {p.Latitude}");
            });

            sb.AppendLine($"{longitude}, {latitude}");
            string text = System.Web.HttpUtility.UrlEncode(string.Join(",", sb));

            return $"https://www.keene.edu/campus/maps/tool/?coordinates={text}";
        }
    }
}
