/*
 * Serves the sales price-list screens: a paged grid read, an add/edit form that can carry an
 * uploaded workbook, delete, a template download, and lookups of price lists and item prices, most
 * of them passed on to the sales or inventory API service. While a price list is being edited, its
 * detail rows live in TempData. The form GET seeds them, AddPriceListDetails and
 * RemovePriceListDetail change them, and the detail grid reads them; workbook rows the service
 * rejected are kept there the same way. The grid read and the form GET both reset this state, so
 * each editing session starts empty.
 */
using BLL.Base;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.SAL;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.INV;
using Models.ERP.Resources.SAL;
using Models.ERP.SAL;
using Models.Logging;
using SharedKernel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class PriceListController : BaseController
    {
        /// <summary>
        /// Sales API client that handles every price-list read, add, edit, delete, template and
        /// item-price call made here.
        /// </summary>
        private readonly IApiServiceSAL _apiServiceSAL;
        /// <summary>
        /// Inventory API client, used only by the form GET to fill the item card and unit
        /// dropdowns.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;
        public PriceListController(IApiServiceSAL apiServiceSAL, IApiInventoryService apiInventoryService)
        {
            this._apiServiceSAL = apiServiceSAL;
            this._apiInventoryService = apiInventoryService;
        }
        /// <summary>
        ///  لإنشاء مجموعة من الأوامر لتعريف لائحة أسعار
        /// </summary>
        private Dictionary<int, PriceListDetailModel> PriceListDetailsList
        {
            // Peek reads the entry without marking it for removal, so the rows survive from one
            // request to the next. When no entry exists, a new empty dictionary is returned, and
            // changes to it are kept only if it is assigned back through the setter.
            get
            {
                return (Dictionary<int, PriceListDetailModel>)TempData.Peek("PriceListDetailsList") ?? new Dictionary<int, PriceListDetailModel>();
            }
            set
            {
                TempData["PriceListDetailsList"] = value;
            }
        }
        /// <summary>
        /// Rows that the service reported as problems in an uploaded workbook. Save POST fills
        /// them, PriceListUploadProblems_Read serves them, and ClearTempData resets them; like the
        /// detail list, it falls back to an empty list when unset.
        /// </summary>
        List<PostedFileProblemModel> UploadProblems
        {
            get
            {
                return (List<PostedFileProblemModel>)TempData.Peek("UploadProblems") ?? new List<PostedFileProblemModel>();
            }
            set
            {
                TempData["UploadProblems"] = value;
            }
        }
        /// <summary>
        /// Clear Temp Data
        /// </summary>
        private void ClearTempData()
        {
            // Setting null stores null in TempData, so both getters fall back to empty collections
            // on their next read.
            UploadProblems = null;
            PriceListDetailsList = null;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22074 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22074 })]
        public async Task<ActionResult> PriceList_Read([DataSourceRequest]DataSourceRequest request, SearchPriceListModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiServiceSAL.GetPriceList_Read(search);
            // Runs after the service call whether it succeeded or not, so loading the index grid
            // drops any detail rows or upload problems left from an earlier form.
            ClearTempData();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds the link to the Save form with the id encrypted and URL-encoded so it can travel
        /// as a query string. A null id becomes 0, and Save treats 0 as a new price list.
        /// </summary>
        public ActionResult EncryptUrl(int? id)
        {
            var encryptedId = System.Web.HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));
            var url = Url.Action("Save", "PriceList", new { area = "SAL" }) + "?id=" + encryptedId;
            return Json(new { Url = url }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22075, 22076 })]
        public async Task<ActionResult> Save(string id)
        {
            var model = new PriceListModel();
            try
            {
                int? intId = 0;

                if (!String.IsNullOrEmpty(id))
                {
                    // If the id decrypts to 0, or no id is given, the next step turns it into
                    // null, which selects the empty new-record form.
                    intId = GetDecryptedParam(id);
                }

                intId = intId == 0 ? null : intId;

                // Cleared before the details are loaded below, so the dictionary they are added to
                // starts empty.
                ClearTempData();

                #region Item Card
                // Dropdown sources are loaded for both new and existing price lists; only the
                // Response is read, so a failed call just leaves the list without data.
                var resItemCardModel = await _apiInventoryService.GetItemCardListSearch(new ItemCardSearch());
                ViewBag.ItemCardList = resItemCardModel.Response;
                #endregion
                #region Item Unit
                var responseUnitModel = await _apiInventoryService.GetItemUnit();
                ViewBag.ItemUnitList = responseUnitModel.Response;
                #endregion
                if (intId != null)
                {
                    var response = await _apiServiceSAL.GetPriceList((object)intId);
                    if (!response.IsSucceded)
                    {
                        return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
                    }
                    model = response.Response;
                    // Existing details get keys 1, 2, 3… in the order the service returned them,
                    // which matches the numbering AddPriceListDetails continues from.
                    var index = 1;
                    var list = PriceListDetailsList;
                    model.PriceListDetails.ForEach(p => list.Add(index++, p));
                    PriceListDetailsList = list;
                }
                else
                {
                    model = new PriceListModel();
                }
            }
            catch (Exception)
            {
                throw;
            }
            // AJAX callers get only the partial view, for example to load it into a dialog; direct
            // navigation gets the full page.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22075, 22076, 22078 })]
        public async Task<ActionResult> Save(PriceListModel model)
        {
            // Model validation errors return before any file is read or service is called.
            if (!ModelState.IsValid) { return Json(new { success = false, msgError = GetModelError() }); }
            try
            {
                if (!string.IsNullOrEmpty(model.FileName))
                {
                    // The workbook named by FileName must already be in this user's folder under
                    // the selected branch's temp archive folder.
                    var tempFolder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                    var file_path_excel = Path.GetFullPath(Path.Combine(tempFolder, model.FileName));
                    var tempFolderPrefix = tempFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!file_path_excel.StartsWith(tempFolderPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return Json(new { success = false, msgError = Models.Base.Resources.ValidationMessageRes.GeneralError });
                    }
                    // The whole file is read into memory and always sent as .xlsx, whatever
                    // FileName's own extension is.
                    var postedFile = new PostedFileDataModel()
                    {
                        FileExtension = ".xlsx",
                        FileContent = System.IO.File.ReadAllBytes(file_path_excel),
                    };
                    model.PostedFile = postedFile;
                }
                // A non-null PriceListCode means an existing price list and goes to edit; null
                // goes to add. Both branches handle the reply the same way.
                if (model.PriceListCode != null)
                {
                    var response = await _apiServiceSAL.EditPriceList(model, (object)model.PriceListCode);
                    if (response.IsSucceded)
                    {
                        // The service can succeed but still return problem rows for the workbook.
                        // Those rows are kept for PriceListUploadProblems_Read, and the client
                        // gets success=false so it can show them.
                        if (response.Response.PostedFile != null && response.Response.PostedFile.Problems != null)
                        {
                            UploadProblems = response.Response.PostedFile.Problems;
                            return Json(new { success = false, msgError = SaleRes.PriceListPostedFileProblemLabel });
                        }
                        else
                        {
                            return Json(new { success = true, msgSuccess = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                        }
                    }
                    else
                    {
                        return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
                    }
                }
                else
                {
                    var response = await _apiServiceSAL.AddPriceList(model);
                    if (response.IsSucceded)
                    {
                        if (response.Response.PostedFile != null && response.Response.PostedFile.Problems != null)
                        {
                            UploadProblems = response.Response.PostedFile.Problems;

                            return Json(new { success = false, msgError = SaleRes.PriceListPostedFileProblemLabel });
                        }
                        else
                        {
                            return Json(new { success = true, msgSuccess = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                        }
                    }
                    else { return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode); }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading the file, is logged and falls through
                // to the general error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Software, "Save Price List Error");
            }
            return Json(new { success = false, msgError = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22077 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiServiceSAL.RemovePriceList((object)id);
                return response.IsSucceded ? Json(new { success = true, Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Software, "Delete Price List Error");
            }
            return Json(new { success = false, msgError = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22075, 22076, 22078 })]
        public async Task<ActionResult> DownloadTemplateFile()
        {
            try
            {
                // The service returns the template bytes. They are written under
                // ~/Template/Sales/, and the browser is redirected to that path so it downloads
                // the file as static content.
                var response = await _apiServiceSAL.PriceListDownloadTemplateFile();
                if (!response.IsSucceded)
                {
                    return Json(new { success = false, msgError = response.Message });
                }
                var file = response.Response;
                // The name is set before FileFullName is read, so the written path uses it; an
                // existing file at that path is overwritten by WriteAllBytes.
                file.FileName = "PriceLists";
                var templatePath = "~/Template/Sales/" + file.FileFullName;
                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(templatePath)), file.FileContent);
                return response.IsSucceded ?
                  Redirect(templatePath) : ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Software, "Download Template File PriceList Error");
            }
            return Json(new { success = false, msgError = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// This and GetPriceListActiveList differ only in the flag they pass: true here, false
        /// there.
        /// </summary>
        public async Task<ActionResult> GetPriceListAllList()
        {
            var response = await _apiServiceSAL.GetPriceListList(true);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetPriceListActiveList()
        {
            var response = await _apiServiceSAL.GetPriceListList(false);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds one detail row to the in-progress list; only the item card, unit and price are
        /// copied from the posted model.
        /// </summary>
        public JsonResult AddPriceListDetails(PriceListDetailModel model)
        {
            // A row with the same item card and unit pair is refused. The same item in a different
            // unit is allowed.
            if (PriceListDetailsList.Where(p => p.Value.ItemCardCode == model.ItemCardCode && p.Value.ItemUnitCode == model.ItemUnitCode).Select(p => p.Value).ToList().Count > 0)
            {
                return Json(new { success = false, msgError = SaleRes.PriceListNotAllowToRepeatItemCard }, JsonRequestBehavior.AllowGet);
            }
            var update = PriceListDetailsList;
            var currentModel = new PriceListDetailModel { ItemCardCode = model.ItemCardCode, ItemUnitCode = model.ItemUnitCode, Price = model.Price };
            // New keys continue after the largest one in use. With keys {1, 2, 5} the new row gets
            // 6; with an empty list it gets 1.
            if (PriceListDetailsList.Count > 0)
            {
                update.Add(PriceListDetailsList.Max(p => p.Key) + 1, currentModel);
            }
            else
            {
                update.Add(1, currentModel);
            }
            // Assigning back through the setter is what stores the change when the getter handed
            // out a new dictionary.
            PriceListDetailsList = update;
            return Json(new { success = true, msgSuccess = Models.Base.Resources.ValidationMessageRes.SaveSuccess }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Removes the row matching the item card and unit pair and always reports success.
        /// </summary>
        public JsonResult RemovePriceListDetail(int itemCode, int unitCode)
        {
            // When no row matches, FirstOrDefault gives key 0. Keys start at 1, so the ContainsKey
            // check below finds nothing to remove.
            var key = PriceListDetailsList.ToList().Where(p => p.Value.ItemCardCode == itemCode && p.Value.ItemUnitCode == unitCode).Select(p => p.Key).FirstOrDefault();
            if (PriceListDetailsList.ContainsKey(key))
            {
                PriceListDetailsList.Remove(key);
            }

            return Json(new { success = true, msgSuccess = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// يبني جدول تعريف سياسة سعر 
        /// </summary>
        public ActionResult PriceListDetailsDirect_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Serves the in-progress detail rows to the Kendo grid, which applies its own paging,
            // sorting and filtering through ToDataSourceResult.
            if (PriceListDetailsList.Count == 0)
            {
                Json(new List<PriceListDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(PriceListDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Serves the workbook problem rows saved by the last Save POST; they stay until
        /// ClearTempData runs.
        /// </summary>
        public ActionResult PriceListUploadProblems_Read([DataSourceRequest] DataSourceRequest request)
        {
            if (UploadProblems.Count == 0)
            {
                Json(new List<PostedFileProblemModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(UploadProblems.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Looks up the newest price for one item in one unit on the given price list, and returns
        /// the service's reply as JSON.
        /// </summary>
        public async Task<ActionResult> GetNewestItemPriceFromPriceList(int priceListCode, int itemCode, int unitCode)
        {
            var response = await _apiServiceSAL.GetNewestItemPriceFromPriceList(priceListCode, itemCode, unitCode);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
