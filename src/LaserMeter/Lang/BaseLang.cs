/*
 * A lookup table of translated texts for one language code: subclass constructors fill an ordered
 * name/value list through AddItem, and GetText later searches that list by name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LaserMeter.Lang
{
    class BaseLang
    {
        public string Lang = "unk";
        protected List<LangItem> Items = new List<LangItem>();

        public BaseLang(string Lang)
        {
            this.Lang = Lang;
        }

        protected class LangItem
        {
            public string Name;
            public string Value;

            public LangItem(string N, string V)
            {
                Name = N;
                Value = V;
            }
        };

        protected void AddItem(string Name, string Value)
        {
            Items.Add(new LangItem(Name, Value));
        }

        /// <summary>
        /// Scans linearly in insertion order, so if a name was added twice the first entry wins; a
        /// name with no entry gives an empty string, never null.
        /// </summary>
        public string GetText(string Name)
        {
            foreach (LangItem I in Items)
                if (I.Name.CompareTo(Name) == 0)
                    return I.Value;
            return "";
        }
    }
}
