// Part of the Spire.PDF stand-in: the kind of image a page is saved as.
namespace Spire.Pdf.Graphics
{
    public enum PdfImageType
    {
        Bitmap,
        Metafile
    }
}
