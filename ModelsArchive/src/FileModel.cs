using Models.Archive.Resources;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net;

namespace Models.Archive
{
    /// <summary>
    /// Maps to Arc_File and hangs under an Arc_Folder row through FolderCode. FileCode is nullable
    /// so a new, unsaved file can carry no key yet.
    /// </summary>
    [PrimaryKey("FileCode")]
    [MasterTable("Arc_Folder", "dbo")]
    [MasterTableForeignKey("FolderCode")]
    [Table("Arc_File", Schema = "dbo")]
    public class FileModel : IAuditModel
    {
        /// <summary>
        /// kEY In database
        /// </summary>
        public int? FileCode { get; set; }

        /// <summary>
        /// Foreign Key In database
        /// </summary>
        [Display(Name = "FolderCode", ResourceType = typeof(UsersFilesArchiveRes))]
        public int FolderCode { get; set; }


        /// <summary>
        /// خانه اسم الملف
        /// </summary>
        [Display(Name = "FileNameLabel", ResourceType = typeof(UsersFilesArchiveRes))]
        [Required(ErrorMessageResourceName = nameof(UsersFilesArchiveRes.MsgEnterFileName), ErrorMessageResourceType = typeof(UsersFilesArchiveRes))]
        [MaxLength(150, ErrorMessageResourceName = nameof(UsersFilesArchiveRes.FileNameExceededMaxLength), ErrorMessageResourceType = typeof(UsersFilesArchiveRes))]
        public string FileName { get; set; }



        /// <summary>
        /// خانه الوصف  
        /// </summary>
        [Display(Name = "FileDescriptionLabel", ResourceType = typeof(UsersFilesArchiveRes))]
        [MaxLength(500, ErrorMessageResourceName = nameof(UsersFilesArchiveRes.FileDescriptionExceededMaxLength), ErrorMessageResourceType = typeof(UsersFilesArchiveRes))]
        public string FileDescription { get; set; }
       
         
        /// <summary>
        /// حجم الملف
        /// </summary> 
        public int FileSize { get; set; } 

  
        /// <summary>
        /// تاريخ الانشاء
        /// </summary>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// تاريخ الانشاء هجري لعرضها في الشاشة
        /// </summary>
        public string CreationDateHijri { get; set; }

        /// <summary>
        /// تاريخ التعديل 
        /// </summary>
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// تاريخ التعديل هجري
        /// </summary>
        public string ModificationDateHijri { get; set; }

        /// <summary>
        /// خانه المسلسل
        /// </summary>
        [Display(Name = "FileSerialLabel", ResourceType = typeof(UsersFilesArchiveRes))]
        public int FileSerial { get; set; }


        /// <summary>
        /// خانه تاريخ الورود
        /// </summary>
        [Display(Name = "FileDateLabel", ResourceType = typeof(UsersFilesArchiveRes))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceName = nameof(UsersFilesArchiveRes.FileDateRequired), ErrorMessageResourceType = typeof(UsersFilesArchiveRes))]
        public DateTime FileDate { get; set; }


        /// <summary>
        /// هل هذا العنصر مجلد أو ملف
        /// </summary>
        public bool IsFolder { get; set; }


        ///<summary>
        /// هل الموظف يمكنه عرض الملف
        ///</summary>
        public bool ViewFolder { get; set; }


        ///<summary>
        /// هل الموظف يمكنه تعديل الملف
        ///</summary>
        public bool EditFolder { get; set; }


        /// <summary>
        /// لحفظ كود المستخدم
        /// </summary> 
        public int UserCode { get; set; }
         


        /// <summary>
        /// زر التحرير للعرض في الشاشة
        /// </summary>
        public string EditButton
        {
            // Edit appears only for a real file the user may edit. Folder rows and read-only rows
            // get an empty string, so the menu item is left out instead of disabled.
            get
            {
                if (!IsFolder && EditFolder)
                {
                    // The last argument 1 tells the client script the call came from the folder
                    // screen; the search screen passes 2 for the same function.
                    return $@"<li><a class='dropdown-item waves-effect cursor-pointer' onclick='OpenSaveFileWindow({FileCode}, {FolderCode}, false, 1)'><i class='fa-regular fa-pen-to-square text-primary me-1'>&nbsp;</i>" + CommonRes.Edit + @"</a></li>";
                }
                else
                    return ""; 
            }
        }
        /// <summary>
        /// زر الحذف للعرض في الشاشة
        /// </summary>
        public string DeleteButton
        {
            get
            {
                // Same rule as the edit button, so a user who can edit a file can also delete it,
                // and no one else sees either action.
                if (!IsFolder && EditFolder)
                {
                    // Wrapped in li for the folder screen's list menu; the search variant below
                    // returns the bare anchor with screen flag 2.
                    return $@"<li><a class='dropdown-item waves-effect cursor-pointer' onclick='DeleteFile({FileCode}, 1)'><i class='fa fa-trash-o text-danger me-1'>&nbsp;</i>" + CommonRes.Delete + @"</a></li>";
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// زر التحرير للعرض في شاشة البحث
        /// </summary>
        public string EditButtonSrch
        {
            get
            {
                // Search-screen copy of EditButton: same condition and call, but no li wrapper and
                // screen flag 2. Keep both in step when the rule changes.
                if (!IsFolder && EditFolder)
                {
                    return $@"<a class='dropdown-item waves-effect cursor-pointer' onclick='OpenSaveFileWindow({FileCode}, {FolderCode}, false, 2)'><i class='fa-regular fa-pen-to-square text-primary me-1'>&nbsp;</i>" + CommonRes.Edit + @"</a>";
                }
                else
                    return "";
            }
        }


        /// <summary>
        /// زر الحذف للعرض في شاشة البحث
        /// </summary>
        public string DeleteButtonSrch
        {
            get
            {
                // Search-screen copy of DeleteButton with the same condition; only the wrapper and
                // screen flag differ.
                if (!IsFolder && EditFolder)
                {
                    return $@"<a class='dropdown-item waves-effect cursor-pointer' onclick='DeleteFile({FileCode}, 2)'><i class='fa fa-trash-o text-danger me-1'>&nbsp;</i>" + CommonRes.Delete + @"</a>";
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// عنصر الربط بالملفات او المجلدات
        /// </summary>
        public string NavigationAnchor
        {
            get
            {
                // Only files get a clickable link; folders show the name as plain text. The name
                // is HTML-encoded in both branches because it is user input placed into markup.
                if (!IsFolder)
                {
                    return "<a style='cursor: pointer;' onclick='showArchiveFile(event, 1)'>" + WebUtility.HtmlEncode(this.FileName) + "</a>";
                }
                else
                    return WebUtility.HtmlEncode(this.FileName);
            }
        }


        /// <summary>
        /// عنصر الربط بالملفات او المجلدات لعرضه في شاشة البحث
        /// </summary>
        public string NavigationAnchorTooltip
        {
            get
            {
                    if (!IsFolder)
                    {
                        // The code attribute carries FolderCode, not FileCode, for the tooltip
                        // script to read. A folder row again gets only the encoded name.
                        return "<a class='masterTooltip' code='" + this.FolderCode.ToString() + "' style='cursor: pointer;' onclick='showArchiveFile(event, 2)'>" + WebUtility.HtmlEncode(this.FileName) + "</a>";
                    }
                    else
                        return WebUtility.HtmlEncode(this.FileName);
            }
        }

        /// <summary>
        /// تاجات الملف
        /// </summary>
        public List<FileTageModel> Arc_FileTages { get; set; }

        /// <summary>
        /// لتحميل تاجات الملف في الشاشة المناسبة
        /// </summary>
        public List<TageModel> Tages { get; set; }  

        /// <summary>
        /// Both lists start empty so views and binders can add to or loop over them without a null
        /// check.
        /// </summary>
        public FileModel()
        {
            Arc_FileTages = new List<FileTageModel>();
            Tages = new List<TageModel>();
        }
    }
}
