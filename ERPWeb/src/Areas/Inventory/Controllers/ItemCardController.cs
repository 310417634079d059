/*
 * Serves the item card screens: a paged grid, a create/edit form, deletion, JSON lookup lists for
 * dropdowns, a report view, and an Excel template download and import. Every data call goes
 * through the injected inventory API service. Each wrapped response is checked with IsSucceded,
 * and a failure is turned into ResponseFailedMessage with the API's message and status code.
 * Import errors are kept in TempData under one key: Index, ItemCardTemplateUpload and
 * ImportFromFile clear it, ImportFromFile fills it, and ItemCardExcelErrorMsg_Read reads it with
 * Peek. On save, an image uploaded to the user's temp folder is inlined as a base64 data URI, and
 * IsInUserTempFolder limits which paths may be read or deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using OfficeOpenXml;
using ERPWeb.Helper;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using BLL.Base;
using SharedKernel;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Models.Base.Resources;
using Models.ERP.Resources.INV;
using Models.ERP.INV;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ItemCardController : BaseController
    {
        /// <summary>
        /// Every action except ItemCardReportDetails, ItemCardTemplateUpload and
        /// ItemCardExcelErrorMsg_Read reads or writes item card data through this service.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;
        
        /// <summary>
        /// Typed wrapper over the same TempData key that the actions below use directly.
        /// </summary>
        private List<ItemCardExcelDataErrorsDto> ItemCardExcelErrorLst
        {
            get
            {
                // Peek reads the entry without marking it for removal, so it survives the next
                // request; a missing entry yields a new empty list rather than null.
                return (List<ItemCardExcelDataErrorsDto>)(TempData.Peek("ItemCardExcelErrorLst") ?? new List<ItemCardExcelDataErrorsDto>());
            }
            set
            {
                TempData["ItemCardExcelErrorLst"] = value;
            }

        }
        public ItemCardController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14043 })] // لائحة بطاقات الأصناف
        public async Task<ActionResult> Index()
        {
            // A null Response is replaced by an empty list of the matching model type, so the view
            // always receives a list to bind.
            var getNatureItemRes = await _apiInventoryService.GetNatureItem();
            ViewBag.NatureItem = getNatureItemRes.Response ?? new List<NatureItemModel>();
            var getItemCategoryRes = await _apiInventoryService.GetItemCategory();
            ViewBag.ItemCategory = getItemCategoryRes.Response ?? new List<ItemCategoryModel>();
            var getItemGroupRes = await _apiInventoryService.GetItemGroup();
            ViewBag.ItemGroup = getItemGroupRes.Response ?? new List<ItemGroupModel>();
            var getItemTypeRes = await _apiInventoryService.GetItemType();
            ViewBag.ItemType = getItemTypeRes.Response ?? new List<ItemTypeModel>();
            // Clears import errors left from an earlier session, so the error grid starts empty on
            // a fresh visit.
            TempData["ItemCardExcelErrorLst"] = null;
            return View();
        }

        /// <summary>
        /// Item Card Read
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14043 })] // لائحة بطاقات الأصناف
        public async Task<ActionResult> ItemCard_Read([DataSourceRequest] DataSourceRequest request,ItemCardSearch searchModel)
        {
            // Converts the Kendo grid's page, sort and filter state into the API's PagingRequest,
            // so paging is done by the API rather than in memory here.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiInventoryService.GetItemCard(searchModel);
            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            // The paging result is converted back into the DataSourceResult shape the Kendo grid
            // expects; AllowGet lets the grid read through GET.
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add Item Card View
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14044, 14045 })] // إضافة بطاقة صنف ,تعديل بطاقة صنف
        public async Task<ActionResult> Save(int? id)
        {
            ItemCardModel model;
            // With an id the form edits an existing card loaded from the API; without one it
            // starts a new card.
            if (id.HasValue)
            {
                var response = await _apiInventoryService.GetItemCard(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                // A new card starts active and gets the next serial number from the API, so the
                // form shows the serial before the first save.
                model = new ItemCardModel
                {
                    IsActive = true
                };
                var itemCardSerialResponse = await _apiInventoryService.GetNextItemCardSerialNo();
                model.ItemCardSerial = itemCardSerialResponse.Response;
            }
            var getItemUnitRes = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnits = getItemUnitRes.Response ?? new List<ItemUnitModel>();
            var getItemCardRes = await _apiInventoryService.GetItemCard();
            // The card being edited is left out of this list. For a new card id is null, so every
            // card with a non-null code is kept.
            ViewBag.ItemCards = getItemCardRes.Response == null ? new List<ItemCardModel>() : getItemCardRes.Response.Where(p => p.ItemCardCode != id).ToList();
            return View(model);
        }

        /// <summary>
        /// Save 
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14044, 14045, 14047 })] // إضافة بطاقة صنف ,تعديل بطاقة صنف
        public async Task<ActionResult> Save(ItemCardModel model)
        {
            // Runs before model validation: if any barcode rows are sent, each must carry a
            // barcode, otherwise the save is rejected with a specific message.
            if (model.ItemCardUnitBarCode.Count > 0 && model.ItemCardUnitBarCode.Any(p => string.IsNullOrEmpty(p.BarCode)))
            {
                return Json(new ObjectResult<bool, string>(false, ItemCardRes.MsgEnterBarCodeForEveryItem));
            }
            if (!ModelState.IsValid)
            {
                return Json(new ObjectResult<bool, string>(false, GetModelError()));
            }

            try
            {
                // Each barcode's unit must also be one of the card's units. Example: card units
                // {1, 2} and barcode units {2, 3} give Except = {3}, so the save is rejected.
                var barCodeUnits = model.ItemCardUnitBarCode.Select(p => p.ItemUnitCode).ToList();
                var itemCardUnits = model.ItemCardUnit.Select(p => p.ItemUnitCode).ToList();
                if (barCodeUnits.Except(itemCardUnits).Any())
                {
                    return Json(new ObjectResult<bool, string>(false, ItemCardRes.MsgBarCodUnitNotINItemCardUnit));
                }

                // The original path is kept because ItemImage is replaced by a data URI below, and
                // the add path needs the path to delete the temp file.
                string oldImage = model.ItemImage;
                if (!string.IsNullOrEmpty(model.ItemImage))
                {
                    // Turns a temp-folder image path into inline base64; a path outside the user's
                    // temp folder throws and ends in the catch block.
                    model.ItemImage = GetItemImage(model.ItemImage);
                }
                // A non-null code means an edit: each child row is stamped with the parent code
                // before sending. This branch returns before the temp image cleanup below.
                if (model.ItemCardCode != null)
                {
                    model.ItemCardAlternative.ForEach(p => { p.ItemCardCode = model.ItemCardCode.GetValueOrDefault(); });
                    model.ItemCardUnitBarCode.ForEach(p => { p.ItemCardCode = model.ItemCardCode.GetValueOrDefault(); });
                    model.ItemCardUnit.ForEach(p => { p.ItemCardCode = model.ItemCardCode.GetValueOrDefault(); });
                    var editresponse = await _apiInventoryService.EditItemCard(model, model.ItemCardCode);
                    return editresponse.IsSucceded ? Json(new ObjectResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<InventoryCommonRes>(editresponse.Message, editresponse.StatusCode);
                }
                // Add path; the uploaded temp image is deleted only after a successful add, and
                // only if it lies inside the user's temp folder.
                var addresponse = await _apiInventoryService.AddItemCard(model);
                if (addresponse.IsSucceded && System.IO.File.Exists(Server.MapPath(oldImage)) && IsInUserTempFolder(Server.MapPath(oldImage)))
                {
                    System.IO.File.Delete(Server.MapPath(oldImage));
                }
                return addresponse.IsSucceded ? Json(new ObjectResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<InventoryCommonRes>(addresponse.Message, addresponse.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception, including the UnauthorizedAccessException from GetItemImage, is
                // logged, and the general error message below is returned.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database1, "Save Item Card Error");
            }
            return Json(new ObjectResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14046 })] // حذف بطاقة صنف
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Same response pattern as Save: success message on IsSucceded, otherwise the
                // API's message and status; exceptions fall through to the general error.
                var response = await _apiInventoryService.RemoveItemCard(id);
                return response.IsSucceded ? Json(new ObjectResult<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database1, "Delete Item Card Error");
            }
            return Json(new ObjectResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// GetNatureItem
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> GetNatureItem()
        {
            var response = await _apiInventoryService.GetNatureItem();
            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GetItemSimiAndFinish
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> GetItemSimiAndFinish()
        {
            var response = await _apiInventoryService.GetItemCard();
            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            // Keeps only cards whose NatureItemCode is 4 or 5 and builds display names as serial
            // plus name in both languages. Example: serial "A12" and name "Bolt" give "A12 -
            // Bolt".
            var list = response.Response.Where(p => p.NatureItemCode == 4 || p.NatureItemCode == 5).Select(s => new ItemCardModel { ItemCardCode = s.ItemCardCode, Name = s.ItemCardSerial + " - " + s.Name, Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name }).ToList();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GetItemCard
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> GetItemCard(int? indicatorType, int? storeCode)
        {
            WebApiResponse<IList<ItemCardModel>> response;
            // indicatorType 4 takes precedence over storeCode; with neither set, all cards are
            // returned.
            if (indicatorType == 4)
            {
                response = await _apiInventoryService.GetItemCardHaveBillMaterial();
            }
            else if (storeCode != null)
            {
                response = await _apiInventoryService.GetItemCardByStoreCode(storeCode.GetValueOrDefault());
            }
            else
            {
                response = await _apiInventoryService.GetItemCard();
            }

            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            // Each card is projected to a slimmer model for dropdowns, using the same "serial -
            // name" display format as GetItemSimiAndFinish.
            var list = response.Response.Select(s => new ItemCardModel
            {
                ItemCardCode = s.ItemCardCode,
                Name = s.ItemCardSerial + " - " + s.Name,
                Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name,
                HaveExpireDate = s.HaveExpireDate,
                Overdraft = s.Overdraft,
                OverdraftQuantity = s.OverdraftQuantity,
                DefaultItemUnitCode = s.ItemCardUnit.Where(p => p.IsDefault).Select(p => p.ItemUnitCode).FirstOrDefault()
            }).ToList();
            return Json(list.ToArray(), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetItemCardListSearch(int? indicatorType, int? storeCode, int? natureItemCode, int? itemCategoryCode, int? itemGroupCode, int? itemTypeCode, bool? haveExpireDate)
        {
            // A null indicatorType leaves SrchHaveBillMaterial null, so there is no filter on it;
            // 4 gives true and any other value gives false. Unlike GetItemCard, every filter here
            // can be combined in one search.
            ItemCardSearch searchModel = new ItemCardSearch()
            {
                SrchHaveBillMaterial = indicatorType == null ? (bool?)null : indicatorType.GetValueOrDefault() == 4,
                SrchHaveExpireDate = haveExpireDate,
                SrchStoreCode = storeCode,
                SrchNatureItemCode = natureItemCode,
                SrchItemCategoryCode = itemCategoryCode,
                SrchItemGroupCode = itemGroupCode,
                SrchItemTypeCode = itemTypeCode
            };

            var response = await _apiInventoryService.GetItemCardListSearch(searchModel);

            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            // Same projection as GetItemCard, but NatureItemCode is also passed through to the
            // client.
            var list = response.Response.Select(s => new ItemCardModel
            {
                ItemCardCode = s.ItemCardCode,
                Name = s.ItemCardSerial + " - " + s.Name,
                Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name,
                HaveExpireDate = s.HaveExpireDate,
                Overdraft = s.Overdraft,
                OverdraftQuantity = s.OverdraftQuantity,
                DefaultItemUnitCode = s.ItemCardUnit.Where(p => p.IsDefault).Select(p => p.ItemUnitCode).FirstOrDefault(),
                NatureItemCode = s.NatureItemCode
            }).ToList();
            return Json(list.ToArray(), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetDefaultItemUnitByCard(int itemCardCode)
        {
            var response = await _apiInventoryService.GetDefaultItemUnitByCard(itemCardCode);
            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetItemUnitByCard(int? itemCardCode)
        {
            // A null itemCardCode is sent to the API as 0.
            var response = await _apiInventoryService.GetItemUnitByCard(itemCardCode.GetValueOrDefault());
            if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        private string GetItemImage(string userImage)
        {
            // A value that already holds this data URI prefix is returned unchanged, so re-saving
            // an edited card does not try to read it as a file.
            if (userImage.Contains("data:image/gif;base64,")) return userImage;
            var imagePath = Server.MapPath(userImage);
            // Only files inside the current user's temp folder may be read; any other path throws.
            if (!IsInUserTempFolder(imagePath)) throw new UnauthorizedAccessException();
            byte[] imageArray = System.IO.File.ReadAllBytes(imagePath);
            // The file bytes are base64-encoded under a gif data URI prefix, whatever the file's
            // real format.
            return "data:image/gif;base64," + Convert.ToBase64String(imageArray);
        }
        private bool IsInUserTempFolder(string physicalPath)
        {
            var folder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath also resolves ".." segments, so a path that climbs out of the folder no
            // longer matches the prefix; the comparison ignores case.
            return Path.GetFullPath(physicalPath).StartsWith(folder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// تقرير بطاقة الصنف
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult ItemCardReportDetails(int id)
        {
            // The filter string is passed to the Report view and selects the one card by its code;
            // id is an int, so only digits are appended.
            ViewBag.Filter = " where Inv.ItemCard.ItemCardCode =" + id;
            // Ajax requests get the report as a partial for embedding; other requests get the full
            // view.
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            else
                return View("Report");
        }

        public ActionResult ItemCardTemplateUpload()
        {
            // Clears earlier import errors before the upload dialog opens.
            TempData["ItemCardExcelErrorLst"] = null;
            return PartialView();
        }

        //استيراد من ملف
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14044, 14047 })] // إضافة بطاقة صنف
        public async Task<ActionResult> ImportFromFile(string fileName)
        {
            try
            {
                // Path.GetFileName drops any directory part of fileName, so the file is always
                // looked up directly inside the user's temp folder.
                var FilePath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(fileName));
                // The extension is sent as .xlsx whatever the uploaded file's name; the API parses
                // the bytes.
                var postedFileData = new PostedFileDataModel
                {
                    FileExtension = ".xlsx",
                    FileContent = System.IO.File.ReadAllBytes(FilePath)
                };
                // Cleared before the API call, so if the call throws, no stale errors from an
                // earlier import stay in TempData.
                TempData["ItemCardExcelErrorLst"] = null;
                var importResult = await _apiInventoryService.ImportItemCardFromFile(postedFileData);
                var errorList = importResult.Response;

                // في حال تم التحويل البرمجي وتوجد أخطاء عندها سيتم وضع رسالة الحفظ مع وجود بعض الأخطاء
                string msg = errorList != null && errorList.Count > 0 ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : ValidationMessageRes.SaveSuccess;
                // The error rows are stored whether or not the import succeeded, so the error grid
                // reads whatever the API returned.
                TempData["ItemCardExcelErrorLst"] = errorList;
                // On success the client gets the message together with the error rows; the error
                // grid can also reload them through ItemCardExcelErrorMsg_Read.
                return importResult.IsSucceded ? Json(new OperationResult<bool, string, List<ItemCardExcelDataErrorsDto>>(true, msg, errorList)) : ResponseFailedMessage(importResult.Message, importResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database1, "Import From File Item Card Error");
            }
            return Json(new ObjectResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        //تحميل ملف قالب
        public async Task<ActionResult> DownloadFile()
        {
            // The lookup lists that fill the template's helper sheets come from the API.
            var getItemCardGetExcelTemplateDataResponse = await _apiInventoryService.GetItemCardGetExcelTemplateData();
            var itemCardGetExcelTemplateData = getItemCardGetExcelTemplateDataResponse.Response;
            // استقبال القالب
            using (var xlPackage = new ExcelPackage(new FileInfo(Server.MapPath("~/Template/Inventory/ItemCardTemplate.xlsx"))))
            {
                // طبيعة الصنف
                var RV = xlPackage.Workbook.Worksheets.FirstOrDefault(ws => ws.Name == "طبيعة الصنف");

                // Each lookup's names are written into column A of its own named sheet, one per
                // row from row 1; rowC is reset before each sheet.
                int rowC = 1;
                foreach (var natureItem in itemCardGetExcelTemplateData.NatureItems)
                {
                    RV.Cells["A" + rowC].Value = natureItem.Arabic_Name;
                    rowC++;
                }
                // فئة الصنف
                var RV1 = xlPackage.Workbook.Worksheets.FirstOrDefault(ws => ws.Name == "فئة الصنف");

                rowC = 1;
                foreach (var itemCategory in itemCardGetExcelTemplateData.ItemCategories)
                {
                    RV1.Cells["A" + rowC].Value = itemCategory.Arabic_Name;
                    rowC++;
                }
                // مجموعة الصنف
                var RV2 = xlPackage.Workbook.Worksheets.FirstOrDefault(ws => ws.Name == "مجموعة الصنف");

                rowC = 1;
                foreach (var itemGroup in itemCardGetExcelTemplateData.ItemGroups)
                {
                    RV2.Cells["A" + rowC].Value = itemGroup.Arabic_Name;
                    rowC++;
                }
                // نوع الصنف
                var RV3 = xlPackage.Workbook.Worksheets.FirstOrDefault(ws => ws.Name == "نوع الصنف");

                rowC = 1;
                foreach (var itemType in itemCardGetExcelTemplateData.ItemTypes)
                {
                    RV3.Cells["A" + rowC].Value = itemType.Arabic_Name;
                    rowC++;
                }
                // الوحدات
                var RV4 = xlPackage.Workbook.Worksheets.FirstOrDefault(ws => ws.Name == "الوحدات");

                rowC = 1;
                foreach (var itemUnit in itemCardGetExcelTemplateData.ItemUnits)
                {
                    RV4.Cells["A" + rowC].Value = itemUnit.Arabic_Name;
                    rowC++;
                }

                // The filled package is saved into memory only, so the template file on disk stays
                // unchanged for the next download.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    xlPackage.SaveAs(memoryStream);
                    var dt = memoryStream.ToArray();
                    // Returned as a download named ItemCardTemplate.xlsx with the Open XML
                    // spreadsheet content type.
                    return File(dt, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "ItemCardTemplate.xlsx");
                }
            }
        }

        /// <summary>
        /// شبكة الأخطاء
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ActionResult ItemCardExcelErrorMsg_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Peek keeps the errors in TempData, so paging or re-reading the grid does not lose
            // them.
            var beErrorMsg = TempData.Peek("ItemCardExcelErrorLst") as List<ItemCardExcelDataErrorsDto>;
            if (beErrorMsg != null && beErrorMsg.Count > 0)
            {
                var DataSource = beErrorMsg;
                return Json(DataSource.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // With no stored errors, an empty list is converted into an empty grid result.
            return Json(new List<global::Models.WorkFlow.OverTimeRequestEmployeeErrorModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }

}
