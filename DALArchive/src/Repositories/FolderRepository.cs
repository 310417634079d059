/*
 * Reads and writes archive folders, their files and their group and user privileges through one
 * shared ArchiveEntities context, using AutoMapper to convert between Arc_Folder entities and
 * FolderModel objects. Most write methods only stage changes on the context and leave saving to
 * the caller, while AddWithIdentity and AddFolderPrivilege call SaveChanges themselves. The tree
 * is held through ParentID links, so path, child and ancestor lookups walk it one query per level.
 * GetAll builds one tree level for a user from folders they own, plus, when privilege mode is on,
 * folders shared with their security group through GetFolderByPivilage.
 */
using AutoMapper;
using BLL.Archive;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;

namespace DAL.Archive.Repositories
{
    public class FolderRepository : IFolderRepository
    {
        /// <summary>
        /// Every query and staged change goes through this one context, so anything staged by
        /// Remove, Edit or ChangeFolderParent is written by the next SaveChanges on it, including
        /// the one inside AddFolderPrivilege.
        /// </summary>
        private readonly ArchiveEntities _context;

        public FolderRepository(ArchiveEntities context)
        {
            _context = context;
        }

        public bool GetIsAzureWorked()
        {
            // A missing row gives a null string, which Convert.ToBoolean turns into false; a
            // stored value other than a boolean literal makes it throw FormatException.
            return Convert.ToBoolean(_context.Database.SqlQuery<string>("SELECT [ConfigValue] FROM [dbo].[ConfigParameter] WHERE [ConfigKey]=N'AzureWorked'").FirstOrDefault());
        }

        /// <summary>
        /// languageId is not used; this returns the same result as the one-argument overload.
        /// </summary>
        public FolderModel GetById(int id, Languages languageId)
        {
            return Mapper.Map<Arc_Folder, FolderModel>(_context.Arc_Folder.Find(id));
        }

        public List<FolderPrivilegeModel> GetFolderPrivilegeByFolderCode(int folderCode)
        {
            // Includes the detail rows so each mapped privilege carries its per-user entries
            // without further queries.
            return Mapper.Map<List<Arc_FolderPrivilege>, List<FolderPrivilegeModel>>(_context.Arc_FolderPrivilege.Include(x => x.Arc_FolderPrivilegeDetail).Where(x => x.FolderCode == folderCode).ToList());
        }

        public FolderModel GetById(int id)
        {
            return Mapper.Map<Arc_Folder, FolderModel>(_context.Arc_Folder.Find(id));
        }

        public List<FolderModel> GetByParentID(int parentID)
        {
            return Mapper.Map<List<Arc_Folder>, List<FolderModel>>(_context.Arc_Folder.Where(p => p.ParentID == parentID).ToList());
        }

        public IEnumerable<FolderModel> GetAll(Languages languageId)
        {
            throw new NotSupportedException();
        }

        public void Add(FolderModel entityModel)
        {

            var virtualFolder = Mapper.Map<FolderModel, Arc_Folder>(entityModel);
            _context.Arc_Folder.Add(virtualFolder);
        }

        public void AddRange(IEnumerable<FolderModel> entities)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// SetValues copies every property of the model whose name matches a scalar property of the
        /// tracked entity, so model property names decide which columns change.
        /// </summary>
        public void Edit(FolderModel entityModel)
        {
            var virtualFolder = _context.Arc_Folder.Find(entityModel.FolderCode);
            _context.Entry(virtualFolder).CurrentValues.SetValues(entityModel);
            // Privileges are replaced, not merged: all existing rows and details for the folder
            // are removed before the new set is added, and because AddFolderPrivilege saves, the
            // field edits and removals are written at that point too.
            if (entityModel.AddFolderPrivilege)
            {
                // Remove priviledge Folder.
                foreach (var privilegeFolder in _context.Arc_FolderPrivilege.Include(x => x.Arc_FolderPrivilegeDetail).Where(x => x.FolderCode == entityModel.FolderCode).ToList())
                {
                    _context.Arc_FolderPrivilegeDetail.RemoveRange(privilegeFolder.Arc_FolderPrivilegeDetail);
                    _context.Arc_FolderPrivilege.Remove(privilegeFolder);
                }
                AddFolderPrivilege(entityModel);
            }
        }

        public void Remove(int id)
        {

            // Single throws when no folder has this code.
            Arc_Folder currentFolder = _context.Arc_Folder
                                             .Include(p => p.Arc_SubFolders)
                                             .Include(p => p.Arc_File)
                                             .Single(p => p.FolderCode == id);
            // Order is files, then subfolders recursively, then privileges, then the folder
            // itself; nothing is saved here, so the caller must call SaveChanges.
            _context.Arc_File.RemoveRange(currentFolder.Arc_File);
            // The count is taken once at the start, and each pass removes whichever subfolder is
            // first in the collection at that moment rather than indexing by i.
            for (int i = currentFolder.Arc_SubFolders.Count; i > 0; i--)
            {
                Remove(currentFolder.Arc_SubFolders.First().FolderCode);
            }
            // Remove priviledge Folder.
            foreach (var privilegeFolder in _context.Arc_FolderPrivilege.Include(x => x.Arc_FolderPrivilegeDetail).Where(x => x.FolderCode == id).ToList())
            {
                _context.Arc_FolderPrivilegeDetail.RemoveRange(privilegeFolder.Arc_FolderPrivilegeDetail);
                _context.Arc_FolderPrivilege.Remove(privilegeFolder);
            }
            _context.Arc_Folder.Remove(currentFolder);
        }

        public void RemoveRange(IEnumerable<FolderModel> entities)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<TreeViewFolderModel> GetAll(int userCode, int createdBy, int? parentId, int? sortFoldersBy, bool workByFolderPrivilege)
        {
            // Get Folders I created
            List<TreeViewFolderModel> allFolders = new List<TreeViewFolderModel>();

            // Owned folders are those with UserCode equal to userCode; when createdBy differs from
            // userCode they are further narrowed to ones created by createdBy. The query runs only
            // when ToList is called below.
            var folders = _context.Arc_Folder
                .Where(p => p.UserCode == userCode)
                .Where(p => createdBy == userCode || p.CreatedBy == createdBy)
                .Where(p => p.ParentID == parentId)
                .Select(folder => new TreeViewFolderModel
                {
                    UserCode = folder.UserCode,
                    CreatedBy = folder.CreatedBy,
                    CreationDate = folder.CreationDate,
                    CreationDateHijri = folder.CreationDateHijri,
                    ModificationDate = folder.ModificationDate ?? folder.CreationDate,
                    FolderName = folder.FolderName,
                    ModificationDateHijri = folder.ModificationDateHijri,
                    ParentID = folder.ParentID,
                    id = folder.FolderCode,
                    hasChildren = folder.Arc_SubFolders.Any(),
                    spriteCssClass = folder.ParentID.HasValue ? "folder" : "rootfolder",
                    ViewFolder = true,
                    EditFolder = true,
                });

            if (sortFoldersBy.HasValue)
            {
                // Sorting
                if (sortFoldersBy.HasValue)
                {
                    // 1 sorts by name ascending, 2 by name descending, 3 by modification date
                    // ascending and 4 by modification date descending, where a folder never
                    // modified sorts by its creation date.
                    switch (sortFoldersBy)
                    {
                        case 1:
                            allFolders = folders.OrderBy(p => p.FolderName).ToList();
                            break;
                        case 2:
                            allFolders = folders.OrderByDescending(p => p.FolderName).ToList();
                            break;
                        case 3:
                            allFolders = folders.OrderBy(p => p.ModificationDate).ToList();
                            break;
                        case 4:
                            allFolders = folders.OrderByDescending(p => p.ModificationDate).ToList();
                            break;
                    }
                }
            }
            if (!sortFoldersBy.HasValue)
            {
                allFolders = folders.ToList();
            }
            #region WorkByFolderPrivilege
            if (workByFolderPrivilege)
            {
                // Get Folders Shared with Me due to UserGroup
                var folderCodesExist = allFolders.Select(x => x.id).ToList();
                var folderPrivilege = GetFolderByPivilage(userCode, parentId, sortFoldersBy, folderCodesExist);
                if (folderPrivilege != null && folderPrivilege.Count() > 0)
                {
                    allFolders.AddRange(folderPrivilege);
                }
                // Check Privilege

                var userGroupCode = _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == userCode).SecurityGroupCode;
                // Only entries with ViewFolder false are resolved; flags come from the group's
                // privilege row when it covers all users, otherwise from that user's detail row,
                // and entries with no matching row keep their flags.
                allFolders.Where(x => !x.ViewFolder).ToList().ForEach(x =>
                {
                    var folderPrivilage = _context.Arc_FolderPrivilege.Include(a => a.Arc_FolderPrivilegeDetail).FirstOrDefault(w => w.FolderCode == x.id && w.UserGroupCode == userGroupCode);
                    if (folderPrivilage != null)
                    {
                        if (folderPrivilage.AllUsers)
                        {
                            x.ViewFolder = folderPrivilage.ViewFolder;
                            x.EditFolder = folderPrivilage.EditFolder;
                        }
                        else
                        {
                            var userPrivilage = folderPrivilage.Arc_FolderPrivilegeDetail.Where(a => a.UserCode == userCode).FirstOrDefault();
                            if (userPrivilage != null)
                            {
                                x.ViewFolder = userPrivilage.ViewFolder;
                                x.EditFolder = userPrivilage.EditFolder;
                            }
                        }
                    }
                });
            }
            #endregion
            return allFolders;
        }


        /// <summary>
        /// Returns null, not an empty list, when the user's group has no privilege rows at all;
        /// GetAll checks for that.
        /// </summary>
        public IEnumerable<TreeViewFolderModel> GetFolderByPivilage(int userCode, int? parentId, int? sortFoldersBy, List<int?> folderCodesExist)
        {
            var groupCode = _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == userCode).SecurityGroupCode;

            if (!_context.Arc_FolderPrivilege.Any(x => x.UserGroupCode == groupCode))
            {
                return null;
            }
            var folderPrivilages = _context.Arc_FolderPrivilege.Include(x => x.Arc_FolderPrivilegeDetail).Where(x => x.UserGroupCode == groupCode).ToList();
            List<int> folderCodes = new List<int>();
            // A privilege counts for this user when it applies to all users of the group or has a
            // detail row for this user; others are skipped.
            foreach (var privilege in folderPrivilages)
            {
                if (!privilege.AllUsers)
                {
                    if (!privilege.Arc_FolderPrivilegeDetail.Any(x => x.UserCode == userCode))
                    {
                        continue;
                    }
                }
                // Handle privilege
                folderCodes.Add(privilege.FolderCode);


            }
            // Adds every ancestor of each granted folder, so parent folders show up at higher
            // levels and the user can navigate down to the shared folder.
            var privilageFolders = GetPrivilageFolders(folderCodes);
            // Keeps only folders at the requested level that were not already listed; these
            // entries do not set ViewFolder or EditFolder, leaving them to GetAll's privilege
            // check.
            var folders = _context.Arc_Folder.Where(x => privilageFolders.Contains(x.FolderCode))
                .Where(x => !folderCodesExist.Contains(x.FolderCode))
                .Where(p => p.ParentID == parentId)
                .Select(folder => new TreeViewFolderModel
                {
                    UserCode = folder.UserCode,
                    CreatedBy = folder.CreatedBy,
                    CreationDate = folder.CreationDate,
                    CreationDateHijri = folder.CreationDateHijri,
                    ModificationDate = folder.ModificationDate ?? folder.CreationDate,
                    FolderName = folder.FolderName,
                    ModificationDateHijri = folder.ModificationDateHijri,
                    ParentID = folder.ParentID,
                    id = folder.FolderCode,
                    hasChildren = folder.Arc_SubFolders.Any(),
                    spriteCssClass = folder.ParentID.HasValue ? "folder" : "rootfolder",
                });

            if (sortFoldersBy.HasValue)
            {
                // Sorting
                if (sortFoldersBy.HasValue)
                {
                    // Same sort codes as in GetAll: 1 and 2 by name, 3 and 4 by modification date.
                    switch (sortFoldersBy)
                    {
                        case 1:
                            return folders.OrderBy(p => p.FolderName).ToList();
                        case 2:
                            return folders.OrderByDescending(p => p.FolderName).ToList();
                        case 3:
                            return folders.OrderBy(p => p.ModificationDate).ToList();
                        case 4:
                            return folders.OrderByDescending(p => p.ModificationDate).ToList();
                    }
                }
            }
            return folders.ToList();

        }

        /// <summary>
        /// Output may contain duplicates when granted folders share ancestors; it is only used with
        /// Contains, so duplicates do no harm.
        /// </summary>
        private List<int> GetPrivilageFolders(List<int> folderCodes)
        {
            List<int> listFolderCodes = new List<int>();
            foreach (var folderCode in folderCodes)
            {
                listFolderCodes.Add(folderCode);
                var folder = _context.Arc_Folder.FirstOrDefault(x => x.FolderCode == folderCode);
                listFolderCodes.AddRange(GetFoldersByParent(folder.ParentID));

            }
            return listFolderCodes;
        }


        /// <summary>
        /// Walks upward and stops at a null or non-positive parent. Example: a folder with parent
        /// 4, whose parent is 2, whose parent is null, yields [4, 2].
        /// </summary>
        private List<int> GetFoldersByParent(int? parentID)
        {
            List<int> result = new List<int>();
            if (parentID.HasValue && parentID.Value > 0)
            {
                result.Add(parentID.Value);

                var parentFolder = _context.Arc_Folder.FirstOrDefault(x => x.FolderCode == parentID);

                result.AddRange(GetFoldersByParent(parentFolder.ParentID));

            }
            return result;
        }



        /// <summary>
        /// Returns -1 when another folder under the same parent already has this name, and 1
        /// otherwise; the FolderCode check lets a folder keep its own name on edit.
        /// </summary>
        public int ValidateModel(FolderModel model)
        {
            var result = _context.Arc_Folder.Any(p => p.FolderName == model.FolderName && p.FolderCode != model.FolderCode && p.ParentID == model.ParentID) ? -1 : 1;
            return result;
        }

        /// <summary>
        /// Prepends each ancestor's name while walking up. Example: folder C under B under root A
        /// gives "C", then "B/C", then "A/B/C".
        /// </summary>
        public string GetFolderNameFullPath(int folderCode)
        {
            var currentFolder = _context.Arc_Folder.Single(p => p.FolderCode == folderCode);
            StringBuilder result = new StringBuilder(currentFolder.FolderName);
            var parentId = currentFolder.ParentID;
            while (parentId.HasValue)
            {
                var folder = _context.Arc_Folder.Single(p => p.FolderCode == parentId);
                result.Insert(0, folder.FolderName + "/");
                parentId = folder.ParentID;
            }
            return result.ToString();
        }

        /// <summary>
        /// Same walk as GetFolderNameFullPath but with codes, e.g. 9 under 7 under 5 gives "5/7/9".
        /// </summary>
        public string GetFolderCodeFullPath(int folderCode)
        {
            var currentFolder = _context.Arc_Folder.Single(p => p.FolderCode == folderCode);
            StringBuilder result = new StringBuilder(currentFolder.FolderCode.ToString());
            var parentId = currentFolder.ParentID;
            while (parentId.HasValue)
            {
                var folder = _context.Arc_Folder.Single(p => p.FolderCode == parentId);
                result.Insert(0, folder.FolderCode.ToString() + "/");
                parentId = folder.ParentID;
            }
            return result.ToString();
        }

        /// <summary>
        /// The first call seeds the list with the folder itself, and recursive calls share that
        /// list. Example: 5 with children 7 and 8, where 7 has child 9, collects 9 during 7's
        /// recursion and then 7 and 8, returning 5, 9, 7, 8.
        /// </summary>
        public List<int> GetFolderCodeChildren(int folderCode, List<int> allChildren = null)
        {
            if (allChildren == null)
                allChildren = new List<int> { folderCode };

            var result = _context.Arc_Folder.Where(p => p.ParentID == folderCode).Select(p => p.FolderCode).ToList();

            result.ForEach(p => { GetFolderCodeChildren(p, allChildren); });
            allChildren.AddRange(result);

            // Distinct removes codes added more than once along the recursion.
            return allChildren.Distinct().ToList();
        }

        public int AddWithIdentity(FolderModel entityModel)
        {
            var virtualFolder = Mapper.Map<FolderModel, Arc_Folder>(entityModel);
            _context.Arc_Folder.Add(virtualFolder);
            // Saving before adding privileges is what fills in the generated FolderCode, which the
            // privilege rows need; the returned value is the count of rows SaveChanges wrote for
            // the folder, not the new code.
            int result = _context.SaveChanges();
            entityModel.FolderCode = virtualFolder.FolderCode;
            if (entityModel.AddFolderPrivilege)
            {
                AddFolderPrivilege(entityModel);
            }
            return result;
        }


        /// <summary>
        /// Builds one privilege row per group item; null codes become 0 through GetValueOrDefault.
        /// </summary>
        private void AddFolderPrivilege(FolderModel model)
        {
            model.privilegeGroupLst.ForEach(item =>
            {
                var entity = new Arc_FolderPrivilege();
                entity.FolderCode = model.FolderCode.GetValueOrDefault();
                entity.UserGroupCode = item.UserGroupCode.GetValueOrDefault();
                entity.ViewFolder = item.ViewFolder;
                entity.EditFolder = item.EditFolder;
                entity.AllUsers = item.AllUsers;
                entity.CreatedBy = item.CreatedBy.GetValueOrDefault();
                entity.CreationDate = item.CreationDate;
                entity.ModifiedBy = item.ModifiedBy;
                entity.ModificationDate = item.ModificationDate;
                // When a privilege does not cover all users, only users from privilegeUserLst with
                // the same group code get detail rows.
                if (!item.AllUsers)
                {
                    // Add privilege Folder User.
                    model.privilegeUserLst.Where(x => x.UserGroupCode == item.UserGroupCode).ToList().ForEach(privilegeUser =>
                    {
                        var entityUser = new Arc_FolderPrivilegeDetail();
                        entityUser.UserCode = privilegeUser.UserCode.GetValueOrDefault();
                        entityUser.ViewFolder = privilegeUser.ViewFolder;
                        entityUser.EditFolder = privilegeUser.EditFolder;

                        entity.Arc_FolderPrivilegeDetail.Add(entityUser);
                    });
                }
                _context.Arc_FolderPrivilege.Add(entity);
            });
            // Saves everything pending on the shared context, not just the new privileges.
            _context.SaveChanges();
        }

        /// <summary>
        /// Depth-first and post-order: a folder's files are appended before its subfolders are
        /// visited, and the folder itself is appended after all its descendants, so the starting
        /// folder ends up last in folders.
        /// </summary>
        public void GetFolderWithSubFoldersAndSubFiles(int id, ref List<FolderModel> folders, ref List<FileModel> files)
        {
            Arc_Folder currentFolder = _context.Arc_Folder
                .Include(p => p.Arc_SubFolders)
                .Include(p => p.Arc_File)
                .Single(p => p.FolderCode == id);

            var currentFolderFiles = Mapper.Map<List<Arc_File>, List<FileModel>>(currentFolder.Arc_File.ToList());
            files.AddRange(currentFolderFiles);

            foreach (var subFolder in currentFolder.Arc_SubFolders)
            {
                GetFolderWithSubFoldersAndSubFiles(subFolder.FolderCode, ref folders, ref files);
            }

            var virtualFolder = Mapper.Map<Arc_Folder, FolderModel>(currentFolder);
            folders.Add(virtualFolder);
        }

        /// <summary>
        /// Same traversal as GetFolderWithSubFoldersAndSubFiles without collecting files, so each
        /// folder is listed after all its descendants.
        /// </summary>
        public void GetFolderWithSubFolders(int id, ref List<FolderModel> folders)
        {
            Arc_Folder currentFolder = _context.Arc_Folder
                .Include(p => p.Arc_SubFolders)
                .Include(p => p.Arc_File)
                .Single(p => p.FolderCode == id);

            foreach (var subFolder in currentFolder.Arc_SubFolders)
            {
                GetFolderWithSubFolders(subFolder.FolderCode, ref folders);
            }

            var virtualFolder = Mapper.Map<Arc_Folder, FolderModel>(currentFolder);
            folders.Add(virtualFolder);
        }

        public int ChangeFolderParent(int folderCode, int newParentFolderCode)
        {
            var folder = _context.Arc_Folder.Find(folderCode);
            if (folder != null)
            {
                folder.ParentID = newParentFolderCode;
                // Marks only ParentID as modified so a later SaveChanges updates just that column;
                // this method does not save.
                _context.Entry(folder).Property(x => x.ParentID).IsModified = true;
                return 1;
            }
            // -1 means no folder has this code; 1 means the move was staged.
            return -1;
        }

        public int GetFolderCodeForRenaming(int userCode, string folderName, int? parentCode = default(int?))
        {
            // ToList loads the candidate rows first, so the culture-aware case-insensitive name
            // match runs in memory.
            var currentFolder = _context.Arc_Folder.WhereIf(parentCode.HasValue, p => p.ParentID == parentCode.Value)
                .ToList().FirstOrDefault(p =>
                    p.UserCode == userCode
                    && string.Equals(p.FolderName, folderName, StringComparison.CurrentCultureIgnoreCase));
            int folderCode;
            // When no name matches and the name is numeric, it is tried as a folder code instead:
            // with folderName "42" and no folder named "42", the folder with code 42 under the
            // same filter is returned.
            if (currentFolder == null && int.TryParse(folderName, out folderCode))
            {
                currentFolder = _context.Arc_Folder.WhereIf(parentCode.HasValue, p => p.ParentID == parentCode.Value)
                    .ToList().FirstOrDefault(p =>
                        p.UserCode == userCode
                        && p.FolderCode == folderCode);
            }
            // Returns 0 when neither lookup finds a folder.
            return currentFolder?.FolderCode ?? 0;
        }


    }
}
