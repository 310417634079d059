/*
 * Serves the employee screens and the employee lookups used by other screens, always building a
 * new EmployeeRepository from the request's connection string and language. The grid and dropdown
 * actions scope their queries with values of the signed-in user, such as location, country,
 * sections, departments and user employees. The detail and short-name views load one employee and
 * put an image string from GetEmployeeImage into ViewBag. SaveEmployeeImage takes files already
 * placed in the user's temp archive folder, shrinks each to 50×50 pixels, stores it in Azure or
 * under the branch folder as the WFWorkedAzure setting decides, then deletes the temp file.
 */
using BLL.Personal;
using BLL.Common;
using Models.Base;
using Models.Common;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using BLL.Base;
using Models.Personal.Resources;
using System.Drawing;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeController : BaseController
    {
        /// <summary>
        /// Users without the Employee screen right get the UnAuthorized view instead of the page.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            //Screen Number : 4008 
            if (!CheckAuthorization((int)Enums.Screen.Employee))
            { return View(UnAuthorized); }

            return View();
        }

        /// <summary>
        /// Converts the Kendo grid request into the repository's paging request and back, so only
        /// the requested page of employees for CurrentUser.UserCode is returned.
        /// </summary>
        public ActionResult Employee_Read([DataSourceRequest] DataSourceRequest request, string SrchSectionCode, string SrchDepartmentCode, int? EmpCode, bool? isQuickSearch, string srchQuickSearch)
        {
            // IsQuickSearch becomes true whenever isQuickSearch is sent at all, even as false;
            // location and country always come from the signed-in user, not from the request.
            var PagingRequest = new EmployeeSearch(true)
            {
                LocationCode = CurrentUser.LocationCode,
                SrchSectionCode = SrchSectionCode,
                SrchDepartmentCode = SrchDepartmentCode,
                EmpCode = EmpCode,
                IsQuickSearch = isQuickSearch.HasValue,
                SrchQuickSearch = srchQuickSearch,
                SrcCountry = CurrentCountry
            };
            var pagingResult = new EmployeeRepository(ConnectionString, CurrentLanguage).GetAllEmployeesBySecUser(PagingRequest, CurrentUser.UserCode, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Loads the full details, then awaits the image lookup by the employee's code; an AJAX
        /// call gets the partial view to embed, any other call the full page.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            //Screen Number : 4008 
            if (!CheckAuthorization((int)Enums.Screen.Employee))
            { return View(UnAuthorized); }

            var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var model = repository.GetDetails(id);
            var strImage = await GetEmployeeImage(model.EmployeeCode);
            ViewBag.EmployeeImage = strImage;
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// GET form for the short name; it follows the same flow as Details but loads the record
        /// with GetById instead of GetDetails.
        /// </summary>
        public async Task<ActionResult> SaveEmployeeShortName(int id)
        {
            //Screen Number : 4008 
            if (!CheckAuthorization((int)Enums.Screen.Employee))
            { return View(UnAuthorized); }

            var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var model = repository.GetById(id);
            var strImage = await GetEmployeeImage(model.EmployeeCode);
            ViewBag.EmployeeImage = strImage;
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost()]
        public ActionResult SaveEmployeeShortName(EmployeeUpdateModel model)
        {
            //Screen Number : 4008 
            if (!CheckAuthorization((int)Enums.Screen.Employee)) { return View(UnAuthorized); }

            // Validation errors go back as JSON with Status false before any database work.
            if (!ModelState.IsValid) { return Json(new { Status = false, Message = GetModelError() }); }

            bool status;
            string message;

            var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            try
            {
                // An EmployeeCode of 0 skips the update; the outcome is then read from the
                // repository's OperationResult property, not from a return value.
                if (model.EmployeeCode != 0)
                {
                    repository.UpdateEmployee(model);
                }

                // Any positive OperationResult is reported as SaveSuccess; zero or a negative
                // value is reported as SaveFailed.
                if (repository.OperationResult > 0)
                {
                    status = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged, and the client sees only GeneralError.
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Employee ShortName Error");
            }

            return Json(new { Status = status, Message = message });
        }


        /// <summary>
        /// A missing locationCode falls back to the signed-in user's location; the country is
        /// always the current one.
        /// </summary>
        public JsonResult GetEmployeesByLocation(byte? locationCode)
        {
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByLocation(locationCode ?? CurrentUser.LocationCode, CurrentCountry);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesByFilter(string filter)
        {
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByFilter(CurrentUser.LocationCode, CurrentCountry, filter);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }



        public JsonResult GetEmployeesBySecEmpAndFilter(string filter)
        {
            // Besides the filter text, the user's UserEmployees list is passed, unlike
            // GetEmployeesByFilter.
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesBySecEmpAndFilter(CurrentUser.UserEmployees, CurrentUser.LocationCode, CurrentCountry, filter);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetEmployeesBySecEmp()
        {

            var model = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesBySecEmp(
                        CurrentUser.UserEmployees, CurrentUser.LocationCode, CurrentCountry);

            return Json(model, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesByDepartmentCode(string departmentCode)
        {
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByDepartmentCode(CurrentUser.LocationCode, departmentCode);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetEmployeesByDepartments(List<string> departments)
        {
            // Uses the posted department codes when at least one is given; otherwise it splits the
            // user's comma-separated UserDepartments, so "D1,D2" becomes ["D1","D2"], and a null
            // UserDepartments leaves DepartmentCode null through ?. . The user's employees and
            // every location code in UserLocations are passed too.
            var searchModel = new EmployeeSearch(true)
            {
                DepartmentCode = (departments != null && departments.Any()) ? departments : CurrentUser.UserDepartments?.Split(',').ToList(),
                UserEmployees = CurrentUser.UserEmployees,
                LocationCode = CurrentUser.LocationCode,
                SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList()
            };

            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByDepartments(searchModel);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetEmployeesBySection(string sectionCode)
        {
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesBySection(CurrentUser.LocationCode, sectionCode);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetEmployeeAndSectionEmployees(string sectionCode)
        {
            // A non-empty sectionCode narrows the search to that one section; otherwise all of
            // CurrentUser.UserSections are used. The user's own EmployeeCode goes into EmpCode,
            // and the dropdown text includes codes.
            EmployeeSearch searchModel = new EmployeeSearch(true)
            {
                EmpCode = CurrentUser.EmployeeCode,
                SectionCode = !string.IsNullOrEmpty(sectionCode) ? new List<string> { sectionCode } : CurrentUser.UserSections,
                LocationCode = CurrentUser.LocationCode
            };
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeAndSectionEmployees(searchModel, DropDownTextKinds.WithCodes);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesWithoutLocation()
        {
            // Returns every employee from GetAll; no location or user filter is applied here.
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetAll();

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesWithoutLocationFilter(string filter)
        {
            // Unlike GetEmployeesWithoutLocation, the user's employee list and the filter text are
            // passed to GetAllFilter.
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetAllFilter(CurrentUser.UserEmployees, filter);

            return Json(lstEmployees, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeById(int employeeCode)
        {
            var model = new EmployeeRepository(ConnectionString, CurrentLanguage).GetById(employeeCode);

            return Json(model, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesBySectionAndFilter(string sectionCode, string filter)
        {
            var model = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesBySectionAndFilter(CurrentUser.LocationCode, sectionCode, CurrentUser.UserCode, filter);

            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetEmployeeInfo(int employeeCode)
        {
            var model = new EmployeeRepository(ConnectionString, CurrentLanguage).GetById(employeeCode);

            // GetValueOrDefault turns a null date into DateTime's default, so a missing hiring,
            // contract or expiry date is sent as 01/01/0001 in dd/MM/yyyy form rather than as
            // empty.
            return Json(
                new { position = model.PositionName, hiringDate = model.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"), hiringDateHijri = model.HiringDateHijri, nationality = model.NationalityName, costCenter = model.CostCenter, contractDate = model.ContractDate.GetValueOrDefault().ToString("dd/MM/yyyy"), contractExpireDate = model.ContractExpireDate.GetValueOrDefault().ToString("dd/MM/yyyy") }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult SaveEmployeeImage()
        {
            // The GET returns the upload dialog as a partial view, guarded by the
            // EmployeeSaveImage screen right.
            if (!CheckAuthorization((int)Enums.Screen.EmployeeSaveImage))
            { return View(UnAuthorized); }
            return PartialView();
        }
        /// <summary>
        /// Each entry is a file name inside the user's temp archive folder; its name without
        /// extension becomes the employee folder, so 1234.jpg goes to folder 1234. A null list
        /// throws inside the try and ends in the GeneralError response.
        /// </summary>
        [HttpPost]
        public ActionResult SaveEmployeeImage(List<string> imagesList)
        {
            if (!CheckAuthorization((int)Enums.Screen.EmployeeSaveImage))
            { return View(UnAuthorized); }
            try
            {
                // Convert.ToBoolean accepts only "True" or "False" in any letter case; other text
                // throws and ends in GeneralError. True sends images to Azure, false to the local
                // server.
                var azureWisrventStatus = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkedAzure").ConfigValue);
                foreach (var image in imagesList)
                {
                    var tempFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    var sourcePath = Path.Combine(tempFolder, image);
                    // Names that resolve outside the temp folder, such as ..\x.jpg, or files that
                    // do not exist are skipped without error, so the response can still report
                    // success.
                    if (IsInsideFolder(tempFolder, sourcePath) && System.IO.File.Exists(sourcePath))
                    {

                        var fileManager = new LocalStorageManagement();

                        byte[] imageBytes = null;
                        MemoryStream ms = new MemoryStream(fileManager.ReadFile(sourcePath));
                        // Decodes the file and scales it to exactly 50×50 pixels, ignoring aspect
                        // ratio; the bytes stored are those ImageConverter produces from this
                        // resized bitmap.
                        var bitOrg = new Bitmap(Image.FromStream(ms), new Size(50, 50));
                        using (var outMs = new MemoryStream()) bitOrg.Save(outMs, System.Drawing.Imaging.ImageFormat.Png);
                        ImageConverter converter = new ImageConverter();
                        imageBytes = (byte[])converter.ConvertTo(bitOrg, typeof(byte[]));
                        bitOrg.Dispose();
                        ms.Close();

                        // The file name without extension, e.g. 1234 for 1234.jpg, names the
                        // employee folder in both storage branches.
                        var func = Path.GetFileNameWithoutExtension(image);
                        if (azureWisrventStatus)
                        {
                            var employeeFolderName = func;
                            var categoryFolderName = "EmployeesImage";
                            // The interpolated string holds the constant 0, so the stored name is
                            // always 0.Png inside the employee's folder.
                            var fileNameWithExtension = $"{0}.Png";

                            // Azure storage is addressed by the EmployeesImage category and the
                            // employee folder, and UploadFile gets an empty sub-path.
                            var azureStorage = new AzureStorageManagement(AzureServicePlanEnum.Plan1, categoryFolderName, employeeFolderName);
                            using (var fileStream = new MemoryStream(imageBytes))
                            {
                                azureStorage.UploadFile("", fileNameWithExtension, fileStream);
                            }
                        }
                        else
                        {
                            // Creates BranchFolder/EmployeesImage and then the employee subfolder
                            // when missing, so the write below has a target directory.
                            var localServerMapLocation = Server.MapPath($"{CommonHelper.SelectedBranch.BranchFolder}/EmployeesImage");
                            if (!Directory.Exists(localServerMapLocation))
                            {
                                Directory.CreateDirectory(localServerMapLocation);
                            }

                            var localSubServerMapLocation = Server.MapPath($"{CommonHelper.SelectedBranch.BranchFolder}/EmployeesImage/{func}");
                            if (!Directory.Exists(localSubServerMapLocation))
                            {
                                Directory.CreateDirectory(localSubServerMapLocation);
                            }

                            var fileNameWithExtension = $"{0}.Png";
                            var path = Path.Combine(localSubServerMapLocation, fileNameWithExtension);
                            // An existing image for the employee is deleted first, so the new file
                            // replaces it.
                            if (System.IO.File.Exists(path))
                            {
                                System.IO.File.Delete(path);
                            }
                            System.IO.File.WriteAllBytes(path, imageBytes);
                        }

                        // The temp upload is removed only after it has been stored; a failure
                        // before this point leaves it in the temp folder.
                        System.IO.File.Delete(sourcePath);
                    }
                }

                // Success is returned once the loop ends, even if names were skipped; an exception
                // partway leaves the images already processed in place, is logged, and falls
                // through to GeneralError.
                return Json(new { Success = true, Message = EmployeeRes.MsgUploadEmpImageDon }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Employee Image Error");
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

    }
}
