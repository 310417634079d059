// Part of the Telerik Reporting stand-in: the style of a report element (whether it is shown).
namespace Telerik.Reporting.Drawing
{
    public class Style
    {
        public bool Visible { get; set; } = true;
    }
}
