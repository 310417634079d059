/*
 * Handles the Location screen: an authorized page view, a Kendo grid read, a logo save, and JSON
 * lookups for dropdowns. Access depends on CommonPrivileges checks through CheckAuthorization. The
 * grid read and the save are also limited to the location codes in CurrentUser.UserLocations. A
 * logo save expects an image already placed in the user's temp archive folder; it moves that image
 * into the branch's logo folder under a name built from the location code and records the name
 * through the repository. Each action creates its own LocationRepository.
 */
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.Common;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Controllers;
using Models.Base;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class LocationController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            // Without the page privilege the UnAuthorized view is rendered instead of the page.
            if (!CheckAuthorization((int)CommonPrivileges.BasicData_Location_Page))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        #region CRUD

        public ActionResult Location_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel quickSearch)
        {
            LocationRepository LocationRepository = new LocationRepository(ConnectionString, CurrentLanguage);

            List<int> LocationIDs = new List<int>();
            // The user's byte location codes are widened to int because the repository takes a
            // List<int>; grid rows are limited to these locations.
            LocationIDs.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));

            // The Kendo request is converted to the repository's paging request, and the
            // PagingResult is converted back to a DataSourceResult in the shape the grid expects.
            PagingResult<LocationModel> response = LocationRepository.GetLocationsAccessWithLogo(quickSearch, ConvertDataSourceRequestToPagingRequest(request), LocationIDs);

            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // A null id means a new location and requires the Add privilege; any id means editing
            // and requires Update.
            CommonPrivileges privilege = id == null ? CommonPrivileges.BasicData_Location_Add : CommonPrivileges.BasicData_Location_Update;

            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            LocationModel Location;
            LocationRepository LocationRepository = new LocationRepository(ConnectionString, CurrentLanguage);

            if (id != null)
            {
                Location = LocationRepository.GetById((int)id);
            }
            else
            {
                Location = new LocationModel();
            }

            // Ajax requests get a partial view without layout, and other requests get the full
            // view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(Location);
            }

            return View(Location);
        }

        [HttpPost]
        public ActionResult Save(LocationModel model)
        {
            // Either the Add or the Update privilege is enough; the request is refused only when
            // the user has neither.
            if (!CheckAuthorization((int)CommonPrivileges.BasicData_Location_Add) && !CheckAuthorization((int)CommonPrivileges.BasicData_Location_Update))
            {
                return View(UnAuthorized);
            }

            // The posted LocationCode must be one of the user's own locations, otherwise the save
            // is refused even when the privilege is held.
            if (!CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy).Any(code => code == model.LocationCode))
            {
                return View(UnAuthorized);
            }

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                LocationRepository LocationRepository = new LocationRepository(ConnectionString, CurrentLanguage);


                // The file name depends only on the location code, e.g. code 3 gives "3_Logo.png",
                // so a new save replaces the earlier logo of that location.
                model.LocationLogo = model.LocationCode + "_Logo.png";

                // The file is moved before the repository update, so an exception while moving
                // jumps to the catch below and no name is recorded.
                MomeLogoToFileAndClearTempImage(model.LocationLogo);

                LocationRepository.UpdateLocationLogo(model.LocationCode, model.LocationLogo);

                bool success;
                string message;

                // Success is read from the repository's OperationResult after the update; a value
                // of 0 or less is reported as a failed save.
                if (LocationRepository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success = success, message = message, Logo = model.LocationLogo });
            }
            catch (Exception e)
            {
                // The exception is logged and execution falls through to the general-error JSON
                // below, so the client never gets an exception page.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.EXCEPTION, "Save Location Logo");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Moves images from the current user's temp archive folder into the branch's location-logo
        /// folder under newLogo, then deletes each temp file. If the temp folder does not exist,
        /// nothing happens.
        /// </summary>
        private void MomeLogoToFileAndClearTempImage(string newLogo)
        {
            string tempArchiveServerPath = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
            if (Directory.Exists(tempArchiveServerPath))
            {
                DirectoryInfo TempArchiveFolder = new DirectoryInfo(tempArchiveServerPath);
                foreach (FileInfo file in TempArchiveFolder.GetFiles())
                {
                    string srcServerFile = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName + "/" + file.Name);

                    string folderPath = Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder ?? "");
                    // The logo folder is created on demand so the move or copy below has a target
                    // directory.
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }

                    // Every temp file targets this same destination name, so with several files in
                    // the folder each replaces the previous one and the last one processed
                    // remains.
                    string dstServerFile = Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder + newLogo);

                    // File.Move fails when the target already exists, so an existing logo is
                    // overwritten with Copy instead. After a move the source is gone, and the
                    // FileInfo.Delete that follows raises no error for a missing file.
                    if (!System.IO.File.Exists(dstServerFile))
                    {
                        System.IO.File.Move(srcServerFile, dstServerFile);
                    }
                    else
                    {
                        System.IO.File.Copy(srcServerFile, dstServerFile, true);
                    }

                    // Clear Temp Folder
                    file.Delete();
                }
            }
        }

        #endregion

        #region Views

        #region Selects

        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public JsonResult GetLocations()
        {
            LocationRepository repository = new LocationRepository(ConnectionString, CurrentLanguage);

            List<LocationModel> locations = repository.GetLocations();

            return Json(locations, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public JsonResult GetLocationsWithCodes()
        {
            LocationRepository repository = new LocationRepository(ConnectionString, CurrentLanguage);

            var locations = repository.GetLocationsWithCodes();

            return Json(locations, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Only the user's own locations are returned, as code and name; the browser cache keeps
        /// this list for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public JsonResult GetLocationsAccess()
        {
            List<int> LocationIDs = new List<int>();
            LocationIDs.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));

            LocationRepository repository = new LocationRepository(ConnectionString, CurrentLanguage);

            var locations = repository.GetLocationsAccess(LocationIDs, DropDownTextKinds.CodeAndName);

            return Json(locations, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #endregion

    }
}
