// Stand-in for Spire.PDF's PdfDocument (commercial, not served). With no PDF renderer, SaveAsImage draws an
// A4 page (96 dpi) in white with the document's text lines when the document is text (the stand-in report
// exports are CSV text); a real PDF gives a blank page.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Spire.Pdf.Graphics;

namespace Spire.Pdf
{
    public class PdfDocument
    {
        private byte[] _content = new byte[0];

        public void LoadFromStream(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                _content = copy.ToArray();
            }
        }

        public Image SaveAsImage(int pageIndex, PdfImageType type)
        {
            var page = new Bitmap(794, 1123);
            using (var graphics = System.Drawing.Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                var text = Encoding.UTF8.GetString(_content);
                if (!text.StartsWith("%PDF", StringComparison.Ordinal))
                {
                    using (var font = new Font(FontFamily.GenericSansSerif, 10))
                        graphics.DrawString(text.TrimStart('\uFEFF'), font, Brushes.Black, new RectangleF(40, 40, 714, 1043));
                }
            }
            return page;
        }
    }
}
