/*
 * Writes an error entry through LogInterface and reads it back through GetExceptionLog.
 */
using System.Linq;
using BLL.Base;
using Xunit;

namespace Base.Tests
{
    public class LogInterfaceTests
    {
        [Fact]
        public void A_written_entry_is_read_back_by_the_error_log_viewer()
        {
            // A fresh GUID finds this entry among any entries that were already logged.
            var marker = System.Guid.NewGuid().ToString();

            LogInterface.WriteLog("System.Exception: " + marker + "\r\n   at line 2", LogInterface.LogCategory.Error, "Save Error", false);

            var entry = LogInterface.GetExceptionLog().First(e => e.Message.Contains(marker));
            Assert.Equal("Error", entry.Category);
            Assert.Equal("Save Error", entry.Title);
            Assert.EndsWith("at line 2", entry.Message);
        }
    }
}
