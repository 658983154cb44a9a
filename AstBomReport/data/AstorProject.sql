-- The project's database (AstorProject): templates copied into the project, its model extracts and saved reports.
CREATE TABLE ReportCategories (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE ReportTypes (Id INTEGER PRIMARY KEY, Category INTEGER, Name TEXT);
CREATE TABLE Templates ("Key" INTEGER PRIMARY KEY AUTOINCREMENT, sRunName TEXT, Xml TEXT, Category INTEGER,
  ReportHeader INTEGER DEFAULT -1, PageHeader INTEGER DEFAULT -1, Data INTEGER DEFAULT -1, PageFooter INTEGER DEFAULT -1, ReportFooter INTEGER DEFAULT -1);
CREATE TABLE SubTemplates ("Key" INTEGER PRIMARY KEY, Xml TEXT);
CREATE TABLE ModelExtracts ("Key" INTEGER PRIMARY KEY, sRunName TEXT, sFilenameOrURL TEXT, ExtractDate TEXT);
INSERT INTO ModelExtracts ("Key", sRunName, sFilenameOrURL, ExtractDate) VALUES (1, 'Detail drawings', 'DetailDwgExtract.xml', '2026-12-05');
CREATE TABLE Reports ("Key" INTEGER PRIMARY KEY AUTOINCREMENT, ModelExtract INTEGER, Template INTEGER, sFilenameOrURL TEXT,
  sRunName TEXT, Status INTEGER, ReportDate TEXT);
