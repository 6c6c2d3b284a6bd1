/*
 * Supplies the library's images by name from the assembly's embedded resources. A single
 * ResourceManager is created on first use and then reused. Each property looks up one entry whose
 * key is the exact string in its getter, using the shared Culture. The result is cast to Bitmap. A
 * missing entry gives null, and an entry of another type makes the cast throw.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Microsoft.WinControls.Properties
{
    /// <summary>The library's images (Properties/Resources.resx; blank placeholders).</summary>
    internal class Resources
    {
        /// <summary>
        /// Holds the manager once the first image is requested; it stays null until then.
        /// </summary>
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resources name in the assembly. If it
                // doesn't, the first GetObject call fails with a missing-resource exception rather
                // than returning null.
                if (s_resourceManager == null)
                    s_resourceManager = new ResourceManager("Microsoft.WinControls.Properties.Resources", typeof(Resources).Assembly);
                return s_resourceManager;
            }
        }

        /// <summary>
        /// Passed to every lookup. While it is null, ResourceManager uses the current UI culture
        /// and falls back to the neutral resources when no culture-specific entry exists.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Every image property follows this pattern: the key string, not the property name,
        /// decides which entry is read, so renaming a property leaves the lookup unchanged.
        /// </summary>
        internal static Bitmap arrow_filter
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_filter", Culture); }
        }

        internal static Bitmap arrow_filterSelected
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_filterSelected", Culture); }
        }

        internal static Bitmap arrow_s1_down
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_s1_down", Culture); }
        }

        internal static Bitmap arrow_s1_left
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_s1_left", Culture); }
        }

        internal static Bitmap arrow_s3_down_small
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_s3_down_small", Culture); }
        }

        internal static Bitmap btnClose2
        {
            get { return (Bitmap)ResourceManager.GetObject("btnClose2", Culture); }
        }

        internal static Bitmap close2
        {
            get { return (Bitmap)ResourceManager.GetObject("close2", Culture); }
        }

        internal static Bitmap closeBox1
        {
            get { return (Bitmap)ResourceManager.GetObject("closeBox1", Culture); }
        }

        internal static Bitmap maxbox1
        {
            get { return (Bitmap)ResourceManager.GetObject("maxbox1", Culture); }
        }

        internal static Bitmap minbox1
        {
            get { return (Bitmap)ResourceManager.GetObject("minbox1", Culture); }
        }

        internal static Bitmap returnbox1
        {
            get { return (Bitmap)ResourceManager.GetObject("returnbox1", Culture); }
        }

        internal static Bitmap check_system_true
        {
            get { return (Bitmap)ResourceManager.GetObject("check_system_true", Culture); }
        }

        internal static Bitmap check_system_false
        {
            get { return (Bitmap)ResourceManager.GetObject("check_system_false", Culture); }
        }

        internal static Bitmap check_system_true_disable
        {
            get { return (Bitmap)ResourceManager.GetObject("check_system_true_disable", Culture); }
        }

        internal static Bitmap check_system_false_disable
        {
            get { return (Bitmap)ResourceManager.GetObject("check_system_false_disable", Culture); }
        }

        internal static Bitmap radio1_true
        {
            get { return (Bitmap)ResourceManager.GetObject("radio1_true", Culture); }
        }

        internal static Bitmap radio1_false
        {
            get { return (Bitmap)ResourceManager.GetObject("radio1_false", Culture); }
        }

        internal static Bitmap radio_system_true
        {
            get { return (Bitmap)ResourceManager.GetObject("radio_system_true", Culture); }
        }

        internal static Bitmap radio_system_false
        {
            get { return (Bitmap)ResourceManager.GetObject("radio_system_false", Culture); }
        }

        internal static Bitmap deleteWhite
        {
            get { return (Bitmap)ResourceManager.GetObject("deleteWhite", Culture); }
        }

        internal static Bitmap keyBlack
        {
            get { return (Bitmap)ResourceManager.GetObject("keyBlack", Culture); }
        }

        internal static Bitmap keyBlue
        {
            get { return (Bitmap)ResourceManager.GetObject("keyBlue", Culture); }
        }

        internal static Bitmap keyDeepBlue
        {
            get { return (Bitmap)ResourceManager.GetObject("keyDeepBlue", Culture); }
        }

        internal static Bitmap keyGray
        {
            get { return (Bitmap)ResourceManager.GetObject("keyGray", Culture); }
        }

        internal static Bitmap keyGreen
        {
            get { return (Bitmap)ResourceManager.GetObject("keyGreen", Culture); }
        }

        internal static Bitmap keyLightRed
        {
            get { return (Bitmap)ResourceManager.GetObject("keyLightRed", Culture); }
        }

        /// <summary>
        /// The numbered variants are separate entries with their own keys; each must exist in the
        /// resources under exactly this spelling.
        /// </summary>
        internal static Bitmap keyLightRed01
        {
            get { return (Bitmap)ResourceManager.GetObject("keyLightRed01", Culture); }
        }

        internal static Bitmap keyLightRed02
        {
            get { return (Bitmap)ResourceManager.GetObject("keyLightRed02", Culture); }
        }

        internal static Bitmap keyOrange
        {
            get { return (Bitmap)ResourceManager.GetObject("keyOrange", Culture); }
        }

        internal static Bitmap keyOrange02
        {
            get { return (Bitmap)ResourceManager.GetObject("keyOrange02", Culture); }
        }

        internal static Bitmap keySilver
        {
            get { return (Bitmap)ResourceManager.GetObject("keySilver", Culture); }
        }

        internal static Bitmap keyWhite
        {
            get { return (Bitmap)ResourceManager.GetObject("keyWhite", Culture); }
        }

        /// <summary>
        /// The key is spelled as written here, and the resources entry must use the same spelling
        /// for the lookup to find it.
        /// </summary>
        internal static Bitmap keyWite01
        {
            get { return (Bitmap)ResourceManager.GetObject("keyWite01", Culture); }
        }

        internal static Bitmap keyYellow
        {
            get { return (Bitmap)ResourceManager.GetObject("keyYellow", Culture); }
        }

        /// <summary>
        /// The lookup runs each time the property is read, so callers that draw repeatedly may keep
        /// the returned image rather than reading the property again.
        /// </summary>
        internal static Bitmap loadingDefault
        {
            get { return (Bitmap)ResourceManager.GetObject("loadingDefault", Culture); }
        }
    }
}
