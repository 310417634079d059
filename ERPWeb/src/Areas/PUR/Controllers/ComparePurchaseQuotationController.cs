/*
 * Serves the purchase quotation comparison screen: the index page, a grid read of the quotation
 * details for one consolidated request, a save of the comparison, the list of compare types and
 * the partial view chosen for a type. All data comes from the injected PUR API service. Service
 * failures in the reads become error replies. Exceptions during the save are logged and answered
 * with a general error message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace ERPWeb.Areas.PUR.Controllers
{
    public class ComparePurchaseQuotationController : BaseController
    {
        private readonly IApiServicePUR _apiServicePUR;

        public ComparePurchaseQuotationController(IApiServicePUR apiServicePUR)
        {
            _apiServicePUR = apiServicePUR;
        }

        // GET: PUR/ComparePurchaseQuotation

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.View_Compare_Purchase_Quotation })]
        public ActionResult Index()
        {
            return View();
        }
        #region Esteblish comparison request

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.View_Compare_Purchase_Quotation })]
        public async Task<ActionResult> ComparePurchaseQuotation_Read([DataSourceRequest] DataSourceRequest request, int? id)
        {

            // With no consolidated code there is nothing to compare, so the grid gets an empty
            // result shaped like a normal one instead of an error.
            if (id != null)
            {
                var resultList = await _apiServicePUR.GetByConslidatedCodeForCompare(id);
                
                if (!resultList.IsSucceded)
                    return ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(resultList.Message, resultList.StatusCode);

                // The API returns the full list, and the grid's paging, sorting and filtering are
                // applied to it here in memory.
                return Json(resultList.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            List<Models.ERP.PUR.ComparePurchasesQuotationDetailModel> emptyResult = new();

            return Json(emptyResult.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> SaveFromCompare(Models.ERP.PUR.ComparePurchasesQuotationModel model)
        {
            try
            {
                var response = await _apiServicePUR.SaveFromCompare(model);
                // The consolidated request is flagged as having a purchase order only after the
                // save succeeds. The flag call's own result is not read, so the JSON reply
                // reflects the save alone.
                if (response.IsSucceded)
                {
                    await _apiServicePUR.UpdateHasPurchasesOrder(model.ConslidatedPurchasesRequestCode, true);
                }
                return response.IsSucceded ? Json(new { Succeeded = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { Succeeded = false, Message = response.Message });
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Purchases Order Signature Error", false);
            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #endregion



        #region Purchase Compare type

        public async Task<ActionResult> GetPurchasesQuotationCompareTypes()
        {
            var resultList = await _apiServicePUR.GetPurchasesQuotationCompareTypes();

            if (!resultList.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(resultList.Message, resultList.StatusCode);

            return Json(resultList.Response, JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        public ActionResult LoadComparePurchaseQuotationView(int purchasesQuotationCompareTypeCode)
        {
            // Any integer casts to the enum, so a code matching neither grouping member reaches
            // the default branch.
            switch ((Models.Base.PurchasesQuotationCompareTypes)purchasesQuotationCompareTypeCode)
            {
                case Models.Base.PurchasesQuotationCompareTypes.GroupByItem:
                    return PartialView("~/Areas/PUR/Views/ComparePurchaseQuotation/_GroupByItem.cshtml");
                case Models.Base.PurchasesQuotationCompareTypes.GroupBySupplier:
                    return PartialView("~/Areas/PUR/Views/ComparePurchaseQuotation/_GroupBySupplier.cshtml");
                default:
                    return PartialView("_n", 0);
            }
        }
        #endregion

    }
}
