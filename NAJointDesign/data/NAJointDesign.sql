-- The joint-design tables (made with: sqlite3 data/NAJointDesign.db < this file). Lengths in mm,
-- strengths in N/mm2.
CREATE TABLE Materials (Name TEXT PRIMARY KEY, Fy REAL, Fu REAL);
INSERT INTO Materials VALUES ('ASTMA36', 248.2, 400.0);
INSERT INTO Materials VALUES ('ASTMA572-50', 344.7, 448.2);
INSERT INTO Materials VALUES ('ASTMA992', 344.7, 448.2);

-- Nominal shear stress by thread condition (N: threads included, X: excluded) and tensile stress.
CREATE TABLE BoltStresses (Standard TEXT, ThreadCondition TEXT, Fnv REAL, Fnt REAL);
INSERT INTO BoltStresses VALUES ('ASTM A325', 'N', 372.3, 620.5);
INSERT INTO BoltStresses VALUES ('ASTM A325', 'X', 469.5, 620.5);
INSERT INTO BoltStresses VALUES ('ASTM A490', 'N', 468.8, 779.1);
INSERT INTO BoltStresses VALUES ('ASTM A490', 'X', 579.2, 779.1);

-- The diameters each bolt standard, set and material comes in.
CREATE TABLE BoltDiameters (Standard TEXT, BoltSet TEXT, Material TEXT, Diameter REAL);
INSERT INTO BoltDiameters VALUES ('ASTM A325', 'Heavy Hex', 'A325', 16);
INSERT INTO BoltDiameters VALUES ('ASTM A325', 'Heavy Hex', 'A325', 20);
INSERT INTO BoltDiameters VALUES ('ASTM A325', 'Heavy Hex', 'A325', 22);
INSERT INTO BoltDiameters VALUES ('ASTM A325', 'Heavy Hex', 'A325', 24);
INSERT INTO BoltDiameters VALUES ('ASTM A325', 'Heavy Hex', 'A325', 27);
INSERT INTO BoltDiameters VALUES ('ASTM A325', 'Heavy Hex', 'A325', 30);
INSERT INTO BoltDiameters VALUES ('ASTM A490', 'Heavy Hex', 'A490', 20);
INSERT INTO BoltDiameters VALUES ('ASTM A490', 'Heavy Hex', 'A490', 22);
INSERT INTO BoltDiameters VALUES ('ASTM A490', 'Heavy Hex', 'A490', 24);

-- Weld electrodes' classification strength FEXX.
CREATE TABLE Electrodes (Name TEXT PRIMARY KEY, FEXX REAL);
INSERT INTO Electrodes VALUES ('E60', 413.685);
INSERT INTO Electrodes VALUES ('E70', 482.633);
INSERT INTO Electrodes VALUES ('E80', 551.581);

-- Defaults by key, and the configuration the module settings start from.
CREATE TABLE Defaults (Name TEXT PRIMARY KEY, Value TEXT);
INSERT INTO Defaults VALUES ('C401_Norm', 'ASTM A325');
INSERT INTO Defaults VALUES ('C401_Garnitur', 'Heavy Hex');
INSERT INTO Defaults VALUES ('C401_Material', 'A325');
INSERT INTO Defaults VALUES ('C401_Diameter', '20');
INSERT INTO Defaults VALUES ('C401_HoleTolerance', '2');
INSERT INTO Defaults VALUES ('C800_Thickness', '5');
INSERT INTO Defaults VALUES ('C200_Material', 'ASTMA36');
INSERT INTO Defaults VALUES ('C0_HyperSectionW', 'L#L4X3-1/2X3/8');
INSERT INTO Defaults VALUES ('WeldElectrode', 'E70');
INSERT INTO Defaults VALUES ('DefaultNAStandard', '0');
INSERT INTO Defaults VALUES ('DefaultUniformLoad', '1');
INSERT INTO Defaults VALUES ('UFLType', '0');
INSERT INTO Defaults VALUES ('MomentType', '0');
INSERT INTO Defaults VALUES ('BoltCheckMethod', '0');

-- Bolt diameter, rows and vertical set-out by the secondary beam's nominal depth (in).
CREATE TABLE PresizeValues (NominalDepth REAL, BoltDiameter REAL, BoltRows INTEGER, VertSetOutDist REAL);
INSERT INTO PresizeValues VALUES (8, 20, 2, 60);
INSERT INTO PresizeValues VALUES (12, 20, 3, 75);
INSERT INTO PresizeValues VALUES (16, 20, 4, 75);
INSERT INTO PresizeValues VALUES (18, 22, 5, 75);
INSERT INTO PresizeValues VALUES (24, 22, 6, 90);

-- Clip-angle gauges by gauge type (0 beam to girder, 1 beam to column, 2 wider angle).
CREATE TABLE ClipAngleGauges (GaugeType INTEGER PRIMARY KEY, AngleType TEXT, AngleSize TEXT, LongLegSide INTEGER,
  WeldedAt INTEGER, BackMarkSameOnBothBeams INTEGER, MainBackMark REAL, SecBackMark REAL,
  NoBoltsMainHoriz INTEGER, NoBoltsSecHoriz INTEGER, MainHorizSpacing REAL, SecHorizSpacing REAL);
INSERT INTO ClipAngleGauges VALUES (0, 'L', 'L4X3-1/2X3/8', 1, 0, 0, 130, 50, 1, 1, 75, 75);
INSERT INTO ClipAngleGauges VALUES (1, 'L', 'L4X3-1/2X3/8', 1, 0, 1, 130, 50, 1, 1, 75, 75);
INSERT INTO ClipAngleGauges VALUES (2, 'L', 'L5X3-1/2X1/2', 1, 0, 1, 130, 50, 1, 1, 75, 75);

-- SpliceJointDesign: the plates' default thickness and material.
INSERT OR IGNORE INTO Defaults VALUES ('C300_Thickness', '10');
INSERT OR IGNORE INTO Defaults VALUES ('C300_Material', 'ASTMA36');
-- SingleSideEndPlateDesign: end-plate gauges by gauge type (0 beam to girder, 1 beam to column):
-- plate thickness, bolts on the main beam's gauge lines (1) or at the gauge width (0), the gauge
-- width, bolt pairs per side and the distance between them.
CREATE TABLE EndPlateGauges (GaugeType INTEGER PRIMARY KEY, PlateThickness REAL, BoltsOnGaugeLines INTEGER, GaugeWidth REAL,
  PairsOfBolts INTEGER, IntermedDist REAL);
INSERT INTO EndPlateGauges VALUES (0, 10, 0, 90, 1, 75);
INSERT INTO EndPlateGauges VALUES (1, 12, 1, 140, 1, 75);
INSERT INTO Defaults VALUES ('C0_MinEdgeDistanceHoles', '1.75');
INSERT INTO Defaults VALUES ('C0_MinIntermedDistanceHoles', '3');
