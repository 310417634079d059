/*
 * Manages academic author-order records by passing each action to IApiWFAcademicService and
 * turning its reply into a view or JSON. Each service reply is checked through IsSucceded, and a
 * failed one is returned as ResponseFailedMessage typed with AcademicCommonRes, carrying the
 * service message and status code. The grid reads the whole list and has Kendo page it on the
 * server, the GET save action prepares a blank or loaded model for the form, and the POST save
 * adds or edits depending on whether the model already has a code. Save and delete wrap the
 * service call so that an exception is logged and reported as a general error.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Filters;
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using Models.WorkFlow.ApiDto;
using Models.Base.Resources;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class AuthorOrderController : BaseController
    {

        /// <summary>
        /// Injected through the constructor and shared by every action; the controller holds no
        /// other state.
        /// </summary>
        readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public AuthorOrderController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #region Access
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]

        public ActionResult Index()
        {
            return View();
        }
        #endregion
        #region Get Academic Author Order

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AuthorOrder_Read([DataSourceRequestAttribute] DataSourceRequest request)
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicAuthorOrder();

            // The service returns the full list; ToDataSourceResult then applies the grid's
            // paging, sorting and filtering in memory, and AllowGet is required because MVC
            // otherwise blocks JSON on GET.
            return !response.IsSucceded ?
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode) :
                     Json(response.Response.ToDataSourceResult(request),
                         JsonRequestBehavior.AllowGet);


        }
        #endregion

        #region Save Author Order
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicAuthorOrderModel academicAuthorOrderModel;
            // A null id means a new record, so the form gets an empty model; a value loads that
            // record, and the action stops with the failure result if the service reports an
            // error.
            if (id != null)
            {

                var response = await _apiWorkFlowAcademicService.GetAcademicAuthorOrder(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                academicAuthorOrderModel = response.Response;
            }
            else
            {
                academicAuthorOrderModel = new AcademicAuthorOrderModel();
            }


            // AJAX callers get the form without the layout and plain requests get the full page,
            // both bound to the same model.
            return Request.IsAjaxRequest() ? PartialView(academicAuthorOrderModel) : View(academicAuthorOrderModel);
        }

        [DALTATOAuthorizationActionFilterBefore]
        [HttpPost]
        public async Task<ActionResult> Save(AcademicAuthorOrderModel model)
        {

            // Invalid posts are answered with success=false and the collected model errors,
            // without calling the service.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {

                // A non-null AuthorOrderCode marks an existing row, which is edited under that
                // code; null sends the model to be added instead.
                if (model.AuthorOrderCode != null)
                {

                    var response = await _apiWorkFlowAcademicService.EditAcademicAuthorOrder(model, model.AuthorOrderCode);
                    return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);


                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicAuthorOrder(model);

                    return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception exception)
            {
                // The exception is logged, not rethrown, so control falls through to the
                // general-error reply below.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Publication Type Error");
            }


            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete Author Order

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var response = await _apiWorkFlowAcademicService.RemoveAcademicAuthorOrder(id);

                return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);


            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete Publication Type Error");
            }


            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion



        #region GetAuthorOrder
        /// <summary>
        /// The browser may reuse this list for 60 seconds, so a change saved in that window can be
        /// missing from it until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<ActionResult> GetAcademicAuthorOrder()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicAuthorOrder();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
