/*
 * Typed access to this assembly's embedded resource set, through a lazily built ResourceManager
 * and one Bitmap property per image.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace GarroZo.Properties
{
    /// <summary>
    /// The library's resources (Resources.resx): the platform's service paths and the button
    /// images.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first use and kept; every property goes through it.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("GarroZo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null leaves the choice to ResourceManager, which then uses the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static Bitmap Image(string name)
        {
            // The cast assumes the entry is an image; a missing name yields null.
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static Bitmap readCard_2x { get { return Image("readCard_2x"); } }
        internal static Bitmap jalvinoPay01 { get { return Image("jalvinoPay01"); } }
        internal static Bitmap jalvinoPay011 { get { return Image("jalvinoPay011"); } }
        internal static Bitmap zhengchang { get { return Image("zhengchang"); } }
        internal static Bitmap chuzhi { get { return Image("chuzhi"); } }
        internal static Bitmap garnonix_05 { get { return Image("garnonix_05"); } }
    }
}
