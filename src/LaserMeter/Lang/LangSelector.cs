/*
 * Holds one instance of each language table and sends GetText to the active one; writing a code to
 * Selected picks the table, and the constructor starts with "en-US".
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LaserMeter.Lang
{
    public class LangSelector
    {
        string mSelected;
        /// <summary>
        /// Reads back the code of the table that was actually chosen, not the code that was
        /// written: writing "de-DE" picks the first table, so it reads "en-US".
        /// </summary>
        public string Selected { get
            {
                return mSelLang != null ? mSelLang.Lang : "no";
            }
            set
            {
                mSelLang = getLang(value);
            }
        }
        BaseLang mSelLang;
        BaseLang[] Langs = new BaseLang[]
        {
            new LaserMeter.Lang.enUS(),
            new LaserMeter.Lang.ruRU()
        };

        public LangSelector()
        {
            Selected = "en-US";
        }

        public string GetText(string Name)
        {
            if (mSelLang != null)
                return mSelLang.GetText(Name);
            return "";
        }

        /// <summary>
        /// Compares each table's code for an exact match in array order; with no match it returns
        /// the first array entry instead of null.
        /// </summary>
        private BaseLang getLang(string Name)
        {
            foreach (BaseLang B in Langs)
                if (B.Lang.CompareTo(Name) == 0)
                    return B;
            return Langs.First();
        }
    }
}
