// Part of the Telerik Reporting stand-in: an item that shows a picture (an image, bytes or a path).
namespace Telerik.Reporting
{
    public class PictureBox : ReportItemBase
    {
        public object Value { get; set; }
    }
}
