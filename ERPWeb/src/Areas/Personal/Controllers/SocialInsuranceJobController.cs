/*
 * Serves the social insurance job screens: an index view, a paged grid read, a partial form for
 * creating or editing a job, and post actions that add, edit or delete through
 * IApiPersonalService. Each action hands the work to the service and maps its WebApiResponse to a
 * partial view or to JSON with isSuccess and msg. Unlike the insurance-type controller, no action
 * here carries a DALTATOPermissionAction attribute, and the edit form is loaded by a plain integer
 * id rather than an encrypted one.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;
using Models.Personal.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class SocialInsuranceJobController: BaseController
    {
        private readonly IApiPersonalService _apiPersonlaService;

        public SocialInsuranceJobController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        [Audit()]
        public ActionResult Index()
        {
            return View();
        }


        public async Task<ActionResult> SocialInsuranceJob_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo request becomes the API paging request on the quick-search model, so
            // search text and page travel together.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiPersonlaService.SocialInsuranceJob_Read(searchModel)).Response;
            // A null Response becomes an empty PagingResult so the grid renders no rows rather
            // than receiving null.
            if (result == null)
            {
                result = new PagingResult<SocialInsuranceJobModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> Save(int? id)
        {
            // A null id opens an empty model for creation without calling the API.
            if (id == null)
            {
                var model = new SocialInsuranceJobModel();
                return PartialView(model);
            }
            else
            {
                var result = await _apiPersonlaService.GetSocialInsuranceJob(id);
                // A failed fetch returns the failure response in place of the partial view, so the
                // caller gets the API message and status code instead of a form.
                if (result.IsSucceded == false)
                {
                    return ResponseFailedMessage<Models.Base.Resources.CommonRes>(result.Message, result.StatusCode);
                }
                return PartialView(result.Response);
            }
        }
        [HttpPost]
        public async Task<ActionResult> Save(SocialInsuranceJobModel model)
        {
            try
            {
                // Model errors are returned as JSON with isSuccess false before any API call is
                // made.
                if (!ModelState.IsValid)
                    return Json(new
                    {
                        isSuccess = false,
                        msg = GetModelError()
                    });


                var clientDateTime = GetClientDateTime(DateTime.UtcNow);


                WebApiResponse<SocialInsuranceJobModel> result;
                // A null or empty SocialInsuranceJobCode means a new job and goes to add; any
                // other code is taken as the key of an existing job and goes to edit.
                if (string.IsNullOrEmpty(model.SocialInsuranceJobCode))
                {
                    result = await _apiPersonlaService.AddSocialInsuranceJob(model);
                }
                else
                {
                    result = await _apiPersonlaService.EditSocialInsuranceJob(model, model.SocialInsuranceJobCode);
                }
                // The priorityExist failure gets its localized CommonRes text; every other failure
                // is passed with its status code to ResponseFailedMessage.
                if (result.IsSucceded == false && result.Message== "priorityExist")
                {
                    return Json(new { isSuccess = false, msg = this.ResourceMessage<CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);

                }
                return result.IsSucceded ? Json(new { isSuccess = true, msg = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            }
            catch (Exception ex)
            {
                // After logging under PRError, control falls through to the generic error JSON
                // below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.PRError, "Save SocialInsuranceJob Error");
            }
            return Json(new { isSuccess = false, msg = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiPersonlaService.RemoveSocialInsuranceJob(id);
                // Success returns the delete message; failure passes the API message and status
                // code to ResponseFailedMessage.
                return result.IsSucceded ? Json(new { isSuccess = true, msg = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.PRError, "Delete SocialInsuranceJob Error");

            }
            return Json(new { isSuccess = false, msg = ValidationMessageRes.GeneralError });

        }
        /// <summary>
        /// Cached in the browser for 60 seconds, so jobs added or removed meanwhile may not appear
        /// in this list for up to a minute.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSocialInsuranceJob()
        {
            var result = (await _apiPersonlaService.GetSocialInsuranceJobList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
