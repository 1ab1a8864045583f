using System.Drawing;
using System.Linq;

namespace HuaweiNet
{
    /// <summary>
    /// Hold the color values of the drawing
    /// </summary>
    public class graphColor
    {
        public Color Color { get; set; }
        public string Text { get; set; }
        public object Value { get; set; }

        /// <summary>
        ///  Color initialization
        /// </summary>
        public graphColor(string Text, Color Color)
        {
            this.Text = Text;
            this.Color = Color;
        }

        /// <summary>
        /// For display the Text of graphColor object
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>
    /// Global container of graphColor items
    /// </summary>
    internal static class ColorContainer
    {
        /// <summary>
        /// Shared by the whole program; items keep the order they were added, so an index here
        /// matches the index of the same item in any list bound to Get.
        /// </summary>
        private static System.Collections.Generic.List<graphColor> _list;

        /// <summary>
        /// Initialize with blank List
        /// </summary>
        static ColorContainer()
        {
            _list = new System.Collections.Generic.List<graphColor>();
        }

        /// <summary>
        /// Adds a graphColor item
        /// </summary>
        public static void Add(graphColor value)
        {
            _list.Add(value);
        }

        /// <summary>
        /// Get the List of items
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<graphColor> Get()
        {
            return _list;
        }

        /// <summary>
        /// Returns the Color
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Color GetColor(int index)
        {
            // Out-of-range index falls back to the first colour; with an empty list First throws
            // InvalidOperationException instead.
            if (_list.ElementAtOrDefault(index) != null)
            {
                return _list[index].Color;
            }
            else
            {
                return _list.First().Color;
            }
        }

        /// <summary>
        /// Returns the Text of Band
        /// </summary>
        public static string GetText(int index)
        {
            // Out-of-range index gives the fixed text "Not set!" rather than throwing.
            if (_list.ElementAtOrDefault(index) != null)
            {
                return _list[index].Text;
            }
            else
            {
                return "Not set!";
            }
        }
    }
}
