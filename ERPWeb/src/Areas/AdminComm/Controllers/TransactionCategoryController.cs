using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using System.Threading.Tasks;
using Models.AdminComm;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Controller class for transaction category.
    /// </summary>
    public class TransactionCategoryController : BaseController
    {

        #region Private Properties
        /// <summary>
        /// Private object property for transaction category interface.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        #endregion        

        #region Constructor

        /// <summary>
        /// Constructor for TransactionCategoryController class.
        /// </summary>
        /// <param name="adminCommService">represent adminComm service.</param>
        public TransactionCategoryController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        #endregion

        #region public Actions

        #region TransactionCategory

        /// <summary>
        /// The return value for Index that represent TransactionCategory view.
        /// </summary>
        /// <returns>
        /// View of object model.
        /// </returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.TransactionCategoryDisplay })]
        [Audit]
        public ActionResult Index()
        {

            return View();
        }

        /// <summary>
        /// Calls methods to get paging info of type  ,convert paging info to kendo grid result and pass kendo grid result to GetTransactionCategoryById for editing transation category.If the paging info is null then it will convert it to <see cref="TransactionCategoryModel"/> before converting to kendo grid result.
        /// </summary>
        ///<param name="request">represent data source result.</param>
        /// <returns>returns json value of TransactionCategoryModel</returns>
        public async Task<ActionResult> TransactionCategory_Read([DataSourceRequest]DataSourceRequest request)
        {

            var pagingInfo = ConvertDataSourceRequestToPagingRequest(request);
            var dt = (await _apiService.GetAllTransactionCategoriesSearch(pagingInfo)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<TransactionCategoryModel>();
            DataSourceResult result = new DataSourceResult { Data = dt.Items, Total = dt.Count };
            return Json(result, JsonRequestBehavior.AllowGet);
            
        }

        /// <summary>
        /// The return value for Save that returns a partial view to editor template if AJAX request otherwise a view  of transaction category model.
        /// </summary>
        /// <param name="id">represent an identifier of transaction category.</param>
        /// <returns>
        /// If the request is an ajax request then a partial view is returned , if is not then a view is returned.
        /// </returns>
        public async Task<ActionResult> Save(int? id)
        {
            AdminCommPrivileges privilege = id.HasValue ? AdminCommPrivileges.TransactionCategoryUpdate : AdminCommPrivileges.TransactionCategoryInsert;
            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            var model = new TransactionCategoryModel();
            if (id.HasValue)
            {
                model = (await _apiService.GetTransactionCategoryById(id.Value)).Response;
            }            
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        /// <summary>
        /// Calls method to check model state,checks duplication and save sent transaction category in server  to server and  update sent model in database if id is greater than 0.
        /// </summary>
        /// <param name="model">represent transaction category model</param>        
        /// <returns>returns json value indicating success or failure of save</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.TransactionCategorySave })]
        public async Task<ActionResult> Save(TransactionCategoryModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                if (model.TransactionCategoryCode != null)
                {
                    var response = await _apiService.EditTransactionCategory(model, (int)model.TransactionCategoryCode);
                    return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }
                else
                {
                    model.TransactionCategoryCode = 0;
                    var response = await _apiService.AddTransactionCategory(model);
                    return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }                
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Transaction Category Error");
            }
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Calls delete method to delete the transaction category from model.
        /// </summary>
        /// <param name="id">represent id to delete.</param>        
        /// <returns>returns json value indicating success or failure of delete</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.TransactionCategoryDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.DeleteTransactionCategory(id);
                return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Transaction Category  Error");
            }
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTransactionCategories()
        {
            var transCategories = (await _apiService.GetTransactionCategories()).Response;
            return Json(transCategories, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #endregion
    }
}
