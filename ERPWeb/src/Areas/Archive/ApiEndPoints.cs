/*
 * Lists relative route strings for the employee archive and personal storage APIs: employee
 * document types, employee documents and requests, tags, delegations, user storage, files and
 * folders. As in the company archive endpoints, most paths are a prefix constant joined to an
 * action segment with a slash.
 */
namespace ERPWeb.Areas.Archive
{
    public static class ApiEndPoints
    {

        public const string ArcEmpDocumentType = "ArcEmpDocumentType";
        public const string GetArcEmpDocumentTypeSearch = ArcEmpDocumentType + "/GetArcEmpDocumentTypeSearch";


        public const string ArcEmpDocument = "ArcEmpDocument";
        /// <summary>
        /// "GetById" appears under three prefixes here; only the prefix tells the employee
        /// document, file and folder routes apart.
        /// </summary>
        public const string ArcEmpDocumentGetById = ArcEmpDocument + "/GetById";
        /// <summary>
        /// The constant name says AddList, but the action segment is PostList.
        /// </summary>
        public const string ArcEmpDocumentAddList = ArcEmpDocument + "/PostList";
        public const string GetForEmployeeProfile = ArcEmpDocument + "/GetForEmployeeProfile";
        public const string ArcEmpDocumentSearch = ArcEmpDocument + "/GetArcEmpDocument";


        /// <summary>
        /// Spelled out as one literal, with no prefix constant for ArcEmpRequest.
        /// </summary>
        public const string ArcEmpRequestSearch = "ArcEmpRequest/GetArcEmpRequest";

        public const string ArcTage = "ArcTage";
        public const string GetAllArcTageSearch = ArcTage + "/GetAllArcTageSearch";
        public const string GetArcTageList = ArcTage + "/GetArcTageList";
        public const string GetAllTagsName = ArcTage + "/GetAllTagsName";
        public const string ValidateNameIsExist = ArcTage + "/ValidateNameIsExist";


        public const string ArcDelegation = "ArcDelegation";
        public const string GetAllArcDelegationSearch = ArcDelegation + "/GetAllArcDelegationSearch";
        /// <summary>
        /// As with the employee document list route, the name and the action segment differ: the
        /// value ends in "/AddList".
        /// </summary>
        public const string AddArcDelegationList = ArcDelegation + "/AddList";
        public const string CheckIsDelegator = ArcDelegation + "/CheckIsDelegator";

        public const string UsersArchiveStorage = "UsersArchiveStorage";
        public const string GetUserArchiveStorageSearch = UsersArchiveStorage + "/GetUserArchiveStorageSearch";

        public const string ArcFile = "ArcFile";
        public const string GetMaxStorageForUser = ArcFile + "/GetMaxStorageForUser";
        public const string GetFileSizeForEachUser = ArcFile + "/GetFileSizeForEachUser";
        public const string GetArcFileById = ArcFile + "/GetById";
        public const string SaveFile = ArcFile + "/SaveFile";
        public const string DeleteFile = ArcFile + "/DeleteFile";

        public const string ArcFolder = "ArcFolder";
        public const string GetAllUserFolders = ArcFolder + "/GetAllUserFolders";
        public const string GetArcFolderById = ArcFolder + "/GetById";
        public const string ArcFolderSave = ArcFolder + "/SaveFolder";
        public const string ArcFolderDelete = ArcFolder + "/DeleteFolder";
        public const string GetFolderFiles = ArcFolder + "/GetFolderFiles";
        public const string GetFolderNameFullPath = ArcFolder + "/GetFolderNameFullPath";
        public const string ChangeFolderParent = ArcFolder + "/ChangeFolderParent";

        /// <summary>
        /// Folder privileges are read by group and by user through two separate routes under the
        /// ArcFolder prefix.
        /// </summary>
        public const string GetFolderPrivilegeGroup = ArcFolder + "/GetFolderPrivilegeGroup";
        public const string GetFolderPrivilegeUser = ArcFolder + "/GetFolderPrivilegeUser";
        public const string CompressDirectory = ArcFolder + "/CompressDirectory";


    }
}
