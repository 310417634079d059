/*
 * Shows and saves mapping data grouped by table code. Index loads every mapping resource once into
 * TempData, and GetMappingDataGridView filters that cached list for the chosen table code and
 * renders the table partial. MappingData_Read supplies the grid rows from the repository, and
 * SaveMappingData writes edited rows back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Kendo.Mvc.Extensions;
using Newtonsoft.Json;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class MappingController : BaseController
    {
        /// <summary>
        /// Peek reads without marking the entry for removal, so the cached list survives later
        /// requests. If the entry is absent, as before Index has run, an empty list comes back and
        /// the filters below match nothing.
        /// </summary>
        private List<MappingResourcesModel> MappingResourcesList
        {
            get => (List<MappingResourcesModel>) (TempData.Peek("MappingResourcesList")
                                                  ?? new List<MappingResourcesModel>());
            set => TempData["MappingResourcesList"] = value;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SecurityPrivileges.Resources))
            {
                return View(UnAuthorized);
            }
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var lstMappings = repo.GetAllMappingResources();
            MappingResourcesList = lstMappings;
            return View();
        }

        [HttpPost]
        public ActionResult GetMappingDataGridView(int srchMappingTableCode)
        {
            if (!CheckAuthorization((int)SecurityPrivileges.Resources))
            {
                return View(UnAuthorized);
            }
            var allMappings = MappingResourcesList;
            // Table code 2 also pulls in codes 3 and 4: a search for 2 returns rows whose
            // TableCode is 2, 3 or 4, while a search for 5 returns only code 5.
            allMappings = srchMappingTableCode == 2
                ? allMappings.Where(x => x.TableCode == 2 || x.TableCode == 3 || x.TableCode == 4).ToList()
                : allMappings.Where(x => x.TableCode == srchMappingTableCode).ToList();
            ViewBag.MappingResources = allMappings;
            return PartialView("_MappingTable", srchMappingTableCode);
        }

        public ActionResult MappingData_Read([DataSourceRequest] DataSourceRequest request, int srchMappingTableCode)
        {
            var repo = new MappingDataRepository(ConnectionString, CurrentLanguage);
            var mappingData = repo.GetMappingData(srchMappingTableCode);
            // ToDataSourceResult applies the grid's paging, sorting and filtering from the request
            // to the repository result on the server.
            return Json(mappingData.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [JsonFilter(Param = "mappingTablesList", JsonDataType = typeof(List<MappingDataModel>))]
        public ActionResult SaveMappingData(List<MappingDataModel> mappingTablesList, int srchMappingTableCode)
        {
            if (!CheckAuthorization((int)SecurityPrivileges.ResourcesSave))
            {
                return View(UnAuthorized);
            }
            bool success;
            string message;
            var mappingRepository = new MappingDataRepository(ConnectionString, CurrentLanguage);
            try
            {
                // The repository reports its outcome through OperationResult; a value above zero
                // counts as success, and zero or less gives the save-failed message.
                mappingRepository.SaveMappingData(mappingTablesList, srchMappingTableCode);
                if (mappingRepository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Mapping Data Error", false);
            }
            return Json(new { success, Message = message });
        }
    }
}
