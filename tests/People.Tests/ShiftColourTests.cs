using Models.Personal.AttendanceApi;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The attendance sheet colours a shift's days by the shift's colour: a packed colour number (red in the
    /// lowest byte) becomes "#RRGGBB"; a colour given as text is kept.
    /// </summary>
    public class ShiftColourTests
    {
        [Fact]
        public void PackedColourNumberBecomesRgbHexWithRedInTheLowestByte()
        {
            Assert.Equal("#FF0000", new ShiftTypeModel { ShiftColor = "255" }.ConvertColorToHex());
            Assert.Equal("#563412", new ShiftTypeModel { ShiftColor = "1193046" }.ConvertColorToHex());
            Assert.Equal("#00ff00", new ShiftTypeModel { ShiftColor = "#00ff00" }.ConvertColorToHex());
        }
    }
}
