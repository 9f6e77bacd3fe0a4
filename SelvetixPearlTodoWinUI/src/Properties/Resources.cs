/*
 * Strongly typed access to the program's images (Properties/Resources.resx).
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Selvetix.PearlTodo.WinUI.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// Holds the one manager that every image lookup shares; it is created on first use.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the namespace and name of the embedded resources; a
                // wrong name makes every lookup throw MissingManifestResourceException.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Selvetix.PearlTodo.WinUI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While this is null, GetObject looks up resources for the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static Bitmap Get(string name)
        {
            // A name that is not in the resources gives null. A resource of any other type than
            // Bitmap makes the cast throw InvalidCastException.
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        /// <summary>
        /// Each property passes its own name as the resource key, so renaming an image in the
        /// resources means renaming its property too.
        /// </summary>
        internal static Bitmap add { get { return Get("add"); } }
        internal static Bitmap ar_down { get { return Get("ar_down"); } }
        internal static Bitmap ar_up { get { return Get("ar_up"); } }
        internal static Bitmap bak { get { return Get("bak"); } }
        internal static Bitmap bg1 { get { return Get("bg1"); } }
        internal static Bitmap cale { get { return Get("cale"); } }
        internal static Bitmap close { get { return Get("close"); } }
        internal static Bitmap edit32 { get { return Get("edit32"); } }
        internal static Bitmap help1 { get { return Get("help1"); } }
        internal static Bitmap kontact_date32 { get { return Get("kontact_date32"); } }
        internal static Bitmap lev1 { get { return Get("lev1"); } }
        internal static Bitmap loop12 { get { return Get("loop12"); } }
        internal static Bitmap loop_h10 { get { return Get("loop_h10"); } }
        internal static Bitmap min { get { return Get("min"); } }
        internal static Bitmap null_1 { get { return Get("null_1"); } }
        internal static Bitmap print { get { return Get("print"); } }
        internal static Bitmap s16 { get { return Get("s16"); } }
        internal static Bitmap search16 { get { return Get("search16"); } }
        internal static Bitmap set { get { return Get("set"); } }
        internal static Bitmap skin { get { return Get("skin"); } }
        internal static Bitmap stock_alarm32 { get { return Get("stock_alarm32"); } }
        internal static Bitmap trash { get { return Get("trash"); } }
        internal static Bitmap trash_full32 { get { return Get("trash_full32"); } }
        internal static Bitmap view_list { get { return Get("view_list"); } }
        internal static Bitmap x { get { return Get("x"); } }
    }
}
