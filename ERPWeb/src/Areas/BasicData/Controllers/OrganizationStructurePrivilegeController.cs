/*
 * Manages which organization structure nodes and employees a security user holds privileges for.
 * Index lists security groups, and the tree read returns one level of nodes at a time, with the
 * nodes the user already holds checked. The employee read returns employees for a set of node IDs.
 * Save turns the checked node IDs into node codes and sends them, together with the employee rows,
 * to the basic-data API service in one combined model. The full node list is cached in TempData
 * between requests, so the tree levels and their hasChildren flags come from one fetch. Index, the
 * employee read and the ID lookup require privilege 1219, and Save requires 1220.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;
using Models.Common;

using Newtonsoft.Json;
using BLL.Common;
using BLL.Recruitment;
using Models.Recruitment;
using Kendo.Mvc.Extensions;
using Models.Payroll;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class OrganizationStructurePrivilegeController : BaseController
    {
        private readonly IApiBasicDataService _apiBasicDataService;
        public OrganizationStructurePrivilegeController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // Each construction of the controller overwrites the session's current menu code with
            // this fixed value.
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = 253.ToString();
        }

        [Audit]
        
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization(1219))
            {
                return View(UnAuthorized);
            }
            var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);

            ViewBag.Groups = securityGroupRepository.GetAll(CurrentUser.UserCode);
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "userEmployeesList", JsonDataType = typeof(List<OrgStructureUserEmployeeModel>))]
        [JsonFilter(Param = "orgStructureIdList", JsonDataType = typeof(List<int>))]
        public async Task<ActionResult> Save(List<OrgStructureUserEmployeeModel> userEmployeesList, List<int> orgStructureIdList, int? userCode)
        {
            if (!CommonHelper.CheckAuthorization(1220))
            {
                return View(UnAuthorized); 
            }
            try
            {
                // A null userCode becomes 0 here and in every record below. A null
                // userEmployeesList throws at this call, and the catch answers with the general
                // error.
                userEmployeesList.ForEach(p =>
                {
                    p.SecurityUserCode = userCode.GetValueOrDefault();
                });
                var clientTime = GetClientDateTime(DateTime.UtcNow);
                
                var getOrgStructure =(await _apiBasicDataService.GetOrganizationStructure()).Response;
                // The tree works in IDs but privileges are stored by code, so the selected IDs are
                // matched against the full structure list. For IDs [5, 7], the codes of the nodes
                // with those IDs are kept, IDs that match no node are dropped, and a node with no
                // ID is compared as 0.
                var orgStructureCodeList = getOrgStructure.Where(p => orgStructureIdList.Contains(p.OrganizationStructureId.GetValueOrDefault())).Select(p=>p.OrganizationStructureCode).ToList();
                
                // Each selected node gets one privilege row stamped with the same user, creator
                // and client time, in Gregorian and Hijri form.
                var privileges = new List<OrgStructureUserPrivilegeModel>();
                foreach (var orgStructureId in orgStructureCodeList)
                {
                    privileges.Add(new OrgStructureUserPrivilegeModel()
                    {
                        SecurityUserCode = userCode.GetValueOrDefault(),
                        OrganizationStructureCode = orgStructureId,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientTime,
                        CreationDateHijri = DateUtilities.ConvertDateToHijri(clientTime , 0)
                        
                    });
                }
                foreach (var employee in userEmployeesList)
                {
                    employee.SecurityUserCode = userCode.GetValueOrDefault();
                    employee.CreatedBy = CurrentUser.UserCode;
                    employee.CreationDate = clientTime;
                    employee.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientTime, 0);
                }

                // The employee list and the privilege list travel together in one outer model, so
                // the service receives both in a single call.
                var privilegeModel = new OrgStructureUserEmployeeModel
                {
                    OrgStructureUserEmployeeList = userEmployeesList,
                    OrgStructureUserPrivilegeList = privileges
                    
                };
                var response =await _apiBasicDataService.SaveOrganizationStructureUserPrivilege(privilegeModel);

                return response.IsSucceded
                    ? Json(new
                    {
                        success = true,
                        Message = ValidationMessageRes.SaveSuccess
                    })
                    : ResponseFailedMessage<OrganizationStructureRes>(response.Message,response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Organization Structure Privilege Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> OrganizationStructureEmployee_Read([DataSourceRequest] DataSourceRequest request, int? userId, List<int> organizationStructureIdz, bool treeIsSelected)
        {
            if (!CommonHelper.CheckAuthorization(1219))
            {
                return View(UnAuthorized);
            }
            // When the grid is loaded for a user without a tree selection, any IDs passed in are
            // replaced by the nodes that user already holds.
            if (!treeIsSelected && userId != null)
            {
                organizationStructureIdz = new List<int>();
                var privileges = (await _apiBasicDataService.GetOrganizationStructureIdz(userId.GetValueOrDefault())).Response;
                organizationStructureIdz.AddRange(privileges);
            }

            if (organizationStructureIdz != null && organizationStructureIdz.Count() > 0)
            {
                // Node IDs are sent as one comma-separated string, so [3, 8, 12] becomes "3,8,12".
                // An empty or null list skips the service and returns an empty grid.
                var ids = string.Join(",", organizationStructureIdz);

                var result = await _apiBasicDataService.GetOrganizationStructureUserEmployees(
                    userId.GetValueOrDefault(), ids,
                    CurrentCountry);

                var employeeList = result.Response;
                // A failed call returns the failure helper's message instead of rows.
                if (!result.IsSucceded) return ResponseFailedMessage<OrganizationCategoryRes>(result.Message,result.StatusCode);

                return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            else
            {
                var employeeList = new List<OrgStructureUserEmployeeModel>();
                return Json(employeeList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

        }

        public async Task<ActionResult> OrganizationStructureIdzForUser(int userId)
        {
            if (!CommonHelper.CheckAuthorization(1219))
            {
                return View(UnAuthorized);
            }
            var response =await _apiBasicDataService.GetOrganizationStructureIdz(userId);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }


        private IList<OrganizationStructureModel> organizationStructureList
        {
            // Peek keeps the cached list alive across requests. When nothing is cached, the getter
            // returns an empty list, which makes OrganizationStructure_Read fetch the structure.
            get => (IList<OrganizationStructureModel>)(TempData.Peek("organizationStructureList") ?? new List<OrganizationStructureModel>());
            set => TempData["organizationStructureList"] = value;
        }

        public async Task<ActionResult> OrganizationStructure_Read([DataSourceRequest] DataSourceRequest request, int? id, int? userId)
        {

            // A missing id asks for the top level, taken as the nodes whose ParentId equals 0.
            if (id == null)
                id = 0;
            var organizationStructureIdz = new List<int>();

            if (userId != null)
            {
                var privileges =await _apiBasicDataService.GetOrganizationStructureIdz(userId.GetValueOrDefault());
                organizationStructureIdz.AddRange(privileges.Response);
            }
            // The structure is fetched only while the cache is empty. An empty or null service
            // result leaves the getter returning an empty list, so the fetch repeats on the next
            // call.
            if (organizationStructureList.Count <= 0)
            {
                organizationStructureList = (await _apiBasicDataService.GetOrganizationStructure()).Response;
                
            }

          // Only the children of the requested parent are returned. Each child's hasChildren is
          // worked out from the full cached list, so the tree knows whether to offer expansion.
          // ModificationDate falls back to CreationDate, and the name follows the current
          // language. isChecked is true only when a userId was given and the node's ID, or 0 if it
          // has none, is among that user's privileged IDs.
          var getById =organizationStructureList.Where(p => p.ParentId == id)
                .Select(tree => new TreeViewFolderModel
                {
                    CreationDate = tree.Audit.CreationDate,
                    CreationDateHijri = tree.Audit.CreationDateHijri,
                    ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                    FolderName = CurrentLanguage == Languages.Arabic ? tree.Arabic_Name : tree.Name,
                    ModificationDateHijri = tree.Audit.ModificationDateHijri,
                    ParentID = tree.ParentId,
                    id = tree.OrganizationStructureId,
                    hasChildren = organizationStructureList.Any(x => x.ParentId == tree.OrganizationStructureId),
                    imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                    expanded = true,
                    isChecked = userId != null ? (organizationStructureIdz.Contains(tree.OrganizationStructureId != null ? tree.OrganizationStructureId.GetValueOrDefault() : 0) ? true : false) : false

                }).ToList();
          return Json(getById, JsonRequestBehavior.AllowGet);
        }
    }
}
