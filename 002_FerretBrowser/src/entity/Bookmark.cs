/*
 * Stores bookmarks and bookmark folders as rows of the SQLite table named by Name, and fills
 * WinForms tree and list views and a DotNetBar bar with them. One shared instance comes from
 * getInstanceSingle. Reads go through GetReader, which joins each row to NaviStation for its
 * favicon. GetEntityByReader then maps each column onto a BookmarkEntity field by reflection.
 * Writes build SQL text from the Fields column list or from a where clause and raise the static
 * Add, Delete and Update events on success. The last entity read or written is cached in mEntity,
 * and the column-wise update and the deletes clear that cache.
 */
using DevComponents.DotNetBar;
using FerretBrowser.Common;
using FerretBrowser.LxModals;
using FerretBrowser.MyHelper;
using FerretBrowser.Properties;
using Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FerretBrowser.entity
{
    /// <summary>
    /// Rows form a tree through FatherID. IsFolder tells folders from bookmarks, and the static
    /// loaders below rebuild UI controls from that tree.
    /// </summary>
    class Bookmark : IDBTable
    {
        /// <summary>
        /// The single cached entity that Get(ID) can return without a query. Only one instance
        /// exists through getInstanceSingle, so every caller shares this cache.
        /// </summary>
        BookmarkEntity mEntity;
        /// <summary>
        /// Typed as object, so callers of getInstanceSingle cast the result back to Bookmark.
        /// </summary>
        private static volatile object _Instance;
        private string mName = "Bookmark";
        /// <summary>
        /// Column names of the table, read from the database schema when the instance is built. The
        /// update SQL and the parameter binding both iterate this list, so it must match the table.
        /// </summary>
        private List<string> Fields;
        public delegate void CreateBookmarkDelegate(long[] Id);
        public delegate void DeleteBookmarkDelegate(long[] Id);
        public delegate void UpdateBookmarkDelegate(long Id);
        /// <summary>
        /// The events are static, so subscribers hear about changes made through any instance. Each
        /// handler receives the affected row IDs.
        /// </summary>
        public static event CreateBookmarkDelegate AddBookmarkEvent;
        public static event DeleteBookmarkDelegate DeleteBookmarkEvent;
        public static event UpdateBookmarkDelegate UpdateBookmarkEvent;

        #region constructor
        Bookmark()
        {
            // The column list is read once here. GetFieldsName can refresh it later if the table
            // schema changes.
            Fields = MyHelper.SQLiteHelper.GetFieldsName(Name);
        }
        ~Bookmark()
        {
            if (Fields != null)
            {
                Fields.Clear();
            }
        }
        #endregion

        #region 事件触发相关
        /// <summary>
        /// Lets other code raise the add event, for example after inserting rows without calling
        /// Add.
        /// </summary>
        public static void RaiseAddBookmarkEvent(long[] ids)
        {
            AddBookmarkEvent?.Invoke(ids);
        }
        public static void RaiseDeleteBookmarkEvent(long[] ids)
        {
            DeleteBookmarkEvent?.Invoke(ids);
        }
        #endregion

        #region IDBTable方法相关
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        private string GetInsertSqlByFieldsName()
        {
            // With Fields = [ID, Title], this builds " (ID,Title)" and " (:ID,:Title)", so each
            // value is bound to a parameter named after its column.
            string Cols = " (" + string.Join(",", Fields) + ")";
            string Params = " (:" + string.Join(",:", Fields) + ")";
            string Sql = "INSERT INTO " + Name + Cols + " VALUES " + Params;
            return Sql;
        }

        private string GetUpdateSqlByFieldsName(long ID)
        {
            // The ID is written straight into the SQL text. Only the column values go through
            // parameters.
            string where = " where ID=" + ID.ToString();
            string Cols = "";
            for (int i = 0; i < Fields.Count; i++)
            {
                Cols += Fields[i] + "=:" + Fields[i] + ",";
            }
            // Drops the trailing comma. With Fields = [ID, Title] and ID 5, the result is "update
            // Bookmark set  ID=:ID,Title=:Title where ID=5". Fields must not be empty, because a
            // zero-length Cols makes Substring(0, -1) throw.
            Cols = Cols.Substring(0, Cols.Length - 1);
            string Sql = "update " + Name + " set  " + Cols + where;
            return Sql;
        }
        private void SetParametersByEntity(SQLiteCommand cmd, BookmarkEntity entity)
        {
            // An update statement contains "ID=:ID" only when ID is one of the Fields. In that
            // case the ID parameter is bound as well. For any other statement the ID column is
            // left out.
            bool IsUpdate = cmd.CommandText.Contains("ID=:ID");
            Type type = typeof(BookmarkEntity);
            foreach (string field in Fields)
            {
                if (IsUpdate || !field.Equals("ID"))
                {
                    FieldInfo o = type.GetField(field);//使用反射获得FoxEntity所有字段集合
                    // Columns with no public field of the same name on BookmarkEntity are skipped.
                    // Their placeholders then get no parameter value.
                    if (o != null)
                    {
                        object value = o.GetValue(entity);
                        DbType dbtype = MyHelper.SQLiteHelper.GetDbType(o.FieldType);
                        // The column's DbType comes from the field's CLR type through
                        // SQLiteHelper.GetDbType.
                        cmd.Parameters.Add(field, dbtype).Value = value;
                    }
                }
            }
        }
        private void SetParametersByEntity_bak(SQLiteCommand cmd, BookmarkEntity entity)
        {
            // Unlike SetParametersByEntity, this version walks every public field of the entity
            // rather than the table's columns. It always omits ID.
            foreach (FieldInfo o in typeof(BookmarkEntity).GetFields())//使用反射获得FoxEntity所有字段集合
            {
                string name = o.Name;
                if (name != "ID")
                {
                    object value = o.GetValue(entity);     //获得上面字段的值
                    DbType dbtype = MyHelper.SQLiteHelper.GetDbType(o.FieldType);
                    cmd.Parameters.Add(name, dbtype).Value = value;
                }
            }
        }
        private BookmarkEntity GetEntityByReader(SQLiteDataReader reader)
        {
            BookmarkEntity entity = new BookmarkEntity();
            Type type = typeof(BookmarkEntity);
            // Columns are matched to fields by exact name, because Type.GetField with default
            // binding is case-sensitive and finds public fields only. A NULL column leaves the
            // field at its default value.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string FieldName = reader.GetName(i);
                FieldInfo o = type.GetField(FieldName);//使用反射获得FoxEntity所有字段集合
                if (o != null && !(reader[FieldName] is DBNull))
                {
                    o.SetValue(entity, reader[FieldName]);
                }
            }
            return entity;
        }
        public object GetEntity()
        {
            return mEntity;
        }
        /// <summary>
        /// Before saving, this assigns a new 32-hex-digit Guid (format "N") and the current local
        /// time. The ID returned by SQLiteHelper.AddEntity is written back into the caller's
        /// entity. It starts at -1.
        /// </summary>
        public long Add(object obj)
        {
            long ID = -1;
            BookmarkEntity entity = (BookmarkEntity)obj;
            entity.Guid = Guid.NewGuid().ToString("N");
            entity.CreateTime = DateTime.Now;
            ID = SQLiteHelper.AddEntity<BookmarkEntity>(entity, null, true);
            entity.ID = ID;
            // The add event fires only for a non-negative ID, so a failed insert notifies nobody.
            if (ID >= 0)
            {
                long[] Ids = new long[] { ID };
                AddBookmarkEvent?.Invoke(Ids);
            }
            return ID;
        }
        public void Clear()//清空表，保留表结构
        {
            // " where 1=1" matches every row. The table is emptied, and the delete event carries
            // every removed ID.
            string where = " where 1=1";
            Delete(where);
        }
        public int Delete(long id)
        {
            // Only this single-ID overload, DeleteTree and DeleteByUrl pass through it, and those
            // tell the sync layer before the local rows go. The array overloads delete without
            // notifying sync.
            SyncData.BookmarkSync.DeleteBookmark(SyncData.BookmarkOperator.Get(new long[] { id }));
            string where = " where ID=" + id.ToString();
            return Delete(where);
        }
        public int Delete(long[] IDs)
        {
            string where = " where ID in(" + string.Join(",", IDs) + ")";
            return Delete(where);
        }
        public int Delete(Object[] IDs)
        {
            string where = " where ID in(" + string.Join(",", IDs) + ")";
            return Delete(where);
        }
        /// <summary>
        /// Deletes a level at a time. Given folder 3 with children 7 and 8, where 8 holds 12, the
        /// first call collects [7,8] and deletes 3. The recursion then deletes 7 and 8, collecting
        /// [12], and a last call deletes 12 and finds no children, which ends the recursion.
        /// </summary>
        public void DeleteTree(long[] Ids)
        {
            SyncData.BookmarkSync.DeleteBookmark(SyncData.BookmarkOperator.Get(Ids));
            List<long> ids1 = new List<long>();
            string where = " where  FatherID in(" + string.Join(",", Ids) + ")";
            // Children are collected before Delete(Ids) runs, because once the parent rows are
            // gone their IDs are still needed to find the next level.
            foreach (BookmarkEntity entity in GetAll(where))
            {
                ids1.Add(entity.ID);
            }
            Delete(Ids);
            if (ids1.Count > 0)
            {
                DeleteTree(ids1.ToArray());
            }
        }
        public void DeleteByUrl(string url)
        {
            // GetId returns -1 when no address matches, so nothing is deleted in that case.
            long Id = GetId(url);
            if (Id >= 0)
            {
                Delete(Id);
            }
        }

        public int Delete(string @where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string sql = null;
            int recordsAffected = 0;
            try
            {
                // IDs are read before the delete, because the event needs the IDs of rows that
                // will no longer exist. The where clause must use unaliased column names, since
                // GetIds queries the table without the alias a.
                long[] Ids = GetIds(where);
                SQLiteConnection conn = SQLiteHelper.GetDBConnection(false);
                cmd = conn.CreateCommand();
                sql = "delete from " + Name + where;
                cmd.CommandText = sql;
                recordsAffected = cmd.ExecuteNonQuery();
                // The cache is cleared and the event raised only when at least one row went. An
                // exception leaves recordsAffected at 0.
                if (recordsAffected > 0)
                {
                    mEntity = null;
                    DeleteBookmarkEvent?.Invoke(Ids);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
            return recordsAffected;
        }
        public long[] GetIds(string @where)
        {
            List<long> Ids = new List<long>();
            // An empty array comes back when the reader is null. The Guid column is selected but
            // not read.
            SQLiteDataReader reader = SQLiteHelper.GetReader("select ID,Guid from " + Name + @where, null);
            if (reader != null)
            {
                while (reader.Read())
                {
                    Ids.Add((long)reader["ID"]);
                }
                reader.Close();
            }
            return Ids.ToArray();
        }
        public bool IsExist(string NetAddr)
        {
            return GetId(NetAddr) >= 0;
        }
        public long GetId(string NetAddr)
        {
            using (LxDbContext db = new LxDbContext())
            {
                // The address is trimmed, then compared without regard to case through the
                // LxDbContext set rather than raw SQL. The first match supplies the ID, or -1 when
                // nothing matches.
                FerretBrowser.LxModals.Bookmark bookmark = db.Bookmark.Where(item => item.NetAddr.Equals(NetAddr.Trim(), StringComparison.OrdinalIgnoreCase)).FirstOrDefault<FerretBrowser.LxModals.Bookmark>();
                return bookmark != null ? bookmark.ID : -1;
            }
        }
        public BookmarkEntity GetFolder(long FatherID, string Title)
        {
            // Passing no address sends the lookup down the Title branch, so it finds only rows
            // with IsFolder=1.
            return GetEntity(FatherID, null, Title);
        }
        //根据FatherID和NetAddr/Title获取单个实体对象
        public BookmarkEntity GetEntity(long FatherID, string NetAddr = null, string Title = null)
        {
            SQLiteParameter param = null;
            // The caller receives only the first matching row.
            string limit = " limit 1 ";
            string where = " where a.FatherID=" + FatherID.ToString() + " ";
            // A valid address takes precedence: when both NetAddr and Title are given, Title is
            // ignored.
            if (NetAddr.CheckIfValid())
            {
                where = " where a.FatherID=" + FatherID.ToString() + "  and a.NetAddr=:NetAddr ";
                param = new SQLiteParameter("NetAddr", DbType.AnsiString);
                param.Value = NetAddr.Trim();
            }
            else if (Title.CheckIfValid())
            {
                where = " where a.FatherID=" + FatherID.ToString() + " and a.IsFolder=1 and a.Title=:Title ";
                param = new SQLiteParameter("Title", DbType.AnsiString);
                param.Value = Title.Trim();
            }
            else
            {
                where = " 2=1 ";
            }
            return GetEntity(where, null, limit, param);
        }

        private BookmarkEntity GetEntity(string where, string order, string limit, SQLiteParameter p)
        {
            BookmarkEntity entity = null;
            SQLiteDataReader reader = null;
            try
            {
                // The read row is also stored in mEntity, so a following Get(ID) for the same ID
                // is answered from the cache.
                reader = GetReader(where, order, limit, p);
                if (reader != null && reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    mEntity = entity;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return entity;
        }
        public object Get(long ID)
        {
            // When no row has this ID, the method returns null, and mEntity keeps its previous
            // value.
            string where = " where a.ID=" + ID.ToString() + " ";
            BookmarkEntity entity = null;
            SQLiteDataReader reader = null;
            // This returns the cached instance without reading the row again. The column-wise
            // Update and the deletes clear mEntity.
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
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, null, reader);
            }
            return entity;
        }

        #region 列表返回相关
        public List<T> GetAll<T>()
        {
            List<T> list = new List<T>();
            return list;
        }
        public List<object> GetAll()
        {
            return GetAll(null);
        }
        #endregion
        public List<object> GetAll(string @where = null)
        {
            // With no filter, every row is returned, newest CreateTime first.
            @where = @where.CheckIfValid() ? @where : " where 1=1 ";
            string order = "  order by a.Createtime desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> allstation = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return allstation;
        }
        public List<object> GetBookMarkByFather(object FatherID, bool sortByCreatetime = true)
        {
            SQLiteParameter p = null;
            // IsFolder=0 limits the result to bookmarks, so subfolders of FatherID are not
            // included.
            string where = " where a.IsFolder=0 and a.FatherID=" + (FatherID?.ToString()) + " ";
            string order = null;
            if (sortByCreatetime)
            {
                order = "  order by  " + "a.Createtime" + " desc  ";
            }
            else
            {
                // Sorting by title uses a collation named PinYin, which SQLite does not define
                // itself. It has to exist on the connection for this query to run.
                order = "  order by  " + " a.Title " + " COLLATE PinYin " + " desc  ";
            }
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, p);
            List<object> allstation = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return allstation;
        }
        public List<object> GetChildrenByFather(object FatherID, bool sortByCreatetime = true, string searchTitle = null)
        {
            SQLiteParameter p = null;
            string where = " where  a.FatherID=" + (FatherID?.ToString()) + " ";
            // The title filter is a substring test with instr, which is case-sensitive. The value
            // is bound to the positional ? placeholder, so the parameter's name does not affect
            // matching.
            if (searchTitle.CheckIfValid())
            {
                where += " and  instr(a.Title,?)>0 ";
                p = new SQLiteParameter("Title", DbType.AnsiString);
                p.Value = searchTitle?.Trim();
            }
            string order = null;
            if (sortByCreatetime)
            {
                // IsFolder desc puts folders ahead of bookmarks within each sort.
                order = "  order by  a.IsFolder desc," + "a.Createtime" + " desc  ";
            }
            else
            {
                order = "  order by  a.IsFolder desc," + " a.Title " + "COLLATE PinYin " + " desc  ";
            }
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, p);
            List<object> allstation = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return allstation;
        }
        public List<object> GetFolders()
        {
            string where = " where a.IsFolder=1 ";
            // Folders come out grouped by FatherID in ascending order. The tree and bar loaders
            // can attach a folder only to a parent that was placed earlier in this order.
            string order = "  order by a.FatherID ASC,a.Createtime desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> allstation = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return allstation;
        }
        public List<object> GetBookmarks()
        {
            string where = " where a.IsFolder=0 ";
            string order = "  order by a.Createtime desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> allstation = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return allstation;
        }
        private List<object> GetList(SQLiteDataReader reader)
        {
            List<object> allstation = null;
            BookmarkEntity NaviEntity = null;
            // A null reader gives a null list rather than an empty one.
            if (reader != null)
            {
                allstation = new List<object>();
                while (reader.Read())
                {
                    NaviEntity = GetEntityByReader(reader);
                    allstation.Add(NaviEntity);
                }
            }
            return allstation;
        }
        private SQLiteDataReader GetReader(string @where, string order, string limit, SQLiteParameter p)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection conn = null;
            SQLiteDataReader reader = null;
            try
            {
                conn = SQLiteHelper.GetDBConnection(false);
                // The where, order and limit parts are concatenated with no separators, so each
                // must carry its own leading space and keyword. The left join keeps bookmarks
                // whose IconID matches no NaviStation row; their favicon is NULL.
                string sql = "select a.*,b.favicon from " + Name + " as a  left join  NaviStation as b  on a.IconID=b.ID   " + where + order + limit;
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                if (p != null)
                {
                    cmd.Parameters.Add(p);
                }
                reader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The command is released here, but the reader stays open for the caller. Each
                // caller closes the reader after reading it. On an exception the method returns
                // null.
                MyCommon.FreeDbMem(null, cmd, null);
            }
            return reader;
        }
        private void GetFieldsName()
        {
            Fields.Clear();
            Fields = MyHelper.SQLiteHelper.GetFieldsName(Name);
        }
        public static object getInstanceSingle()
        {
            // Creates the instance on first use and returns the same object afterwards.
            if (_Instance == null)
            {
                _Instance = new Bookmark();
            }
            return _Instance;
        }
        public void Update(object obj)
        {
            BookmarkEntity entity = (BookmarkEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string sql = null;
            try
            {
                SQLiteConnection conn = SQLiteHelper.GetDBConnection(false);
                // Every column in Fields is rewritten from the entity, keyed by entity.ID.
                sql = GetUpdateSqlByFieldsName(entity.ID);
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                int recordsAffected = cmd.ExecuteNonQuery();
                // Caching the written entity lets Get(ID) return it at once. This overload raises
                // no update event.
                mEntity = entity;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
        }
        public void Update(string ColName, string ColValue, DbType dbType, long ID)
        {
            long[] Ids = new long[] { ID };
            Update(ColName, ColValue, dbType, Ids);
        }
        public int Update(string ColName, string ColValue, DbType dbType, long[] IDs)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection conn = null;
            int recordsAffected = 0;
            try
            {
                string where = " where ID in(" + string.Join(",", IDs) + ")";
                conn = SQLiteHelper.GetDBConnection(false);
                // ColName goes straight into the SQL text, both as the column and as the parameter
                // name. It must therefore be a real column name.
                string sql = "update " + Name + " set  " + ColName + "=:" + ColName + where;
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                recordsAffected = cmd.ExecuteNonQuery();
                if (recordsAffected > 0)
                {
                    mEntity = null;
                    // Subscribers hear only the first ID even when several rows changed.
                    UpdateBookmarkEvent?.Invoke(IDs[0]);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, null);
            }
            return recordsAffected;
        }
        #endregion

        #region static
        public static void LoadBookMarkToTree(TreeView tvBookMark, long folderId = -1)
        {
            // -1 means a full rebuild: the tree is cleared and all folders are loaded. Any other
            // value appends that folder's bookmarks under the existing nodes.
            if (folderId == -1)
            {
                tvBookMark.Nodes.Clear();
            }
            Bookmark bookmark = (Bookmark)Bookmark.getInstanceSingle();
            List<object> list;
            if (folderId == -1)
            {
                list = bookmark.GetFolders();
            }
            else
            {
                list = bookmark.GetBookMarkByFather(folderId, true);
            }
            TreeNode node = null;
            foreach (BookmarkEntity entity in list)
            {
                // Node keys are "k" plus the row ID. The search is recursive, so a row attaches to
                // its parent at any depth. When no parent node exists yet, the row becomes a
                // top-level node.
                node = tvBookMark.Nodes.Find("k" + entity.FatherID.ToString(), true).FirstOrDefault();
                TreeNode node1 = null;
                if (node != null)
                {
                    node1 = node.Nodes.Add("k" + entity.ID.ToString(), entity.Title);
                }
                else
                {
                    node1 = tvBookMark.Nodes.Add("k" + entity.ID.ToString(), entity.Title);
                }
                node1.Tag = entity.ID;
                // Folders use the tree's own image keys. Bookmarks get a key derived from their
                // icon through GetImageKey.
                node1.ImageKey = entity.IsFolder ? tvBookMark.ImageKey : GetImageKey(entity, tvBookMark.ImageList);
                node1.SelectedImageKey = entity.IsFolder ? tvBookMark.SelectedImageKey : GetImageKey(entity, tvBookMark.ImageList);
            }
            list.Clear();
            if (folderId == -1 && tvBookMark.Nodes.Count > 0)
            {
                tvBookMark.Nodes[0].Expand();
            }

        }
        public static void LoadBookMarkToLV(long FatherID, ListView lvBookMark)
        {
            lvBookMark.Items.Clear();
            List<object> list;
            // Only bookmarks directly under FatherID are listed, newest first. Subfolders do not
            // appear.
            list = ((Bookmark)Bookmark.getInstanceSingle()).GetBookMarkByFather(FatherID, true);
            foreach (BookmarkEntity entity in list)
            {
                ListViewItem lvi = new ListViewItem(entity.Title);
                lvi.SubItems.Add(entity.NetAddr);
                lvi.ImageKey = GetImageKey(entity, lvBookMark.SmallImageList);
                lvi.Tag = entity.ID;
                lvBookMark.Items.Add(lvi);
            }
            list.Clear();
        }
        private static string GetImageKey(BookmarkEntity bme, ImageList ilBM)
        {
            // The key depends on IconID alone, so every bookmark sharing an icon reuses one
            // ImageList entry. The image is decoded only the first time a key is seen.
            string ImageKey = "k" + bme.IconID.ToString();
            Image image = ilBM.Images[ImageKey];
            if (image == null)
            {
                byte[] bmIcon = bme.FavIcon;
                image = bmIcon?.BytesToImage();
                if (image == null)
                {
                    // Used when the entity has no favicon bytes or the bytes do not convert to an
                    // image.
                    image = Resources.DefaultFavIcon;
                }
                ilBM.Images.Add(ImageKey, image);
            }
            return ImageKey;
        }
        private static ButtonItem FatherInBar(List<ButtonItem> list, long FatherID)
        {
            // Tag must hold a boxed long, as set by GetButtonItemByEntity, for this cast to
            // succeed.
            return list.Find(it => { return it.Tag != null && (long)it.Tag == FatherID; });
        }
        public static void LoadBookmarkToBar(Bar barBookMark, ButtonItem menuBookMarkPopUp, EventHandler Handler = null, MouseEventHandler MouseUp = null)
        {
            // menus collects every folder button so that later folders and bookmarks can look up
            // their parent by Tag. Its first entry is a 1x36 spacer with no Tag, so lookups never
            // match it.
            List<ButtonItem> menus = new List<ButtonItem>();
            ButtonItem item;
            Bookmark bookmark = (Bookmark)Bookmark.getInstanceSingle();
            barBookMark.Items.Clear();
            menuBookMarkPopUp.SubItems.Clear();
            item = new ButtonItem();
            item.FixedSize = new System.Drawing.Size(1, 36);
            menus.Add(item);
            List<object> folders = bookmark.GetFolders();
            if (folders != null && folders.Count > 0)
            {
                menus[0] = item;
                foreach (object bme_ in folders)
                {
                    BookmarkEntity bme = (BookmarkEntity)bme_;
                    // Only folders with a non-negative FatherID are placed. Each folder is nested
                    // under its parent only when the parent was built earlier in GetFolders'
                    // order.
                    if (bme.FatherID >= 0)
                    {
                        item = GetButtonItemByEntity(bme);
                        // Overrides the BOOK_MARK name with "I" plus the parent ID. A folder whose
                        // parent is 0 is named "I0", which the next step uses to pick the
                        // top-level folders.
                        item.Name = string.Format("I{0}", bme.FatherID);
                        item.Image = Resources.folder_open32;
                        item.SubItemsExpandWidth = 28;
                        item.MouseUp += MouseUp;
                        ButtonItem father = menus.Find(it => { return it.Tag != null && (long)it.Tag == bme.FatherID; });
                        if (father != null)
                        {
                            father.SubItems.Add(item);
                        }
                        menus.Add(item);
                    }
                }
                folders.Clear();
            }
            // The result of ToList is a list, possibly empty, of the folder buttons that sit
            // directly on the bar.
            var menufolder = menus.Where(it => { return it.Name == "I0"; }).ToList();
            if (menufolder == null)
            {
                menufolder = new List<ButtonItem>();
            }
            //menus即为收藏栏的项目集
            //下面将一般项目加入收藏栏List。收藏栏根目录同时也添加进去
            //创建一个用于显示收藏夹的根目录Folder_Open.png
            //用于每个项目弹出菜单，它也是item目录项，也采用固定大小风格
            item = new ButtonItem();
            // A second spacer, this time showing the folder icon, is placed first on the bar.
            item.FixedSize = new System.Drawing.Size(1, 36);
            item.Image = Resources.folder_open32;
            menufolder.Insert(0, item);
            List<object> bookmarks = bookmark.GetBookmarks();
            if (bookmarks != null && bookmarks.Count > 0)
            {
                NaviStation station = new NaviStation();
                foreach (object bme_ in bookmarks)
                {
                    // During auditing mode, bookmarks whose address contains one particular host
                    // are left off the bar.
                    BookmarkEntity bme = (BookmarkEntity)bme_;
                    //兼容审核版收藏夹的删除
                    if (bme.NetAddr != null && bme.NetAddr.Contains("hao123.com") && GlobalConfig.isAuditing)
                    {
                        continue;
                    }
                    item = GetButtonItemByEntity(bme);
                    item.Click += Handler;
                    item.MouseUp += MouseUp;
                    item.Image = bme.FavIcon?.BytesToImage(16, 16);
                    // A bookmark goes into its folder's submenu when that folder was built.
                    // Otherwise it sits directly on the bar.
                    ButtonItem father = menus.Find(it => { return it.Tag != null && (long)it.Tag == bme.FatherID; });
                    if (father != null)
                    {
                        father.SubItems.Add(item);
                    }
                    else
                    {
                        menufolder.Add(item);
                    }
                }
                bookmarks.Clear();
            }
            //添加到顶部显示窗口
            barBookMark.Items.AddRange(menufolder.ToArray());
            // Both lists are emptied after their items are on the bar. menus is then reused to
            // collect the popup entries.
            menus.Clear();
            menufolder.Clear();
            //顶部菜单项,菜单项提示的文字不包含前面代表IE收藏栏的图片
            bool first = true;
            foreach (BaseItem item_ in barBookMark.Items)
            {
                // Only items named FOLDER or BOOK_MARK are cloned into the popup menu. Folder
                // buttons carry their "I"-prefixed name instead, and the spacers have no such
                // name. The first clone starts a new group.
                if (item_.Name == "FOLDER" || item_.Name == "BOOK_MARK")
                {
                    var item1 = (ButtonItem)item_.Clone();
                    if (first)
                    {
                        item1.BeginGroup = true;
                        first = false;
                    }
                    menus.Add(item1);
                }
            }
            menuBookMarkPopUp.SubItems.AddRange(menus.ToArray());
            barBookMark.RecalcSize();
        }
        public static DevComponents.DotNetBar.ButtonItem GetButtonItemByEntity(BookmarkEntity bme)
        {
            DevComponents.DotNetBar.ButtonItem item = new DevComponents.DotNetBar.ButtonItem();
            item.Tag = bme.ID;
            item.ButtonStyle = eButtonStyle.ImageAndText;
            item.Name = "BOOK_MARK";
            item.Text = bme.Title;
            // Long titles are shortened for display. A 14-character title shows its first 10
            // characters plus "...", while the tooltip keeps the full title.
            if (item.Text.Length > 10)
            {
                item.Text = item.Text.Substring(0, 10) + "...";
            }
            item.Tooltip = bme.Title;

            if (bme.FavIcon != null)
            {
                item.Image = bme.FavIcon.BytesToImage(16, 16);
            }
            return item;
        }
        public static void SetMenuImage(DevComponents.DotNetBar.ButtonItem item, ImageList ilBookMark)
        {
            // Fills in an image from the ImageList only when the item has an index and no image of
            // its own. The recursion then does the same for every submenu level. Sub-items must be
            // ButtonItem, or the foreach cast fails.
            if (item.ImageIndex >= 0 && item.Image == null)
            {
                item.Image = ilBookMark.Images[item.ImageIndex];
            }
            foreach (DevComponents.DotNetBar.ButtonItem item_ in item.SubItems)
            {
                SetMenuImage(item_, ilBookMark);
            }
        }
        #endregion
    }
}
