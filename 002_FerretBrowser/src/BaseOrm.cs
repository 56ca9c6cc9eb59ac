using FerretBrowser.LxModals;
using FerretBrowser.MyHelper;
using System;
using System.Linq;

namespace FerretBrowser
{
    public class BaseOrm
    {
        /// <summary>
        /// Sets one column of the rows with the given IDs, typed from the value.
        /// </summary>
        public static int Update(string tabName, long[] IDs, string ColName, object ColValue)
        {
            return SQLiteHelper.UpdateCol(tabName, ColName, ColValue, SQLiteHelper.GetDbType(ColValue.GetType()), IDs);
        }
    }

    public class BookmarkOrm : BaseOrm
    {
        /// <summary>
        /// The bookmark with this ID, or null.
        /// </summary>
        public static Bookmark GetEntity(long ID)
        {
            using (var ctx = new LxDbContext())
            {
                return ctx.Bookmark.Find(ID);
            }
        }
    }

    public class HistoryOrm : BaseOrm
    {
        /// <summary>
        /// Records a visit in the background, with the icon of the navigation site matching the host.
        /// </summary>
        public static void AddHistory(string title, string url)
        {
            entity.History.AddHistoryEx(title, url, entity.NaviStation.getIconID(UrlExtensions.domain(url)));
        }
    }
}
