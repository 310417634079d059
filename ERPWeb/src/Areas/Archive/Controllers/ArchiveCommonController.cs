/*
 * Serves lookup lists to archive screens as JSON: countries, cities of a country, user types,
 * security groups, users of a group, and the user ids in a privilege group. Each action calls the
 * archive company service and replaces a null Response with an empty list, so callers receive a
 * JSON array. The three parameterless lists are cached in the browser for 60 seconds; the three
 * that take a parameter are not.
 */
using BLL.Base;
using ERPWeb.Areas.Archive.Controllers;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Archive;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Threading.Tasks;
namespace ERPWeb.Areas.Archive.Controllers
{
    public class ArchiveCommonController : BaseController
    {
        private readonly IApiArchiveCompanyService _apiService;

        public ArchiveCommonController(IApiArchiveCompanyService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCountryList()
        {
            var result = await _apiService.GetCountryList();
            var model = result.Response ?? new List<CountryModel>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetCityList(int? countryCode)
        {
            // Without a country code, an empty city list is returned and the service is not
            // called.
            if (countryCode == null)
            {
                return Json(new List<CityModel>(), JsonRequestBehavior.AllowGet);
            }
            // GetValueOrDefault cannot fall back to 0 here, because the null case has already
            // returned.
            var result = await _apiService.GetCityList(countryCode.GetValueOrDefault());
            var model = result.Response ?? new List<CityModel>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetUserTypeAll()
        {
            var result = await _apiService.GetUserTypeAll();
            var model = result.Response ?? new List<UserTypeModel>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAllSecurityGroup()
        {
            var result = await _apiService.GetAllSecurityGroup();
            var model = result.Response ?? new List<SecurityGroupModel>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetSecurityUserByGroupCode(int securityGroupCode)
        {
            // Users are listed for the single security group given by securityGroupCode.
            var result = await _apiService.GetSecurityUserByGroupCode(securityGroupCode);
            var model = result.Response ?? new List<SecurityUserModel>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetPrivilegeGroupUserDetail(int privilegeGroupCode)
        {
            var result = await _apiService.GetPrivilegeGroupUserDetail(privilegeGroupCode);
            // This list holds plain integer codes, not user objects.
            var model = result.Response ?? new List<int>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }

}
