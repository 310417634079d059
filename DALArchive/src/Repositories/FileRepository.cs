/*
 * Reads and writes archive file records through an Entity Framework context, mapping between
 * Arc_File entities and FileModel with AutoMapper. Add, Edit and Remove only stage changes on the
 * shared context, while AddWithIdentity saves at once so it can learn the generated key.
 * GetFolderFiles builds a browsing list in two passes: first the folders the user may see, then
 * the files inside such folders. Both passes use the same search fields, and folders come before
 * files in the merged result. ValidateModel and the storage helpers compare summed file sizes
 * against a per-user limit held on the security user row. The privilege report methods build one
 * row per security group or user, with stored privileges filled in.
 */
using AutoMapper;
using DALTATOArchitectureBase.ExtensionMethods;
using BLL.Archive;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace DAL.Archive.Repositories
{
    public class FileRepository : IFileRepository
    {
        /// <summary>
        /// Every query and every staged change in this class goes through this one context, so
        /// changes from several calls are saved together by one SaveChanges.
        /// </summary>
        private readonly ArchiveEntities _context;

        public FileRepository(ArchiveEntities context)
        {
            _context = context;
        }

        public FileModel GetById(int id, Languages languageId)
        {

            // Tags are eager-loaded so the mapped model carries them. A code with no match passes
            // null to the mapper.
            return Mapper.Map<Arc_File, FileModel>(_context.Arc_File
                .Include(p => p.Arc_FileTages)
                .Where(p => p.FileCode == id).FirstOrDefault());

        }

        public IEnumerable<FileModel> GetAll(Languages languageId)
        {
            // GetAll, AddRange and RemoveRange all throw NotSupportedException, so callers must
            // use the single-item or filtered methods.
            throw new NotSupportedException();
        }

        public List<FileModel> GetByFolderCode(int folderCode)
        {
            return Mapper.Map<List<Arc_File>, List<FileModel>>(_context.Arc_File.Where(p => p.FolderCode == folderCode).ToList());
        }

        /// <summary>
        /// Only marks the entity as added. Nothing reaches the database until SaveChanges runs on
        /// the context.
        /// </summary>
        public void Add(FileModel entityModel)
        {
            var add = Mapper.Map<FileModel, Arc_File>(entityModel);
            _context.Arc_File.Add(add);
        }

        public void AddRange(IEnumerable<FileModel> entities)
        {
            throw new NotSupportedException();
        }

        public void Edit(FileModel entityModel)
        {
            // Single throws if no file has this code. Tags are included so the old tag rows can be
            // deleted below.
            var file = _context.Arc_File.Include(p => p.Arc_FileTages).Where(p => p.FileCode == entityModel.FileCode).Single();

            if (file.Arc_FileTages.Count > 0)
            {
                // Tags are replaced wholesale, not diffed. Every existing tag row is deleted and
                // the incoming list is inserted fresh.
                _context.Arc_FileTages.RemoveRange(file.Arc_FileTages);
            }

            if (entityModel.Arc_FileTages.Count > 0)
            {
                // This writes the parent key into the caller's own tag models before mapping, so
                // each new tag row points at the edited file.
                entityModel.Arc_FileTages.ForEach(p => p.FileCode = entityModel.FileCode);
                var modelDetails = Mapper.Map<List<FileTageModel>, List<Arc_FileTages>>(entityModel.Arc_FileTages);
                _context.Arc_FileTages.AddRange(modelDetails);
            }

            // SetValues copies only the scalar properties whose names match, so the tag collection
            // is not touched here and is handled by the steps above.
            _context.Entry(file).CurrentValues.SetValues(entityModel);
        }

        public void Remove(int id)
        {
            var remove = _context.Arc_File.Include(p => p.Arc_FileTages).Where(p => p.FileCode == id).Single();

            if (remove.Arc_FileTages.Count > 0)
            {
                // Tag rows are removed along with the file so no orphaned tag rows are staged to
                // remain.
                _context.Arc_FileTages.RemoveRange(remove.Arc_FileTages);
            }

            _context.Arc_File.Remove(remove);
        }

        public void RemoveRange(IEnumerable<FileModel> entities)
        {
            throw new NotSupportedException();
        }

        public List<FileModel> GetFolderFiles(FileSearch fileSearch)
        {
            // The caller's group is resolved first, because both queries below test group
            // privileges against UserGroupCode.
            fileSearch.UserGroupCode = _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == fileSearch.UserCode).SecurityGroupCode;

            // A folder is visible when the user owns it, when a privilege for the user's group has
            // AllUsers set, or when any privilege detail names the user.
            var folders = _context.Arc_Folder
             .Include(x => x.Arc_FolderPrivilege)
             .Where(p => p.UserCode == fileSearch.UserCode || p.Arc_FolderPrivilege.Any(w => w.UserGroupCode == fileSearch.UserGroupCode && w.AllUsers) || p.Arc_FolderPrivilege.Any(w => w.Arc_FolderPrivilegeDetail.Any(a => a.UserCode == fileSearch.UserCode)))
             .Where(p => fileSearch.UserCode == fileSearch.CreatedBy || p.CreatedBy == fileSearch.CreatedBy)
             .WhereIf(fileSearch.FolderCode.HasValue, p => p.ParentID == fileSearch.FolderCode || (p.FolderCode == fileSearch.FolderCode && p.ParentID.HasValue))
             .WhereIf(!String.IsNullOrEmpty(fileSearch.FileName), p => p.FolderName.Contains(fileSearch.FileName))
             .WhereIf(fileSearch.FileSerial.HasValue, p => false)
             .WhereIf(fileSearch.FromFileDate.HasValue, p => p.CreationDate >= fileSearch.FromFileDate)
             .WhereIf(fileSearch.ToFileDate.HasValue, p => p.CreationDate <= fileSearch.ToFileDate)
             .Select(p => new FileModel
             {
                 FileCode = fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.FolderCode : p.FolderCode,
                 FileName = fileSearch.FolderCode == p.FolderCode ? ".." : p.FolderName,
                 FileDate = fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.CreationDate ?? new DateTime() : p.CreationDate ?? new DateTime(),
                 IsFolder = true,
                 FolderCode = (fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.ParentID ?? 0 : p.ParentID ?? 0),
                 CreationDate = fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.CreationDate : p.CreationDate,
                 CreationDateHijri = fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.CreationDateHijri : p.CreationDateHijri,
                 ModificationDate = fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.ModificationDate : p.ModificationDate,
                 ModificationDateHijri = fileSearch.FolderCode == p.FolderCode ? p.Arc_ParentFolder.ModificationDateHijri : p.ModificationDateHijri
             }).ToList();

            // Any file carrying at least one of the requested tags qualifies. The list is fetched
            // first and then used as an IN filter on the file query.
            var filesIdFromFileTages = fileSearch.FileTagesCodes != null && fileSearch.FileTagesCodes.Count > 0 ? _context.Arc_FileTages.Where(p => fileSearch.FileTagesCodes.Contains(p.TageCode)).Select(p => p.FileCode).ToList() : new List<int>();

            var files = _context.Arc_File
                .Include(x => x.Arc_Folder)
                .Include(x => x.Arc_Folder.Arc_FolderPrivilege)
                .Where(p => p.Arc_Folder.UserCode == fileSearch.UserCode || p.Arc_Folder.Arc_FolderPrivilege.Any(w => w.UserGroupCode == fileSearch.UserGroupCode && w.AllUsers) || p.Arc_Folder.Arc_FolderPrivilege.Any(w => w.Arc_FolderPrivilegeDetail.Any(a => a.UserCode == fileSearch.UserCode)))
                .Where(p => fileSearch.UserCode == fileSearch.CreatedBy || p.Arc_Folder.CreatedBy == fileSearch.CreatedBy)
                .WhereIf(fileSearch.FolderCode.HasValue, p => p.FolderCode == fileSearch.FolderCode)
                .WhereIf(!String.IsNullOrEmpty(fileSearch.FileName), p => p.FileName.Contains(fileSearch.FileName))
                .WhereIf(fileSearch.FileSerial.HasValue, p => p.FileSerial == fileSearch.FileSerial)
                .WhereIf(fileSearch.FromFileDate.HasValue, p => p.FileDate >= fileSearch.FromFileDate)
                .WhereIf(fileSearch.ToFileDate.HasValue, p => p.FileDate <= fileSearch.ToFileDate)
                .WhereIf(fileSearch.FileTagesCodes != null && fileSearch.FileTagesCodes.Count > 0, p => filesIdFromFileTages.Contains(p.FileCode))
                .Select(p => new FileModel
            {
                CreationDate = p.CreationDate,
                CreationDateHijri = p.CreationDateHijri,
                ModificationDate = p.ModificationDate,
                ModificationDateHijri = p.ModificationDateHijri,
                FileCode = p.FileCode,
                FileName = p.FileName,
                FileDate = p.FileDate,
                IsFolder = false,
                FolderCode = p.FolderCode,
                FileSerial = p.FileSerial,
                FileDescription = p.FileDescription,
                FileSize = p.FileSize,
                UserCode = p.Arc_Folder.UserCode,
                ViewFolder = p.Arc_Folder.UserCode == fileSearch.UserCode,
                EditFolder = p.Arc_Folder.UserCode == fileSearch.UserCode
            }).ToList();

            // Each non-owned file triggers its own privilege query for its folder and the user's
            // group. A group privilege with AllUsers supplies the flags directly; otherwise the
            // user's detail row supplies them. With neither, both flags stay false.
            if (fileSearch.WorkByFolderPrivilege)
            {
                files.Where(x => x.ViewFolder == false).ToList().ForEach(x =>
                {
                    var privilege = _context.Arc_FolderPrivilege.Include(a=>a.Arc_FolderPrivilegeDetail).Where(w => w.FolderCode == x.FolderCode && w.UserGroupCode == fileSearch.UserGroupCode).FirstOrDefault();
                    if (privilege != null)
                    {
                        if (privilege.AllUsers)
                        {
                            x.ViewFolder = privilege.ViewFolder;
                            x.EditFolder = privilege.EditFolder;
                        }
                        else
                        {
                            var privilegeDetail = privilege.Arc_FolderPrivilegeDetail.Where(a => a.UserCode == fileSearch.UserCode).FirstOrDefault();
                            if (privilegeDetail != null)
                            {
                                x.ViewFolder = privilegeDetail.ViewFolder;
                                x.EditFolder = privilegeDetail.EditFolder;
                            }
                        }
                    }
                });
            }
            

            // Folders are kept first so the ".." and subfolder rows come before the files.
            folders.AddRange(files);

            return folders;
        }

        /// <summary>
        /// Walks the folder tree depth first, adding each code before its subfolders' codes. Single
        /// throws if a code has no folder.
        /// </summary>
        private void GetFolderWithSubFoldersIdz(int folderCode, List<int> folders)
        {
            folders.Add(folderCode);
            foreach (var subFolder in _context.Arc_Folder.Include(p => p.Arc_SubFolders).Where(p => p.FolderCode == folderCode).Single().Arc_SubFolders)
            {
                GetFolderWithSubFoldersIdz(subFolder.FolderCode, folders);
            }
        }

        public int ValidateModel(FileModel model)
        {
            // Checks run in a fixed order and the first failure wins. A duplicate serial anywhere
            // in the archive is tested before a duplicate name in the same folder. Excluding the
            // model's own FileCode lets an edited file keep its serial and name.
            if (_context.Arc_File.Any(p => p.FileSerial == model.FileSerial && p.FileCode != model.FileCode))
            {
                return -4; // الرقم المتسلسل مستخدم بالفعل
            }

            if (_context.Arc_File.Any(p => p.FileName == model.FileName && p.FileCode != model.FileCode && p.FolderCode == model.FolderCode))
            {
                return -1; // اسم الاضبارة مستخدم بالفعل
            }


            // The quota belongs to the owner of the target folder, not necessarily the user making
            // the request. First throws if the folder does not exist.
            var user = _context.Arc_Folder.Where(p => p.FolderCode == model.FolderCode).Select(s => s.SecurityUser).First();

            decimal userMaxStorage = 0;
            if (user.MaxStorageSize.HasValue)
            {
                // The stored limit is multiplied by 1048576 before it is compared with summed
                // FileSize values; for example, a limit of 5 becomes 5,242,880.
                userMaxStorage = (Convert.ToDecimal(user.MaxStorageSize.Value) * Convert.ToDecimal(1048576));
            }
            if (userMaxStorage == 0)
            {
                return -2; // لايوجد سعة تخزينية مسموحة
            }

            decimal userFilesSize = 0;
            // The file being validated is left out, so on edit its old size is not counted twice.
            // For example, with a limit of 5,242,880, other files totalling 5,000,000 and a new
            // size of 300,000, the total of 5,300,000 returns -3.
            var FilesSize = _context.Arc_File.Where(p => p.Arc_Folder.UserCode == user.SecurityUserCode && p.FileCode != model.FileCode).Select(p => p.FileSize).ToList();
            foreach (var s in FilesSize)
            {
                userFilesSize += s;
            }

            if ((userFilesSize + model.FileSize) > userMaxStorage)
            {
                return -3; // ليس لديك سعة تخزينية مسموحة
            }
            return 1;
        }

        public int GetNextFileSerial()
        {
            // DefaultIfEmpty turns an empty table into 0, so the first serial is 1. If the highest
            // serial is 41, the result is 42.
            return _context.Arc_File.Select(p => p.FileSerial).DefaultIfEmpty().Max() + 1;
        }

        public List<FileModel> GetFiles(List<int?> filesIds)
        {
            // Codes with no matching file are skipped, so the result may be shorter than the input
            // list.
            return Mapper.Map<List<Arc_File>, List<FileModel>>(_context.Arc_File.Where(p => filesIds.Contains(p.FileCode)).ToList());
        }

        public int AddWithIdentity(FileModel entityModel)
        {
            var add = Mapper.Map<FileModel, Arc_File>(entityModel);
            _context.Arc_File.Add(add);
            // Saving here also saves any other changes pending on the shared context. After the
            // save the generated key is copied back into the caller's model.
            var result = _context.SaveChanges();

            entityModel.FileCode = add.FileCode;
            // Returns the count of rows SaveChanges wrote, not the new FileCode.
            return result;
        }

        public decimal GetMaxStorageForUser(int UserCode)
        {
            // An unknown user or a null limit gives 0. The scaling matches ValidateModel.
            var maxStorageSize = _context.SecurityUser.Where(p => p.SecurityUserCode == UserCode).Select(s => s.MaxStorageSize).FirstOrDefault();

            decimal maxStorage = 0;
            if (maxStorageSize.HasValue)
            {
                maxStorage = (Convert.ToDecimal(maxStorageSize.Value) * Convert.ToDecimal(1048576));
            }

            return maxStorage;
        }

        public decimal GetFileSizeForEachUser(int UserCode)
        {
            decimal userFilesSize = 0;
            // Sums only files in folders this user owns. A user with no files yields 0.
            var FilesSize = _context.Arc_File.Where(p => p.Arc_Folder.UserCode == UserCode).Select(p => p.FileSize).ToList();
            foreach (var s in FilesSize)
            {
                userFilesSize += s;
            }

            return userFilesSize;
        }

        #region Folder Privilege Report
        public List<FolderPrivilegeModel> GetFolderPrivilegeGroup(int? folderCode, Languages languageId)
        {
            List<Arc_FolderPrivilege> folderPrivilegeLst = new List<Arc_FolderPrivilege>();
            // With no folder code, no stored privileges are loaded, so every group comes back
            // unselected with FolderCode 0.
            if (folderCode != null)
            {
                folderPrivilegeLst = _context.Arc_FolderPrivilege.Where(x => x.FolderCode == folderCode).ToList();
            }
            // Only groups flagged IsEditable get a row, one row per group.
            var groupLst = _context.SecurityGroup.Where(x => x.IsEditable == true).ToList();
            List<FolderPrivilegeModel> folderGroupLst = new List<FolderPrivilegeModel>();
            groupLst.ForEach(item =>
            {
                FolderPrivilegeModel folderGroupModel = new FolderPrivilegeModel();
                folderGroupModel.FolderCode = folderCode ?? 0;
                folderGroupModel.UserGroupCode = item.SecurityGroupCode;
                folderGroupModel.UserGroupName = languageId == Languages.Arabic ? item.Arabic_Name : item.Name;
                if (folderPrivilegeLst != null && folderPrivilegeLst.Count > 0 && folderPrivilegeLst.Any(x => x.UserGroupCode == item.SecurityGroupCode))
                {
                    var folderPrivilege = folderPrivilegeLst.Where(x => x.UserGroupCode == item.SecurityGroupCode).FirstOrDefault();
                    folderGroupModel.ViewFolder = folderPrivilege.ViewFolder;
                    folderGroupModel.EditFolder = folderPrivilege.EditFolder;
                    folderGroupModel.AllUsers = folderPrivilege.AllUsers;
                    folderGroupModel.CreatedBy = folderPrivilege.CreatedBy;
                    folderGroupModel.CreationDate = folderPrivilege.CreationDate;
                    folderGroupModel.IsSelected = true;
                    folderGroupModel.FolderPrivilegeCode = folderPrivilege.FolderPrivilegeCode;
                }
                else
                {
                    // A group with no stored privilege defaults to AllUsers with view and edit
                    // left false.
                    folderGroupModel.AllUsers = true;
                }
                folderGroupLst.Add(folderGroupModel);
            });

            return folderGroupLst;
        }

        public List<FolderPrivilegeDetailModel> GetFolderPrivilegeUser(List<int> groupCodeLst, int? folderCode, Languages languageId)
        {
            List<Arc_FolderPrivilegeDetail> folderPrivilegeUserLst = new List<Arc_FolderPrivilegeDetail>();
            // Detail rows are loaded only when both groups and a folder are given. Otherwise every
            // user comes back unselected.
            if (groupCodeLst.Count > 0 && folderCode != null)
            {
                var folderPrivilegeCodeLst = _context.Arc_FolderPrivilege.Where(x => x.FolderCode == folderCode && groupCodeLst.Contains(x.UserGroupCode)).Select(x => x.FolderPrivilegeCode).ToList();
                folderPrivilegeUserLst = _context.Arc_FolderPrivilegeDetail.Where(x => folderPrivilegeCodeLst.Contains(x.FolderPrivilegeCode)).ToList();
            }
            // An empty group list matches no users, so the result is empty.
            var userLst = _context.SecurityUser.Include(x => x.SecurityGroup).Where(x => groupCodeLst.Contains(x.SecurityGroupCode)).ToList();
            List<FolderPrivilegeDetailModel> folderGroupLst = new List<FolderPrivilegeDetailModel>();
            userLst.ForEach(item =>
            {
                FolderPrivilegeDetailModel folderUserModel = new FolderPrivilegeDetailModel();
                folderUserModel.UserCode = item.SecurityUserCode;
                folderUserModel.UserGroupCode = item.SecurityGroupCode;
                folderUserModel.UserName = languageId == Languages.Arabic ? item.Arabic_Name : item.Name;
                folderUserModel.GroupUserName = languageId == Languages.Arabic ? item.SecurityGroup.Arabic_Name : item.SecurityGroup.Name;
                if (folderPrivilegeUserLst != null && folderPrivilegeUserLst.Count > 0 && folderPrivilegeUserLst.Any(x => x.UserCode == item.SecurityUserCode))
                {
                    // If a user appears under several matching privileges, only the first detail
                    // row found supplies the flags.
                    var folderPrivilegeUser = folderPrivilegeUserLst.Where(x => x.UserCode == item.SecurityUserCode).FirstOrDefault();
                    folderUserModel.ViewFolder = folderPrivilegeUser.ViewFolder;
                    folderUserModel.EditFolder = folderPrivilegeUser.EditFolder;
                    folderUserModel.FolderPrivilegeCode = folderPrivilegeUser.FolderPrivilegeCode;
                    folderUserModel.IsSelected = true;
                }
                folderGroupLst.Add(folderUserModel);
            });

            return folderGroupLst;
        }
        #endregion
    }
}
