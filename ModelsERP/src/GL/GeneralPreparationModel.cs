/*
 * Holds the journal types and a nested list of its own type, so instances can form a tree.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class GeneralPreparationModel
    {
        public List<JournalTypeModel> JournalTypeList { get; set; }
        public List<GeneralPreparationModel> GeneralPreparationList { get; set; }
    }
}
