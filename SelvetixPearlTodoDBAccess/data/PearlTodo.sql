-- Schema and starting rows of data/PearlTodo.db; the build runs this script through sqlite3.
-- Times are UTC ISO text, and "no date" is '0001-01-01T00:00:00'.
CREATE TABLE tbEvent (
    UId TEXT NOT NULL,
    RId TEXT NOT NULL DEFAULT '',
    Summary TEXT,
    Description TEXT,
    ExDate TEXT,
    RRule TEXT NOT NULL DEFAULT '',
    DTStart DATETIME,
    DTEnd DATETIME,
    Completed DATETIME,
    Created DATETIME,
    LastMod DATETIME,
    Status INTEGER,
    Priority INTEGER,
    IsDel INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE tbTag (
    UId TEXT PRIMARY KEY,
    ParentId TEXT,
    Name TEXT,
    Note TEXT,
    Img TEXT,
    TagValue TEXT,
    EventSum INTEGER,
    Status INTEGER,
    TagType INTEGER,
    IsFix BOOLEAN,
    Created DATETIME,
    LastMod DATETIME
);
CREATE TABLE tbEvent_Tag (
    EventId TEXT,
    TagId TEXT
);
CREATE TABLE tbAlarm (
    UId TEXT PRIMARY KEY,
    EventUId TEXT,
    EventRId TEXT,
    Action INTEGER,
    ATrigger TEXT,
    Description TEXT,
    LastAlarm DATETIME NOT NULL
);
CREATE TABLE tbConfig (
    Key TEXT PRIMARY KEY,
    Value TEXT
);
INSERT INTO tbConfig VALUES ('TimeZone', '');
INSERT INTO tbConfig VALUES ('WeekOneDay', '0');
INSERT INTO tbConfig VALUES ('ToolBtn', '');
INSERT INTO tbConfig VALUES ('DeskWin', '');
INSERT INTO tbConfig VALUES ('DeskTool', '500,100,1');
INSERT INTO tbTag VALUES ('Inbox', '0', 'Inbox', '', '', '', 0, 0, 0, 1, '2010-01-01T00:00:00', '2010-01-01T00:00:00');
INSERT INTO tbTag VALUES ('GTD', '0', 'GTD', '', '', '', 0, 0, 0, 1, '2010-01-01T00:00:00', '2010-01-01T00:00:00');
