-- The rules database that RulesDbAccess connects to (made with: sqlite3 data/AstorRules.db < this file).
CREATE TABLE Rules (Name TEXT PRIMARY KEY, Value TEXT);
INSERT INTO Rules (Name, Value) VALUES ('Version', '8.1');
