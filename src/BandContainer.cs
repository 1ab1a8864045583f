using System;
using System.Linq;

namespace HuaweiNet
{
    /// <summary>
    /// Hold the bandtable
    /// </summary>
    public class NetBand
    {
        public string Text { get; set; }

        public int BandId { get; set; }

        public int Band { get; set; }

        /// <summary>
        ///  NetBand initialization
        /// </summary>
        public NetBand(string Text, int BandId, int Band)
        {
            this.Text = Text;
            this.BandId = BandId;
            this.Band = Band;
        }

        /// <summary>
        /// For display the Text of NetBand object
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>
    /// Global container of NetBand items
    /// </summary>
    internal static class BandContainer
    {
        /// <summary>
        /// Shared band list; the index returned by GetIndexByBand is a position in this list, so
        /// the order of Add calls matters.
        /// </summary>
        private static System.Collections.Generic.List<NetBand> _list;

        /// <summary>
        /// Initialize with blank List
        /// </summary>
        static BandContainer()
        {
            _list = new System.Collections.Generic.List<NetBand>();
        }

        /// <summary>
        /// Adds a NetBand item
        /// </summary>
        public static void Add(NetBand value)
        {
            _list.Add(value);
        }

        /// <summary>
        /// Get the List of items
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<NetBand> Get()
        {
            return _list;
        }

        /// <summary>
        /// Returns the Text of Band
        /// </summary>
        public static string GetText(int index)
        {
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
        /// Returns the Object of Band
        /// </summary>
        public static NetBand GetItemByIndex(int index)
        {
            // Out-of-range index yields a blank band (empty text, ids 0) instead of null, so
            // callers can read Text without a null check.
            if (_list.ElementAtOrDefault(index) != null)
            {
                return _list[index];
            }
            else
            {
                return new NetBand("", 0, 0);
            }
        }

        /// <summary>
        /// Returns the Object of Band
        /// </summary>
        public static NetBand GetItemByBand(int id)
        {
            // First item whose Band equals id; duplicates after it are never returned.
            int i = _list.FindIndex(x => x.Band == id);

            if (i >= 0)
            {
                return _list[i];
            }
            else
            {
                return new NetBand("", 0, 0);
            }
        }

        /// <summary>
        /// Returns the Object of Band
        /// </summary>
        public static NetBand GetItemByBandId(int id)
        {
            int i = _list.FindIndex(x => x.BandId == id);

            if (i >= 0)
            {
                return _list[i];
            }
            else
            {
                return new NetBand("", 0, 0);
            }
        }

        /// <summary>
        /// Returns the index of Band
        /// </summary>
        public static int GetIndexByBand(int id)
        {
            // Unknown band gives 0, the first list position, so the UI then selects the first
            // entry.
            int i = _list.FindIndex(x => x.Band == id);

            if (i >= 0)
            {
                return i;
            }
            else
            {
                return 0;
            }
        }
    }
}
