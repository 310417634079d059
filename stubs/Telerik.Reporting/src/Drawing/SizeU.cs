// Part of the Telerik Reporting stand-in: a width and a height.
namespace Telerik.Reporting.Drawing
{
    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; }

        public Unit Height { get; }
    }
}
