using System.Collections.Generic;

namespace Models.Base
{
    /// <summary>
    /// A bonus type with the penalty categories that affect it.
    /// </summary>
    public class BonusTypeModel
    {
        public int? BonusTypeCode { get; set; }

        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public byte Type { get; set; }

        public bool AttachmentRequired { get; set; }

        public List<BonusTypePenaltyModel> BonusTypePenaltyNavigations { get; set; }
    }
}
