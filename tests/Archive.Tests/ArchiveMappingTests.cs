/*
 * Checks the archive AutoMapper profile: that every map is complete, and three maps the archive
 * repositories use. The three maps are a page of tags to grid rows, a new file with its tags to a
 * row, and folder privileges with their per-user details. One configuration built from
 * ArchiveAutoMapperConfig is shared by all tests.
 */
using System.Collections.Generic;
using AutoMapper;
using DAL.Archive;
using DALTATOArchitectureBase.Paging;
using Models.Archive;
using Xunit;

namespace Archive.Tests
{
    public class ArchiveMappingTests
    {
        /// <summary>
        /// Built once and reused; each test creates its own mapper from it.
        /// </summary>
        private static readonly MapperConfiguration Configuration = new MapperConfiguration(cfg => ArchiveAutoMapperConfig.Configure(cfg));

        [Fact]
        public void Every_archive_map_is_complete()
        {
            // Throws if any map leaves a destination member unmapped.
            Configuration.AssertConfigurationIsValid();
        }

        [Fact]
        public void A_page_of_found_tags_becomes_grid_rows_and_keeps_the_total()
        {
            // The total (12) differs from the single row on the page, so the test shows Count is
            // copied, not recounted.
            var page = new PagingResult<Arc_Tages>
            {
                Count = 12,
                Items = new List<Arc_Tages> { new Arc_Tages { TageCode = 3, Name = "contracts", Description = "signed" } }
            };

            // TageRepository.GetTage maps the searched page this way.
            var rows = Configuration.CreateMapper().Map<PagingResult<Arc_Tages>, PagingResult<ArcTageGridModel>>(page);

            Assert.Equal(12, rows.Count);
            var row = Assert.Single(rows.Items);
            Assert.Equal(3, row.TageCode);
            Assert.Equal("contracts", row.Name);
            Assert.Equal("signed", row.Description);
        }

        [Fact]
        public void A_new_files_tags_go_onto_the_row_that_is_inserted()
        {
            var file = new FileModel { FileName = "contract.pdf", FolderCode = 7 };
            // Arc_FileTages can be added to at once, so FileModel creates the collection itself.
            file.Arc_FileTages.Add(new FileTageModel { TageCode = 3 });

            // FileRepository.AddWithIdentity maps the new file this way and inserts the row with its tags.
            var row = Configuration.CreateMapper().Map<FileModel, Arc_File>(file);

            // The tag code comes through on the mapped row's own collection.
            Assert.Equal(3, Assert.Single(row.Arc_FileTages).TageCode);
        }

        [Fact]
        public void A_folders_privileges_come_back_with_their_per_user_rights()
        {
            var row = new Arc_FolderPrivilege { FolderPrivilegeCode = 4, FolderCode = 7, UserGroupCode = 2, ViewFolder = true, AllUsers = false };
            // A per-user detail row under the privilege, with both view and edit rights.
            row.Arc_FolderPrivilegeDetail.Add(new Arc_FolderPrivilegeDetail { FolderPrivilegeCode = 4, UserCode = 15, ViewFolder = true, EditFolder = true });

            // FolderRepository.GetFolderPrivilegeByFolderCode maps the rows it reads this way.
            var privileges = Configuration.CreateMapper().Map<List<Arc_FolderPrivilege>, List<FolderPrivilegeModel>>(new List<Arc_FolderPrivilege> { row });

            var privilege = Assert.Single(privileges);
            Assert.Equal(7, privilege.FolderCode);
            Assert.Equal(2, privilege.UserGroupCode);
            // AllUsers is false on purpose, so a map that dropped it to a default of true would
            // fail.
            Assert.False(privilege.AllUsers);
            var user = Assert.Single(privilege.Arc_FolderPrivilegeDetail);
            Assert.Equal(15, user.UserCode);
            Assert.True(user.EditFolder);
        }
    }
}
