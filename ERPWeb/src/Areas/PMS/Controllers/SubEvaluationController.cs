/*
 * Lets users list, create, edit and delete sub-evaluation records through a Kendo grid and a form,
 * forwarding each data operation to the injected performance-system service. The grid read turns
 * Kendo's request into the service's paging model and turns the paged result back for the grid.
 * Save on GET loads an existing record or a blank one; Save on POST chooses edit or add depending
 * on whether SubEvaluationCode is set. Writes reply either with a JSON Tuple of success flag and
 * message, or with ResponseFailedMessage carrying the service's message and status code.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.PMS.Controllers
{
    //SubEvaluation
    public class SubEvaluationController : BaseController
    {



        private readonly IApiPerformanceSystemService _apiService;
        public SubEvaluationController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26061 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }



        #region SubEvaluation



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26061 })]
        public async Task<ActionResult> SubEvaluation_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // The Kendo request is converted and stored on search before the service call, so
            // paging travels with the search filters. The reverse conversion below shapes the
            // result for the grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiService.GetSubEvaluations_Read(search)).Response;
            // A null result becomes an empty PagingResult, so the grid still receives a
            // well-formed, empty data set.
            if (result == null)
            {
                result = new DALTATOArchitectureBase.Paging.PagingResult<SubEvaluationModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }





        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26062, 26063 })]
        public async Task<ActionResult> Save(int? id)
        {

            SubEvaluationModel subEvaluationModel;
            
            // A present id means edit: the record is fetched, and a failed fetch ends the action
            // with the service's message and status code. No id gives an empty model for a new
            // record.
            if (id.HasValue)
            {
                var response  =await _apiService.GetSubEvaluation(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage(response.Message , response.StatusCode);

                }
                subEvaluationModel = response.Response;



            }
            else
            {
                subEvaluationModel = new SubEvaluationModel();

            }
         
            // Ajax requests get only the partial view so it can be placed into an existing page;
            // direct navigation gets the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(subEvaluationModel);
            }
            else
            {
                return View(subEvaluationModel);
            }
        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26062, 26063 })]
        public async Task<ActionResult> Save(SubEvaluationModel model)
        {
            ActionResult response;
            if (ModelState.IsValid)
            {

                try
                {

                    // A non-null SubEvaluationCode marks an existing record, which is edited; null
                    // means it was never saved, so it is added. A Tuple serializes as Item1
                    // (success flag) and Item2 (message) for the client.
                    if (model.SubEvaluationCode != null)
                    {

                        WebApiResponse<SubEvaluationModel> data = await _apiService.EditSubEvaluation(model);
                        return data.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(data.Message, data.StatusCode);

                    }
                    else
                    {

                        WebApiResponse<SubEvaluationModel> data = await _apiService.AddSubEvaluation(model);
                        return data.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(data.Message, data.StatusCode);

                    }
                }
                catch (Exception ex)
                {
                    // Successful or service-reported failures return early inside the try. Only an
                    // exception is logged and falls through to the general-error reply below.
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Sub Evaluation Error");

                }
                response = Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
            }
            else
            {
                // Invalid model state skips the service entirely and returns false with the
                // collected model errors.
                response = Json(new Tuple<bool, string>(false, GetModelError()));

            }
            return response;
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26064 })]
        public async Task<ActionResult> Delete(int id)
        {
            ActionResult response;

            try
            {
                // A service-reported failure returns its own message and status code; only an
                // exception produces the generic error in the catch.
                var result = await _apiService.RemoveSubEvaluation(id);
                response = result.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage(result.Message, result.StatusCode);


            }
            catch (Exception ex)
            {

                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete  Sub Evaluation Error");
                response= Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));

            }
            return response;
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSubEvaluationList()
        {

            // Same null-to-empty-list rule and 60-second browser cache as the lookups in
            // PMSCommonController.
            WebApiResponse<IList<SubEvaluationModel>> result = await _apiService.GetSubEvaluationList();
            if (result.Response == null)
            {
                result.Response = new List<SubEvaluationModel>();
            }
          
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }

        public async Task<ActionResult> GetSubEvaluationByid(int subEvaluationCode)
        {


            // Not cached, unlike the list above, so each call fetches the current record; the
            // payload is returned as the service gave it.
            WebApiResponse<SubEvaluationModel> result = await _apiService.GetSubEvaluation(subEvaluationCode);
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }

        #endregion
    }
}
