// Part of the Telerik Reporting stand-in: a rendered document.
namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }

        public string MimeType { get; set; }

        public string Extension { get; set; }

        public string DocumentName { get; set; }
    }
}
