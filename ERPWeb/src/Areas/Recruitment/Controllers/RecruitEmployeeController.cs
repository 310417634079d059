/*
 * Serves a logged-in foreigner user's recruitment application: the personal-data pages, saving
 * them, and the JSON lookup lists the form's dropdowns load. Index and PersonalData read the
 * applicant record, or an empty one if none exists, and PersonalData overlays name, email, phone
 * and photo from the foreigner user account. SavePersonalData writes the account and the applicant
 * record inside one transaction scope, then moves the uploaded CV from the user's temp folder into
 * a folder for that record and empties the temp folder. A photo taken from the temp folder, or the
 * default image, is shrunk by CompressImage and stored as a base64 data URI, and IsInFolder keeps
 * file paths within their expected folders. With auditing on, old and new snapshots are logged on
 * a background thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;
using Base;
using BLL.Base;
using BLL.Common;
using BLL.Recruitment;
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class RecruitEmployeeController : BaseForeignerController
    {
        /// <summary>
        /// Besides loading and saving, this service exposes OperationResult, which SavePersonalData
        /// reads after SaveAndGetId to decide success.
        /// </summary>
        private readonly IRecruitEmployeeService _recruitEmployee;
        private readonly IRecruitmentServiceWithQuickSearch<VisaStatusModel> _visaStatusService;
        public RecruitEmployeeController(IRecruitEmployeeService recruitService, IRecruitmentServiceWithQuickSearch<VisaStatusModel> visaStatusService)
        {
            _recruitEmployee = recruitService;
            _visaStatusService = visaStatusService;
        }
        // GET: Recruitment/RecruitEmployee
        [ForeignerAudit]
        public ActionResult Index(int step = 0)
        {
            // Every action in this group returns the unauthorized view when the recruitment module
            // is not licensed.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");
            // A first-time applicant has no record, so an empty model is used and the view still
            // renders.
            var recruitEmployeeModel = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode) ?? new RecruitEmployeeModel();
            ViewBag.StepNumber = step;
            return View(recruitEmployeeModel);
        }

        public ActionResult PersonalData(int? displayTabCount)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");
            var CitiesRepository = new CityRepository(ConnectionString, CurrentLanguage);
            var foreigner = new ForeignerUserRepository(ConnectionString, CurrentLanguage).GetForeignerById(CurrentUser.ForeignerUserCode);
            // Fields from the foreigner account below overwrite the stored applicant values, so
            // the form always shows the account's current identity.
            var model = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode) ?? new RecruitEmployeeModel();
            model.ForeignerUserCode = CurrentUser.ForeignerUserCode;
            model.Arabic_Name = foreigner.Arabic_Name;
            model.Name = foreigner.Name;
            model.Email = foreigner.Email;
            model.PhoneNumber = foreigner.PhoneNumber;
            model.PersonalPhoto = !string.IsNullOrEmpty(foreigner.PersonalPhoto) ? foreigner.PersonalPhoto : Url.Content("~/Content/anymnousImage.png");
            // Cities are filtered by the stored country; a null result becomes an empty list so
            // the view can enumerate it.
            ViewBag.Cities = CitiesRepository.GetCitiesByCountry(model.CountryCode) ?? new List<CityModel>();
            ViewBag.CurrentUserFolderName = CurrentUserFolderName;
            ViewBag.TempArchiveFolder = CurrentBranchModel.TempArchiveFolder;
            // A null displayTabCount compares as false, so only a positive count turns on
            // save-and-next.
            ViewBag.IsSaveAndNext = displayTabCount > 0;
            // AJAX requests get only the partial view, for loading into a tab.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        [HttpPost]
        public ActionResult SavePersonalData(RecruitEmployeeModel recruitEmployeeModel)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");
            if (!ModelState.IsValid)
                return Json(new { success = false, error = GetModelError() });
            // A code above zero means an existing record is being edited; zero means insert.
            bool isEdit = recruitEmployeeModel.RecruitEmployeeCode > 0;
            RecruitEmployeeModel oldEntity = null;
            // The old snapshot is read before saving, and only when auditing will compare it with
            // the new one.
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                oldEntity = _recruitEmployee.GetById(recruitEmployeeModel.RecruitEmployeeCode, CurrentLanguage);
            }
            try
            {
                var foreignerBLL = new ForeignerUserRepository(ConnectionString, CurrentLanguage);
                var forigner = foreignerBLL.GetForeignerById(CurrentUser.ForeignerUserCode);
                forigner.ForeignerUserCode = CurrentUser.ForeignerUserCode;
                forigner.PersonalPhoto = recruitEmployeeModel.PersonalPhoto;
                forigner.Email = recruitEmployeeModel.Email;
                forigner.PhoneNumber = recruitEmployeeModel.PhoneNumber;
                forigner.Name = recruitEmployeeModel.Name;
                forigner.Arabic_Name = recruitEmployeeModel.Arabic_Name;
                // GetUserImage may turn a temp-folder path into an embedded data URI; other values
                // are kept as they are.
                if (!string.IsNullOrEmpty(forigner.PersonalPhoto))
                {
                    forigner.PersonalPhoto = GetUserImage(forigner.PersonalPhoto);
                    var foreignerLoggedUser = (ForeignerLoggedUser)Session?["ForeignerLoggedUser"];
                }
                recruitEmployeeModel.ForeignerUserCode = CurrentUser.ForeignerUserCode;
                int resultId;
                bool result = false;
                // Neither database write is kept unless transaction.Complete runs; leaving the
                // scope early, including by exception, rolls both back.
                using (var transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    foreignerBLL.UpdateForeignerUser(forigner);
                    recruitEmployeeModel.ForeignerUserCode = CurrentUser.ForeignerUserCode;
                    resultId = _recruitEmployee.SaveAndGetId(recruitEmployeeModel);
                    // A positive OperationResult is the only success signal checked; resultId is
                    // not validated separately.
                    if (_recruitEmployee.OperationResult > 0)
                    {
                        // The new id must be set before SaveCvFile, which names the record's
                        // folder after it.
                        recruitEmployeeModel.RecruitEmployeeCode = resultId;
                        SaveCvFile(recruitEmployeeModel);
                        ClearTempImage();
                        result = true;
                        if (AppSettings.AuditingDataEnabled)
                        {
                            var newEntity = _recruitEmployee.GetById(resultId, CurrentLanguage);
                            LogDataSave(newEntity, oldEntity);
                        }
                    }
                    if (result)
                    {
                        transaction.Complete();
                    }
                }
                var message = result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                return Json(new { success = result, msg = message, Id = resultId });
            }
            catch (Exception ex)
            {
                // The exception is only logged; control falls through to the generic error
                // response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, " Personal Data");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Builds one audit entry and writes it on a background thread so the response does not
        /// wait; a null oldEntity marks an insert, otherwise an update.
        /// </summary>
        private void LogDataSave(RecruitEmployeeModel newEntity, RecruitEmployeeModel oldEntity)
        {
            // Request, user code and connection strings are read here on the request thread and
            // captured by the closure for the worker thread.
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            var thread = new Thread(t =>
            {
                var log = new LoggingModel();
                log.OldEntity = oldEntity;
                log.NewEntity = newEntity;
                log.Remarks = oldEntity == null ? "Inserting Recruit Employee " : "Updating Recruit Employee";
                log.RemarksAr = oldEntity == null ? "إضافة بيانات المتقدم الى الوظيفة " : "تعديل  بيانات المتقدم الى الوظيفة";
                log.AuditType = oldEntity == null ? AuditTypes.Add : AuditTypes.Update;
                LogAsync(request, userCode, new List<LoggingModel> { log }, connectionString, loggingConnectionString);
            });
            // A background thread does not keep the process alive when it shuts down.
            thread.IsBackground = true;
            thread.Start();
        }
        /// <summary>
        /// Moves the CV from the user's temp folder (DestFolderPath) into the record's folder
        /// (srcFilePath), then deletes every other file there. For code 42 the folder is
        /// RecruitmentFolder/PersonalData/0000042.
        /// </summary>
        private void SaveCvFile(RecruitEmployeeModel model)
        {
            string DestFolderPath = CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName;
            string SrcFolderPath = CurrentBranchModel.RecruitmentFolder + "/PersonalData";
            string srcFilePath = Path.Combine(Server.MapPath(SrcFolderPath), model.RecruitEmployeeCode.ToString("0000000"));
            if (!string.IsNullOrEmpty(model.CVFilePath))
            {
                string destFilePath = Path.Combine(Server.MapPath(DestFolderPath), model.CVFilePath);
                var mappedTargetedFile = Path.Combine(srcFilePath, model.CVFilePath);
                // The move happens only if both paths stay inside their folders and the temp file
                // exists; otherwise the stored CV is left alone.
                if (IsInFolder(destFilePath, Server.MapPath(DestFolderPath)) && IsInFolder(mappedTargetedFile, srcFilePath) && System.IO.File.Exists(destFilePath))
                {
                    if (!Directory.Exists(srcFilePath))
                    {
                        Directory.CreateDirectory(srcFilePath);
                    }
                    // An existing file of the same name is deleted first because File.Move does
                    // not overwrite.
                    if (System.IO.File.Exists(mappedTargetedFile))
                    {
                        System.IO.File.Delete(mappedTargetedFile);
                    }
                    System.IO.File.Move(destFilePath, mappedTargetedFile);
                }
            }
            if (Directory.Exists(srcFilePath))
            {
                var dirInfo = new DirectoryInfo(srcFilePath);
                // Only the file named by CVFilePath survives; with an empty CVFilePath no name
                // matches, so all files in the record folder are deleted.
                foreach (var file in dirInfo.GetFiles().Where(file => model.CVFilePath != file.Name))
                {
                    file.Delete();
                }
            }
        }
        /// <summary>
        /// Empties the user's temp folder after a successful save; subfolders are not touched.
        /// </summary>
        private void ClearTempImage()
        {
            var destFilePath = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);
            if (Directory.Exists(destFilePath))
            {
                var dirInfo = new DirectoryInfo(destFilePath);
                foreach (var file in dirInfo.GetFiles())
                {
                    file.Delete();
                }
            }
        }
        /// <summary>
        /// Returns a value already starting with the data URI prefix unchanged. A path outside the
        /// temp folder that is not the default image is also returned as is. Anything else is read
        /// from disk, compressed and embedded as base64.
        /// </summary>
        private string GetUserImage(string userImage)
        {
            if (userImage.Contains("data:image/gif;base64,"))
            {
                return userImage;
            }
            var imagePath = Server.MapPath(userImage);
            var tempFolder = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);
            var defaultImage = Server.MapPath("~/Content/anymnousImage.png");
            if (!IsInFolder(imagePath, tempFolder) &&
                !string.Equals(Path.GetFullPath(imagePath), Path.GetFullPath(defaultImage), StringComparison.OrdinalIgnoreCase))
            {
                return userImage;
            }
            var bytes = CompressImage(System.IO.File.ReadAllBytes(imagePath));
            var data = "data:image/gif;base64," + Convert.ToBase64String(bytes);
            return data;
        }
        /// <summary>
        /// Both sides go through GetFullPath, so ".." segments are resolved before comparing;
        /// "temp\..\other\x" does not count as inside "temp".
        /// </summary>
        private static bool IsInFolder(string path, string folder)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Re-encodes any loadable image as JPEG, trying to bring it under 2 MB by lowering quality
        /// step by step.
        /// </summary>
        public static byte[] CompressImage(byte[] imageBytes)
        {
            using (var ms = new MemoryStream(imageBytes))
            {
                // تحميل الصورة دون قفلها
                using (var image = SixLabors.ImageSharp.Image.Load(ms))
                {
                    // إذا العرض أكبر من 1920، نقوم بتصغير الصورة مع الحفاظ على النسبة
                    if (image.Width > 1920)
                    {
                        // Max mode fits the image inside 1920x1080 keeping its aspect ratio; only
                        // images wider than 1920 are resized, so a tall narrow image keeps its
                        // size.
                        image.Mutate(x => x.Resize(new SixLabors.ImageSharp.Processing.ResizeOptions
                        {
                            Mode = SixLabors.ImageSharp.Processing.ResizeMode.Max,
                            Size = new SixLabors.ImageSharp.Size(1920, 1080)
                        }));
                    }

                    // استخدام MemoryStream جديد لحفظ الصورة المضغوطة
                    var quality = 90; // جودة البداية
                    using (var outputStream = new MemoryStream())
                    {
                        do
                        {
                            // Clearing the stream discards the previous, larger attempt before
                            // encoding again.
                            outputStream.SetLength(0);

                            var encoder = new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = quality };
                            image.SaveAsJpeg(outputStream, encoder);

                            // Qualities tried are 90, 85, down to 15: after the attempt at 15
                            // quality becomes 10 and the loop stops, so there are at most 16
                            // attempts and the result can still exceed 2 MB.
                            quality -= 5;
                        }
                        while (outputStream.Length > 2 * 1024 * 1024 && quality > 10);

                        // Returns the last encoding, whether or not it got under the limit.
                        return outputStream.ToArray();
                    }
                }
            }
        }

        public JsonResult GetMaritalStatus()
        {
            var result = new LookupRepository(ConnectionString, CurrentLanguage).GetMaritalStatus();
            // AllowGet is needed because MVC refuses JSON responses to GET requests by default;
            // the lookup actions below rely on it the same way.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetMilitary()
        {
            var result = new LookupRepository(ConnectionString, CurrentLanguage).GetMilitary();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetNationality()
        {
            var result = new LookupRepository(ConnectionString, CurrentLanguage).GetNationality();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetVisaStatus()
        {
            // Visa statuses come from the injected service, not from a repository built per call
            // like the other lookups.
            var result = _visaStatusService.GetAll(CurrentLanguage);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetCountries()
        {
            var result = new CountryRepository(ConnectionString, CurrentLanguage).GetCountries();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetCities()
        {
            var result = new CityRepository(ConnectionString, CurrentLanguage).GetCities();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetCitiesByCountry(int? countryId)
        {
            // countryId is passed through as is, including null when the request carries no id.
            var result = new CityRepository(ConnectionString, CurrentLanguage).GetCitiesByCountry(countryId);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }

}
