-- The module's database (SQLite). The program runs this script at start when the database file
-- is missing. Column types follow the Entity Framework mapping of the DAL services.

CREATE TABLE webinfo (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Title nvarchar(200) NOT NULL DEFAULT '',
    Status bit NOT NULL DEFAULT 0,
    CopyWebType int NOT NULL DEFAULT 0,
    CopyWebInfoId integer NOT NULL DEFAULT 0,
    Language int NOT NULL DEFAULT 0,
    ListSearchTranslate text NOT NULL DEFAULT '',
    ListButtonTranslate text NOT NULL DEFAULT '',
    ListGridTranslate text NOT NULL DEFAULT '',
    AlertTranslate text NOT NULL DEFAULT '',
    AddEditTranslate text NOT NULL DEFAULT ''
);

CREATE TABLE webformtype (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    WebInfoId integer NOT NULL REFERENCES webinfo(ID) ON DELETE CASCADE,
    Title nvarchar(200) NOT NULL DEFAULT '',
    Content text NOT NULL DEFAULT '',
    Status bit NOT NULL DEFAULT 0,
    Success nvarchar(200) NOT NULL DEFAULT '',
    Fail nvarchar(200) NOT NULL DEFAULT '',
    IsSendEmail bit NOT NULL DEFAULT 0,
    Email text NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT '',
    LastTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LastIp nvarchar(50) NOT NULL DEFAULT ''
);

CREATE TABLE webformparam (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    WebFormTypeId integer NOT NULL DEFAULT 0 REFERENCES webformtype(ID) ON DELETE CASCADE,
    Name nvarchar(100) NOT NULL DEFAULT '',
    Title nvarchar(100) NOT NULL DEFAULT '',
    DoNetControl int NOT NULL DEFAULT 0,
    Pid integer NOT NULL DEFAULT 0,
    Param nvarchar(200) NOT NULL DEFAULT '',
    OnShow nvarchar(500) NOT NULL DEFAULT '',
    IsDisabled bit NOT NULL DEFAULT 0,
    IsRequired bit NOT NULL DEFAULT 0,
    IsListShow bit NOT NULL DEFAULT 0,
    FormValidType int NOT NULL DEFAULT 0,
    MinLength nvarchar(100) NOT NULL DEFAULT '',
    MaxLength nvarchar(100) NOT NULL DEFAULT '',
    LengthError nvarchar(500) NOT NULL DEFAULT '',
    ValidList int DEFAULT 0,
    ValidError nvarchar(500) NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT ''
);

CREATE TABLE webformlog (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    WebFormTypeId integer NOT NULL DEFAULT 0 REFERENCES webformtype(ID) ON DELETE CASCADE,
    title nvarchar(200) NOT NULL DEFAULT '',
    comment text NOT NULL DEFAULT '',
    addTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    addIp nvarchar(50) NOT NULL DEFAULT '',
    yzCode nvarchar(10) NOT NULL DEFAULT '',
    text1 nvarchar(100) NOT NULL DEFAULT '',
    text2 nvarchar(100) NOT NULL DEFAULT '',
    text3 nvarchar(100) NOT NULL DEFAULT '',
    text4 nvarchar(100) NOT NULL DEFAULT '',
    text5 nvarchar(100) NOT NULL DEFAULT '',
    text6 nvarchar(100) NOT NULL DEFAULT '',
    text7 nvarchar(100) NOT NULL DEFAULT '',
    text8 nvarchar(100) NOT NULL DEFAULT '',
    text9 nvarchar(100) NOT NULL DEFAULT '',
    text10 nvarchar(100) NOT NULL DEFAULT '',
    longtext1 text NOT NULL DEFAULT '',
    longtext2 text NOT NULL DEFAULT '',
    bool1 bit NOT NULL DEFAULT 0,
    bool2 bit NOT NULL DEFAULT 0,
    long1 integer NOT NULL DEFAULT 0,
    long2 integer NOT NULL DEFAULT 0,
    long3 integer NOT NULL DEFAULT 0,
    long4 integer NOT NULL DEFAULT 0,
    long5 integer NOT NULL DEFAULT 0,
    decimal1 decimal(18,2) NOT NULL DEFAULT 0,
    decimal2 decimal(18,2) NOT NULL DEFAULT 0,
    decimal3 decimal(18,2) NOT NULL DEFAULT 0,
    decimal4 decimal(18,2) NOT NULL DEFAULT 0,
    decimal5 decimal(18,2) NOT NULL DEFAULT 0,
    IsView bit NOT NULL DEFAULT 0,
    SendEmailStatus int NOT NULL DEFAULT 2,
    EmailMsg text NOT NULL DEFAULT ''
);

CREATE TABLE permissionsmenu (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentId integer NOT NULL DEFAULT 0,
    LeftId integer NOT NULL DEFAULT 0,
    RightId integer NOT NULL DEFAULT 0,
    Title nvarchar(200) NOT NULL DEFAULT '',
    IconCode nvarchar(100) NOT NULL DEFAULT '',
    Url nvarchar(500) NOT NULL DEFAULT '',
    CheckKey nvarchar(200) NOT NULL DEFAULT '',
    IsOpenNew bit NOT NULL DEFAULT 0,
    Leveled int NOT NULL DEFAULT 0,
    PId integer NOT NULL DEFAULT 0,
    Count integer NOT NULL DEFAULT 0,
    Status bit NOT NULL DEFAULT 0,
    IsDisplay bit NOT NULL DEFAULT 0,
    IsVerify bit NOT NULL DEFAULT 0,
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT '',
    LastTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    LastIp nvarchar(50) NOT NULL DEFAULT '',
    WebInfoId integer NOT NULL DEFAULT 0 REFERENCES webinfo(ID) ON DELETE CASCADE,
    PermissionsList text NOT NULL DEFAULT ''
);

CREATE TABLE permissionslog (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    LogType nvarchar(200) NOT NULL DEFAULT '',
    LogValue int NOT NULL DEFAULT 0,
    AdminId integer NOT NULL DEFAULT 0,
    UserName nvarchar(100) NOT NULL DEFAULT '',
    Name nvarchar(100) NOT NULL DEFAULT '',
    Title text NOT NULL DEFAULT '',
    Data text NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
    AddIp nvarchar(50) NOT NULL DEFAULT ''
);

-- The seeded site: available, keeping its own data, with the form manager menu the per-form
-- entry menus hang under.
INSERT INTO webinfo (ID, Title, Status, CopyWebType, CopyWebInfoId, Language) VALUES (1, '默认站点', 1, 0, 1, 0);
INSERT INTO permissionsmenu (ID, Title, Url, CheckKey, Leveled, Status, IsDisplay, IsVerify, WebInfoId)
    VALUES (1, '表单管理', 'webform_manager/webformtypelist', 'webformmananger', 1, 1, 1, 1, 1);
