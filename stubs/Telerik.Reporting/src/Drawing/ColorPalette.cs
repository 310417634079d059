// Part of the Telerik Reporting stand-in: the colours a chart series takes.
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    public class ColorPalette
    {
        public ColorPalette(params Color[] colors)
        {
            Colors = new List<Color>(colors);
        }

        public IList<Color> Colors { get; }
    }
}
