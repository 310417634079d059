/*
 * Serves upload-widget callbacks that save, delete or clear files in a per-user temporary archive
 * folder. All three actions map the same folder, CurrentBranchModel.TempArchiveFolder plus
 * CurrentUserFolderName, and return empty content.
 */
#region Using

using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using Models.Base;

#endregion

namespace ERPWeb.Controllers
{
    public class ForeignerUploadController : BaseForeignerController
    {
        public ActionResult AsyncSave(List<HttpPostedFileBase> files)
        {
            if (files != null)
            {
                foreach (var file in files)
                {
                    // Path.GetFileName keeps only the name part of the client-supplied file name,
                    // so each file lands directly in the user's folder.
                    var fileName = Path.GetFileName(file.FileName);

                    var path = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);

                    var physicalPath = Path.Combine(path, fileName);

                    // Creates the folder on the first upload.
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    file.SaveAs(physicalPath);
                }
            }
            return Content("");
        }

        /// <summary>
        /// Names of files that are not present are skipped without error.
        /// </summary>
        public ActionResult AsyncRemove(string[] fileNames)
        {
            if (fileNames != null)
            {
                foreach (var fileName in fileNames)
                {
                    var fileToDelete = Path.GetFileName(fileName);
                    var physicalPath = Path.Combine(Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName), fileToDelete);

                    if (System.IO.File.Exists(physicalPath))
                        System.IO.File.Delete(physicalPath);
                }
            }
            return Content("");
        }

        public ActionResult ClearTempArchive()
        {
            var path = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);
            if (Directory.Exists(path))
            {
                DirectoryInfo di = new DirectoryInfo(path);
                // Deletes only the files at the top level; subfolders and the folder itself
                // remain.
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
            }
            return Content("");
        }
    }
}
