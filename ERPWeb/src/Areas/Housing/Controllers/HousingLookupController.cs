/*
 * Exposes housing lookup lists (housing types, buildings, staff rooms and room types) as JSON for
 * GET requests, each read straight from the lookup service. Every action is cached in the browser
 * for 60 seconds, so a browser reuses its copy for that long and lookup changes can take up to a
 * minute to show there.
 */
using BLL.Housing.Services;
using ERPWeb.Controllers;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Base;
using Models.Housing;

namespace ERPWeb.Areas.Housing.Controllers
{
    public class HousingLookupController : BaseController
    {
        private readonly IHousingLookupService _lookupService;


        public HousingLookupController(IHousingLookupService lookupService)
        {
            _lookupService = lookupService;
        }

        /// <summary>
        /// Client location means only the browser caches the response; the server keeps no cached
        /// copy.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetHousingTypes()
        {
            var data = _lookupService.GetHousingTypes();
            // AllowGet is required because MVC's Json result rejects GET requests by default.
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetHousingTypesWithCode()
        {
            var data = _lookupService.GetHousingTypesWithCodes();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetHousingBuildingsWithCode()
        {
            var data = _lookupService.GetHousingBuildingsWithCodes();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetHousingBuildings()
        {
            var data = _lookupService.GetHousingBuildings();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists the rooms of one building by passing the building code with a null room number;
        /// the housing controller does the opposite and looks rooms up by number alone.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetStaffRooms(string buildingCode)
        {
            var data = _lookupService.GetStaffRooms(buildingCode, null);
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetStaffRoomsWithCode()
        {
            var data = _lookupService.GetStaffRoomsWithCode();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetStaffRoomsTypesWithCode()
        {
            var data = _lookupService.GetStaffRoomsTypesWithCode();
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
