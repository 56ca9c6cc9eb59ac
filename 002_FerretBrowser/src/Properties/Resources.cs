/*
 * Gives access to the program's embedded images through one ResourceManager, created on first use
 * and then reused.
 */
using System.Drawing;
using System.Resources;

namespace FerretBrowser.Properties
{
    /// <summary>
    /// The program's images, from the embedded FerretBrowser.Properties.Resources.resources.
    /// </summary>
    internal partial class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // The manager is built lazily on first access and cached in resourceMan.
            get { return resourceMan ?? (resourceMan = new ResourceManager("FerretBrowser.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// GetObject returns null for a missing name, so the cast then yields null.
        /// </summary>
        internal static Bitmap DefaultFavIcon { get { return (Bitmap)ResourceManager.GetObject("DefaultFavIcon"); } }
        internal static Bitmap folder_open32 { get { return (Bitmap)ResourceManager.GetObject("folder_open32"); } }
    }
}
