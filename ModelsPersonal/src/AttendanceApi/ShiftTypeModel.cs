using System;
using System.Collections.Generic;

namespace Models.Personal.AttendanceApi
{
    public class ShiftTypeModel
    {
        public int ShiftCode { get; set; }
        public int ShiftTimeTypeCode { get; set; }
        public decimal WorkingHours { get; set; }
        public int? ShiftTypeCode { get; set; }
        public string ShiftTimeTo { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftColor { get; set; }

        /// <summary>
        /// The shift's colour as "#RRGGBB": a packed colour number (lowest byte red, then green, then blue)
        /// is turned as VacationTypeModel.ConvertColorToHex turns MYColor; any other text is taken as a colour already.
        /// </summary>
        public string ConvertColorToHex()
        {
            if (!long.TryParse(ShiftColor, out long packed))
            {
                return ShiftColor;
            }
            int red = (int)(packed % 256);
            int green = (int)(packed / 256 % 256);
            int blue = (int)(packed / 65536 % 256);
            return "#" + red.ToString("X2") + green.ToString("X2") + blue.ToString("X2");
        }
    }
}
