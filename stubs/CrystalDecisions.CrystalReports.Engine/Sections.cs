// Part of the Crystal Reports stand-in: the sections of a report layout, by position (made when first read).
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Sections
    {
        private readonly Dictionary<int, Section> _sections = new Dictionary<int, Section>();

        public Section this[int index]
        {
            get
            {
                if (!_sections.TryGetValue(index, out var section))
                    _sections[index] = section = new Section();
                return section;
            }
        }
    }
}
