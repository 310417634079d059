/*
 * Manages discount types for a Kendo grid and its edit form. Index shows the page,
 * DiscountType_Read feeds the grid with paged data, and the GET Save loads the form for a new or
 * existing record. The POST Save adds or edits a record, Delete removes one, and the remaining
 * actions answer lookups. Rate is multiplied by 100 when a record is loaded for editing. Service
 * failures become ResponseFailedMessage results, and exceptions in the write and check actions are
 * logged and answered with a generic error message.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Security;
using Models.Base.Resources;
using Models.ERP.Resources.SAL;
using Models.ERP.SAL;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class DiscountTypeController : BaseController
    {
        private readonly IApiServiceSAL _apiServiceSAL;

        public DiscountTypeController(IApiServiceSAL apiServiceSAL)
        {
            _apiServiceSAL = apiServiceSAL;
        }

        // GET: SAL/DiscountType

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.DiscountType_List })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.DiscountType_List })]
        public async Task<ActionResult> DiscountType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging, sorting and filter request is turned into the service's paging
            // form and carried inside the quick search model. The result is converted back into a
            // DataSourceResult on the next lines.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var discountTypeListRes = await _apiServiceSAL.GetDiscountType_Read(search);
            return discountTypeListRes.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(discountTypeListRes.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<SaleRes>(discountTypeListRes.Message, discountTypeListRes.StatusCode);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.DiscountType_Edit, SecurityPrivilegeEnum.DiscountType_Add })]
        public async Task<ActionResult> Save(int? id)
        {
            DiscountTypeModel model;
            // A null id means a new record, so an empty model is used and the service is not
            // called.
            if (id.HasValue)
            {
                var discountTypeRes = await _apiServiceSAL.GetDiscountType(id);
                if (!discountTypeRes.IsSucceded)
                {
                    return ResponseFailedMessage<SaleRes>(discountTypeRes.Message, discountTypeRes.StatusCode);
                }
                model = discountTypeRes.Response;
                // The loaded rate is scaled by 100 for the form, so a stored 0.15 is shown as 15.
                model.Rate *= 100;
            }
            else
            {
                model = new DiscountTypeModel();
            }

            // Ajax calls get only the partial form, for example for a popup, while normal requests
            // get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
            
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.DiscountType_Edit, SecurityPrivilegeEnum.DiscountType_Add, SecurityPrivilegeEnum.DiscountType_SetDefault })]
        public async Task<ActionResult> Save(DiscountTypeModel model)
        {
            // return error if Model state is not valid!
            if (!ModelState.IsValid)
            {
                // Validation errors return Success false with the collected model error text and
                // never reach the service.
                return Json(new { Success = false, Message = GetModelError() });
            }

            try
            {
                // A filled DiscountTypeCode marks an existing record and is passed as the edit
                // key. A null code falls through to AddDiscountType.
                if(model.DiscountTypeCode != null)
                {
                    var editRes = await _apiServiceSAL.EditDiscountType(model, model.DiscountTypeCode);
                    return editRes.IsSucceded
                        ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<SaleRes>(editRes.Message, editRes.StatusCode);
                }

                var addRes = await _apiServiceSAL.AddDiscountType(model);
                return addRes.IsSucceded
                                         ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                                         : ResponseFailedMessage<SaleRes>(addRes.Message, addRes.StatusCode);

            }
            catch (Exception exception)
            {
                // The exception is logged, then execution falls through to the generic error
                // response below.
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save Discount Type Error", false);
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.DiscountType_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed result from the service returns its own message and status code. Only
                // thrown exceptions reach the catch block.
                var deleteRes = await _apiServiceSAL.RemoveDiscountType(id);
                return deleteRes.IsSucceded
                           ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess })
                           : ResponseFailedMessage<SaleRes>(deleteRes.Message, deleteRes.StatusCode);
            }
            catch (Exception exception)
            {
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete Discount Type Error", false);
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> CheckExistDefaultDiscountType(int? discountTypeCode)
        {
            try
            {
                var response = await _apiServiceSAL.DiscountTypeCheckExistDefaultItem(discountTypeCode);
                // Success here carries the result of the check: true means the service reported an
                // existing default, and its message is passed on. False returns an empty message.
                if(response.Response)
                {
                    return Json(new { Success = true, Message = response.Message });
                }

                return Json(new { Success = false, Message = string.Empty });
            }
            catch (Exception exception)
            {
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Check Existed default Discount Type Error", false);
            }

            // Reached only when the service call throws.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetDiscountTypeList()
        {
            // Returns the unpaged list as JSON and allows GET requests, for use by dropdowns or
            // lookups.
            var response = await _apiServiceSAL.GetDiscountTypeList();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
