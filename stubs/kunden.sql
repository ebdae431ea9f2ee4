-- Schema and sample data for the SQLite file that stands in for the dealership's database
-- (stubs/OleDb.cs): table Arbeiten with the columns Allgemein.DB_GetKunden reads. Datum is
-- 'yyyy-MM-dd', kkommt 'HH:mm', AbholTermin 'dd.MM.yyyy HH:mm:ss'; the rows are relative to now.
-- sqlite3 kunden.db < stubs/kunden.sql
CREATE TABLE Arbeiten (Datum TEXT, kkommt TEXT, KName TEXT, TeamID INTEGER, AbholTermin TEXT);
INSERT INTO Arbeiten VALUES
  (date('now', 'localtime'), strftime('%H:%M', 'now', 'localtime', '+1 hours'), 'Herr Müller', 1, NULL),
  (date('now', 'localtime'), strftime('%H:%M', 'now', 'localtime', '+3 hours'), 'Frau Schmidt', 2, NULL),
  (date('now', 'localtime'), strftime('%H:%M', 'now', 'localtime', '-2 hours'), 'Herr Weber', 1, NULL),
  (date('now', 'localtime', '+1 days'), strftime('%H:%M', 'now', 'localtime', '+1 hours'), 'Frau Fischer', 2, NULL),
  (date('now', 'localtime', '-1 days'), '08:00', 'Herr Wagner', 1, strftime('%d.%m.%Y %H:%M:00', 'now', 'localtime', '+2 hours'));
