/*
 * Administrative MVC actions that restructure the per-employee picture folders under the selected
 * branch's EmployeesImage directory and copy archive documents from the payroll database into the
 * local ArcEmp tables. The folder actions rename a folder named by an employee code to a new GUID,
 * store that GUID in Employees.EmployeeGuide, and turn .osj files into a 200x280 0.png and a 40x55
 * 1.png through ResizeImage. DownloadUsersPictureInFolder writes each active user's picture as a
 * 50x50 PNG to Azure storage or to disk. CopyArchive checks the target tables, copies document
 * types, then starts background threads that copy files and insert rows.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Common;
using DALTATO.Dapper;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    /// <summary>
    /// Each action first checks that CurrentUser.UserCode is 1, and each JSON action answers with
    /// RetJson&lt;bool, string&gt;: a success flag plus a message, with errors logged and returned
    /// as GeneralError.
    /// </summary>
    public class DownloadUsersPictureController : BaseController
    {
        /// <summary>
        /// Renders the page only for the user whose UserCode is 1; anyone else gets the
        /// UnAuthorized view.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (CurrentUser.UserCode != 1)
                return View(UnAuthorized);
            return View();
        }
        /// <summary>
        /// Draws the source into a new Bitmap of exactly the given size, so the aspect ratio is not
        /// kept: a 400x400 source asked for 200x280 comes back stretched to 200x280. The caller
        /// owns the returned image and disposes it.
        /// </summary>
        public static Image ResizeImage(Image imgToResize, Size size)
        {
            return (new Bitmap(imgToResize, size));
        }
        /// <summary>
        /// Handles every folder whose name parses as an int: the folder is moved to a fresh GUID
        /// name, EmployeeGuide is set to that GUID, and each .osj file inside becomes 0.png and
        /// 1.png and is then deleted. Folders already named by a GUID fail the int parse and are
        /// left alone on a second run.
        /// </summary>
        public ActionResult ConvertPictureInFolder()
        {
            // Same UserCode gate as Index, answered as a JSON GeneralError instead of a view.
            if (CurrentUser.UserCode != 1)
                return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
            try
            {
                string targetPath = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage");
                // Creating the folder when it is absent means an empty branch just yields zero
                // folders and a success response.
                if (!Directory.Exists(targetPath))
                    Directory.CreateDirectory(targetPath);

                var exitedFolders = Directory.GetDirectories(targetPath);

                foreach (var folder in exitedFolders)
                {
                    try
                    {
                        var folderName = new DirectoryInfo(folder).Name;
                        int employeeCode;

                        // Non-numeric names, such as folders already converted to a GUID, are
                        // skipped.
                        if (!int.TryParse(folderName, out employeeCode))
                            continue;

                        var newFolderName = Guid.NewGuid();
                        var newFolderNamePath = System.IO.Path.Combine(targetPath, newFolderName.ToString());
                        // The images below are listed from newFolderNamePath, so they have to be
                        // processed after this move.
                        System.IO.Directory.Move(folder, newFolderNamePath);

                        StringBuilder comand = new StringBuilder();
                        // Unlike the other two renaming actions, this UPDATE has no EmployeeGuide
                        // IS NULL condition, so an employee that already had a GUID gets it
                        // replaced by the new one.
                        comand.Append(string.Format("UPDATE Employees SET EmployeeGuide = '{0}' WHERE EmployeeCode = {1} ", newFolderName, employeeCode));
                        DapperDataLayer.Execute(ConnectionString, comand.ToString());

                        var images = Directory.GetFiles(newFolderNamePath);

                        foreach (var image in images)
                        {
                            // Only files with an .osj extension, in any letter case, are
                            // converted; other files travel with the folder untouched.
                            if (System.IO.Path.GetExtension(image).ToLower() == ".osj")
                            {
                                // Both outputs are resized from the same loaded source; the using
                                // block releases the file handle before File.Delete below removes
                                // the source.
                                using (Image myImg1 = Image.FromFile(image))
                                {
                                    using (Image newImg1 = ResizeImage(myImg1, new Size(200, 280)))
                                    {
                                        // 0.png is the large 200x280 picture and 1.png the small
                                        // 40x55 one.
                                        newImg1.Save(System.IO.Path.Combine(newFolderNamePath, "0.png"), ImageFormat.Png);
                                    }

                                    using (Image newImg2 = ResizeImage(myImg1, new Size(40, 55)))
                                    {
                                        newImg2.Save(System.IO.Path.Combine(newFolderNamePath, "1.png"), ImageFormat.Png);
                                    }
                                }

                                System.IO.File.Delete(image);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one folder is logged and the loop moves on, so the action
                        // still reports success.
                        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Folder Convert Error", false);
                    }
                }

                return Json(new RetJson<bool, string>(true, OrganisationChartRes.ConvertImageSuccess), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Only errors outside the per-folder loop, such as failing to list the directory,
                // reach this catch and yield GeneralError.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Convert Users Image Error", false);
            }

            return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renames numeric folders to GUIDs without touching any image files. The parsed codes are
        /// passed to EmployeeRepository.GetEmployeesCode, and only the codes it returns are
        /// processed; folders for codes it leaves out keep their numeric names.
        /// </summary>
        public ActionResult UpdatePictureInFolderToGuide()
        {
            if (CurrentUser.UserCode != 1)
                return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
            try
            {
                string targetPath = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage");
                if (!Directory.Exists(targetPath))
                    Directory.CreateDirectory(targetPath);

                var exitedFolders = Directory.GetDirectories(targetPath);

                var employees = new List<int>();
                foreach (var folder in exitedFolders)
                {

                    // Only names that parse are collected; they go to the repository as one list.
                    if (int.TryParse(new DirectoryInfo(folder).Name, out int employeeCode))
                    {
                        employees.Add(employeeCode);
                    }
                }

                // With no numeric folders there is nothing to rename, which still counts as
                // success.
                if (employees.Count() == 0)
                    return Json(new RetJson<bool, string>(true, OrganisationChartRes.ConvertImageSuccess), JsonRequestBehavior.AllowGet);


                var ls = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesCode(employees);

                if (ls.Count() == 0)
                    return Json(new RetJson<bool, string>(true, OrganisationChartRes.ConvertImageSuccess), JsonRequestBehavior.AllowGet);


                foreach (var employeeCode in ls)
                {
                    try
                    {
                        string input = employeeCode.ToString();
                        var newFolderName = Guid.NewGuid();
                        var newFolderNamePath = System.IO.Path.Combine(targetPath, newFolderName.ToString());

                        // The source path is rebuilt from the code, e.g. code 7 maps to
                        // targetPath/7; a folder named 007 parses to 7 too but is not found under
                        // that path, so the move throws into the catch below.
                        System.IO.Directory.Move(Path.Combine(targetPath, input), newFolderNamePath);

                        StringBuilder comand = new StringBuilder();
                        // The IS NULL condition means only employees without a GUID receive one;
                        // for the others the row is left unchanged.
                        comand.Append(string.Format("UPDATE Employees SET EmployeeGuide = '{0}' WHERE EmployeeCode = {1} AND EmployeeGuide IS NULL", newFolderName, employeeCode));
                        DapperDataLayer.Execute(ConnectionString, comand.ToString());
                    }
                    catch (Exception ex)
                    {
                        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Folder Conversion Error", false);
                    }
                }

                return Json(new RetJson<bool, string>(true, OrganisationChartRes.ConvertImageSuccess), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Convert Users Image Error", false);
            }

            return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Same steps as ConvertPictureInFolder, limited to the codes returned by
        /// GetMalesEmployeesCode, and the UPDATE only fills an empty EmployeeGuide. Folders for
        /// codes not in that list stay numeric and unconverted.
        /// </summary>
        public ActionResult ConvertPictureInFolderWithoutFemale()
        {
            if (CurrentUser.UserCode != 1)
                return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
            try
            {
                string targetPath = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage");
                if (!Directory.Exists(targetPath))
                    Directory.CreateDirectory(targetPath);

                var exitedFolders = Directory.GetDirectories(targetPath);

                var employees = new List<int>();
                var lsMales = new List<int>();
                foreach (var folder in exitedFolders)
                {

                    if (int.TryParse(new DirectoryInfo(folder).Name, out int employeeCode))
                    {
                        employees.Add(employeeCode);
                    }
                }

                // lsMales stays empty when there are no numeric folders, which skips straight to
                // the success response.
                if (employees.Count() > 0)
                    lsMales = new EmployeeRepository(ConnectionString, CurrentLanguage).GetMalesEmployeesCode(employees);

                if (lsMales.Count() > 0)
                {
                    foreach (var folder in exitedFolders)
                    {
                        try
                        {
                            // The parse result is ignored: a non-numeric name leaves employeeCode
                            // at 0, which only passes the Contains check if the returned list
                            // holds 0.
                            int.TryParse(new DirectoryInfo(folder).Name, out int employeeCode);

                            if (!lsMales.Contains(employeeCode))
                                continue;

                            var newFolderName = Guid.NewGuid();
                            var newFolderNamePath = System.IO.Path.Combine(targetPath, newFolderName.ToString());
                            // The folder is renamed before the UPDATE, and the images are then
                            // read from the new path.
                            System.IO.Directory.Move(folder, newFolderNamePath);

                            StringBuilder comand = new StringBuilder();
                            comand.Append(string.Format("UPDATE Employees SET EmployeeGuide = '{0}' WHERE EmployeeCode = {1} AND EmployeeGuide IS NULL", newFolderName, employeeCode));
                            DapperDataLayer.Execute(ConnectionString, comand.ToString());

                            var images = Directory.GetFiles(newFolderNamePath);

                            foreach (var image in images)
                            {
                                if (Path.GetExtension(image).ToLower() == ".osj")
                                {
                                    // Resize and save mirror ConvertPictureInFolder with explicit
                                    // Dispose calls; the source image is disposed before
                                    // File.Delete removes its file.
                                    Image myImg1 = Image.FromFile(image);

                                    Image newImg1 = ResizeImage(myImg1, new Size(200, 280));
                                    newImg1.Save(newFolderNamePath + "/0.png", ImageFormat.Png);
                                    newImg1.Dispose();

                                    Image newImg2 = ResizeImage(myImg1, new Size(40, 55));
                                    newImg2.Save(newFolderNamePath + "/1.png", ImageFormat.Png);

                                    myImg1.Dispose();
                                    newImg2.Dispose();

                                    System.IO.File.Delete(image);
                                }
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }
                }


                return Json(new RetJson<bool, string>(true, OrganisationChartRes.ConvertImageSuccess), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Convert Users Image Error", false);
            }

            return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Builds a picture for every active user in the current user's location that has an
        /// EmployeeCode and stores it as the employee's 0.Png and 1.Png. Users without a stored
        /// image get a default chosen by Employee.Sex: true picks the man image, false the woman
        /// image, and null the anonymous one.
        /// </summary>
        public ActionResult DownloadUsersPictureInFolder()
        {
            if (CurrentUser.UserCode != 1)
                return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
            try
            {
                SecurityUserSearch searchModel = new SecurityUserSearch();
                SecurityUserRepository repo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                searchModel.SrchLocationCode = CurrentUser.LocationCode;
                searchModel.SrchIsActive = 1;
                List<SecurityUserModel> imgLst = repo.GetAllImageForUser(searchModel);

                // The WFWorkedAzure config value decides whether pictures go to Azure storage or
                // to the local branch folder.
                bool IsAzureStorage = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkedAzure").ConfigValue);

                foreach (var item in imgLst)
                {
                    // Users without an EmployeeCode are skipped, since both destinations are keyed
                    // by employee.
                    if (item.EmployeeCode.HasValue)
                    {
                        var UserImage = item.UserImage;
                        if (string.IsNullOrEmpty(item.UserImage))
                        {
                            var url = item.Employee.Sex == true ? "~/Content/ManEmployee.png" : item.Employee.Sex == false ? "~/Content/WomanEmployee.png" : "~/Content/anymnousImage.png";

                            var urlPath = Url.Content(url);
                            var fileBytes = System.IO.File.ReadAllBytes(Server.MapPath(urlPath));
                            // The default file is wrapped as a data URI so both cases share the
                            // decoding below; the media type label is never read, because only the
                            // part after the comma is decoded.
                            UserImage = "data:image/gif;base64," + Convert.ToBase64String(fileBytes);
                        }

                        byte[] iStreamdata = null;
                        // Everything after the first comma is treated as base64; a value with no
                        // comma has IndexOf -1, so Substring(0) decodes the whole string. Invalid
                        // base64 throws and ends the whole action through the outer catch.
                        MemoryStream ms = new MemoryStream(Convert.FromBase64String(UserImage.Substring(UserImage.IndexOf(',') + 1)));
                        // The picture is stretched to 50x50 whatever its original proportions.
                        Bitmap bmOrgnl1 = new Bitmap(Image.FromStream(ms), new Size(50, 50));
                        using (var outMs = new MemoryStream()) bmOrgnl1.Save(outMs, ImageFormat.Png);

                        ImageConverter converter = new ImageConverter();
                        // ImageConverter turns the bitmap into a byte array, and those same bytes
                        // are used for every file written below.
                        iStreamdata = (byte[])converter.ConvertTo(bmOrgnl1, typeof(byte[]));

                        bmOrgnl1.Dispose();
                        ms.Close();

                        if (IsAzureStorage)
                        {
                            var EmployggeId = item.EmployeeCode.ToString();
                            var folder = "EmployeesImage";
                            // Azure storage is addressed with the EmployeesImage folder and the
                            // employee code as text, not the EmployeeGuide; only 0.Png is uploaded
                            // there.
                            AzureStorageManagement azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Plan1, folder, EmployggeId);

                            using (MemoryStream stream = new MemoryStream(iStreamdata))
                            {
                                azureStorageManagement.UploadFile("", "0.Png", stream);
                            }
                        }
                        else
                        {
                            string targetPath = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage");
                            if (!Directory.Exists(targetPath))
                                Directory.CreateDirectory(targetPath);

                            // Locally the folder is the EmployeeGuide when set, otherwise the
                            // numeric code, matching the names the folder-renaming actions
                            // produce.
                            var folderPath = string.IsNullOrEmpty(item.Employee.EmployeeGuide) ? item.EmployeeCode.ToString() : item.Employee.EmployeeGuide;

                            string targetFolderPath = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + folderPath);
                            if (!Directory.Exists(targetFolderPath))
                                Directory.CreateDirectory(targetFolderPath);

                            string pictutPath0 = "0.Png";
                            string pictutPath00 = Path.Combine(targetFolderPath, pictutPath0);

                            if (System.IO.File.Exists(pictutPath00))
                                System.IO.File.Delete(pictutPath00);

                            // 0.Png and 1.Png receive the same 50x50 bytes, unlike the conversion
                            // actions, which make 200x280 and 40x55 files.
                            System.IO.File.WriteAllBytes(pictutPath00, iStreamdata);

                            string pictutPath1 = "1.Png";
                            string pictutPath11 = Path.Combine(targetFolderPath, pictutPath1);

                            if (System.IO.File.Exists(pictutPath11))
                                System.IO.File.Delete(pictutPath11);

                            System.IO.File.WriteAllBytes(pictutPath11, iStreamdata);
                        }
                    }
                }

                return Json(new RetJson<bool, string>(true, OrganisationChartRes.DownloadUsersImageSuccess), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Download Users Image Error", false);
            }

            return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fills in the small picture: in each folder named by an int or a GUID that has a 0.png
        /// but no 1.png, a 40x55 1.png is made from 0.png. An existing 1.png is never replaced.
        /// </summary>
        public ActionResult CopyEmpPicture()
        {
            if (CurrentUser.UserCode != 1)
                return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
            try
            {
                string targetPath = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage");
                if (!Directory.Exists(targetPath))
                    Directory.CreateDirectory(targetPath);

                var exitedFolders = Directory.GetDirectories(targetPath);

                foreach (var folder in exitedFolders)
                {
                    try
                    {
                        var folderName = new DirectoryInfo(folder).Name;
                        int employeeCode;
                        Guid employeeGuid;

                        // Folders whose names are neither an int nor a GUID are skipped, so both
                        // unconverted and converted folders are handled.
                        if (!int.TryParse(folderName, out employeeCode) && !Guid.TryParse(folderName, out employeeGuid))
                            continue;

                        var images = Directory.GetFiles(folder);

                        foreach (var image in images)
                        {
                            // The 1.png test runs for each file, so once a 0.png match has written
                            // 1.png, later iterations find it and do nothing. The name comparison
                            // lowercases both sides, so 0.png, 0.Png and 0.PNG all match.
                            var image1s = folder + "/1.png";
                            if (Path.GetFileName(image).ToLower() == "0.Png".ToLower() && !System.IO.File.Exists(image1s))
                            {
                                Image myImg1 = Image.FromFile(image);

                                Image newImg2 = ResizeImage(myImg1, new Size(40, 55));
                                newImg2.Save(folder + "/1.png", ImageFormat.Png);

                                myImg1.Dispose();
                                newImg2.Dispose();

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                return Json(new RetJson<bool, string>(true, ValidationMessageRes.SaveSuccess), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Convert Users Image Error", false);
            }

            return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Copies payroll archive data into this database: document types are inserted in bulk,
        /// then files under the branch's AttachedFiles and Documents folders are copied to
        /// ArchiveEmployee and recorded in ArcEmp_Documents. The file work runs on background
        /// threads, so the success response returns once they have started, not when the copying
        /// ends.
        /// </summary>
        public ActionResult CopyArchive()
        {
            if (CurrentUser.UserCode != 1)
                return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
            try
            {
                // FirstOrDefault yields null when sys.tables returns no row, so both null and 0
                // are treated as a missing table.
                var hasDocumentTypesTable = DapperDataLayer.Query<int?>(ConnectionString, @"
        SELECT 1 
        FROM sys.tables t 
        JOIN sys.schemas s ON t.schema_id = s.schema_id 
        WHERE t.name = 'ArcEmp_DocumentTypes' AND s.name = 'dbo'").FirstOrDefault();

                if (hasDocumentTypesTable == null || hasDocumentTypesTable == 0)
                {
                    return Json(new RetJson<bool, string>(false, "Table dbo.ArcEmp_DocumentTypes does not exist Please Run API Archive"), JsonRequestBehavior.AllowGet);
                }

                var hasDocumentsTable = DapperDataLayer.Query<int?>(ConnectionString, @"
        SELECT 1 
        FROM sys.tables t 
        JOIN sys.schemas s ON t.schema_id = s.schema_id 
        WHERE t.name = 'ArcEmp_Documents' AND s.name = 'dbo'").FirstOrDefault();

                if (hasDocumentsTable == null || hasDocumentsTable == 0)
                {
                    return Json(new RetJson<bool, string>(false, "Table dbo.ArcEmp_Documents does not exist Please Run API Archive"), JsonRequestBehavior.AllowGet);
                }

                #region docment


                StringBuilder query = new StringBuilder();

                // IDENTITY_INSERT keeps the payroll DocumentTypeCode values as they are, so codes
                // referenced by copied documents still match. ShortName is the first word of Name:
                // for 'Passport Copy', CHARINDEX finds the space at 9 and LEFT takes 8 characters,
                // 'Passport'; the appended space makes a one-word name come back whole.
                query.AppendLine(" SET IDENTITY_INSERT dbo.ArcEmp_DocumentTypes ON ");
                query.AppendLine(" insert into ArcEmp_DocumentTypes (DocumentTypeCode,[Name],Arabic_Name,ShortName,IsAvailableToEmployee,Audit_CreatedBy,Audit_CreationDate) ");
                query.AppendLine(" select DocumentTypeCode,[Name],Arabic_Name,  LEFT([Name], CHARINDEX(' ', [Name] + ' ') - 1) as ShortName,1,1,GETDATE() ");
                query.AppendLine(" from [" + CommonHelper.PayrollDataBaseName + "].dbo.[DocumentsTypes] ");
                query.AppendLine(" SET IDENTITY_INSERT dbo.ArcEmp_DocumentTypes OFF ");
                // Any error from this insert is ignored, and the action goes on to the file copy.
                try
                {
                    DapperDataLayer.Query(ConnectionString, query.ToString()).FirstOrDefault();
                }
                catch (Exception)
                {

                }
                #endregion

                string currentPathAttachedFiles = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/AttachedFiles");
                string currentPathDocument = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/Documents");

                // Fails only when both source folders are missing; if one exists, only that one is
                // processed below.
                if (!Directory.Exists(currentPathAttachedFiles) && !Directory.Exists(currentPathDocument))
                {
                    return Json(new RetJson<bool, string>(false, " ArchiveFiles folder does not exist in " + CommonHelper.SelectedBranch.BranchFolder + " Copy Folder From  Payroll"), JsonRequestBehavior.AllowGet);
                }

                var appPath = CommonHelper.SelectedBranch.BranchFolder ?? "";

                // Both lists are loaded once and shared by the two copy routines: existing rows
                // filter out documents already archived, and the employee list drops documents
                // whose codes are absent from Employees.
                var existingDocumentLst = GetExistingDocuments();

                var empLst = GetEmployeeLst();

                if (Directory.Exists(currentPathAttachedFiles))
                {
                    SaveAttachedFiles(currentPathAttachedFiles, appPath, existingDocumentLst, empLst);
                }

                if (Directory.Exists(currentPathDocument))
                {
                    SaveDocument(currentPathDocument, appPath, existingDocumentLst, empLst);
                }

                // Success is reported while the background threads may still be copying.
                return Json(new RetJson<bool, string>(true, ValidationMessageRes.SaveSuccess), JsonRequestBehavior.AllowGet);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Copy Archive Error", false);

            }
            return Json(new RetJson<bool, string>(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Reads every EmployeeCode in the local Employees table, used to discard payroll documents
        /// for employees that are not present here.
        /// </summary>
        private List<int> GetEmployeeLst()
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine(" select EmployeeCode from dbo.[Employees] ");

            return DapperDataLayer.Query<int>(ConnectionString, query.ToString()).ToList();
        }

        /// <summary>
        /// Loads every ArcEmp_Documents row; the list builders use EmployeeCode, FileDescription
        /// and DocumentTypeCode from it as the key of an already archived document.
        /// </summary>
        private List<DocumentDto> GetExistingDocuments()
        {

            StringBuilder query = new StringBuilder();

            query.AppendLine(" select DocumentTypeCode,EmployeeCode,FileDescription,FileName,FileExtension From ArcEmp_Documents");

            return DapperDataLayer.Query<DocumentDto>(ConnectionString, query.ToString()).ToList();
        }

        /// <summary>
        /// Copies payroll Documents entries whose files exist as Documents/EmployeeCode/Serial.OSJ.
        /// Each file is saved under ArchiveEmployee with a new GUID name and recorded with the
        /// extension .png.
        /// </summary>
        private void SaveDocument(string currentPathDocument, string appPath, List<DocumentDto> existingDocumentLst, List<int> empLst)
        {
            var documentLst = GetDocumentLst(existingDocumentLst, empLst);
            // Captured on the request thread so the background thread works with plain strings
            // instead of reading controller state later.
            string conn = ConnectionString;
            var directoryInfo = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/ArchiveEmployee/");
            // The list is processed on a new thread the action does not wait for; each item is
            // independent, and a failure skips only that item.
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {

                foreach (var item in documentLst)
                {
                    try
                    {
                        var filepath = currentPathDocument + "/" + item.EmployeeCode.ToString();
                        if (!Directory.Exists(filepath))
                            continue;

                        var file = filepath + "/" + item.FileName + ".OSJ";
                        if (!System.IO.File.Exists(file))
                            continue;

                        // A page number is appended to the description, e.g. 'Contract' with page
                        // 2 becomes 'Contract_2'.
                        if (item.PageNumber != null)
                        {
                            item.FileDescription = item.FileDescription + "_" + item.PageNumber.ToString();
                        }
                        var fileName = Guid.NewGuid().ToString();
                        var filestream = new MemoryStream(System.IO.File.ReadAllBytes(file));

                        // The target folder is the employee code padded to seven digits, e.g. 123
                        // becomes ArchiveEmployee/0000123.
                        string targetFolderPath = directoryInfo + item.EmployeeCode.ToString("0000000");

                        // The file is stored without an extension; the extension lives only in the
                        // inserted row.
                        CreateFile(targetFolderPath, fileName, filestream);
                        filestream.Close();

                        // Every document row is recorded as .png, whatever the source file held.
                        item.FileExtension = ".png";
                        item.FileName = fileName;

                        StringBuilder query = new StringBuilder();

                        query.AppendLine(" insert into ArcEmp_Documents (DocumentTypeCode,EmployeeCode,FileDescription,FileName,FileExtension,Audit_CreatedBy,Audit_CreationDate) ");
                        query.AppendLine(" Values (@DocumentTypeCode,@EmployeeCode,@FileDescription,@FileName,@FileExtension,1,GETDATE() ) ");
                        var parameters = new Dictionary<string, object>
                        {
                            { "DocumentTypeCode", item.DocumentTypeCode },
                            { "EmployeeCode", item.EmployeeCode },
                            { "FileDescription", item.FileDescription ?? "" },
                            { "FileName", item.FileName ?? "" },
                            { "FileExtension", item.FileExtension ?? "" }
                        };
                        DapperDataLayer.Query(conn, query.ToString(), parameters).FirstOrDefault();
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Same flow as SaveDocument for payroll AttachedFiles: the source is
        /// AttachedFiles/EmployeeCode/FileName, the description is kept as it is, and the recorded
        /// extension comes from the original FileName, e.g. scan.pdf gives .pdf.
        /// </summary>
        private void SaveAttachedFiles(string currentPathAttachedFiles, string appPath, List<DocumentDto> existingDocumentLst, List<int> empLst)
        {
            var attachedFilesLst = GeAtattachedFilesLst(existingDocumentLst, empLst);
            string conn = ConnectionString;
            var directoryInfo = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/ArchiveEmployee/");
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {

                foreach (var item in attachedFilesLst)
                {
                    try
                    {
                        var filepath = currentPathAttachedFiles + "/" + item.EmployeeCode.ToString();
                        if (!Directory.Exists(filepath))
                            continue;

                        var file = filepath + "/" + item.FileName;
                        if (!System.IO.File.Exists(file))
                            continue;

                        var fileName = Guid.NewGuid().ToString();

                        var filestream = new MemoryStream(System.IO.File.ReadAllBytes(file));

                        string targetFolderPath = directoryInfo + item.EmployeeCode.ToString("0000000");

                        CreateFile(targetFolderPath, fileName, filestream);
                        filestream.Close();

                        // The extension is read before FileName is replaced by the GUID, which has
                        // none.
                        item.FileExtension = Path.GetExtension(item.FileName);
                        item.FileName = fileName;

                        StringBuilder query = new StringBuilder();

                        query.AppendLine(" insert into ArcEmp_Documents (DocumentTypeCode,EmployeeCode,FileDescription,FileName,FileExtension,Audit_CreatedBy,Audit_CreationDate) ");
                        query.AppendLine(" Values (@DocumentTypeCode,@EmployeeCode,@FileDescription,@FileName,@FileExtension,1,GETDATE() ) ");
                        var parameters = new Dictionary<string, object>
                        {
                            { "DocumentTypeCode", item.DocumentTypeCode },
                            { "EmployeeCode", item.EmployeeCode },
                            { "FileDescription", item.FileDescription ?? "" },
                            { "FileName", item.FileName ?? "" },
                            { "FileExtension", item.FileExtension ?? "" }
                        };
                        DapperDataLayer.Query(conn, query.ToString(), parameters).FirstOrDefault();

                    }
                    catch (Exception)
                    {
                    }
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Reads payroll AttachedFiles rows with a non-zero type and a FileName containing a dot,
        /// through the payroll connection, then keeps only local employees and drops rows whose
        /// EmployeeCode|FileDescription|DocumentTypeCode key already exists in ArcEmp_Documents.
        /// </summary>
        private List<DocumentDto> GeAtattachedFilesLst(List<DocumentDto> existingDocumentLst, List<int> empLst)
        {

            StringBuilder query = new StringBuilder();
            query.AppendLine(" select DocumentTypeCode,EmployeeCode,FileDescription, [FileName] from [" + CommonHelper.PayrollDataBaseName + "].dbo.[AttachedFiles]  where DocumentTypeCode!=0  and [FileName] IS NOT NULL AND [FileName] LIKE '%.%'");

            var docLst = DapperDataLayer.Query<DocumentDto>(CommonHelper.PayrollAppConnection, query.ToString()).ToList();

            docLst = docLst.Where(file => empLst.Contains(file.EmployeeCode)).ToList();

            if (existingDocumentLst.Count > 0)
            {

                // Key example: employee 15, description 'ID', type 3 gives '15|ID|3'; a null
                // description formats as empty, giving '15||3'.
                var existingDocuments = new HashSet<string>(
                                              existingDocumentLst.Select(d => $"{d.EmployeeCode}|{d.FileDescription}|{d.DocumentTypeCode}"));

                docLst = docLst.Where(file => !existingDocuments.Contains($"{file.EmployeeCode}|{file.FileDescription}|{file.DocumentTypeCode}")).ToList();
            }

            return docLst;
        }

        /// <summary>
        /// Reads payroll Documents with Comment as the description and Serial as the file name,
        /// then filters by local employees and against the existing document keys. With no local
        /// employees it returns an empty list without querying.
        /// </summary>
        private static List<DocumentDto> GetDocumentLst(List<DocumentDto> existingDocumentLst, List<int> empLst)
        {
            if (empLst == null || !empLst.Any())
                return new List<DocumentDto>();

            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT DocumentTypeCode, EmployeeCode, Comment AS FileDescription, Serial AS [FileName], PageNumber ");
            query.AppendLine("FROM [" + CommonHelper.PayrollDataBaseName + "].dbo.[Documents] where DocumentTypeCode!=0   ");

            var docLst = DapperDataLayer.Query<DocumentDto>(CommonHelper.PayrollAppConnection, query.ToString()).ToList();

            // Membership uses List.Contains, a linear scan of the employee list for each document.
            docLst = docLst.Where(file => empLst.Contains(file.EmployeeCode)).ToList();

            if (existingDocumentLst.Count > 0)
            {

                var existingDocuments = new HashSet<string>(
                                              existingDocumentLst.Select(d => $"{d.EmployeeCode}|{d.FileDescription}|{d.DocumentTypeCode}"));

                docLst = docLst.Where(file => !existingDocuments.Contains($"{file.EmployeeCode}|{file.FileDesc}|{file.DocumentTypeCode}")).ToList();
            }

            return docLst;
        }
        /// <summary>
        /// Makes sure the folder exists, then writes the stream's bytes to directoryInfo\fileName;
        /// FileMode.Create replaces any file of that name.
        /// </summary>
        public void CreateFile(string directoryInfo, string fileName, Stream stream)
        {
            CreateFolder(directoryInfo);
            FileStream file = new FileStream(directoryInfo + "\\" + fileName, FileMode.Create);
            file.Write(stream.ToArray(), 0, stream.ToArray().Length);
            file.Close();
        }

        /// <summary>
        /// Creates the folder, including any missing parents, unless it already exists.
        /// </summary>
        public void CreateFolder(string directoryInfo)
        {
            var targetDir = new DirectoryInfo(directoryInfo);
            if (targetDir.Exists)
            {
                return;
            }

            System.IO.Directory.CreateDirectory(targetDir.FullName);
        }

    }
}
