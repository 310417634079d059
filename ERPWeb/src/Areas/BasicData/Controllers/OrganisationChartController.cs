/*
 * Serves the organization chart screen and its data. Index renders the page after a permission
 * check. GetOrganisationChart turns chart rows from the basic-data API service into display models
 * with names in the current language, employee image URLs and default colours.
 * OrganizationStructure_Read feeds a tree view one level at a time. Both data actions return JSON
 * that may be fetched with GET, and the constructor writes a menu code into the session before any
 * action runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.BasicData;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class OrganisationChartController : BaseController
    {
        private readonly IApiBasicDataService _apiBasicDataService;

        public OrganisationChartController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // This runs during construction, so the session value is set even when the later
            // permission check fails.
            System.Web.HttpContext.Current.Session[SessionKeyConst.CurrentMenuCode] = 252.ToString();
        }

        [Audit()]
        public ActionResult Index()
        {
            // Users who fail the permission check get the shared unauthorized view instead of the
            // page.
            if (!CommonHelper.CheckAuthorization(1217))
            {
                return View(CommonConstant.UnAuthorized);
            }

            return View();
        }

        /// <summary>
        /// The browser may reuse this JSON for up to 60 seconds for the same query string, so
        /// structure changes can take that long to show on a client.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetOrganisationChart(int organizationStructureId, int? groupId)
        {
            // Without a structure id or a group there is nothing to chart, so an empty array is
            // returned and the service is not called.
            if (organizationStructureId == 0 || groupId == null)
            {
                return Json(new List<OrganizationStructureModel>(), JsonRequestBehavior.AllowGet);
            }

            var response = await _apiBasicDataService.GetOrganizationStructureChart(organizationStructureId, groupId);
            // The chart needs the requested structure as its root, marked by ParentId 0. If no row
            // for that id already has ParentId 0, the first row with that id becomes the root. For
            // example, a request for structure 7 whose row has ParentId 3 gets ParentId 0, so the
            // chart starts at node 7 instead of hanging it under node 3.
            if (organizationStructureId != 0 && !response.Response.Any(p => p.OrganizationStructureId == organizationStructureId && p.ParentId == 0))
            {
                var main = response.Response.FirstOrDefault(p => p.OrganizationStructureId == organizationStructureId);
                if (main != null)
                {
                    main.ParentId = 0;
                }
            }

            var s = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage");

            var organizationStructureList = response.Response
                                 .Select(p =>
                                 {
                                     // Each employee has an image folder under the selected
                                     // branch's EmployeesImage folder. The guide is used as the
                                     // folder name, and the numeric code is used when the guide is
                                     // null or empty.
                                     var imagecode = !string.IsNullOrEmpty(p.EmployeeGuide) ? p.EmployeeGuide : p.EmployeeCode.ToString();
                                     var sourcePath = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage" + '/' + imagecode + '/' + "0.png";
                                     // Only 0.png is checked. When that file is missing on disk,
                                     // the shared anonymous picture is used, so every node gets an
                                     // image URL.
                                     var filePath = System.IO.File.Exists(Server.MapPath(sourcePath)) ? Url.Content(sourcePath) : Url.Content("~/Content/anymnousImage.png");
                                     // When ViewInOrgChart is 0 the node title is the full name,
                                     // otherwise the nickname, and each is in Arabic when the
                                     // current language is Arabic. Missing font and background
                                     // colours fall back to black and light cyan. HiringDate keeps
                                     // only the text before the first 'T' of its string form.
                                     var res = new OrganizationStructureModel
                                     {
                                         OrganizationStructureId = p.OrganizationStructureId ?? default,
                                         OrganizationStructureName = p.ViewInOrgChart == 0 ? CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name
                                                                                            : CurrentLanguage == Languages.Arabic ? p.Arabic_Nickname : p.Nickname,
                                         Nickname = CurrentLanguage == Languages.Arabic ? p.Arabic_Nickname : p.Nickname,
                                         ParentId = p.ParentId,
                                         Arabic_Nickname = p.Arabic_Nickname,
                                         UserImagePass = filePath,
                                         CategoryFontColor = p.CategoryFontColor ?? "Black",
                                         CategoryBackgroundColor = p.CategoryBackgroundColor ?? "#ddf3f5",
                                         EmployeeName = CurrentLanguage == Languages.Arabic ? p.EmployeNameAr : p.EmployeeName,
                                         CategoryFontSize = p.CategoryFontSize,
                                         ViewInOrgChart = p.ViewInOrgChart,
                                         Position = CurrentLanguage == Languages.Arabic ? p.PositionNameAr : p.PositionName,
                                         Section = CurrentLanguage == Languages.Arabic ? p.SectionNameAr : p.SectionName,
                                         HiringDate = p.HiringDate.ToString().Split('T')[0]
                                     };
                                     return res;
                                 })
                                 .ToList();

            return Json(organizationStructureList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This loads a Kendo tree view one level at a time. It returns the nodes whose ParentId
        /// equals id, each with its direct children in Childs. With a groupId the list comes from
        /// the group-filtered call; otherwise it comes from the full structure list, which is
        /// skipped when the response is null.
        /// </summary>
        public async Task<ActionResult> OrganizationStructure_Read([DataSourceRequest] DataSourceRequest request, int? id, int? groupId)
        {
            List<OrganizationStructureModel> organizationStructureList = new List<OrganizationStructureModel>();

            if (groupId.HasValue)
            {
                var response = await _apiBasicDataService.GetOrganizationStructureWithGroups(groupId.Value);
                organizationStructureList.AddRange(response.Response);
            }
            else
            {
                var response = await _apiBasicDataService.GetOrganizationStructure();
                if (response.Response != null)
                {
                    organizationStructureList.AddRange(response.Response);
                }
            }

            // A missing id means the first load of the tree, so it becomes 0 and the top-level
            // nodes with ParentId 0 are returned.
            if (!id.HasValue)
            {
                id = 0;
            }

            // Childs is filled from the whole list. For example, a root node that two rows point
            // to gets two Childs, and their own children are fetched by a later call with that
            // node's id.
            var model = organizationStructureList
                                .Where(p => p.ParentId == id)
                                .Select(tree => new TreeViewFolderModel
                                {
                                    Id = tree.OrganizationStructureId,
                                    ParentId = tree.ParentId,
                                    Name = CurrentLanguage == Languages.Arabic ? $"{tree.Arabic_Name} - {tree.Arabic_Nickname}" : $"{tree.Name} - {tree.Nickname}",
                                    Childs = organizationStructureList.Where(x => x.ParentId == tree.OrganizationStructureId).ToList(),
                                }).ToList();

            return Json(model, JsonRequestBehavior.AllowGet);
        }

    }
}
