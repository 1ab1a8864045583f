using System;
using System.Drawing;
using System.Linq;
using System.IO;

namespace HuaweiNet
{
    /// <summary>
    /// Hold the elements of the languages
    /// </summary>
    public class Language
    {
        public string Text;
        public string prefix;
        public Image image;

        /// <summary>
        /// The image is decoded right away, so bad bytes throw here; the MemoryStream stays open
        /// because GDI+ may read from it for the life of the image.
        /// </summary>
        public Language(string name, string prefix, Byte[] byteImage )
        {
            this.Text = name;
            this.prefix = prefix;
            this.image = Image.FromStream(new MemoryStream(byteImage));
        }
    }

    /// <summary>
    /// Global container of language items
    /// </summary>
    internal static class LanguageContainer
    {
        /// <summary>
        /// Shared language list; indexes match the order of Add calls.
        /// </summary>
        private static System.Collections.Generic.List<Language> _list;

        /// <summary>
        /// Initialize with blank List
        /// </summary>
        static LanguageContainer()
        {
            _list = new System.Collections.Generic.List<Language>();
        }

        /// <summary>
        /// Adds a language item
        /// </summary>
        public static void Add(Language value)
        {
            _list.Add(value);
        }

        /// <summary>
        /// Get the List of items
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<Language> Get()
        {
            return _list;
        }

        /// <summary>
        /// Returns the Text of Language
        /// </summary>
        public static string GetText(int index)
        {
            // Out-of-range index gives "Not set!" instead of throwing.
            if (_list.ElementAtOrDefault(index) != null)
            {
                return _list[index].Text;
            }
            else
            {
                return "Not set!";
            }
        }

        /// <summary>
        /// Returns the Prefix of Language
        /// </summary>
        public static string GetPrefix(int index)
        {
            // Out-of-range index falls back to "de-DE", so callers always get a usable culture
            // name.
            if (_list.ElementAtOrDefault(index) != null)
            {
                return _list[index].prefix;
            }
            else
            {
                return "de-DE";
            }
        }

        /// <summary>
        /// Returns the image of Language
        /// </summary>
        public static Image GetImage(int index)
        {
            // Unlike the other getters this has no bounds check and throws
            // ArgumentOutOfRangeException on a bad index.
            return _list[index].image;
        }

        /// <summary>
        /// Returns the index by a prefix
        /// </summary>
        public static int GetIndexByPrefix(string prefix)
        {
            // Linear search by exact, case-sensitive match; the first match wins. An unknown
            // prefix gives 0, the same as the first entry, so a miss cannot be told apart from a
            // hit on item 0.
            int counter = 0;
            foreach (Language item in _list)
            {
                if (item.prefix == prefix)
                {
                    return counter;
                }
                counter += 1;
            }
            return 0;
        }
    }
}
