-- The user's report database (AstorBomUser): templates the user made, none yet.
CREATE TABLE ReportCategories (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE ReportTypes (Id INTEGER PRIMARY KEY, Category INTEGER, Name TEXT);
CREATE TABLE Templates ("Key" INTEGER PRIMARY KEY AUTOINCREMENT, sRunName TEXT, Xml TEXT, Category INTEGER,
  ReportHeader INTEGER DEFAULT -1, PageHeader INTEGER DEFAULT -1, Data INTEGER DEFAULT -1, PageFooter INTEGER DEFAULT -1, ReportFooter INTEGER DEFAULT -1);
CREATE TABLE SubTemplates ("Key" INTEGER PRIMARY KEY, Xml TEXT);
INSERT INTO ReportCategories (Id, Name) VALUES (1, 'Bill of materials'), (3, 'Drawing lists');
INSERT INTO ReportTypes (Id, Category, Name) VALUES (3, 1, 'Parts lists'), (4, 1, 'Structured lists'), (5, 3, 'Drawing lists');
