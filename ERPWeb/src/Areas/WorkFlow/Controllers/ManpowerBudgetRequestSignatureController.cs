/*
 * Serves the signature screen for manpower budget workflow requests by calling a workflow API
 * service whose integration header the constructor ties to this request type. Index loads the
 * comment-mandatory flags and renders the page. The grid read action returns the current user's
 * signatures as a paged Kendo result. GET Save decrypts the ids from the URL and assembles the
 * form and history for one signature. POST Save submits a batch of decisions row by row and then
 * notifies the workflow hub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Appraisal;
using BLL.Archive;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using Models.WorkFlow;
using ERPWeb.Helper;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using Models.WorkFlow.ApiDto;
using DAL.Base45;




namespace ERPWeb.Areas.WorkFlow.Controllers
{

public class ManpowerBudgetRequestSignatureController : WorkFlowBaseController
{
     /// <summary>
     /// The enum form is passed to the hub notification, and the integer form to service calls, the
     /// header and the SQL query.
     /// </summary>
     private const RequestType RequestTypeEnum = RequestType.ManpowerBudget;
         private const int RequestTypeInt = (int)RequestType.ManpowerBudget;
         private readonly IApiWorkFlowService _apiWorkFlowService;
    
         /// <summary>
         /// Peek reads the TempData entry without marking it for removal, so the value survives
         /// later requests. An absent entry reads as false, and Index resets it to false on every
         /// page load.
         /// </summary>
         private bool ManpowerBudgetRequestTrackIsOrdered
         {
             get { return (bool?)TempData.Peek("ManpowerBudgetRequestTrackIsOrdered") ?? false; }
             set { TempData["ManpowerBudgetRequestTrackIsOrdered"] = value; }
         }
    
         public  ManpowerBudgetRequestSignatureController( IApiWorkFlowService apiWFService)
         {
             _apiWorkFlowService = apiWFService;
             // Every later service call from this controller carries a header built for the
             // manpower budget request type.
             _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
    
    
         }
         [Audit]
         [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15487 })]  
         [HttpGet]
        public async Task<ActionResult> Index(int? requestId)
         {
            WebApiResponse<ApiRequestTypeModel> reasultRequestTypeModel = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // Only a null response wrapper leads to the failure view.
            if ( reasultRequestTypeModel == null) {
                  return View(ApiResponseFailure);

            }

             ApiRequestTypeModel resultDataRequestTypeModel =  reasultRequestTypeModel.Response;
           


             // These flags tell the view whether a comment is required when refusing or approving.
             ViewBag.SignatureRefusedComentMandatory =    resultDataRequestTypeModel.SignatureRefusedComentMandatory;
             ViewBag.SignatureApprovedCommentMandatory = resultDataRequestTypeModel.SignatureApprovedCommentMandatory;
             ManpowerBudgetRequestTrackIsOrdered = false;
             // RequestId reaches the view only when the query string supplies one.
             if (requestId != null)
                 ViewBag.RequestId = requestId;
             return View();
         }
        [HttpPost]
        public async Task<ActionResult> ManpowerBudgetRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
         {
    
           // User and type are overwritten on the server, so whatever the client posts, only the
           // current user's manpower budget signatures are queried.
           searchModel.SrchUserId = CurrentUser.UserCode;
           searchModel.SrchRequestType =RequestTypeInt;
           // The Kendo page, size and sort settings are translated into the service's paging
           // request.
           searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

           WebApiResponse<PagingResult<ApiMasterRequestsSignatureModel>> reasultDataMasterRequestsSignature = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
           PagingResult<ApiMasterRequestsSignatureModel> resultDataMasterRequestsSignature = reasultDataMasterRequestsSignature.Response;
           // A missing payload becomes an empty paging result, so the grid shows no rows instead
           // of failing.
           if (resultDataMasterRequestsSignature == null) {
                resultDataMasterRequestsSignature= new PagingResult<ApiMasterRequestsSignatureModel>();
           }
             
           return Json(ConvertPagingResultToDataSourceResult(resultDataMasterRequestsSignature), JsonRequestBehavior.AllowGet);
    
         }
         [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15489, 15488})]
         [HttpGet]
        public async Task<ActionResult> Save(string strId, string strRequestId)
         {

               // Both ids arrive encrypted in the URL. Convert.ToInt32 throws if the decrypted
               // text is not a valid integer.
               int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
               int requestCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

             var model = ApiMasterRequestsSignatureModel.CreateFactory(id,requestCode);

             WebApiResponse<ApiMasterRequestsModel> master = await _apiWorkFlowService.GetManpowerBudgetRequest(model.MasterRequestCode);
             ApiMasterRequestsModel result = master.Response;
           

             // The signature row is matched by its decrypted id. If no row matches, StepNumber
             // falls back to 0 and IsRecommandOnly to false.
             var masterSignatureEntity = result.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

               model.StepNumber = masterSignatureEntity?.StepNumber ?? 0;
                 
         
             // Tells the view whether the request's approval track is ordered.
             ViewBag.TrackIsOrdered = result.TrackCodeNavigation.IsOrdered;
             ViewBag.RequestModel =result;
             // Unlike Index, this action reads the comment-mandatory flags straight from the
             // WF_RequestType row instead of from the service.
             var requestType = DapperDataLayer.Query<RequestTypeModel>(ConnectionString,$"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();
             ViewBag.SignatureApprovedCommentMandatory =    requestType.SignatureApprovedCommentMandatory;
             ViewBag.SignatureRefusedComentMandatory =    requestType.SignatureRefusedComentMandatory;
             ViewBag.IsRecommandOnly = masterSignatureEntity?.IsRecommandOnly ?? false;
              // Every signature on the request is passed to the view, not just the one being
              // edited.
              WebApiResponse<List<ApiMasterRequestsSignatureModel>> reasultDataReqestSign = await _apiWorkFlowService.GetMasterRequestsSignatures(model.MasterRequestCode);
              ViewBag.RequestSignatures = reasultDataReqestSign.Response;
              WebApiResponse<List<RecommendationTypeModel>> reasultDataRecommendation = await _apiWorkFlowService.GetRecommendationType();
              
              List<RecommendationTypeModel> resultRecommendation = reasultDataRecommendation.Response;
              
              
              ViewBag.RecommendationTypes = resultRecommendation.ToList();
             return View(model);
         }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15489 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel ,byte? contractCode, DateTime? contractFromDate,DateTime? contractToDate)
         {
              // Holds the message of the most recent failed row; a later failure replaces an
              // earlier one.
              string message = string.Empty;
    
             var anyException = false;
             var anySaved = false;
    
             // Approved equal to 0 means no decision was chosen for a row, and the whole batch is
             // rejected before anything is saved.
             if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                 return Json(new { Success = false, Message = ValidationMessageRes.SelectAnotherOption });
    
    
    
             foreach (var model in lstRequestSignatureModel)
             {
                 try {
    
                        // The client time is computed anew for each row.
                        var clientDateTime = GetClientDateTime(DateTime.UtcNow);
    
    
                        // Stamps the row with the client date, its Hijri form, the current user
                        // code and the request type before it is sent.
                        model.SetFactorBeforeSaveSig(clientDateTime,
                        DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentUser.UserCode,RequestTypeInt);
    
    
                        var reasultData = await _apiWorkFlowService.SaveSignature(model);
    
                        int responseData = reasultData.Response;
    
                        // A service failure comes back as a flag rather than an exception, and it
                        // is recorded so the loop can carry on with the remaining rows.
                        if (reasultData.IsSucceded == false) {
                                anyException = true;
                                message = reasultData.Message;
                         }
                         else
                                anySaved = true;
    
                  }
                 catch (Exception e)
                 {
                     // Exceptions are caught per row and logged, so one failing row does not stop
                     // the rest.
                     anyException = true;
                     LogInterface.WriteLog(e.ToString(),   LogInterface.LogCategory.Error, "Save  Manpower Budget Request Signature Error", false);
                 }
             }
    
             // A single-row save, or a batch where no row saved, reports failure with the service
             // message, or a generic one if none came back. With several rows, partial failure still
             // counts as success so the rows that did save get announced.
             if (anyException && (lstRequestSignatureModel.Count == 1 || !anySaved))
                 return Json(new { Success = false, Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
             // Reached when no row failed or a multi-row batch saved something. For example, with
             // three rows where one fails, the hub is notified and the partial-success message is
             // returned. An empty list also reaches here and reports full success.
             StartWorkFlowHub(RequestTypeEnum);
             if (anyException)
                 return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
    
             return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
         }

}
}
