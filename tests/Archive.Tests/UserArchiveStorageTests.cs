using Models.Archive;
using Xunit;

namespace Archive.Tests
{
    public class UserArchiveStorageTests
    {
        [Fact]
        public void Used_storage_is_shown_in_megabytes_to_two_places()
        {
            // UsersArchiveStorageController puts the bytes a user's files take into FileSize.
            var user = new UserArchiveStorageModel { FileSize = 5 * 1024 * 1024 + 52429, MaxStorageSize = 100 };

            Assert.Equal(5.05m, user.Size);
        }
    }
}
