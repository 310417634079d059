/*
 * Handles asynchronous upload and removal of files in a per-user temporary archive folder under
 * the selected branch, and deletion of the user's profile image. The save actions check each file
 * name for forbidden symbols (AsyncSaveOffline skips this check) and check the lowercased
 * extension against the allowed list. They then create the folder if needed and write the file,
 * returning an empty string on success or a message on the first rejected file. The remove actions
 * rebuild the same physical path from the name the client sends and delete the file if it exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class UploadController : BaseController
    {
        [HttpPost]
        public ActionResult AsyncSaveEmp(IEnumerable<HttpPostedFileBase> files, int code = 0)
        {
            char[] illegalChars = { ',', '+', '@', '?', '&' };
            var extensions = CommonHelper.GetAllowedExtensions();
            if (files != null)
            {
                foreach (var file in files)
                {

                    // The code goes before the extension, so "cv.pdf" with code 12 is stored as
                    // "cv_12.pdf"; AsyncRemoveEmp must be called with the same code to find it.
                    var fileName = Path.GetFileNameWithoutExtension(file.FileName) + "_" + code + Path.GetExtension(file.FileName);
                       
                    // A rejected name stops the whole batch: files earlier in the loop stay saved,
                    // and later ones are never written.
                    for (int i = 0; i < illegalChars.Length; i++)
                    {
                        if (fileName.Contains(illegalChars[i]))
                            return Content(ValidationMessageRes.FileContainSymboleNotValid);
                    }
                    var directory = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    string path = Path.Combine(directory, fileName);


                    // Lowercasing lets ".PDF" match an allowed ".pdf".
                    var extension = Path.GetExtension(file.FileName).ToLower();

                    if (!extensions.Contains(extension))
                        return Content(ValidationMessageRes.MsgInvalidFileType);

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    file.SaveAs(path);
                }
            }

            // An empty string tells the uploader that every file was stored.
            return Content("");
        }
        public ActionResult AsyncRemoveEmp(string[] fileNames, int code = 0)
        {

            if (fileNames != null)
            {
                foreach (var fullName in fileNames)
                {
                    // Rebuilds the suffixed name that AsyncSaveEmp produced, so the client passes
                    // the original file name, not the stored one.
                    var fileName = Path.GetFileNameWithoutExtension(fullName) + "_" + code + Path.GetExtension(fullName);
                    var physicalPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), fileName);

                    // Names with no matching file are skipped without error.
                    if (System.IO.File.Exists(physicalPath))
                    {
                        System.IO.File.Delete(physicalPath);
                    }
                }
            }
            return Content("");
        }
        public ActionResult AsyncSave(List<HttpPostedFileBase> files)
        {
            char[] illegalChars = {',', '+', '@', '?', '&'};
            var extensions = CommonHelper.GetAllowedExtensions();
            if (files != null)
            {
                foreach (var file in files)
                {
                    // Path.GetFileName keeps only the last path segment, so a client that sends a
                    // full path still saves into the user folder under the bare name.
                    var fileName = Path.GetFileName(file.FileName);

                    for (int i = 0; i < illegalChars.Length; i++)
                    {
                        if (fileName.Contains(illegalChars[i]))
                            return Content(ValidationMessageRes.FileContainSymboleNotValid);
                    }
                    var directory = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    string path = Path.Combine(directory, fileName);
                    

                    var extension = Path.GetExtension(file.FileName).ToLower();

                    if (!extensions.Contains(extension))
                        return Content(ValidationMessageRes.MsgInvalidFileType);

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    file.SaveAs(path);
                }
            }

            return Content("");
        }
        public ActionResult AsyncSaveOffline(List<HttpPostedFileBase> files)
        {
            // Unlike the other save actions, this one makes no forbidden-symbol check; only the
            // extension is validated.
            var extensions = CommonHelper.GetAllowedExtensions();
            if (files != null)
            {
                foreach (var file in files)
                {
                    var fileName = Path.GetFileName(file.FileName);
                    var directory = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    string path = Path.Combine(directory, fileName);

                    var extension = Path.GetExtension(file.FileName).ToLower();

                    if (!extensions.Contains(extension))
                        return Content(ValidationMessageRes.MsgInvalidFileType);

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    file.SaveAs(path);
                }
            }

            return Content("");
        }
        public ActionResult AsyncRemove(string[] fileNames)
        {

            if (fileNames != null)
            {
                foreach (var fullName in fileNames)
                {
                    var fileName = Path.GetFileName(fullName);
                    var physicalPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), fileName);

                    if (System.IO.File.Exists(physicalPath))
                    {
                        System.IO.File.Delete(physicalPath);
                    }
                }
            }
            // Each name is also removed from the employee's image folder, so removing an upload
            // here can clear the profile picture too. A null list is passed on to
            // RemoveIamgeProfile, whose catch logs the resulting error.
            RemoveIamgeProfile(fileNames);
            return Content("");
        }

        public ActionResult AsyncSaveArcEmpDocument(List<HttpPostedFileBase> files)
        {
            char[] illegalChars = { ',', '+', '@', '?', '&' };
            var extensions = CommonHelper.GetAllowedExtensions();
            if (files != null)
            {
                foreach (var file in files)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    for (int i = 0; i < illegalChars.Length; i++)
                    {
                        if (fileName.Contains(illegalChars[i]))
                            return Content(ValidationMessageRes.FileContainSymboleNotValid);
                    }
                    // Employee archive documents go into an ArcUploadEmpFils subfolder placed
                    // before the user folder name, apart from the plain temporary folder.
                    var directory = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + "ArcUploadEmpFils/" + CurrentUserFolderName);
                    string path = Path.Combine(directory, fileName);


                    var extension = Path.GetExtension(file.FileName).ToLower();

                    if (!extensions.Contains(extension))
                        return Content(ValidationMessageRes.MsgInvalidFileType);

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    file.SaveAs(path);
                }
            }

            return Content("");
        }

        public ActionResult AsyncRemoveArcEmpDocument(string[] filesSign)
        {

            if (filesSign != null)
            {
                foreach (var fullName in filesSign)
                {
                    var fileName = Path.GetFileName(fullName);
                    // Must build the same ArcUploadEmpFils path as AsyncSaveArcEmpDocument to find
                    // the files.
                    var physicalPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + "ArcUploadEmpFils/" + CurrentUserFolderName), fileName);

                    if (System.IO.File.Exists(physicalPath))
                    {
                        System.IO.File.Delete(physicalPath);
                    }
                }
            }
            return Content("");
        }

        public ActionResult ClearTempArchive()
        {
            // Only files directly in the user's temp folder are deleted; subfolders and their
            // contents stay, and a missing folder is ignored.
            string pathDir = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
            if (Directory.Exists(pathDir))
            {
                DirectoryInfo di = new DirectoryInfo(pathDir);
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
            }
            return Content("");
        }

        [HttpPost]
        public ActionResult RemoveIamgeProfile(string[] fileNames)
        {
            try
            {
                foreach (var fullName in fileNames)
                {
                    // The image folder is named by EmployeeGuide, falling back to EmployeeCode
                    // when the guide is null or empty.
                    var directory = string.IsNullOrEmpty(CurrentUser.EmployeeGuide)
                        ? CurrentUser.EmployeeCode.ToString()
                        : CurrentUser.EmployeeGuide;
                    var fileName = Path.GetFileName(fullName);
                    var physicalPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.EmployeesImageFolder + directory + "/"), fileName);
                    if (System.IO.File.Exists(physicalPath))
                    {
                        System.IO.File.Delete(physicalPath);
                        //Update Information USer
                        LoggedUser info = (LoggedUser)this.Session["LoggedUser"];
                        // After a deletion, the session's user picture is reset to a default
                        // chosen by Sex: true gives the man image, false the woman image, and
                        // anything else the anonymous image.
                        info.UserImage = Url.Content((CurrentUser.Sex == true) ? "~/Content/ManEmployee.png" : (CurrentUser.Sex == false) ? "~/Content/WomanEmployee.png" : "~/Content/anymnousImage.png");
                        this.Session["LoggedUser"] = info;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null fileNames, is logged under the General category,
                // and the action still returns an empty string.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.General, "Delete Image ProfileError");
            }
            return Content("");
        }
    }
}
