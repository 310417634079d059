/*
 * Backs the grade lookup screen with an index view, a paged grid feed, an add/edit form, save and
 * delete endpoints and a client-cached list. Apart from Index, each action forwards to the
 * injected personal API service and turns its WebApiResponse into a view, a JSON reply with
 * success and message fields, or a ResponseFailedMessage result. The form comes from the GET Save
 * and is posted to the POST Save, which adds or edits depending on GradeCode.
 */
#region Cái
using System;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Personal;
using Models.Personal.BasicData.Educational;
using BLL.Base;
using Models.Base.Resources;
using System.Threading.Tasks;
using ERPWeb.Areas.Personal.IServices;
using DALTATO.Integration.Dto;
using Models.Base;
using Models.BasicData.Resources;
using Kendo.Mvc.UI;
#endregion

namespace ERPWeb.Areas.Personal.Controllers
{
    public class GradeController : BaseController
    {
	    private readonly IApiPersonalService _apiPersonlaService;

        public GradeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Grade_CanView })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Grade_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's DataSourceRequest is converted into the service's paging request and
            // attached to the search model before the call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _apiPersonlaService.Grade_Read(searchModel);
            var paging = model.Response;
            // A null result becomes an empty paging result, so the conversion below always gets an
            // object.
            if (paging == null)
            {
                paging = new DALTATOArchitectureBase.Paging.PagingResult<GradeModel>();
            }   
            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Grade_CanAdd
            , (int)SharedResource.Grade_CanEdit
        })]
        public async Task<ActionResult> Save(int? id)
        {
            // No id means a new grade, and the form is pre-filled with the next serial from the
            // service; an id such as 7 loads grade 7 for editing.
            if (id == null)
            {
                WebApiResponse<string> serialResoponse = await _apiPersonlaService.GetNextSerialGrade();

                return PartialView(new GradeModel() { Serial = serialResoponse.Response.ToString() });
            }

            var saveResponse = await _apiPersonlaService.GetGrade(id);
            // When the record cannot be loaded, the service's message and status code are returned
            // through ResponseFailedMessage instead of a form.
            if (!saveResponse.IsSucceded)
                return ResponseFailedMessage<CommonRes>(saveResponse.Message, saveResponse.StatusCode);

            return PartialView(saveResponse.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Grade_CanSave })]
        public async Task<ActionResult> Save(GradeModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime date = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<GradeModel> response;
                // A set GradeCode marks an existing grade, which is edited under that code; a null
                // code adds a new one.
                if (model.GradeCode != null)
                {
                    response = await _apiPersonlaService.EditGrade(model, model.GradeCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddGrade(model);
                }
                // The "priorityExist" failure is answered with its text from the common resources,
                // ahead of the generic failure path.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }
                return response.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions from the service calls or from building the reply are logged, then
                // control falls through to the general error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application,"Save  Grade Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Grade_CanDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var deleteResponse = await _apiPersonlaService.RemoveGrade(id);
                // Success returns the delete message; failure passes the service's message and
                // status code to ResponseFailedMessage with OrganizationCategoryRes.
                return deleteResponse.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<OrganizationCategoryRes>(deleteResponse.Message, deleteResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Delete Grade  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may cache this list for 60 seconds, so grades saved or deleted in that
        /// window can be missing or still listed.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetGrade()
        {
            var searchResponse = await _apiPersonlaService.GetGradeList();
            var model = searchResponse.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
