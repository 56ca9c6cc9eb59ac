/*
 * Provides SQLite-backed access to bookmarks and folders kept in one table, plus static helpers
 * that draw them into WinForms and DotNetBar controls. One shared instance, obtained through
 * getInstanceSingle, reads the table's column names once. It uses them to build UPDATE and INSERT
 * text and to bind parameters from BookmarkEntity fields by reflection. Reads go through
 * GetReader, which joins NaviStation for each row's favicon, and then through GetEntityByReader or
 * GetList, which turn rows into entities. The last entity read or written is cached in mEntity for
 * Get, and inserts, deletes and single-column updates raise static events carrying the affected
 * IDs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Reflection;

using FerretBrowser.Common;
using FerretBrowser.SyncData;
using FerretBrowser.MyHelper;
using FerretBrowser.LxModals;
using FerretBrowser.Properties;

using DevComponents.DotNetBar;

namespace FerretBrowser.entity
{

    /// <summary>
    /// Implements IDBTable over the table named by Name; the private constructor sends callers
    /// through getInstanceSingle, so the column list and the mEntity cache are shared by all of
    /// them.
    /// </summary>
    class Bookmark: IDBTable
    {
        /// <summary>
        /// Handlers receive the IDs of rows just inserted; Add always passes a one-element array.
        /// </summary>
        public delegate void CreateBookmarkDelegate(long[] Id);
        public static event CreateBookmarkDelegate AddBookmarkEvent;

        /// <summary>
        /// Handlers receive IDs that Delete(string) collected with GetIds before running the
        /// delete, because the rows can no longer be queried afterwards.
        /// </summary>
        public delegate void DeleteBookmarkDelegate(long[] Id);
        public static event DeleteBookmarkDelegate DeleteBookmarkEvent;

        /// <summary>
        /// Raised only by the multi-ID column update, and only with the first ID of the batch.
        /// </summary>
        public delegate void UpdateBookmarkDelegate(long Id);
        public static event UpdateBookmarkDelegate UpdateBookmarkEvent;

        /// <summary>
        /// Lets other code announce inserts without going through Add; nothing happens when no
        /// handler is attached.
        /// </summary>
        public static void RaiseAddBookmarkEvent(long[] ids)
        {
            if (AddBookmarkEvent != null)
                AddBookmarkEvent(ids);
        }


        /// <summary>
        /// Counterpart of RaiseAddBookmarkEvent for deletions made outside Delete(string).
        /// </summary>
        public static void RaiseDeleteBookmarkEvent(long[] ids)
        {
            if (DeleteBookmarkEvent != null)
                DeleteBookmarkEvent(ids);
        }

        /// <summary>
        /// Cache of the last entity loaded or saved. Get returns it directly when the ID matches,
        /// and a successful delete or column update resets it to null so a stale copy is not
        /// returned.
        /// </summary>
        private BookmarkEntity mEntity;
        /// <summary>
        /// Holds the single Bookmark created by getInstanceSingle.
        /// </summary>
        static volatile object _Instance;
        /// <summary>
        /// Column names read from the table schema at construction. Their order sets the column and
        /// parameter order in generated SQL, and each name is looked up as a public BookmarkEntity
        /// field by SetParametersByEntity.
        /// </summary>
        private List<string> Fields;

        private string mName = "Bookmark";

        private Bookmark()
        {
            Fields = SQLiteHelper.GetFieldsName(Name);
        }
        ~Bookmark()
        {
            if (Fields != null)
                Fields.Clear();
        }

        public string Name { get => mName; set => mName = value; }

        /// <summary>
        /// Builds one named parameter per column, e.g. Fields {ID, Title} give 'INSERT INTO
        /// Bookmark (ID,Title) VALUES (:ID,:Title)'; the values still have to be bound separately.
        /// </summary>
        private string GetInsertSqlByFieldsName()
        {
            string Fs = " (" + string.Join(",", Fields) + ")";
            string Ps = " (:" + string.Join(",:", Fields) + ")";
            return "INSERT INTO " + Name + Fs + " VALUES " + Ps;
        }

        /// <summary>
        /// For Fields {ID, Title} and ID 5 this yields 'update Bookmark set  ID=:ID,Title=:Title
        /// where ID=5'. The Substring drops the trailing comma, so Fields must hold at least one
        /// name or the length passed becomes -1 and Substring throws.
        /// </summary>
        private string GetUpdateSqlByFieldsName(long ID)
        {
            string where = " where ID=" + ID.ToString();
            string colAndPs = "";

            for (int i = 0; i < Fields.Count; i++)
            {
                colAndPs += Fields[i] + "=:" + Fields[i] + ",";
            }
            colAndPs = colAndPs.Substring(0, colAndPs.Length - 1);
            return "update " + Name + " set  " + colAndPs + where;
        }

        /// <summary>
        /// Binds one parameter per column from the BookmarkEntity field of the same name, with the
        /// DbType chosen from the field's CLR type. ID is bound only when the command text contains
        /// 'ID=:ID', as the UPDATE built above does; otherwise it is left out. A column with no
        /// matching public field makes GetField return null and the GetValue call throw.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd, BookmarkEntity entity)
        {
            bool hasID = cmd.CommandText.Contains("ID=:ID");
            Type type = typeof(BookmarkEntity);
            foreach (string fld in Fields)
            {
                if (hasID || !fld.Equals("ID"))
                {
                    FieldInfo field = type.GetField(fld);
                    object value = field.GetValue(entity);
                    DbType dbType = SQLiteHelper.GetDbType(field.FieldType);
                    cmd.Parameters.Add(fld, dbType).Value = value;
                }
            }
        }

        private void SetParametersByEntity_bak(SQLiteCommand cmd, BookmarkEntity entity)
        {
            FieldInfo[] fis = typeof(BookmarkEntity).GetFields();
            foreach (FieldInfo fi in fis)
            {
                string fld = fi.Name;
                if (fld != "ID")
                {
                    object value = fi.GetValue(entity);
                    DbType dbType = SQLiteHelper.GetDbType(fi.FieldType);
                    cmd.Parameters.Add(fld, dbType).Value = value;
                }
            }
        }

        /// <summary>
        /// Copies each result column into the BookmarkEntity field with the same name. Columns
        /// without such a field are ignored, and NULL columns leave the field at its default value.
        /// </summary>
        private BookmarkEntity GetEntityByReader(SQLiteDataReader reader)
        {
            BookmarkEntity entity = new BookmarkEntity();
            Type type = typeof(BookmarkEntity);
            int fieldCount = reader.FieldCount;
            for (int i = 0; i < fieldCount; i++)
            {
                string colName = reader.GetName(i);
                FieldInfo field = type.GetField(colName);
                if (field != null && !(reader[colName] is System.DBNull))
                {
                    field.SetValue(entity, reader[colName]);
                }
            }
            return entity;
        }

        /// <summary>
        /// Returns the cached mEntity, which may be null or whatever entity the last read or write
        /// touched.
        /// </summary>
        public object GetEntity()
        {
            return mEntity;
        }

        /// <summary>
        /// Assigns a new Guid in format N (32 hex digits, no hyphens) and the current local time,
        /// then inserts through SQLiteHelper.AddEntity and writes the returned row ID back into the
        /// entity. A negative result counts as failure: the entity still gets that value as its ID,
        /// but no AddBookmarkEvent fires.
        /// </summary>
        public long Add(object obj)
        {
            long ret = -1;
            BookmarkEntity entity = (BookmarkEntity)obj;

            entity.Guid = Guid.NewGuid().ToString("N");
            entity.CreateTime = DateTime.Now;
            ret = SQLiteHelper.AddEntity<BookmarkEntity>(entity);
            entity.ID = ret;
            if (ret >= 0)
            {
                long[] ids = { ret };
                if (AddBookmarkEvent != null)
                    AddBookmarkEvent(ids);
            }


            return ret;
        }

        /// <summary>
        /// Deletes every row through Delete(string), so one DeleteBookmarkEvent carries all removed
        /// IDs; unlike Delete(long), nothing goes to BookmarkSync.
        /// </summary>
        public void Clear()
        {
            string where = " where 1=1";
            Delete(where);
        }

        /// <summary>
        /// The row is handed to BookmarkSync while it is still in the table; the array overloads
        /// below skip this step.
        /// </summary>
        public int Delete(long id)
        {
            BookmarkSync.DeleteBookmark(BookmarkOperator.Get(new long[] { id }));
            string where = " where ID=" + id.ToString();
            return Delete(where);
        }

        /// <summary>
        /// An empty array produces 'ID in()', which SQLite accepts as matching no rows.
        /// </summary>
        public int Delete(long[] IDs)
        {
            string where = " where ID in(" + string.Join(",", IDs) + ")";
            return Delete(where);
        }

        /// <summary>
        /// Same as the long[] overload; each element is written into the SQL with its ToString, so
        /// every element must render as a number.
        /// </summary>
        public int Delete(object[] IDs)
        {
            string where = " where ID in(" + string.Join(",", IDs) + ")";
            return Delete(where);
        }

        /// <summary>
        /// Removes the given rows and all their descendants. Before deleting a level it gathers the
        /// IDs of rows whose FatherID is in the set, then recurses on those until a level has no
        /// children. Each level goes to BookmarkSync and raises its own DeleteBookmarkEvent. For
        /// folder 3 with children 7 and 8, where 8 holds 12, the calls run on {3}, then {7,8}, then
        /// {12}.
        /// </summary>
        public void DeleteTree(long[] Ids)
        {
            BookmarkSync.DeleteBookmark(BookmarkOperator.Get(Ids));

            List<long> subFoders = new List<long>();
            string where = " where  FatherID in(" + string.Join(",", Ids) + ")";
            List<object> objs = GetAll(where);
            foreach (BookmarkEntity entity in objs)
            {
                subFoders.Add(entity.ID);
            }
            Delete(Ids);
            if (subFoders.Count > 0)
            {
                DeleteTree(subFoders.ToArray());
            }
        }

        /// <summary>
        /// Finds the first row whose address matches case-insensitively and deletes it through
        /// Delete(long), so sync is notified; only that one row is removed even if others share the
        /// address.
        /// </summary>
        public void DeleteByUrl(string url)
        {
            long id = GetId(url);
            if (id >= 0)
            {
                Delete(id);
            }
        }

        /// <summary>
        /// Shared delete path for every overload. IDs are read first with the same where clause so
        /// DeleteBookmarkEvent can report them once the rows are gone. The where text is appended
        /// verbatim, so it must start with a space and 'where'. An exception ends the method with
        /// the count reached so far; when that count is 0, mEntity is kept and no event fires.
        /// </summary>
        public int Delete(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;

            string sql = null;

            int nReturn = 0;
            try
            {
                long[] ids = GetIds(where);

                cmd = SQLiteHelper.GetDBConnection().CreateCommand();

                sql = "delete from " + Name + where;
                cmd.CommandText = sql;
                nReturn = cmd.ExecuteNonQuery();
                if (nReturn > 0)
                {
                    mEntity = null;
                    if (DeleteBookmarkEvent != null)
                        DeleteBookmarkEvent(ids);
                }
            }
            catch (Exception ee)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }


            return nReturn;
        } 

        /// <summary>
        /// Returns the IDs of rows matching the clause, or an empty array when
        /// SQLiteHelper.GetReader gives null. The query has no table alias, so the clause must not
        /// use 'a.'.
        /// </summary>
        public long[] GetIds(string where)
        {
            List<long> lst = new List<long>();
            SQLiteDataReader reader = SQLiteHelper.GetReader("select ID,Guid from " + Name + where);
            if (reader != null)
            {
                while (reader.Read())
                {
                    lst.Add((long)reader["ID"]);
                }
                reader.Close();
            }
            return lst.ToArray();
        } 

        public bool IsExist(string NetAddr)
        {
            return GetId(NetAddr) >= 0;
        }

        /// <summary>
        /// Queries through LxDbContext instead of raw SQL, trims the input and compares addresses
        /// case-insensitively; returns -1 when no row matches.
        /// </summary>
        public long GetId(string NetAddr)
        {
            using (LxDbContext db = new LxDbContext())
            {
                var book = db.Bookmark.Where(item =>
                item.NetAddr.Equals(NetAddr.Trim(), StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                return book == null ? -1 : book.ID;
            }
        }

        /// <summary>
        /// Passes a null address so that GetEntity takes its Title branch, which only matches
        /// folders.
        /// </summary>
        public BookmarkEntity GetFolder(long FatherID, string Title)
        {
            return GetEntity(FatherID, null, Title);
        }

        /// <summary>
        /// Chooses one filter. A valid NetAddr matches any row with that address under the parent;
        /// otherwise a valid Title matches folders only (IsFolder=1); with neither, 'where 2=1'
        /// matches nothing and the result is null. The chosen value is trimmed and bound as a
        /// parameter, and 'limit 1' keeps a single row.
        /// </summary>
        public BookmarkEntity GetEntity(long FatherID, string NetAddr = null, string Title = null)
        {
            SQLiteParameter para = null;
            string limit = " limit 1 ";
            string where = " where a.FatherID=" + FatherID.ToString() + " ";
            if (NetAddr.CheckIfValid())
            {
                where = " where a.FatherID=" + FatherID.ToString() + "  and a.NetAddr=:NetAddr ";
                para = new SQLiteParameter("NetAddr", DbType.String);
                para.Value = NetAddr.Trim();
            }
            else if (Title.CheckIfValid())
            {
                where = " where a.FatherID=" + FatherID.ToString() + " and a.IsFolder=1 and a.Title=:Title ";
                para = new SQLiteParameter("Title", DbType.String);
                para.Value = Title.Trim();
            }
            else
            {
                where = " where 2=1 ";
            }
            return GetEntity(where, null, limit, para);
        }

        /// <summary>
        /// Runs the query, maps the first row if there is one and caches it in mEntity; returns
        /// null when there is no row or any step throws.
        /// </summary>
        private BookmarkEntity GetEntity(string where, string order, string limit, SQLiteParameter p)
        {
            BookmarkEntity entity = null;
            SQLiteDataReader reader = null;
            try
            {
                reader = GetReader(where, order, limit, p);
                if (reader != null && reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    mEntity = entity;
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return entity;
        }

        /// <summary>
        /// Served from mEntity without a query when the cached entity has the same ID; otherwise
        /// reads the row, caches it, and returns null if the row is missing.
        /// </summary>
        public object Get(long ID)
        {
            string where = " where a.ID=" + ID.ToString() + " ";
            BookmarkEntity entity = null; ;
            SQLiteDataReader reader = null;

            if (mEntity != null && mEntity.ID == ID)
            {
                return mEntity;
            }
            try
            {
                reader = GetReader(where, null, null, null);
                if (reader != null && reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    mEntity = entity;
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                MyCommon.FreeDbMem(null, null, reader);
            }
            return entity;
        }

        /// <summary>
        /// Returns an empty list for any T without touching the table.
        /// </summary>
        public List<T> GetAll<T>()
        {
            return new List<T>();
        }

        public List<object> GetAll()
        {
            return GetAll(null);
        }

        /// <summary>
        /// A null or invalid where falls back to every row, and results come newest first by
        /// Createtime. Returns null rather than an empty list when GetReader could not open a
        /// reader.
        /// </summary>
        public List<object> GetAll(string where = null)
        {
            where = where.CheckIfValid() ? where : " where 1=1 ";
            string order = "  order by a.Createtime desc  ";

            SQLiteDataReader reader = null;

            reader = GetReader(where, order, null, null);

            List<object> lst = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);

            return lst;
        }

        /// <summary>
        /// Returns only non-folder rows directly under FatherID, either newest first or in
        /// descending Title order using the PinYin collation, which SQLite needs registered on the
        /// connection for the query to run.
        /// </summary>
        public List<object> GetBookMarkByFather(object FatherID, bool sortByCreatetime = true)
        {
            SQLiteParameter para = null;
            string where = " where a.IsFolder=0 and a.FatherID=" + (FatherID == null ? null : FatherID.ToString()) + " ";
            string order = "  order by  " + (sortByCreatetime? "a.Createtime" : " a.Title  COLLATE PinYin ") + " desc  ";
            SQLiteDataReader reader = null;

            reader = GetReader(where, order, null, para);

            List<object> lst = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);

            return lst;
        }

        /// <summary>
        /// Like GetBookMarkByFather but includes folders, listed first because of 'IsFolder desc'.
        /// A valid searchTitle keeps only rows whose Title contains it, through instr with a
        /// positional placeholder filled by the single parameter.
        /// </summary>
        public List<object> GetChildrenByFather(object FatherID, bool sortByCreatetime=true,string searchTitle = null)
        {
            SQLiteParameter para = null;
            string where = " where  a.FatherID=" + (FatherID == null ? null : FatherID.ToString()) + " ";
            if (searchTitle.CheckIfValid())
            {
                where += " and  instr(a.Title,?)>0 ";
                para = new SQLiteParameter("Title", DbType.String);
                para.Value = searchTitle?.Trim();
            }
            string order = "  order by  a.IsFolder desc," + (sortByCreatetime ? "a.Createtime" : " a.Title COLLATE PinYin ") + " desc  ";
            SQLiteDataReader reader = null;

            reader = GetReader(where, order, null, para);

            List<object> lst = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);

            return lst;
        }

        /// <summary>
        /// Sorted by FatherID, then newest first; LoadBookMarkToTree relies on this order to find a
        /// parent's node before its children arrive.
        /// </summary>
        public List<object> GetFolders()
        {
            string where = " where a.IsFolder=1 ";
            string order = "  order by a.FatherID,a.Createtime desc  ";
            SQLiteDataReader reader = null;

            reader = GetReader(where, order, null, null);

            List<object> lst = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return lst;
        }

        /// <summary>
        /// All non-folder rows, newest first.
        /// </summary>
        public List<object> GetBookmarks()
        {
            string where = " where a.IsFolder=0 ";
            string order = "  order by a.Createtime desc  ";
            SQLiteDataReader reader = null;

            reader = GetReader(where, order, null, null);

            List<object> lst = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return lst;
        }

        /// <summary>
        /// Maps every remaining row; a null reader gives null instead of an empty list, and closing
        /// the reader is left to the caller.
        /// </summary>
        private List<object> GetList(SQLiteDataReader reader)
        {
            List<object> lst = null;
            BookmarkEntity entity = null;
            if (reader != null)
            {
                lst = new List<object>();

                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    lst.Add(entity);
                }
            }
            return lst;
        }

        /// <summary>
        /// Builds 'select a.*, b.favicon' with a left join to NaviStation on IconID, so rows
        /// without an icon still appear with a NULL favicon. The clauses are joined in the order
        /// where, order, limit, each bringing its own leading space. The caller must close the
        /// returned reader; any failure returns null.
        /// </summary>
        private SQLiteDataReader GetReader(string where, string order, string limit, SQLiteParameter p)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection conn = null;
            SQLiteDataReader reader = null;
            try
            {
                conn = SQLiteHelper.GetDBConnection();
                string sql = "select a.*,b.favicon from " + Name + " as a  left join  NaviStation as b  on a.IconID=b.ID   " + where + order + limit;
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                if (p != null)
                    cmd.Parameters.Add(p);
                reader = cmd.ExecuteReader();
            }
            catch (Exception e)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd);
            }
            return reader;

        }

        private void GetFieldsName()
        {
            Fields.Clear();
            Fields = SQLiteHelper.GetFieldsName(Name);
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns it typed as object, so callers
        /// cast it to Bookmark.
        /// </summary>
        public static object getInstanceSingle()
        {
            if (_Instance == null)
            {
                _Instance = new Bookmark();
            }
            return _Instance;
        }

        /// <summary>
        /// Writes every column, ID included, from the entity using the statement built for its ID,
        /// then caches the entity; no event is raised and failures are ignored.
        /// </summary>
        public void Update(object obj)
        {
            BookmarkEntity entity = (BookmarkEntity)obj;

            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                SQLiteConnection conn = SQLiteHelper.GetDBConnection();
                string sql = GetUpdateSqlByFieldsName(entity.ID);
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();
                mEntity = entity;

            }
            catch (Exception e)
            {

            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
        }

        /// <summary>
        /// Wraps the single ID for the array overload and discards its row count.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType, long ID)
        {
            long[] ids = new long[] { ID };
            Update(ColName, ColValue, dbType, ids);
        }

        /// <summary>
        /// Sets one column to the same value on every listed row. The column name is written into
        /// the SQL and also names the parameter: ColName Title and IDs {4,9} give 'update Bookmark
        /// set  Title=:Title where ID in(4,9)'. When rows changed, the cache is dropped and
        /// UpdateBookmarkEvent fires once with IDs[0]; an empty array changes nothing, so IDs[0] is
        /// never read.
        /// </summary>
        public int Update(string ColName, string ColValue, DbType dbType, long[] IDs)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection conn = null;
            int nReturn = 0;
            try
            {
                string where = " where ID in(" + string.Join(",", IDs) + ")";
                conn = SQLiteHelper.GetDBConnection();
                string sql = "update " + Name + " set  " + ColName + "=:" + ColName + where;
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                nReturn = cmd.ExecuteNonQuery();
                if (nReturn > 0)
                {
                    mEntity = null;
                    if (UpdateBookmarkEvent != null)
                        UpdateBookmarkEvent(IDs[0]);
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd);
            }
            return nReturn;

        }


        /// <summary>
        /// Fills the tree with folders only, keyed 'k' plus ID with the ID in Tag. Only the
        /// top-level node collection is searched for the parent key, so a folder is nested only
        /// when its parent is a root node; otherwise it becomes a root itself.
        /// </summary>
        public static void LoadBookMarkToTree(TreeView tvBookMark)
        {
            tvBookMark.Nodes.Clear();

            List<object> lst = ((Bookmark)Bookmark.getInstanceSingle()).GetFolders();
            foreach (BookmarkEntity entity in lst)
            {
                if (entity.IsFolder)
                {
                    TreeNode tn = tvBookMark.Nodes["k" + entity.FatherID.ToString()];
                    if (tn != null)
                    {
                        tn.Nodes.Add("k" + entity.ID.ToString(), entity.Title).Tag = entity.ID;
                    }
                    else
                    {
                        tvBookMark.Nodes.Add("k" + entity.ID.ToString(), entity.Title).Tag = entity.ID;
                    }
                }
            }
            lst.Clear();

            tvBookMark.ExpandAll();
        }

        /// <summary>
        /// Lists the bookmarks directly under FatherID, with the address as a sub-item. Icons are
        /// cached in the view's SmallImageList under 'k' plus IconID, so rows that share an icon
        /// decode it once; if decoding yields null, the key is still assigned and matches no image.
        /// </summary>
        public static void LoadBookMarkToLV(long FatherID, ListView lvBookMark)
        {
            lvBookMark.Items.Clear();
            ImageList imgList = lvBookMark.SmallImageList;

            List<object> lst = ((Bookmark)Bookmark.getInstanceSingle()).GetBookMarkByFather(FatherID);
            foreach (BookmarkEntity entity in lst)
            {
                ListViewItem lvItem = new ListViewItem(entity.Title);
                lvItem.SubItems.Add(entity.NetAddr);

                string key = "k" + entity.IconID.ToString();
                Image img = imgList.Images[key];
                if (img == null)
                {
                    img = MyCommon.BytesToImage(entity.FavIcon);
                    if (img != null)
                        imgList.Images.Add(key, img);
                }
                lvItem.ImageKey = key;
                lvItem.Tag = entity.ID;
                lvBookMark.Items.Add(lvItem);
            }
            lst.Clear();
        }

        /// <summary>
        /// Finds the top-level bar item named FOLDER whose Tag holds the given ID. Every FOLDER
        /// item visited must carry a boxed long Tag, because it is unboxed directly.
        /// </summary>
        static ButtonItem FatherInBar(Bar barBookMark, long FatherID)
        {
            string name = "FOLDER";

            foreach (BaseItem item in barBookMark.Items)
            {
                if (item.Name == name && FatherID == (long)item.Tag)
                {
                    return (ButtonItem)item;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the bar and popup menu in three passes. First a 1-by-36 spacer and a button for
        /// every folder with a FatherID of 0 or more go onto the bar. Then each bookmark becomes a
        /// button nested under its folder's bar button when that folder is on the bar, and a
        /// top-level button otherwise. Last, top-level FOLDER and BOOK_MARK items are cloned into
        /// the popup.
        /// </summary>
        public static void LoadBookmarkToBar(Bar barBookMark, ButtonItem menuBookMarkPopUp, EventHandler Handler = null, MouseEventHandler MouseUp = null)
        {
            List<ButtonItem> lstItem = new List<ButtonItem>();
            ButtonItem fatherItem = null;

            Bookmark bll = (Bookmark)Bookmark.getInstanceSingle();

            barBookMark.Items.Clear();
            menuBookMarkPopUp.SubItems.Clear();
            ButtonItem itemL = new ButtonItem();
            itemL.FixedSize = new System.Drawing.Size(1, 36);

            lstItem.Add(itemL);

            List<object> lst = bll.GetFolders();
            if (lst != null && lst.Count > 0)
            {

                lstItem[0] = itemL; 

                foreach (BookmarkEntity entity in lst)
                {
                    // Folders are all added flat at the top level, even nested ones, which lets
                    // FatherInBar find any of them by scanning barBookMark.Items alone.
                    if (entity.FatherID >= 0)
                    {
                        itemL = itemL = GetButtonItemByEntity(entity);
                        // Renamed from BOOK_MARK so that FatherInBar and the popup copy treat this
                        // button as a folder.
                        itemL.Name = "FOLDER";
                        itemL.Image = Resources.folder_open;
                        itemL.SubItemsExpandWidth = 28;
                        itemL.MouseUp += MouseUp;
                        lstItem.Add(itemL);

                    }
                }
                lst.Clear();
            }

            // Folders have to be on the bar before the bookmark pass, because FatherInBar searches
            // barBookMark.Items.
            barBookMark.Items.AddRange(lstItem.ToArray());
            lstItem.Clear();

            lst = bll.GetBookmarks();
            if (lst != null && lst.Count > 0)
            {
                foreach (BookmarkEntity entity in lst)
                {
                    // Bookmarks whose address contains this fixed site name are left out while
                    // GlobalConfig.isAuditing is set.
                    if (entity.NetAddr != null && entity.NetAddr.Contains("hao123.com") && GlobalConfig.isAuditing) continue;

                    itemL = GetButtonItemByEntity(entity);
                    itemL.Click += Handler;
                    itemL.MouseUp += MouseUp;
                    // Sets the image again unconditionally, whereas GetButtonItemByEntity skips
                    // this when FavIcon is null.
                    itemL.Image = FavIconHelper.BytesToImage(entity.FavIcon, 16, 16);

                    fatherItem = FatherInBar(barBookMark, entity.FatherID);
                    if (fatherItem != null)
                    {
                        fatherItem.SubItems.Add(itemL);
                    }
                    else
                    {
                        lstItem.Add(itemL);
                    }
                }
                lst.Clear();
                barBookMark.Items.AddRange(lstItem.ToArray());
                lstItem.Clear();
            }

            // Only the first copied item gets BeginGroup, marking where the bookmark entries start
            // within the popup.
            bool isBeginGroup = true;
            //从阑菜单中复制九宫格菜单 
            foreach (BaseItem item in barBookMark.Items)
            {
                if (item.Name == "FOLDER" || item.Name == "BOOK_MARK")
                {
                    ButtonItem itemClone = (ButtonItem)item.Clone();
                    if (isBeginGroup)
                        itemClone.BeginGroup = isBeginGroup;
                    isBeginGroup = false;
                    lstItem.Add(itemClone);
                }
            }

            menuBookMarkPopUp.SubItems.AddRange(lstItem.ToArray());
            // Makes the bar lay out the items it just received.
            barBookMark.RecalcSize();
        }

        /// <summary>
        /// Creates a bar button named BOOK_MARK with the row ID in Tag. Titles longer than 10
        /// characters are cut to 10 plus '...', so 'Weekly reports archive' becomes 'Weekly
        /// rep...', while the tooltip keeps the full title.
        /// </summary>
        public static ButtonItem GetButtonItemByEntity(BookmarkEntity bme)
        {
            ButtonItem itemL = new ButtonItem();
            itemL.Tag = bme.ID;
            itemL.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            itemL.Name = "BOOK_MARK";
            itemL.Text = bme.Title;
            if (itemL.Text.Length > 10)
            {
                itemL.Text = itemL.Text.Substring(0, 10) + "...";
            }
            itemL.Tooltip = bme.Title;
            if (bme.FavIcon != null)
            {
                itemL.Image = FavIconHelper.BytesToImage(bme.FavIcon, 16, 16);
            }
            return itemL;
        }

        /// <summary>
        /// Recursively fills in images from the list for an item and all its descendants, but only
        /// where an ImageIndex is set and no Image exists yet. Every sub-item must be a ButtonItem
        /// because of the cast.
        /// </summary>
        public static void SetMenuImage(ButtonItem item, ImageList ilBookMark)
        {
            if ((item.ImageIndex >= 0) && (item.Image == null))
            {
                item.Image = ilBookMark.Images[item.ImageIndex];
            }

            foreach (BaseItem bi in item.SubItems)
            {
                SetMenuImage((ButtonItem)bi, ilBookMark);
            }
        }
    }
}
