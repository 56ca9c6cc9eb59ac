/*
 * Saved main-window state: default size, screen position, window state as an int, an IsFirst flag
 * and the home page.
 */
namespace FerretBrowser.entity
{
    public class MainWindowEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public int DefaultWidth;
        public int DefaultHeight;
        public int LocationX;
        public int LocationY;
        public int WindowState;
        public bool IsFirst;
        public string HomePage;
    }
}
