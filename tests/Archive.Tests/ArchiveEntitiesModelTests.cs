/*
 * Each query test builds a LINQ query on ArchiveEntities and reads its SQL through ToString. It
 * then checks the table, the join and the filter that the query turns into. The last test commits
 * an ArchiveUoW that has no pending changes.
 */
using System.Data.Entity;
using System.Linq;
using DAL.Archive;
using Xunit;

namespace Archive.Tests
{
    /// <summary>
    /// ArchiveEntities reads its model from the resources of DAL.Archive; these queries are only
    /// translated into SQL, never sent, so no database is needed.
    /// </summary>
    public class ArchiveEntitiesModelTests
    {
        [Fact]
        public void A_folder_privilege_is_read_with_its_user_rows_for_the_folder_and_the_group()
        {
            // The context is built with null passed to its constructor and disposed at the end of
            // the using block.
            using (var context = new ArchiveEntities(null))
            {
                // The shape FolderRepository.GetAll uses to check a shared folder's rights.
                string sql = context.Arc_FolderPrivilege.Include(a => a.Arc_FolderPrivilegeDetail)
                    .Where(w => w.FolderCode == 7 && w.UserGroupCode == 2).ToString();

                Assert.Contains("FROM  [dbo].[Arc_FolderPrivilege] AS [Extent1]", sql);
                // Include turns into a LEFT OUTER JOIN, so a privilege with no detail rows still
                // comes back.
                Assert.Contains("LEFT OUTER JOIN [dbo].[Arc_FolderPrivilegeDetail] AS [Extent2] ON [Extent1].[FolderPrivilegeCode] = [Extent2].[FolderPrivilegeCode]", sql);
                Assert.Contains("WHERE (7 = [Extent1].[FolderCode]) AND (2 = [Extent1].[UserGroupCode])", sql);
            }
        }

        [Fact]
        public void Storage_used_by_a_user_sums_the_files_of_the_folders_the_user_owns()
        {
            using (var context = new ArchiveEntities(null))
            {
                // The shape UsersArchiveStorageRepository.GetFileSizeForEachUser uses.
                string sql = context.Arc_File.Where(p => p.Arc_Folder.UserCode == 5).Select(p => p.FileSize).ToString();

                Assert.Contains("FROM  [dbo].[Arc_File] AS [Extent1]", sql);
                // Filtering through Arc_Folder becomes an INNER JOIN on FolderCode, and the user
                // filter is applied to the folder's UserCode.
                Assert.Contains("INNER JOIN [dbo].[Arc_Folder] AS [Extent2] ON [Extent1].[FolderCode] = [Extent2].[FolderCode]", sql);
                Assert.Contains("WHERE 5 = [Extent2].[UserCode]", sql);
            }
        }

        [Fact]
        public void A_save_with_nothing_to_write_counts_as_success()
        {
            using (var context = new ArchiveEntities(null))
            {
                // A commit with nothing to write is expected to report 1.
                Assert.Equal(1, new ArchiveUoW(context).Commit());
            }
        }
    }
}
