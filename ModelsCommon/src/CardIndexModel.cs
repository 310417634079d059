/*
 * Data for a list shown as cards: BootstrabColumnCardSize sets each card's column size, each card
 * gets one string dictionary, and two flags show the edit and delete buttons.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CardIndexModel
    {
        public int BootstrabColumnCardSize { get; set; }
        public List<Dictionary<string, string>> DataDictionary { get; set; }
        public bool IsShowDeleteButton { get; set; }
        public bool IsShowEditButton { get; set; }
    }
}
