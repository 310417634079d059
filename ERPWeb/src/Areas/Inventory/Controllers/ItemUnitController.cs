/*
 * Maintains inventory item units through IApiInventoryService: a paged Kendo grid read,
 * single-unit add, edit and delete, and Excel import. The grid's DataSourceRequest is turned into
 * the service's paging request, and the paging result is turned back into a grid result. Import
 * has two parts. DownloadTemplateFile writes the service's template into the site so the browser
 * can fetch it. ImportFromFile reads a named file from the current user's temporary folder and
 * sends its bytes to the service. Writes answer with an ajaxResult JSON payload; exceptions are
 * logged and replaced by a general error.
 */
using BLL.Base;
using BLL.Logging;
using Microsoft.Win32;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;
using Models.Logging.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Security;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ItemUnitController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;
        public ItemUnitController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }
        // GET: /Inventory/ItemUnit/
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.ItemUnit })]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.ItemUnit })]
        public async Task<ActionResult> ItemUnit_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging request is copied into the search model, so one object carries
            // both the quick-search filter and the page wanted.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ItemUnitModel>> result = await _apiInventoryService.GetItemUnit_Read(search);
            // Service failures go back through ResponseFailedMessage instead of grid data.
            return result.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
        }



        /// <summary>
        /// Opens the unit form. It loads the unit when id is given, otherwise it uses an empty
        /// model. Ajax callers get the partial view, other callers the full page.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.AddItemUnit, (int)InventoryPrivilegeKey.EditItemUnit })]
        public async Task<ActionResult> Save(int? id)
        {

            ItemUnitModel model;

            if (id.HasValue)
            {
                WebApiResponse<ItemUnitModel> response = await _apiInventoryService.GetItemUnit(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;

            }
            else
            {
                model = new ItemUnitModel();
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }


        /// <summary>
        /// The import privilege is accepted here too, so import users can add units one by one;
        /// changing an existing unit needs the edit privilege.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.AddItemUnit, (int)InventoryPrivilegeKey.EditItemUnit, (int)InventoryPrivilegeKey.ImportItemUnit })]
        public async Task<ActionResult> Save(ItemUnitModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new ajaxResult<bool, string>(false, GetModelError()));
            }

            try
            {
                // An ItemUnitCode marks an existing unit. Editing checks EditItemUnit on its own
                // and, when that privilege is missing, answers with the UnAuthorized view rather
                // than JSON.
                if (model.ItemUnitCode.HasValue)
                {
                    if (!CheckAuthorization((int)InventoryPrivilegeKey.EditItemUnit))
                        return View(UnAuthorized);
                    WebApiResponse<ItemUnitModel> response = await _apiInventoryService.EditItemUnit(model, model.ItemUnitCode);
                    return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    // Adding needs no check beyond the attribute.
                    WebApiResponse<ItemUnitModel> response = await _apiInventoryService.AddItemUnit(model);
                    return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Item Unit Error");
            }

            // Reached only after an exception has been caught and logged.
            return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.DeleteItemUnit })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service's refusal, for example for a unit it will not remove, is returned
                // through ResponseFailedMessage.
                WebApiResponse<bool> response = await _apiInventoryService.RemoveItemUnit(id);
                return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Item Unit Error");
            }

            return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Fetches the import template from the service and hands it to the browser by writing it
        /// under ~/Template/Inventory and redirecting to that path.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.AddItemUnit })]
        public async Task<ActionResult> DownloadTemplateFile()
        {
            try
            {
                WebApiResponse<SharedKernel.PostedFileDataModel> response = await _apiInventoryService.DownloadItemUnitTemplateFile();
                if (!response.IsSucceded)
                {
                    // Failures here are JSON that allows GET, because this action is reached by a
                    // GET.
                    return Json(new ajaxResult<bool, string>(false, response.Message), JsonRequestBehavior.AllowGet);
                }
                var file = response.Response;
                // The name is fixed to itemUnits, so every download writes the same file, and
                // WriteAllBytes overwrites whatever an earlier download left there.
                file.FileName = "itemUnits";

                string filePath = "~/Template/Inventory/" + file.FileFullName;

                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(filePath)), file.FileContent);

                return response.IsSucceded ? Redirect(filePath) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Download Template File ItemUnit Error");
            }

            return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.AddItemUnit, (int)InventoryPrivilegeKey.ImportItemUnit })]
        public async Task<ActionResult> ImportFromFile(string fileName)
        {
            try
            {
                // The file must already be in the current user's folder inside the selected
                // branch's temporary archive folder.
                var folder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                // fileName is resolved to a full path, which folds any .. parts, and the result
                // must stay inside that folder. The root gets exactly one trailing separator, so a
                // sibling such as Temp/userA2 does not pass a prefix test meant for Temp/userA.
                // The comparison ignores case. For example, ..\other.xlsx resolves outside the
                // folder and is refused with the general error.
                var path = Path.GetFullPath(Path.Combine(folder, fileName));
                var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError));
                }
                // The extension is always sent as .xlsx, whatever the name, and the whole file is
                // read into memory.
                var file = new SharedKernel.PostedFileDataModel()
                {
                    FileExtension = ".xlsx",
                    FileContent = System.IO.File.ReadAllBytes(path)
                };

                WebApiResponse<SharedKernel.PostedFileDataModel> response = await _apiInventoryService.ImportItemUnitFromFile(file);
                // Success returns the save message. A service failure returns the message the
                // service gave.
                return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Import From File ItemUnit Error");
            }

            return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError));

        }

        public ActionResult ImportFromUploadFile()
        {
            // Passes the upload window four strings: itemUnit, UploadFileWindow, gridItemUnit, and
            // the import privilege number as text.
            return PartialView(new string[] { "itemUnit", "UploadFileWindow", "gridItemUnit", string.Format("{0}", (int)InventoryPrivilegeKey.ImportItemUnit) });
        }

        /// <summary>
        /// Returns every unit, unpaged, as JSON, or the service's failure message.
        /// </summary>
        public async Task<ActionResult> GetItemUnit()
        {
            WebApiResponse<IList<ItemUnitModel>> result = await _apiInventoryService.GetItemUnit();
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
