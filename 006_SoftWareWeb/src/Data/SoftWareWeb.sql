-- Schema of SoftWareWebContext and ApplicationDbContext (both map these tables) for SQLite, and the
-- rows the site starts with. Run once by MySqlInitializer on a database without the AppInfo table.
CREATE TABLE "AppInfo" ("Guid" nvarchar(32) NOT NULL PRIMARY KEY, "id" int NOT NULL DEFAULT 0, "name" nvarchar,
  "logo" nvarchar, "short_description" nvarchar, "poll" float NOT NULL DEFAULT 0, "size" nvarchar(16),
  "soft_download" nvarchar, "safe_download" nvarchar, "AppSize" integer NOT NULL DEFAULT 0, "Corp" nvarchar,
  "No" int NOT NULL DEFAULT 0, "DownloadTimes" int NOT NULL DEFAULT 0, "Platform" int NOT NULL DEFAULT 0,
  "sid" int NOT NULL DEFAULT 0, "isRecentUpdate" bit NOT NULL DEFAULT 0, "cid" int NOT NULL DEFAULT 0,
  "ctagid" int NOT NULL DEFAULT 0, "SoftType" int NOT NULL DEFAULT 0, "SoftTypeName" nvarchar,
  "UpdateTime" datetime NOT NULL, "CreateTime" datetime NOT NULL, "sortNo" int NOT NULL DEFAULT 0,
  "version" nvarchar, "SavePath" nvarchar, "DownFinished" bit NOT NULL DEFAULT 0);
CREATE TABLE "Categoryinfo" ("cid" nvarchar(32) NOT NULL PRIMARY KEY, "faid1" nvarchar, "faid2" nvarchar,
  "faid3" nvarchar, "faid4" nvarchar, "faid5" nvarchar, "name" nvarchar, "cname" nvarchar, "icon" nvarchar, "desc" nvarchar);
CREATE TABLE "SoftWare" ("Guid" nvarchar(32) NOT NULL PRIMARY KEY, "SoftType" int NOT NULL DEFAULT 0, "SoftTypeName" nvarchar,
  "UpdateTime" datetime NOT NULL, "CreateTime" datetime NOT NULL, "Icon" blob, "Name" nvarchar, "Score" int NOT NULL DEFAULT 0,
  "Desc" nvarchar, "AppSize" int NOT NULL DEFAULT 0, "Corp" nvarchar, "No" int NOT NULL DEFAULT 0,
  "DownloadTimes" int NOT NULL DEFAULT 0, "Platform" int NOT NULL DEFAULT 0, "sid" int NOT NULL DEFAULT 0);
CREATE TABLE "Logo" ("id" integer NOT NULL PRIMARY KEY, "soft_id" integer NOT NULL, "logo32" nvarchar, "logo48" nvarchar,
  "logo72" nvarchar, "logo48_trans" nvarchar);
CREATE TABLE "TheDefault" ("id" integer NOT NULL PRIMARY KEY, "soft_id" integer NOT NULL, "args" nvarchar, "name" nvarchar,
  "durl" nvarchar, "p2p" nvarchar, "md5" nvarchar, "tips" nvarchar, "size" integer NOT NULL DEFAULT 0);
CREATE TABLE "Down" ("id" integer NOT NULL PRIMARY KEY, "soft_id" integer NOT NULL, "Default_id" integer REFERENCES "TheDefault"("id"));
CREATE TABLE "Default_edition" ("id" integer NOT NULL PRIMARY KEY, "soft_id" integer NOT NULL, "edition_id" integer NOT NULL DEFAULT 0,
  "name" nvarchar, "version" nvarchar, "stable" int NOT NULL DEFAULT 0, "important" int NOT NULL DEFAULT 0,
  "language" int NOT NULL DEFAULT 0, "pubtime" int NOT NULL DEFAULT 0, "simple_brief" nvarchar, "brief" nvarchar,
  "update_rate" int NOT NULL DEFAULT 0, "snap_url" nvarchar, "cleanse_status" int NOT NULL DEFAULT 0,
  "down_id" integer REFERENCES "Down"("id"));
CREATE TABLE "Edition_info" ("id" integer NOT NULL PRIMARY KEY AUTOINCREMENT, "soft_id" integer NOT NULL,
  "Default_edition_id" integer REFERENCES "Default_edition"("id"));
CREATE TABLE "AppInfoDetail" ("Guid" nvarchar(32) NOT NULL PRIMARY KEY, "soft_id" integer NOT NULL, "ts" int NOT NULL DEFAULT 0,
  "name" nvarchar, "status" int NOT NULL DEFAULT 0, "bname" nvarchar, "corp" nvarchar, "brief" nvarchar, "desc" nvarchar,
  "upgrade_flag" int NOT NULL DEFAULT 0, "related_search_switch" int NOT NULL DEFAULT 0, "related_search_terms_output" nvarchar,
  "version" nvarchar, "edition_info_id" integer REFERENCES "Edition_info"("id"), "logo_id" integer REFERENCES "Logo"("id"));

INSERT INTO "Categoryinfo" ("cid", "faid1", "name", "cname", "icon") VALUES
  ('11', NULL, '聊天工具', 'liaotian', 'liaotianruanjian'),
  ('12', NULL, '视频软件', 'shipin', 'shipinruanjian'),
  ('1101', '11', '即时通讯', NULL, NULL),
  ('1201', '12', '播放器', NULL, NULL);
INSERT INTO "AppInfo" ("Guid", "id", "name", "logo", "short_description", "poll", "size", "soft_download", "AppSize",
  "Corp", "isRecentUpdate", "cid", "ctagid", "UpdateTime", "CreateTime", "sortNo", "version") VALUES
  ('2c7ed203e8d64b92906104e1be0c9370', 1001, '飞聊', '/soft_files/blank.png', '轻量的即时通讯工具', 8.6, '12 MB',
   'https://dl.example.com/feiliao_setup.exe', 12582912, 'Feiliao', 1, 11, 1101, '2024-05-02 10:00:00', '2024-01-01 00:00:00', 1, '3.2.0'),
  ('7d1c3a0b5e2f4c6a9b8d0e1f2a3b4c5d', 1002, 'TalkBox', '/soft_files/blank.png', 'Group chat and calls', 8.9, NULL,
   'https://dl.example.com/talkbox.exe', 31457280, 'TalkBox Ltd', 0, 11, 1101, '2024-04-20 09:00:00', '2024-01-01 00:00:00', 3, '1.4'),
  ('9a8b7c6d5e4f40312a1b2c3d4e5f6a7b', 2001, '影音播放器', '/soft_files/blank.png', '本地视频播放', 9.1, '25 MB',
   'https://dl.example.com/player.exe', 26214400, 'Player Inc', 1, 12, 1201, '2024-05-01 08:00:00', '2024-01-01 00:00:00', 2, '5.0.1'),
  ('0f1e2d3c4b5a46978877665544332211', 2002, 'ClipView', '/soft_files/blank.png', 'Short video viewer', 6.5, '8 MB',
   'https://dl.example.com/clipview.exe', 8388608, 'ClipView', 0, 12, 1201, '2024-03-15 12:00:00', '2024-01-01 00:00:00', 0, '0.9');
INSERT INTO "Logo" ("id", "soft_id", "logo32", "logo48", "logo72") VALUES
  (1001, 1001, '/soft_files/blank.png', '/soft_files/blank.png', '/soft_files/blank.png');
INSERT INTO "TheDefault" ("id", "soft_id", "name", "durl", "p2p", "size") VALUES
  (1001, 1001, 'feiliao_setup.exe', 'https://dl.example.com/feiliao_setup.exe', 'https://dl.example.com/feiliao_setup.exe', 12582912);
INSERT INTO "Default_edition" ("id", "soft_id", "edition_id", "name", "version", "stable", "simple_brief", "brief") VALUES
  (1001, 1001, 1, '飞聊', '3.2.0', 1, '修复消息同步', '3.2.0 修复消息同步问题，改进群聊。');
INSERT INTO "AppInfoDetail" ("Guid", "soft_id", "name", "bname", "corp", "brief", "desc", "version") VALUES
  ('5b6c7d8e9f0a41b2c3d4e5f6a7b8c9d0', 1001, '飞聊', '飞聊', 'Feiliao', '轻量的即时通讯工具', '支持单聊、群聊和文件传输。', '3.2.0');
INSERT INTO "SoftWare" ("Guid", "SoftTypeName", "UpdateTime", "CreateTime", "Name", "Score", "Desc", "AppSize", "Corp") VALUES
  ('e3b0c44298fc4c149afbf4c8996fb924', 'Win10', '2024-05-02 10:00:00', '2024-01-01 00:00:00', '飞聊', 9, '即时通讯工具', 12582912, 'Feiliao');
