-- Tables and seed rows of the browser's SQLite databases. data/mkdb.py runs this at build time:
-- the main template (.\data\ferretdb.fb) gets everything above the "-- mini only" line, the mini
-- database (ferretdb_mini.fb) all of it. The DAO classes fill fields by reflection without
-- conversion, so the declared types give the field types: INTEGER long, INT int, BOOLEAN bool,
-- DATETIME DateTime, BLOB byte[], VARCHAR string, DOUBLE double.
CREATE TABLE Bookmark (ID INTEGER PRIMARY KEY AUTOINCREMENT, FatherID INTEGER DEFAULT 0, Guid VARCHAR(40),
  IsFolder BOOLEAN DEFAULT 0, Title VARCHAR, NetAddr VARCHAR, CreateTime DATETIME, IsHomePage BOOLEAN DEFAULT 0,
  ClickNum INTEGER DEFAULT 0, IconID INTEGER DEFAULT -1, IsSystem BOOLEAN DEFAULT 0, isUpload BOOLEAN DEFAULT 0);
CREATE TABLE History (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title VARCHAR, Guid VARCHAR(40), NetAddr VARCHAR NOT NULL,
  CreateTime DATETIME, FavIconKey VARCHAR, IconID INTEGER DEFAULT -1, isUpload BOOLEAN DEFAULT 0);
CREATE TABLE NaviStation (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title VARCHAR, NetAddr VARCHAR, domain VARCHAR,
  SortNo INTEGER DEFAULT 0, BlockID INT DEFAULT 0, TypeID INT DEFAULT 0, ICP VARCHAR, ICP_record VARCHAR,
  Visual BOOLEAN DEFAULT 1, Times INTEGER DEFAULT 0, CreateTime DATETIME, Infos VARCHAR, FavIcon BLOB,
  ErrorCode INT DEFAULT 0, Error VARCHAR);
CREATE TABLE SearchEngines (ID INTEGER PRIMARY KEY AUTOINCREMENT, title VARCHAR NOT NULL, netaddr VARCHAR NOT NULL,
  CreateTime DATETIME NOT NULL, IsDefault BOOLEAN NOT NULL DEFAULT 0, IconID INTEGER NOT NULL DEFAULT -1);
CREATE TABLE DownloadSetting (ID INTEGER PRIMARY KEY AUTOINCREMENT, DownloadTool VARCHAR NOT NULL DEFAULT '',
  DownloadToolName VARCHAR NOT NULL DEFAULT '', UseLastPath BOOLEAN NOT NULL DEFAULT 1, LastSavePath VARCHAR NOT NULL DEFAULT '',
  QuietTask BOOLEAN NOT NULL DEFAULT 0, AutoStartTask BOOLEAN NOT NULL DEFAULT 1, AutoOpenManager BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE MainWindow (ID INTEGER PRIMARY KEY AUTOINCREMENT, DefaultWidth INT, DefaultHeight INT, LocationX INT,
  LocationY INT, WindowState INT, IsFirst BOOLEAN, HomePage VARCHAR);
-- The CSP scores frmChafen (信奥查分) looks up; columns as LxModals' class csp.
CREATE TABLE csp (ID INTEGER PRIMARY KEY AUTOINCREMENT, ProvinceCode VARCHAR, Name VARCHAR, Code VARCHAR, GroupName VARCHAR,
  number INTEGER, transfer INTEGER, souvenir INTEGER, work INTEGER, Total INTEGER, Sort INTEGER, Grade INTEGER, Awards INTEGER);
-- KeyName is unique: GlobalConfig writes with "replace into".
CREATE TABLE GlobalConfig (KeyName VARCHAR PRIMARY KEY, KeyValue VARCHAR);

-- The download preferences live in row 1.
INSERT INTO DownloadSetting (ID) VALUES (1);
-- The bookmarks root: top-level folders and bookmarks have FatherID 0, the root itself -1.
INSERT INTO Bookmark (ID, FatherID, IsFolder, Title, CreateTime, IsSystem, isUpload)
  VALUES (0, -1, 1, '收藏夹', '2020-03-01 00:00:00', 1, 1);
INSERT INTO NaviStation (ID, Title, NetAddr, domain, SortNo, Times, CreateTime) VALUES
  (1, '百度', 'www.baidu.com', 'baidu.com', 1, 1009999, '2020-03-01 00:00:00'),
  (2, '必应', 'cn.bing.com', 'bing.com', 2, 1009998, '2020-03-01 00:00:00'),
  (3, '搜狗', 'www.sogou.com', 'sogou.com', 3, 1009997, '2020-03-01 00:00:00'),
  (4, '360搜索', 'www.so.com', 'so.com', 4, 1009996, '2020-03-01 00:00:00'),
  (5, '腾讯网', 'www.qq.com', 'qq.com', 5, 1009995, '2020-03-01 00:00:00'),
  (6, '淘宝网', 'www.taobao.com', 'taobao.com', 6, 1009994, '2020-03-01 00:00:00'),
  (7, '京东', 'www.jd.com', 'jd.com', 7, 1009993, '2020-03-01 00:00:00'),
  (8, '新浪网', 'www.sina.com.cn', 'sina.com.cn', 8, 1009992, '2020-03-01 00:00:00');
INSERT INTO SearchEngines (title, netaddr, CreateTime, IsDefault, IconID) VALUES
  ('百度', 'https://www.baidu.com/s?wd=', '2020-03-01 00:00:00', 1, 1),
  ('必应', 'https://cn.bing.com/search?q=', '2020-03-01 00:00:00', 0, 2),
  ('搜狗', 'https://www.sogou.com/web?query=', '2020-03-01 00:00:00', 0, 3),
  ('360搜索', 'https://www.so.com/s?q=', '2020-03-01 00:00:00', 0, 4);

-- mini only: the configuration keys. The shipped navigation sites are current, so the 2020 sort
-- number download (GlobalConfig.UpdateDataBaseBySql) has nothing to do. The main template keeps
-- its GlobalConfig empty, or GlobalConfig.InitMiniDb would copy it over these.
INSERT INTO GlobalConfig (KeyName, KeyValue) VALUES ('DataBaseVersion', '8.0.9.15');
