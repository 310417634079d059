/*
 * Archive file or folder entry used for editing and for grid display. Validation covers the name,
 * description and date. The remaining members turn the entry's state into HTML for the grid, where
 * IsFolder and EditFolder decide whether edit and delete menu entries appear and whether the name
 * becomes a link. The constructor starts both tag lists empty, so tags can be added right away.
 */
using Models.Archive.Resources;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace Models.Archive
{
    public class FileAPIModel
    {
        public Int32? FileCode { get; set; }

        [Display(ResourceType = typeof(UsersFilesArchiveRes), Name = "FolderCode")]
        public Int32 FolderCode { get; set; }

        [Display(ResourceType = typeof(UsersFilesArchiveRes), Name = "FileNameLabel")]
        [Required(ErrorMessageResourceType = typeof(UsersFilesArchiveRes), ErrorMessageResourceName = "MsgEnterFileName")]
        [MaxLength(150, ErrorMessageResourceType = typeof(UsersFilesArchiveRes), ErrorMessageResourceName = "FileNameExceededMaxLength")]
        public string FileName { get; set; }

        [Display(ResourceType = typeof(UsersFilesArchiveRes), Name = "FileDescriptionLabel")]
        [MaxLength(500, ErrorMessageResourceType = typeof(UsersFilesArchiveRes), ErrorMessageResourceName = "FileDescriptionExceededMaxLength")]
        public string FileDescription { get; set; }

        public Int32 FileSize { get; set; }

        [Display(ResourceType = typeof(UsersFilesArchiveRes), Name = "FileSerialLabel")]
        public Int32 FileSerial { get; set; }

        [Display(ResourceType = typeof(UsersFilesArchiveRes), Name = "FileDateLabel")]
        [Required(ErrorMessageResourceType = typeof(UsersFilesArchiveRes), ErrorMessageResourceName = "FileDateRequired")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime FileDate { get; set; }

        /// <summary>
        /// IsFolder lets one type stand for both files and folders. Of ViewFolder and EditFolder,
        /// only EditFolder is read below, by the four button properties.
        /// </summary>
        public bool IsFolder { get; set; }
        public bool ViewFolder { get; set; }
        public bool EditFolder { get; set; }
        public int UserCode { get; set; }
        public string EditButton
        {
            get
            {
                // Edit and delete entries appear only for a file, never a folder, and only when
                // EditFolder is set; otherwise an empty string is returned. With FileCode 12 and
                // FolderCode 3 the handler reads OpenSaveFileWindow(12, 3, false, 1).
                if (!IsFolder && EditFolder)
                {
                    return "<li><a class='dropdown-item waves-effect cursor-pointer' onclick='OpenSaveFileWindow(" + this.FileCode + ", " + this.FolderCode + ", false, 1)'>" +
                        "<i class='fa-regular fa-pen-to-square text-primary me-1'>&nbsp;</i>" + CommonRes.Edit + "</a></li>";
                    
                }
                else { return ""; }
            }
        }
        public string DeleteButton
        {
            get
            {
                if (!IsFolder && EditFolder)
                {
                    // Same gate as EditButton; a FileCode of 12 yields DeleteFile(12, 1).
                    return "<li><a class='dropdown-item waves-effect cursor-pointer' onclick='DeleteFile(" + this.FileCode + ", 1)'>" +
                        "<i class='fa fa-trash-o text-danger me-1'>&nbsp;</i>" + CommonRes.Delete + "</a></li>";
                }
                else { return ""; }
            }

        }

        /// <summary>
        /// The Srch variants return bare anchors without the li wrapper and pass 2 instead of 1 as
        /// the last handler argument, under the same gate.
        /// </summary>
        public string EditButtonSrch
        {
            get
            {
                if (!IsFolder && EditFolder)
                {
                    return "<a class='dropdown-item waves-effect cursor-pointer' onclick='OpenSaveFileWindow(" + this.FileCode + ", " + this.FolderCode + ", false, 2)'>" +
                        "<i class='fa-regular fa-pen-to-square text-primary me-1'>&nbsp;</i>" + CommonRes.Edit + "</a>";

                }
                else { return ""; }
            }
        }
        public string DeleteButtonSrch
        {
            get
            {
                if (!IsFolder && EditFolder)
                {
                    return "<a class='dropdown-item waves-effect cursor-pointer' onclick='DeleteFile(" + this.FileCode + ", 2)'>" +
                        "<i class='fa fa-trash-o text-danger me-1'>&nbsp;</i>" + CommonRes.Delete + "</a>";
                }
                else { return ""; }
            }
        }

        public string NavigationAnchor
        {
            get
            {
                // Folders get only the encoded name, not a link. Files wrap the name in an anchor
                // whose handler receives 1.
                if (!IsFolder)
                    return "<a style='cursor: pointer;' onclick='showArchiveFile(event, 1)'>" + WebUtility.HtmlEncode(FileName) + "</a>";
                else
                    return WebUtility.HtmlEncode(FileName);
            }
        }
        public string NavigationAnchorTooltip
        {
            get
            {
                // Unlike the tooltip in EmpDocumentModel, the code attribute here holds
                // FolderCode, not the file's code, and the handler receives 2.
                if (!IsFolder)
                    return "<a class='masterTooltip' code='" + this.FolderCode.ToString() + "' style='cursor: pointer;' onclick='showArchiveFile(event, 2)'>"
                        + WebUtility.HtmlEncode(FileName) + "</a>";
                else
                    return WebUtility.HtmlEncode(FileName);
            }
        }
        public List<FileTageModel> ArcFileTages { get; set; }
        public List<TageModel> Tages { get; set; }
        /// <summary>
        /// FileSave is not set here and stays null until assigned, unlike the two tag lists.
        /// </summary>
        public FileAPIModel() 
        {
            ArcFileTages = new List<FileTageModel>();
            Tages = new List<TageModel>();
        }

        public List<FileAPIModel> FileSave { get; set; }
    }
}
