/*
 * Serves the casual-request signature screens. Index passes the request type's comment-mandatory
 * flags to the view. CasualRequestSignature_Read fetches the signed-in user's signature rows one
 * page at a time. The GET Save builds one signature's form from the request details, and the POST
 * Save submits a batch of decisions. Every API call goes through the injected workflow service,
 * whose integration header is set in the constructor from the casual request type number. The read
 * action keeps its last page in TempData under a fixed key, and the batch save starts the workflow
 * hub unless every row failed.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    using ERPWeb.Helper;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Base.Resources;
    using Models.WorkFlow;
    using Models.WorkFlow.ApiDto;
    using DALTATO.Integration.Dto;
    using DALTATO.Integration.Providers;
    using DALTATOArchitectureBase.Paging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    public class CasualRequestSignatureController : WorkFlowBaseController
    {
        // constructor
        // ----------------------------
        private const RequestType RequestTypeEnum = RequestType.CasualRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;
        public CasualRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set once per controller instance, so the header data is in place before any action
            // calls the service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        // Get Data
        // --------------------

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3119 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var result = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null result shows the view with the API failure model instead of the page.
            if (result == null)
                return View(ApiResponseFailure);

            var requestType = result.Response;

            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

            // RequestId reaches the view only when the caller passed one; otherwise ViewBag has no
            // RequestId.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            return View();
        }

        private PagingResult<CasualRequestSignatureGridModel> CasualRequestSignaturesList
        {
            get
            {
                // Peek reads without marking the entry for deletion, so the stored page survives
                // into later requests. When nothing is stored yet, an empty PagingResult is
                // returned instead of null.
                return (PagingResult<CasualRequestSignatureGridModel>)(TempData.Peek("CasualRequestSignaturesList") ?? new PagingResult<CasualRequestSignatureGridModel>());
            }
            set
            {
                TempData["CasualRequestSignaturesList"] = value;
            }
        }
        public async Task<ActionResult> CasualRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The user filter is overwritten with the signed-in user's code, whatever the client
            // sent. Kendo's grid request is then turned into the API's paging request, and the
            // page that comes back is stored in TempData before being converted to Kendo's result
            // shape.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiWFService.GetCasualRequestSignaturesByUser(searchModel);
            CasualRequestSignaturesList = result.Response;
            return Json(this.ConvertPagingResultToDataSourceResult(CasualRequestSignaturesList), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { PersonalResources.CasualRequestSignature, PersonalResources.CasualRequestEdit })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // id is the signature code and requestId the casual request's code. The model starts
            // with these two and later takes its step number from the matching signature row.
            ApiCasualRequestSignatureModel model = new ApiCasualRequestSignatureModel
            {
                CasualRequestSignatureCode = id,
                CasualRequestCode = requestId
            };

            var result = await _apiWFService.CasualRequestGetDetails(requestId);
            var requestModel = result.Response;

            ViewBag.RequestModel = requestModel;
            // The creator's Arabic name is used when the current language is Arabic, otherwise the
            // Name field.
            ViewBag.CreatedByNAme = CurrentLanguage == Languages.Arabic ? requestModel.CreatorUser.Arabic_Name : requestModel.CreatorUser.Name;

            // Picks the signature row whose code equals id, so its step number can be copied into
            // the model.
            var currentSignature = requestModel.WF_CasualRequestSignature.Where(p => p.CasualRequestSignatureCode == id).FirstOrDefault();
            model.StepNumber = currentSignature.StepNumber;

            var track = requestModel.WF_Track;
            ViewBag.TrackIsOrdered = track.IsOrdered;

            // Sections and positions come from the signed-in user's location.
            var sectionPosBudget = await _apiWFService.GetSectionPostionAndBudget(CurrentUser.LocationCode);
            ViewBag.Sections = sectionPosBudget.Response.SectionNavigation;
            ViewBag.Positions = sectionPosBudget.Response.PositionNavigation;
            ViewBag.Gender = CommonHelper.GetGender();

            var requestTypeResult = await _apiWFService.GetRequestType(RequestTypeInt);
            var requestType = requestTypeResult.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Ajax calls get the partial view, rendered without a layout; other calls get the full
            // page.
            if (IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }


        // Save
        // ----------------


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { PersonalResources.CasualRequestSignature })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiCasualRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiCasualRequestSignatureModel> lstRequestSignatureModel)
        {
            // The two flags record mixed outcomes across the batch, and message holds the latest
            // successful API message.
            bool anyException = false;
            bool anySuccess = false;
            string message = string.Empty;

            // Any row with Approved equal to 0 rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { success = false, responseText = ValidationMessageRes.SelectAnotherOption });


            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // The time is taken per row and converted from UTC to client time. Its Hijri
                    // form, the user code and the type number are then set on the row before it is
                    // sent.
                    var currentDate = GetClientDateTime(DateTime.UtcNow);
                    item.SetFactorBeforeSaveSig(currentDate, currentDate.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);
                    var result = await _apiWFService.SaveCasualRequestSignature(item);
                    var id = result.Response;
                    bool success = result.IsSucceded;
                    if (success)
                    {
                        anySuccess = true;
                        message = result.Message;
                    }

                    if (!success)
                    {
                        anyException = true;
                    }
                }
                catch (Exception ex)
                {
                    // A thrown error marks the row as failed and logs it, and the loop goes on
                    // with the next row.
                    anyException = true; this.WriteErrorLog(ex.ToString(), "Save Casual Request Signature Error");
                }
            }

            // Failure is returned only when no row succeeded. For example, 3 rows with 2 saved
            // give the partial-error success text below, while 3 saved give the full success text.
            if (anyException && !anySuccess)
                return Json(new { success = false, responseText = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            // The hub starts whenever at least one row succeeded. An empty list also reaches here
            // and returns the full success text.
            StartWorkFlowHub(RequestTypeEnum);

            if (anyException)
                return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }
    }
}
