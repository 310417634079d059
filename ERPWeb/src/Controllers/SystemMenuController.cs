/*
 * Serves the MVC actions that maintain system menu entries and their security privileges,
 * returning views, Kendo grid data and JSON built from AppModuleRepository, SystemMenuRepository
 * and SecurityRepository. Every save first checks the add or edit privilege through
 * CheckAuthorization. It then writes to the database through a repository and appends matching SQL
 * text to a per-year script file under DBScript in the application base directory. When a menu is
 * added, the script writer reloads the menu and picks an ID range from its first app module. It
 * then generates default privileges, optional action-filter rows, API endpoint rows, request-type
 * and email-template rows, and enum member lines. Each action creates its own repositories with
 * ConnectionString and CurrentLanguage, so the only thing shared between calls is the script files
 * on disk.
 */
using BLL.Common;
using BLL.Logging;
using DAL.Base45;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Common;
using Models.ERP;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using EASendMail;
using LogInterface = BLL.Base.LogInterface;
using ValidationMessageRes = Models.Base.Resources.ValidationMessageRes;
using SystemMenuRes = Models.Common.Resources.SystemMenuRes;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// ConnectionString, CurrentLanguage, CurrentUser, CheckAuthorization, UnAuthorized and
    /// GetModelError are used without being declared here, so they come through BaseController; the
    /// actions keep no fields of their own.
    /// </summary>
    public class SystemMenuController : BaseController
    {
        /// <summary>
        /// The landing page needs both the ViewWorkflowHR privilege and the current user's
        /// IsDALTATO flag; failing either returns the UnAuthorized view. Only licensed app modules
        /// go into ViewBag, unlike the Save form, which lists every module.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {

            if (!CheckAuthorization((int)CommonPrivileges.ViewWorkflowHR) || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }
            var AppModules = new AppModuleRepository(ConnectionString, CurrentLanguage).GetLicensedAppModules();

            ViewBag.AppModules = AppModules;

            return View();
        }

        /// <summary>
        /// Grid read handler for the menus of one app module. The result passes through
        /// ToDataSourceResult, so the grid's paging, sorting and filtering in request are applied
        /// to the list the repository returns.
        /// </summary>
        public ActionResult SystemMenu_Read([DataSourceRequest] DataSourceRequest request, int appModuleCode)
        {
            // The repository takes a list of module codes, so the single code is wrapped. The
            // second argument is null because no extra menu codes are added here, unlike
            // GetSystemMenuByAppModuel, which adds Homepage for GeneralLedger.
            List<int> appModuleLst = new List<int>();
            appModuleLst.Add(appModuleCode);
            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            // AllowGet is required because the grid may issue the read as a GET, and MVC refuses
            // JSON on GET without it.
            return Json(systemMenuRepository.GetSystemMenuByModuelDetails(appModuleLst, null).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #region save 
        /// <summary>
        /// Shows the add/edit form. The presence of id alone decides both the privilege that is
        /// checked and whether an existing menu is loaded.
        /// </summary>
        public ActionResult Save(int? id)
        {
            // Editing needs EditSystemMenu and adding needs AddSystemMenu. The POST overload
            // applies the same rule using model.SystemMenuCode, so both halves of the form agree.
            CommonPrivileges priviege = id.HasValue ? CommonPrivileges.EditSystemMenu : CommonPrivileges.AddSystemMenu;
            if (!CheckAuthorization((int)priviege))
            {
                return View(UnAuthorized);
            }
            // GetAll, not GetLicensedAppModules, so a menu can be linked to modules that are not
            // licensed.
            var AppModules = new AppModuleRepository(ConnectionString, CurrentLanguage).GetAll();

            ViewBag.AppModules = AppModules;

            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            SystemMenuModel model;
            if (id.HasValue)
            {
                model = systemMenuRepository.GetById(id.Value);
            }
            else
            {
                // A new model starts with AddSecurityPrivilege set, so saving a new menu generates
                // default privileges unless that flag is cleared before posting.
                model = new SystemMenuModel();
                model.AddSecurityPrivilege = true;
            }
            // Ajax requests get the partial view for embedding in a dialog or panel; a direct
            // navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// Saves a posted menu and returns JSON with flag and msg. An unauthorized call still
        /// returns a view rather than JSON, so client code must cope with both shapes.
        /// </summary>
        [HttpPost]
        public ActionResult Save(SystemMenuModel model)
        {
            CommonPrivileges priviege = model.SystemMenuCode.HasValue ? CommonPrivileges.EditSystemMenu : CommonPrivileges.AddSystemMenu;
            if (!CheckAuthorization((int)priviege))
            {
                return View(UnAuthorized);
            }
            // Validation errors come back as flag=false with the text from GetModelError, before
            // any repository is created.
            if (!ModelState.IsValid)
            {
                return Json(new { flag = false, msg = GetModelError() });
            }
            try
            {
                SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);

                if (model.SystemMenuCode.HasValue)//update
                {
                    // Edit happens before the script is written, so the script reflects the model
                    // as posted, not a reloaded copy.
                    systemMenuRepository.Edit(model);
                    CreateAndUpdateScriptSystemMenuModelText(model, false);
                }
                else//add
                {
                    // Add returns the new code. Storing it on the model is required because the
                    // script writer puts model.SystemMenuCode into the INSERT text and reloads the
                    // menu by that code; without it both would see null.
                    var systemMenuCode = systemMenuRepository.Add(model);
                    model.SystemMenuCode = systemMenuCode;
                    CreateAndUpdateScriptSystemMenuModelText(model, true);
                }
                bool f;
                string msg;
                // OperationResult is read only after the script was appended, so the script text
                // is written even when the repository reports zero and the user sees SaveFailed.
                if (systemMenuRepository.OperationResult > 0)
                {
                    f = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    f = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new { flag = f, msg });
            }
            catch (Exception ex)
            {
                // Any exception, including one from writing the script file after the database
                // change has already gone through, is logged and answered with GeneralError below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save System Menu Error");

            }

            return Json(new { flag = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Appends SQL text for a menu save to a per-year file. On update it writes an UPDATE and
        /// re-creates the module links. On add it writes the menu and module INSERTs. If
        /// AddSecurityPrivilege is set, it also writes default privileges, either the standard set
        /// or the signature set chosen by IsSignatureMenu. Several database lookups feed the
        /// generated IDs, so the script is only meaningful against the same database state.
        /// </summary>
        private void CreateAndUpdateScriptSystemMenuModelText(SystemMenuModel model, bool isAdd)
        {

            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);

            // The full path is AppDomain.CurrentDomain.BaseDirectory plus this prefix, the current
            // year and ".txt", so each new year starts a new file. File.CreateText does not create
            // folders, so the DBScript directory must already exist.
            var AreaName = @"\DBScript\CreatAndUpdataScriptSystemMenu";
            StreamWriter sw;

            var dbScriptFilePath = AreaName + DateTime.Now.Year + @".txt";
            // A missing file is created; an existing one is opened with append set to true, so
            // earlier scripts are kept and new blocks go at the end.
            if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + dbScriptFilePath))
            {
                sw = System.IO.File.CreateText(AppDomain.CurrentDomain.BaseDirectory + dbScriptFilePath);
            }
            else
            {
                sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + dbScriptFilePath, true);
            }
            // The finally block disposes the writer on every exit, including the early returns in
            // the module switches and any exception thrown while building the text.
            try
            {

            // These become the 1/0 literals written into the bit columns; only an explicit false
            // yields 0.
            var showInPrivilegePage = model.ShowInPrivilegePage != false ? 1 : 0;
            var isVisible = model.IsVisible != false ? 1 : 0;
            var imageUrl = model.ImageURL;

            model.ImageURL = imageUrl;
            if (isAdd)
            {
                // A missing parent is written as the bare word null so the SQL receives NULL
                // instead of a quoted string; a value such as 12 is written unquoted as 12.
                var parentId = model.ParentID != null ? Convert.ToString(model.ParentID) : "null";

                // Each add or update block is framed by Start and End marker lines carrying the
                // current date in yyyy-MM-dd form, which separates entries in the appended file.
                sw.Write("\r\n--------------------------Start " + DateTime.Now.Date.ToString("yyyy-MM-dd") + "-----------------------------");
                // Creat Menu syntax
                sw.Write("\r\n\r\n\r\nINSERT [dbo].[SystemMenu] ([SystemMenuCode], [Name], [Arabic_Name], [ParentID], [ControllerName], [ActionName], [ImageURL], [HTTPMethod], [Sequence], [IsVisible], [ShowInPrivilegePage])\r\nVALUES(" + model.SystemMenuCode + @",N'" + model.Name + @"',N'" + model.Arabic_Name + @"'," + parentId + @",N'" + model.ControllerName + @"',N'" + model.ActionName + @"','" + imageUrl + @"',N'" + model.HTTPMethod + "'," + model.Sequence + "," + isVisible + "," + showInPrivilegePage + ")\r\nGo\r\n\r\n");
                // creat SystemMenuModule syntax
                foreach (var systemMenuModule in model.SystemMenuModules)
                {
                    // The repository is called with the module item's own SystemMenuCode, while
                    // the INSERT text uses model.SystemMenuCode, which on this path holds the code
                    // just returned by Add.
                    systemMenuRepository.SystemMenuModuleCode(systemMenuModule.SystemMenuCode, systemMenuModule.AppModuleCode);
                    sw.Write("INSERT[dbo].[SystemMenuModule]( [SystemMenuCode], [AppModuleCode])" + @" VALUES(" + model.SystemMenuCode + @"," + systemMenuModule.AppModuleCode + ")" + "\r\nGo\r\n");
                }
                #region Creat Default SecurityPrivilege And SecurityPrivilegeActions Syntax

                // Standard privilege generation. This condition and the signature branch further
                // down cannot both be true, because one needs IsSignatureMenu false and the other
                // needs it true.
                if (model.AddSecurityPrivilege && model.IsSignatureMenu == false)
                {
                    // The menu is read back from the database so that names and module links come
                    // from the saved row. The new code stored on the model by the POST action is
                    // what makes this lookup find it.
                    var mneuModel = systemMenuRepository.GetById(model.SystemMenuCode.GetValueOrDefault());
                    // Only the first linked module decides the ID range and area name. A menu with
                    // no modules gives 0, which no case matches, so the default branch ends the
                    // method.
                    var appModule = mneuModel.SystemMenuModules.Select(p => p.AppModuleCode).FirstOrDefault();
                    int minId = 0;
                    int maxId = 0;
                    // Each module maps to a minId..maxId window passed to GetNewPrivilegeId. For
                    // example, Attendance uses 2003..3000. SelfServices and AccountServices share
                    // 15005..16000, and CompenstionAndBenefit and Dashboard share 9002..10000.
                    switch (appModule)
                    {
                        case (int)AppModules.SelfServices:
                        case (int)AppModules.AccountServices:
                            minId = 15005;
                            maxId = 16000;
                            break;
                        case (int)AppModules.Attendance:
                            minId = 2003;
                            maxId = 3000;
                            break;
                        case (int)AppModules.CompenstionAndBenefit:
                            minId = 9002;
                            maxId = 10000;
                            break;
                        case (int)AppModules.EvaluationAndAppraisal:
                            minId = 5002;
                            maxId = 6000;
                            break;
                        case (int)AppModules.HRDevelopment:
                            minId = 7002;
                            maxId = 8000;
                            break;
                        case (int)AppModules.OrganizationStructure:
                            minId = 1000;
                            maxId = 2000;
                            break;
                        case (int)AppModules.OrganizationalDevelopment:
                            minId = 8002;
                            maxId = 9000;
                            break;
                        case (int)AppModules.ERP:
                            minId = 26002;
                            maxId = 27000;
                            break;
                        case (int)AppModules.PayrollManagementSystem:
                            minId = 11002;
                            maxId = 12000;
                            break;
                        case (int)AppModules.Budget:
                            minId = 12012;
                            maxId = 13000;
                            break;
                        case (int)AppModules.HRIntegration:
                            minId = 13013;
                            maxId = 14000;
                            break;
                        case (int)AppModules.RecruitmentAndSelection:
                            minId = 14010;
                            maxId = 15000;
                            break;
                        case (int)AppModules.WFAcademic:
                            minId = 16005;
                            maxId = 17000;
                            break;
                        case (int)AppModules.Dashboard:
                            minId = 9002;
                            maxId = 10000;
                            break;
                        case (int)AppModules.DhrRequestApp:
                            minId = 17005;
                            maxId = 18000;
                            break;
                        case (int)AppModules.BudgetEvaluate:
                            minId = 22000;
                            maxId = 23000;
                            break;
                        case (int)AppModules.GeneralLedger:
                            minId = 23000;
                            maxId = 24000;
                            break;
                        case (int)AppModules.Training:
                            minId = 24000;
                            maxId = 25000;
                            break;
                        case (int)AppModules.Personal:
                            minId = 4000;
                            maxId = 5000;
                            break;
                        // A module with no range stops here. The Start marker, menu INSERT and
                        // module INSERTs are already in the file, but no privilege text and no End
                        // marker follow.
                        default:
                            sw.Close();
                            return;
                    }
                    // The first privilege ID for this menu. Later privileges take consecutive
                    // values from it, because id is incremented once per generated entry.
                    int id = systemMenuRepository.GetNewPrivilegeId(minId, maxId);
                    // The starting ID for action rows. It advances in step with id, so if the
                    // start is A, the action made for loop entry i gets A+i.
                    int securityPrivilegeActionId = systemMenuRepository.GetNewSecurityPrivilegeActionsId();

                    // securityPrivilegList is saved to the database and scripted. enumlist feeds
                    // only the enum text lines. SecurityPrivilegeActionList is only scripted.
                    List<SecurityPrivilegeModel> securityPrivilegList = new List<SecurityPrivilegeModel>();
                    List<SecurityPrivilegeModel> enumlist = new List<SecurityPrivilegeModel>();
                    List<SecurityPrivilegeActionModel> SecurityPrivilegeActionList = new List<SecurityPrivilegeActionModel>();
                    #region GenerateApiEndPoint
                    // Starting IDs for endpoint rows and their detail rows. Both are incremented
                    // once per generated endpoint, so endpoint k pairs with detail k.
                    int securityPrivilegeEndPointId = systemMenuRepository.GetMaxSecurityPrivEndPointId();
                    int securityPrivilegeEndPointDetailId = systemMenuRepository.GetSecurityPrivEndPointsDetailId();
                    List<SecurityPrivilegeEndPointsModel> endPointsList = new List<SecurityPrivilegeEndPointsModel>();
                    List<SecurityPrivilegeEndPointsDetailsModel> endPointsDetailsList = new List<SecurityPrivilegeEndPointsDetailsModel>();
                    #endregion GenerateApiEndPoint
                    // A menu without a controller gets one type-1 privilege with the menu's own
                    // names. No actions, endpoints or enum lines are produced for it.
                    if (string.IsNullOrEmpty(model.ControllerName))
                    {
                        var xSecurityPrivilege = new SecurityPrivilegeModel
                        {
                            ID = id,
                            DescriptionAR = mneuModel.Arabic_Name,
                            DescriptionEN = mneuModel.Name,
                            SystemMenuCode = model.SystemMenuCode.GetValueOrDefault(),
                            PrivilegeType = 1,
                        };
                        securityPrivilegList.Add(xSecurityPrivilege);
                    }
                    else
                    {
                        // Builds the standard set in order: Index, View, Add, Edit, Delete, Save.
                        // If id starts at N, they get IDs N through N+5. The endpoint step below
                        // relies on this order.
                        for (int i = 0; i < 6; i++)
                        {
                            // The first entry, Index, is type 1 and carries the bare menu names.
                            // Every other entry is type 2 and gets a verb prefix.
                            int privilegeType = i == 0 ? 1 : 2;
                            string ENdesc = null;
                            string ARdesc = null;
                            string actionName = null;
                            int actionType = 0;
                            string httpMethod = null;
                            // The number of '/' characters decides which Split segment is the
                            // controller. "/Attendance/Vacation" has two, splits to "",
                            // "Attendance", "Vacation" and uses index 2. "/Vacation" has one and
                            // uses index 1.
                            var strCount = model.ControllerName.Count(f => f == '/');
                            switch (i)
                            {

                                // Index leaves ENdesc and ARdesc null, because the index entry's
                                // descriptions are the menu names themselves.
                                case 0: //index
                                    actionName = "Index";
                                    actionType = 0;
                                    httpMethod = "get";
                                    break;


                                case 1: //read
                                    ENdesc = "View";
                                    ARdesc = "عرض";
                                    // For "/Attendance/Vacation" this yields "Vacation_Read", the
                                    // grid read action name of that controller.
                                    actionName = strCount > 1 ? model.ControllerName.Split('/')[2] + "_Read" : model.ControllerName.Split('/')[1] + "_Read";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                                // Add and Edit both point at the Save action with HTTP GET; only
                                // actionType (1 or 2) tells the two rows apart.
                                case 2://add
                                    ENdesc = "Add";
                                    ARdesc = "إضافة";
                                    actionName = "Save";
                                    actionType = 1;
                                    httpMethod = "get";
                                    break;
                                case 3://edit
                                    ENdesc = "Edit";
                                    ARdesc = "تعديل";
                                    actionName = "Save";
                                    actionType = 2;
                                    httpMethod = "get";
                                    break;
                                case 4://delete
                                    ENdesc = "Delete";
                                    ARdesc = "حذف";
                                    actionName = "Delete";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                                case 5://save
                                    ENdesc = "Save";
                                    ARdesc = "حفظ";
                                    actionName = "Save";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                                case 6://cancel
                                    ENdesc = "Cancel";
                                    ARdesc = "الغاء";
                                    actionName = "Cancel";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                            }
                            // For a menu named "Vacation Requests", the View entry gets
                            // DescriptionEN "View Vacation Requests"; the Arabic description is
                            // built the same way from the Arabic verb and Arabic_Name.
                            var securityPrivilege = new SecurityPrivilegeModel
                            {
                                ID = id,
                                DescriptionAR = i == 0 ? mneuModel.Arabic_Name : ARdesc + " " + mneuModel.Arabic_Name,
                                DescriptionEN = i == 0 ? mneuModel.Name : ENdesc + " " + mneuModel.Name,
                                SystemMenuCode = model.SystemMenuCode.GetValueOrDefault(),
                                PrivilegeType = Convert.ToByte(privilegeType),
                            };
                            #region AddEnum
                            // Only type-2 entries produce an enum line. Its name is the first
                            // whitespace-separated word of the menu name plus the English verb, so
                            // "Vacation Requests" with "Edit" becomes "VacationEdit".
                            if (privilegeType > 1)
                            {
                                var menuArr = mneuModel.Name.Split();
                                var enumValue = new SecurityPrivilegeModel
                                {
                                    ID = id,
                                    DescriptionEN = menuArr[0] + ENdesc,
                                };
                                enumlist.Add(enumValue);
                            }
                            #endregion AddEnum
                            #region AddSecurityPrivilegeActions
                            // Action rows are built only when this flag is set. They end up in the
                            // script only, under a comment that says they were not added to the
                            // database.
                            if (model.AddDALTATOAuthorizationActionFilterBefore)
                            {
                                string areaName = "";
                                // The area name comes from the first module. Modules not listed
                                // get an empty string, which is written as N''.
                                switch (appModule)
                                {
                                    case (int)AppModules.SelfServices:
                                        areaName = "WorkFlow";
                                        break;
                                    case (int)AppModules.EvaluationAndAppraisal:
                                        areaName = "Recruitment";
                                        break;
                                    case (int)AppModules.ERP:
                                        areaName = "PMS";
                                        break;
                                    case (int)AppModules.Budget:
                                        areaName = "Budget";
                                        break;
                                    case (int)AppModules.HRIntegration:
                                        areaName = "Attendance";
                                        break;
                                    case (int)AppModules.RecruitmentAndSelection:
                                    case (int)AppModules.BudgetEvaluate:
                                        areaName = "Inventory";
                                        break;
                                    case (int)AppModules.Dashboard:
                                        areaName = "Archive";
                                        break;
                                    case (int)AppModules.AccountServices:
                                        areaName = "WFAcademic";
                                        break;
                                    case (int)AppModules.GeneralLedger:
                                        areaName = "GenerlLedger";
                                        break;
                                    case (int)AppModules.Training:
                                        areaName = "Training";
                                        break;
                                    case (int)AppModules.Personal:
                                        areaName = "Personal";
                                        break;

                                    default:
                                        areaName = "";
                                        break;
                                }

                                // The controller segment follows the same '/' rule as the Read
                                // action name above. SecurityPrivilegeID ties the row to the
                                // privilege built in this same iteration.
                                var securityPrivilegeActions = new SecurityPrivilegeActionModel
                                {
                                    ID = securityPrivilegeActionId,
                                    AreaName = areaName,
                                    ControllerName = strCount > 1 ? model.ControllerName.Split('/')[2] : model.ControllerName.Split('/')[1],
                                    ActionName = actionName,
                                    ActionType = actionType,
                                    HTTPMethod = httpMethod,
                                    SecurityPrivilegeID = id
                                };
                                SecurityPrivilegeActionList.Add(securityPrivilegeActions);
                            }

                            #endregion AddSecurityPrivilegeActions
                            // Both counters advance on every iteration, even when no action row
                            // was created, so privilege and action IDs stay aligned by position.
                            securityPrivilegList.Add(securityPrivilege);
                            id++;
                            securityPrivilegeActionId++;
                        }
                        #region AddEndPointsDetails
                        // API endpoints are generated only for menus that are neither request nor
                        // signature menus, and only when AddEndPointAndEndPointDetail is set.
                        if (!model.IsRequestMenu && !model.IsSignatureMenu)
                            if (model.AddEndPointAndEndPointDetail)
                                for (int i = 1; i < 6; i++)
                                {
                                    string ApiName = null;
                                    string httpMethod = null;
                                    int securityPrivilegeId = 0;
                                    var strCount = model.ControllerName.Count(f => f == '/');
                                    switch (i)
                                    {

                                        case 1: //search
                                            // For "/Attendance/Vacation" the API name is
                                            // "GetVacationSearch". It is linked to
                                            // securityPrivilegList[1], the View privilege.
                                            ApiName = "Get" + (strCount > 1 ? model.ControllerName.Split('/')[2] : model.ControllerName.Split('/')[1]) + "Search";
                                            httpMethod = "post";
                                            securityPrivilegeId = securityPrivilegList[1].ID;
                                            break;


                                        case 2://put
                                            ApiName = "Put";
                                            httpMethod = "Put";
                                            // Put and post both link to the last entry, the Save
                                            // privilege (N+5 when the first ID is N).
                                            securityPrivilegeId = securityPrivilegList.Last().ID;
                                            break;
                                        case 3://post
                                            ApiName = "post";
                                            httpMethod = "post";
                                            securityPrivilegeId = securityPrivilegList.Last().ID;
                                            break;
                                        case 4://delete
                                            ApiName = "Delete";
                                            httpMethod = "Delete";
                                            // Links to the entry whose ID is one below the last,
                                            // N+4, which is the Delete privilege. If no such ID
                                            // exists, FirstOrDefault gives 0.
                                            securityPrivilegeId = securityPrivilegList.Where(p => p.ID == securityPrivilegList.Last().ID - 1).Select(p => p.ID).FirstOrDefault();
                                            break;
                                        case 5://get
                                            ApiName = "Get";
                                            httpMethod = "Get";
                                            // Two below the last is N+3, the Edit privilege in the
                                            // six-entry order.
                                            securityPrivilegeId = securityPrivilegList.Where(p => p.ID == securityPrivilegList.Last().ID - 2).Select(p => p.ID).FirstOrDefault();
                                            break;


                                    }
                                    // AreaName is left empty here, and the script writes NULL for
                                    // both ApiName and AreaName regardless of these properties.
                                    var endPoint = new SecurityPrivilegeEndPointsModel
                                    {
                                        Id = securityPrivilegeEndPointId,
                                        AreaName = "",
                                        ControllerName = strCount > 1 ? model.ControllerName.Split('/')[2] : model.ControllerName.Split('/')[1],
                                        ActionName = ApiName,
                                        HTTPMethod = httpMethod,
                                    };
                                    endPointsList.Add(endPoint);
                                    // Each detail row joins the endpoint created in this iteration
                                    // to the chosen privilege ID.
                                    var endPointsDetail = new SecurityPrivilegeEndPointsDetailsModel
                                    {
                                        Id = securityPrivilegeEndPointDetailId,
                                        SecurityPrivilegeEndPointId = securityPrivilegeEndPointId,
                                        SecurityPrivilegeId = securityPrivilegeId,
                                    };
                                    endPointsDetailsList.Add(endPointsDetail);
                                    securityPrivilegeEndPointId++;
                                    securityPrivilegeEndPointDetailId++;
                                }
                        #endregion AddEndPointsDetails
                    }

                    // This is the only place in this method where generated privileges are stored
                    // in the database. All script text after it, including actions, endpoints,
                    // request types and enum lines, is written only when the repository reports a
                    // positive result.
                    var flag = systemMenuRepository.SaveSecurityPrivilege(securityPrivilegList);
                    if (flag > 0)
                    {
                        foreach (var item in securityPrivilegList)
                        {
                            sw.Write("\r\nINSERT[dbo].[SecurityPrivilege]([ID], [DescriptionAR], [DescriptionEN], [SystemMenuCode], [PrivilegeType]) VALUES(" + item.ID + @",N'" + item.DescriptionAR + @"',N'" + item.DescriptionEN + @"'," + item.SystemMenuCode + "," + item.PrivilegeType + ")\r\n");
                        }
                        // A single Go follows the whole batch of privilege INSERTs, so they run as
                        // one batch when the script is executed.
                        sw.Write("Go\r\n");
                        // Action rows are written only as script text, labelled as not added to
                        // the database.
                        if (model.AddDALTATOAuthorizationActionFilterBefore && SecurityPrivilegeActionList.Count > 0)
                        {
                            sw.Write("\r\n-- DALTATOAuthorizationActionFilterBefore (script only not added in db Check it and run if you want) \r\n");
                            foreach (var item in SecurityPrivilegeActionList)
                            {
                                sw.Write("\r\nINSERT [dbo].[SecurityPrivilegeActions] ([ID], [AreaName], [ControllerName], [ActionName], [ActionType], [HTTPMethod], [SecurityPrivilegeID]) VALUES(" + item.ID + @",N'" + item.AreaName + @"',N'" + item.ControllerName + @"',N'" + item.ActionName + @"'," + item.ActionType + @",N'" + item.HTTPMethod + @"'," + item.SecurityPrivilegeID + ")\r\n");
                            }

                        }
                        // Endpoint and detail rows are written only when both lists are non-empty.
                        // Both lists stay empty when the menu has no controller or is a request or
                        // signature menu.
                        if (model.AddEndPointAndEndPointDetail && endPointsList.Count > 0 && endPointsDetailsList.Count > 0)
                        {
                            sw.Write("\r\n-- Api security privilege End Point (script only not added in db Check it and run if you want) \r\n");
                            foreach (var item in endPointsList)
                            {
                                // Every endpoint INSERT is followed by its own Go, unlike the
                                // privilege INSERTs above.
                                sw.Write("\r\nINSERT [dbo].[SecurityPrivilegeEndPoints] ([Id], [ApiName], [AreaName], [ControllerName], [ActionName], [HTTPMethod]) VALUES(" + item.Id + @",NULL, NULL,N'" + item.ControllerName + @"',N'" + item.ActionName + @"',N'" + item.HTTPMethod + "')\r\nGo");

                            }

                            sw.Write("\r\n-- Api security privilege End Point Detail (script only not added in db Check it and run if you want) \r\n");
                            foreach (var item in endPointsDetailsList)
                            {
                                sw.Write("\r\nINSERT [dbo].[SecurityPrivilegeEndPointsDetails] ([Id], [SecurityPrivilegeEndPointId], [SecurityPrivilegeId], [RequestTypeId]) VALUES(" + item.Id + "," + item.SecurityPrivilegeEndPointId + "," + item.SecurityPrivilegeId + ", NULL)\r\nGo");

                            }
                        }
                        #region AddRequestType
                        // Request menus also get script text for a new request type and four email
                        // template types with matching templates. None of this is inserted into
                        // the database here.
                        if (model.IsRequestMenu)
                        {
                            //AddRequestType
                            var requestTypeCode = DapperDataLayer.Query<int>(ConnectionString, "SELECT ISNULL(MAX(RequestTypeId), 0) FROM WF_RequestType").FirstOrDefault();
                            // MAX(RequestTypeId) falls back to 0 through ISNULL, so an empty table
                            // gives 1 and a table whose highest ID is 40 gives 41. The value is
                            // read, not reserved, so two saves before either script is run would
                            // produce the same ID.
                            requestTypeCode++;
                            // Starting codes for email template types and templates. Each advances
                            // by one per generated pair.
                            var emailTemplateTypeCode = systemMenuRepository.GetNewEmailTemplateTypeCode();
                            var emailTemplateCode = systemMenuRepository.GetNewEmailTemplateCode();
                            //AddEmailTemplateType
                            SystemMenus workRequest = SystemMenus.RequestTypes;
                            sw.Write("\r\n-- RequestType sqript run it if you want ( by default not Automatic run )\r\n");
                            // CategoryCode is 2 when the menu's parent is the RequestTypes menu
                            // and 1 otherwise. RequestTypeGroupCode comes from the model, and the
                            // sender settings and remaining flag columns are fixed literals.
                            sw.Write("\r\nINSERT[dbo].[WF_RequestType]([RequestTypeId], [RequestTypeName], [RequestTypeNameEn], [IsEditable], [SenderUserName], [SenderFrom], [SenderPassword], [SenderHostName], [SenderPort], [SenderName], [SubmitBeforRequestDate], [SubmitAfterRequestDate], [IsUsed], [CanDelegation], [DisplayUserName], [HaveAttachment],[WorkedByDefaultContract],[CategoryCode],[RequestTypeGroupCode], [IsApi], [IsMasterRequest]) VALUES(" + requestTypeCode + @",N'" + model.Arabic_Name + @"',N'" + model.Name + "',0,N'sender@mail.example',N'sender@mail.example',N'1',N'smtp.sendgrid.net'," + 587 + @",N'DALTATO',NULL,NULL,1,1,0,0,0," + (model.ParentID == (int)workRequest ? 2 : 1) + "," + model.RequestTypeGroupCode + @",1," + 1 + ")" + "\r\nGo");
                            //Add template
                            sw.Write("\r\n-- EmailTemplateType sqript run it if you want ( by default not Automatic run )\r\n");
                            var lstEmailTemplateTypeModel = new List<EmailTemplateTypeModel>();
                            var lstEmailTemplateModel = new List<EmailTemplateModel>();
                            // Four iterations produce the Sending, Accept, Refuse and Cancel
                            // variants.
                            for (int i = 1; i < 5; i++)
                            {
                                string ENdesc = null;
                                string ARdesc = null;
                                switch (i)
                                {

                                    case 1:
                                        ENdesc = "Sending";
                                        ARdesc = "ارسال";
                                        break;


                                    case 2:
                                        ENdesc = "Accept";
                                        ARdesc = "الموافقة على";
                                        break;
                                    case 3:
                                        ENdesc = "Refuse";
                                        ARdesc = "رفض";
                                        break;
                                    case 4:
                                        ENdesc = "Cancel";
                                        ARdesc = "الغاء";
                                        break;
                                }
                                // The English name is the menu name followed by the verb, and the
                                // Arabic name is the Arabic verb followed by the Arabic menu name.
                                // AppModuleCode is the module that chose the ID range.
                                var emailTemplateType = new EmailTemplateTypeModel
                                {
                                    EmailTemplateTypeCode = emailTemplateTypeCode,
                                    Name = mneuModel.Name + " " + ENdesc,
                                    Arabic_Name = ARdesc + " " + mneuModel.Arabic_Name,
                                    IsEditable = false,
                                    AppModuleCode = appModule,
                                };
                                lstEmailTemplateTypeModel.Add(emailTemplateType);
                                //Add EmailTemplate
                                var emailTemplate = new EmailTemplateModel
                                {
                                    EmailTemplateCode = emailTemplateCode,
                                    Name = mneuModel.Name + " " + ENdesc,
                                    Arabic_Name = ARdesc + " " + mneuModel.Arabic_Name,
                                    EmailTemplateTypeCode = emailTemplateTypeCode,
                                    Subject = ARdesc,
                                    Body = ARdesc,
                                    IsDefault = true,
                                    SubjectAppendCode = null
                                };
                                // The template of iteration k uses the type code of the same
                                // iteration, so if type codes start at T and template codes at E,
                                // template E+k points to type T+k.
                                lstEmailTemplateModel.Add(emailTemplate);
                                emailTemplateTypeCode++;
                                emailTemplateCode++;
                            }
                            // IDENTITY_INSERT is switched on around these INSERTs because they
                            // supply explicit EmailTemplateTypeCode values, which SQL Server
                            // rejects for an identity column otherwise.
                            sw.Write("SET IDENTITY_INSERT[dbo].[EmailTemplateType] ON");
                            foreach (var item in lstEmailTemplateTypeModel)
                            {
                                // Every type row points at the new requestTypeCode. IsEditable is
                                // written as the literal 0 rather than from item.IsEditable.
                                sw.Write("\r\nINSERT[dbo].[EmailTemplateType]([EmailTemplateTypeCode], [Name],[Arabic_Name], [IsEditable],[AppModuleCode],[RequestTypeCode],[HaveUserAccount]) VALUES(" + item.EmailTemplateTypeCode + @",N'" + item.Name + @"',N'" + item.Arabic_Name + @"'," + 0 + "," + item.AppModuleCode + ","
                                         + requestTypeCode + ", 1 )\r\n");
                            }
                            sw.Write("SET IDENTITY_INSERT [dbo].[EmailTemplateType] OFF");
                            sw.Write("\r\n-- EmailTemplate sqript run it if you want ( by default not Automatic run )\r\n");
                            sw.Write("SET IDENTITY_INSERT [dbo].[EmailTemplate] ON ");
                            foreach (var item in lstEmailTemplateModel)
                            {
                                // IsDefault is written as the literal 1 and SubjectAppendCode as
                                // NULL, matching the values set on the model.
                                sw.Write("\r\nINSERT[dbo].[EmailTemplate]([EmailTemplateCode], [Name], [Arabic_Name], [EmailTemplateTypeCode], [Subject], [Body], [IsDefault], [SubjectAppendCode]) VALUES(" + item.EmailTemplateCode + @",N'" + item.Name + @"',N'" + item.Arabic_Name + @"'," + item.EmailTemplateTypeCode
                        + @",N'" + item.Subject + @"',N'" + item.Body + "'," + 1 + ",NULL)\r\n");

                            }
                            sw.Write("SET IDENTITY_INSERT [dbo].[EmailTemplate] OFF");


                        }
                        #endregion AddRequestType
                        // The enum lines have the form "Name = ID ," under a "////////" header,
                        // which makes them C# enum member text rather than SQL. They are still
                        // written inside the script file.
                        if (enumlist.Count > 0)
                        {
                            sw.Write("\r\n//////// Enum \r\n");
                            foreach (var item in enumlist)
                            {
                                sw.Write("\r\n" + item.DescriptionEN + " = " + item.ID + " ,");
                            }
                        }
                    }
                }
                #endregion Creat Default SecurityPrivilege And SecurityPrivilegeActions Syntax
                #region Creat Default SecurityPrivilege For signature And SecurityPrivilegeActions Syntax
                // Signature menus get their own privilege set. This branch does not call
                // SaveSecurityPrivilege, so the privileges are only written as script text.
                if (model.IsSignatureMenu == true && model.AddSecurityPrivilege)
                {
                    var mneuModel = systemMenuRepository.GetById(model.SystemMenuCode.GetValueOrDefault());
                    var appModule = mneuModel.SystemMenuModules.Select(p => p.AppModuleCode).FirstOrDefault();
                    int minId = 0;
                    int maxId = 0;
                    // The same ID ranges as the standard branch, but fewer modules are listed; for
                    // example, WFAcademic, Dashboard, GeneralLedger, Training and Personal fall to
                    // the default branch, which closes the file and returns.
                    switch (appModule)
                    {
                        case (int)AppModules.SelfServices:
                        case (int)AppModules.AccountServices:
                            minId = 15005;
                            maxId = 16000;
                            break;
                        case (int)AppModules.Attendance:
                            minId = 2003;
                            maxId = 3000;
                            break;
                        case (int)AppModules.CompenstionAndBenefit:
                            minId = 9002;
                            maxId = 10000;
                            break;
                        case (int)AppModules.EvaluationAndAppraisal:
                            minId = 5002;
                            maxId = 6000;
                            break;
                        case (int)AppModules.HRDevelopment:
                            minId = 7002;
                            maxId = 8000;
                            break;
                        case (int)AppModules.OrganizationStructure:
                            minId = 1000;
                            maxId = 2000;
                            break;
                        case (int)AppModules.OrganizationalDevelopment:
                            minId = 8002;
                            maxId = 9000;
                            break;
                        case (int)AppModules.ERP:
                            minId = 26002;
                            maxId = 27000;
                            break;
                        case (int)AppModules.PayrollManagementSystem:
                            minId = 11002;
                            maxId = 12000;
                            break;
                        case (int)AppModules.Budget:
                            minId = 12012;
                            maxId = 13000;
                            break;
                        case (int)AppModules.HRIntegration:
                            minId = 13013;
                            maxId = 14000;
                            break;
                        case (int)AppModules.RecruitmentAndSelection:
                            minId = 14010;
                            maxId = 15000;
                            break;
                        case (int)AppModules.DhrRequestApp:
                            minId = 17005;
                            maxId = 18000;
                            break;
                        case (int)AppModules.BudgetEvaluate:
                            minId = 22000;
                            maxId = 23000;
                            break;
                        default:
                            sw.Close();
                            return;
                    }
                    int id = systemMenuRepository.GetNewPrivilegeId(minId, maxId);
                    int securityPrivilegeActionId = systemMenuRepository.GetNewSecurityPrivilegeActionsId();

                    List<SecurityPrivilegeModel> securityPrivilegList = new List<SecurityPrivilegeModel>();
                    List<SecurityPrivilegeModel> enumlist = new List<SecurityPrivilegeModel>();
                    List<SecurityPrivilegeActionModel> SecurityPrivilegeActionList = new List<SecurityPrivilegeActionModel>();
                    // As in the standard branch, a menu without a controller yields one type-1
                    // privilege with the menu names.
                    if (string.IsNullOrEmpty(model.ControllerName))
                    {
                        var xSecurityPrivilege = new SecurityPrivilegeModel
                        {
                            ID = id,
                            DescriptionAR = mneuModel.Arabic_Name,
                            DescriptionEN = mneuModel.Name,
                            SystemMenuCode = model.SystemMenuCode.GetValueOrDefault(),
                            PrivilegeType = 1,
                        };
                        securityPrivilegList.Add(xSecurityPrivilege);
                    }
                    else
                    {
                        // Eight entries: Index, View, Edit, Save, Multiple Save, View Employee
                        // History, Inverse Request and Choose All Requests. They take consecutive
                        // IDs from id.
                        for (int i = 0; i < 8; i++)
                        {
                            int privilegeType = i == 0 ? 1 : 2;
                            string ENdesc = null;
                            string ARdesc = null;
                            string actionName = null;
                            int actionType = 0;
                            string httpMethod = null;

                            switch (i)
                            {

                                case 0: //index
                                    actionName = "Index";
                                    actionType = 0;
                                    httpMethod = "get";
                                    break;


                                case 1: //read
                                    ENdesc = "View";
                                    ARdesc = "عرض";
                                    // Same '/' rule as the standard branch: two or more slashes
                                    // use segment 2, one slash uses segment 1.
                                    actionName = model.ControllerName.Count(f => f == '/') > 1 ? model.ControllerName.Split('/')[2] + "_Read" : model.ControllerName.Split('/')[1] + "_Read";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                                case 2://edit
                                    ENdesc = "Edit";
                                    ARdesc = "تعديل";
                                    actionName = "Save";
                                    actionType = 2;
                                    httpMethod = "get";
                                    break;
                                case 3://save
                                    ENdesc = "Save";
                                    ARdesc = "حفظ";
                                    actionName = "Save";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                                // create the save method for save data with multi selected section
                                case 4://save
                                    // Multiple Save maps to the SaveRequestSignatureLst POST
                                    // action.
                                    ENdesc = "Multiple Save";
                                    ARdesc = "حفظ متعدد للاعتماد";
                                    actionName = "SaveRequestSignatureLst";
                                    actionType = 0;
                                    httpMethod = "post";
                                    break;
                                // Entries 5 to 7 set only descriptions. They get no action row,
                                // because action rows are limited to i < 4 below.
                                case 5://View Employee History
                                    ENdesc = "View Employee History";
                                    ARdesc = "عرض سجل الموظف";
                                    break;
                                case 6://InverseRequest
                                    ENdesc = "Inverse Request";
                                    ARdesc = "ارجاع الطلب";
                                    break;
                                case 7://SelectAllRequests
                                    ENdesc = "Choose All Requests";
                                    ARdesc = "اختيار كل الطلبات";
                                    break;

                            }
                            // Entry 0 uses the menu names, entries 1 to 3 prefix the verb to the
                            // menu name (for example "Edit Vacation Requests"), and entries 4 to 7
                            // use the verb text alone.
                            var securityPrivilege = new SecurityPrivilegeModel
                            {
                                ID = id,
                                DescriptionAR = i == 0 ? mneuModel.Arabic_Name : i < 4 ? ARdesc + " " + mneuModel.Arabic_Name : ARdesc,
                                DescriptionEN = i == 0 ? mneuModel.Name : i < 4 ? ENdesc + " " + mneuModel.Name : ENdesc,
                                SystemMenuCode = model.SystemMenuCode.GetValueOrDefault(),
                                PrivilegeType = Convert.ToByte(privilegeType),
                            };
                            #region AddEnum
                            if (privilegeType > 1)
                            {
                                // Unlike the standard branch, this splits on the space character
                                // only. For "Vacation Requests" with "Multiple Save", the enum
                                // name becomes "VacationMultiple Save".
                                var menuArr = mneuModel.Name.Split(' ');
                                var enumValue = new SecurityPrivilegeModel
                                {
                                    ID = id,
                                    DescriptionEN = menuArr[0] + ENdesc,
                                };
                                enumlist.Add(enumValue);
                            }
                            #endregion AddEnum
                            #region AddSecurityPrivilegeActions
                            // Action rows are produced only for the first four entries, which are
                            // the ones with an action name and HTTP method.
                            if (model.AddDALTATOAuthorizationActionFilterBefore && i < 4)
                            {
                                string areaName = "";
                                // The module-to-area mapping here has its own case list. Modules
                                // not listed get an empty area name.
                                switch (appModule)
                                {
                                    case (int)AppModules.SelfServices:
                                        areaName = "WorkFlow";
                                        break;
                                    case (int)AppModules.EvaluationAndAppraisal:
                                        areaName = "Recruitment";
                                        break;
                                    case (int)AppModules.Budget:
                                        areaName = "Budget";
                                        break;
                                    case (int)AppModules.HRIntegration:
                                        areaName = "Attendance";
                                        break;
                                    case (int)AppModules.RecruitmentAndSelection:
                                    case (int)AppModules.BudgetEvaluate:
                                        areaName = "Inventory";
                                        break;
                                    case (int)AppModules.WFAcademic:
                                        areaName = "NotificationService";
                                        break;
                                    case (int)AppModules.AccountServices:
                                        areaName = "WFAcademic";
                                        break;
                                    case (int)AppModules.GeneralLedger:
                                        areaName = "GenerlLedger";
                                        break;
                                    case (int)AppModules.Library:
                                        areaName = "Training";
                                        break;
                                    case (int)AppModules.Training:
                                        areaName = "Personal";
                                        break;
                                    default:
                                        areaName = "";
                                        break;
                                }

                                var securityPrivilegeActions = new SecurityPrivilegeActionModel
                                {
                                    ID = securityPrivilegeActionId,
                                    AreaName = areaName,
                                    ControllerName = model.ControllerName.Count(f => f == '/') > 1 ? model.ControllerName.Split('/')[2] : model.ControllerName.Split('/')[1],
                                    ActionName = actionName,
                                    ActionType = actionType,
                                    HTTPMethod = httpMethod,
                                    SecurityPrivilegeID = id
                                };
                                SecurityPrivilegeActionList.Add(securityPrivilegeActions);
                            }

                            #endregion AddSecurityPrivilegeActions
                            // Both counters advance every iteration, so the action row for entry i
                            // gets the starting action ID plus i.
                            securityPrivilegList.Add(securityPrivilege);
                            id++;
                            securityPrivilegeActionId++;
                        }
                    }

                    // The privilege INSERTs are written unconditionally here, because no database
                    // save result gates them in this branch.
                    foreach (var item in securityPrivilegList)
                    {
                        sw.Write("\r\nINSERT[dbo].[SecurityPrivilege]([ID], [DescriptionAR], [DescriptionEN], [SystemMenuCode], [PrivilegeType]) VALUES(" + item.ID + @",N'" + item.DescriptionAR + @"',N'" + item.DescriptionEN + @"'," + item.SystemMenuCode + "," + item.PrivilegeType + ")\r\n");
                    }
                    sw.Write("\r\nGo\r\n");
                    // As in the standard branch, action rows appear only as script text, labelled
                    // as not added to the database.
                    if (model.AddDALTATOAuthorizationActionFilterBefore && SecurityPrivilegeActionList.Count > 0)
                    {
                        sw.Write("\r\n-- DALTATOAuthorizationActionFilterBefore (script only not added in db Check it and run if you want) \r\n");
                        foreach (var item in SecurityPrivilegeActionList)
                        {
                            sw.Write("\r\nINSERT [dbo].[SecurityPrivilegeActions] ([ID], [AreaName], [ControllerName], [ActionName], [ActionType], [HTTPMethod], [SecurityPrivilegeID]) VALUES(" + item.ID + @",N'" + item.AreaName + @"',N'" + item.ControllerName + @"',N'" + item.ActionName + @"'," + item.ActionType + @",N'" + item.HTTPMethod + @"'," + item.SecurityPrivilegeID + ")\r\n");
                        }

                    }
                    if (enumlist.Count > 0)
                    {
                        sw.Write("\r\n//////// Enum \r\n");
                        foreach (var item in enumlist)
                        {
                            sw.Write("\r\n" + item.DescriptionEN + " = " + item.ID + " ,");
                        }
                    }
                }
                #endregion Creat Default SecurityPrivilege For signature And SecurityPrivilegeActions Syntax
                // The End marker, flush and close are reached only when neither module switch took
                // its early return.
                sw.Write("\r\n--------------------------End " + DateTime.Now.Date.ToString("yyyy-MM-dd") + "-----------------------------");
                sw.Flush();
                sw.Close();
            }
            else
            {
                // Update Menu
                sw.Write("\r\n--------------------------Start " + DateTime.Now.Date.ToString("yyyy-MM-dd") + "-----------------------------");
                // The UPDATE rewrites every menu column from the posted model, using the same bit
                // literals and the same null handling for ParentID as the add path.
                sw.Write("\r\nUpdate [dbo].[SystemMenu] Set Name=N'" + model.Name +
                    "',Arabic_Name=N'" + model.Arabic_Name + "',ParentID=" + (model.ParentID != null ? Convert.ToString(model.ParentID) : "null") + ",ControllerName=N'" + model.ControllerName + "',ActionName=N'" + model.ActionName +
                    "',ImageURL='" + imageUrl + "',HTTPMethod=N'" + model.HTTPMethod + "',Sequence=" + model.Sequence + ",IsVisible=" + isVisible +
                    ",ShowInPrivilegePage=" + showInPrivilegePage +
                    "\r\n Where  SystemMenuCode= " + model.SystemMenuCode + "\r\nGo\r\n");
                // remov SystemMenuModule
                sw.Write("delete from [dbo].[SystemMenuModule]\r\n Where  SystemMenuCode =" + model.SystemMenuCode + "\r\nGo\r\n");
                // creat SystemMenuModule syntax
                foreach (var systemMenuModule in model.SystemMenuModules)
                {
                    // On update, the INSERT text uses each module item's own SystemMenuCode,
                    // whereas the add path uses model.SystemMenuCode.
                    systemMenuRepository.SystemMenuModuleCode(systemMenuModule.SystemMenuCode, systemMenuModule.AppModuleCode);
                    sw.Write("INSERT[dbo].[SystemMenuModule]( [SystemMenuCode], [AppModuleCode])" + @" VALUES(" + systemMenuModule.SystemMenuCode + @"," + systemMenuModule.AppModuleCode + ")\r\n");
                }

                // The update block ends with a single End marker. Its module INSERTs have no Go
                // after them, unlike the add path.
                sw.Write("\r\n--------------------------End " + DateTime.Now.Date.ToString("yyyy-MM-dd") + "-----------------------------");
                sw.Close();
            }
            }
            finally
            {
                // Dispose runs after the Close calls on the normal paths as well; calling it a
                // second time on a StreamWriter has no further effect.
                sw.Dispose();
            }

        }
        #endregion save

        #region SecurityPrivilege
        /// <summary>
        /// Lists the privileges of one menu for editing. The menu code is also put in ViewBag, so
        /// the view has it even when the list is empty.
        /// </summary>
        public ActionResult SecurityPrivilegeMenu(int id)
        {
            CommonPrivileges priviege = CommonPrivileges.EditSecurityPrivilege;
            if (!CheckAuthorization((int)priviege))
            {
                return View(UnAuthorized);
            }
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            var securityPrivilegeList = securityRepository.GetPrivilegeByMenuCode(id);
            ViewBag.SystemMenuCode = id;
            if (Request.IsAjaxRequest())
                return PartialView(securityPrivilegeList);
            else
                return View(securityPrivilegeList);
        }
        /// <summary>
        /// Saves a list of privileges sent as JSON, which the JsonFilter attribute binds to
        /// lstSecPrivilege as a List&lt;SecurityPrivilegeModel&gt;.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstSecPrivilege", JsonDataType = typeof(List<SecurityPrivilegeModel>))]
        public ActionResult SecurityPrivilegeMenu(List<SecurityPrivilegeModel> lstSecPrivilege)
        {
            CommonPrivileges priviege = CommonPrivileges.EditSecurityPrivilege;
            if (!CheckAuthorization((int)priviege))
            {
                return View(UnAuthorized);
            }
            try
            {
                SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);

                // A null list makes this foreach throw; the catch below turns that into
                // GeneralError.
                foreach (var item in lstSecPrivilege)
                {
                    // An ID greater than zero updates an existing privilege; zero or a negative ID
                    // is added as a new one.
                    if (item.ID > 0)
                    {
                        securityRepository.UpdateSecurityPrivilege(item);
                        // The second argument is false on the update path. In the script writer,
                        // false selects the UPDATE text.
                        CreateAndUbdateScriptSecurityPrivilegeText(item, false);
                    }
                    else
                    {
                        securityRepository.AddSecurityPrivilege(item);
                        // true on the add path selects the INSERT text in the script writer.
                        CreateAndUbdateScriptSecurityPrivilegeText(item, true);
                    }
                }
                bool f;
                string msg;
                // OperationResult is read once, after the whole loop, so the reply reflects the
                // repository's state after the last item.
                if (securityRepository.OperationResult > 0)
                {
                    f = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    f = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new { flag = f, msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Security Privilege Error");

            }

            return Json(new { flag = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Appends one statement per privilege to a per-year SecurityPrivilege script file under
        /// DBScript in the application base directory, creating the file when it is missing.
        /// </summary>
        private void CreateAndUbdateScriptSecurityPrivilegeText(SecurityPrivilegeModel item, bool isupdate)
        {

            StreamWriter sw;

            // As with the menu script, the current year is part of the file name, and the DBScript
            // folder must already exist for CreateText to succeed.
            var dbScriptFilePath = @"\DBScript\CreateUpdateScriptSecurityPrivilege" + DateTime.Now.Year + @".txt";
            if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + dbScriptFilePath))
            {
                sw = System.IO.File.CreateText(AppDomain.CurrentDomain.BaseDirectory + dbScriptFilePath);
            }
            else
            {
                sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + dbScriptFilePath, true);
            }
            // true writes a full INSERT including ID, SystemMenuCode and PrivilegeType. false
            // writes an UPDATE that changes only the two descriptions, matched by ID.
            if (isupdate)
            {
                sw.Write("\r\nINSERT[dbo].[SecurityPrivilege]([ID], [DescriptionAR], [DescriptionEN], [SystemMenuCode], [PrivilegeType]) VALUES(" + item.ID + ",N'" + item.DescriptionAR + "',N'" + item.DescriptionEN + "'," + item.SystemMenuCode + @"," + item.PrivilegeType + ")\r\nGo\r\n");
                sw.Close();
            }
            else
            {
                sw.Write("Update [dbo].[SecurityPrivilege] Set  DescriptionEN = N'" + item.DescriptionEN + "', DescriptionAR = N'" + item.DescriptionAR + "'\r\n Where  ID =" +
             item.ID + "\r\nGo\r\n");
                sw.Close();

            }

        }

        /// <summary>
        /// Returns the menus of several modules together with the next free sequence number.
        /// </summary>
        public JsonResult GetSystemMenuByAppModuel(List<int> appModuleCodes)
        {
            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            // When GeneralLedger is among the requested modules, the Homepage menu code is passed
            // as an extra code to include; otherwise no extra codes are passed.
            List<int> additionalCodes = appModuleCodes.Contains((int)AppModules.GeneralLedger) ? new List<int>() { (int)SystemMenus.Homepage } : null;
            var systemMenus = systemMenuRepository.GetSystemMenuByModuelDetails(appModuleCodes, additionalCodes);
            // Addition binds tighter than ??, so this computes (Max + 1) ?? 1. A highest Sequence
            // of 7 gives 8, while an empty list or all-null sequences make Max null and give 1.
            var sequence = systemMenus.Max(p => p.Sequence) + 1 ?? 1;
            return Json(new { systemMenus, sequence }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Single-module form of the lookup above, with the same Homepage rule for GeneralLedger
        /// but without a sequence value.
        /// </summary>
        public JsonResult GetSystemMenuByAppModule(int appModuleCode)
        {
            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            var appModuleCodes = new List<int>() { appModuleCode };
            List<int> additionalCodes = appModuleCode == (int)AppModules.GeneralLedger ? new List<int>() { (int)SystemMenus.Homepage } : null;
            var systemMenus = systemMenuRepository.GetSystemMenuByModuelDetails(appModuleCodes, additionalCodes);
            return Json(systemMenus, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the privileges attached to one menu code as JSON.
        /// </summary>
        public JsonResult GetSecurityPrivilegesBySystemMenuCode(int systemMenuCode)
        {
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            var securityPrivilegeList = securityRepository.GetSecurityPrivilegesBySystemMenuCode(systemMenuCode);
            return Json(securityPrivilegeList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the repository's full menu detail list as JSON.
        /// </summary>
        public JsonResult GetSystemMenus()
        {
            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            var systemMenus = systemMenuRepository.GetSystemMenuDetails();
            return Json(systemMenus, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public JsonResult GetSequence(int parentID)
        {
            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            // The next sequence under a parent is the repository's value plus one; for example, 4
            // gives 5.
            var sequence = systemMenuRepository.GetSequence(parentID) + 1;
            return Json(sequence, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Shows the form for generating privilege actions, as a partial view for Ajax requests and
        /// a full view otherwise.
        /// </summary>
        public ActionResult GenerateSecurityPrivilegeActionsApi()
        {
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }

        [HttpPost]
        public ActionResult GenerateSecurityPrivilegeActionsApi(int systemMenueCode, string controllerName)
        {
            // A zero menu code or an empty controller name is answered with flag=false and the
            // MsgEnterSystemMEnuAndController message before any repository is created.
            if (systemMenueCode == 0 || string.IsNullOrEmpty(controllerName))
            {
                return Json(new { flag = false, msg = SystemMenuRes.MsgEnterSystemMEnuAndController });
            }

            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            SecurityPrivilegeActionsApiRepository securityPrivilegeActionsApiRepository = new SecurityPrivilegeActionsApiRepository(ConnectionString, CurrentLanguage);
            int flag = 0;
            var lst = securityRepository.GetPrivilegeByMenuCode(systemMenueCode);


            return Json(new { flag = true, msg = string.Format(SystemMenuRes.MsgScriptAddSuccess, flag) });
        }


        /// <summary>
        /// Returns the menus of the SelfServices and AccountServices modules together. These are
        /// the same two modules that share one privilege ID range in the menu script writer.
        /// </summary>
        public JsonResult GetSystemMenuByListModuelDetails()
        {
            int appModuleCode1 = (int)AppModules.SelfServices;
            int appModuleCode2 = (int)AppModules.AccountServices;
            var list = new List<int>() { appModuleCode1, appModuleCode2 };
            SystemMenuRepository systemMenuRepository = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            var systemMenus = systemMenuRepository.GetSystemMenuByListModuelDetails(list);
            return Json(systemMenus, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the menus the current user may reach, passing the user code and the filter text
        /// to the repository.
        /// </summary>
        public JsonResult GetAuthorizedSystemMenus(string filter)
        {
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            var systemMenus = securityRepository.GetSystemMenusForBoard(CurrentUser.UserCode, filter);
            return Json(systemMenus, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAuthorizedSystemMenuUrl(int systemMenuCode)
        {
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            var systemMenu = securityRepository.GetSystemMenu(CurrentUser.UserCode, systemMenuCode);
            // Builds an application-relative URL from the menu's controller and action.
            // ControllerName "Attendance/Vacation" with ActionName "Index" gives
            // "~/Attendance/Vacation/Index", which Url.Content resolves against the application's
            // root path.
            var url = Url.Content("~/" + systemMenu.ControllerName + "/" + systemMenu.ActionName);
            return Json(url, JsonRequestBehavior.AllowGet);
        }
        #endregion SecurityPrivilege
    }
}
