-- FENLEREN sheet pile database (SQLite dialect).
-- Section values from published steel sheet pile section tables (per metre of wall: A in cm2/m,
-- Ix in cm4/m, Wx,el and Wx,pl in cm3/m; Weight in kg/m2; EI in MNm2/m; dimensions in mm). Columns A1..A7, Ix1..Ix7,
-- Wx,el1..7 and Wx,pl1..7 hold the section after 1 to 7 mm of thickness loss, reduced in proportion
-- to the remaining mean thickness (Wx,el = Ix / (h/2)).

CREATE TABLE [Texts] (
  [id_text] INTEGER,
  [English] TEXT,
  [Français] TEXT,
  [Deutsch] TEXT
);
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (1, 'Standard steel', 'Acier standard', 'Normalstahl');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (2, 'Galvanized steel', 'Acier galvanisé', 'Verzinkter Stahl');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (3, 'AMLoCor steel', 'Acier AMLoCor', 'AMLoCor-Stahl');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (10, 'Steel sheet piles', 'Palplanches en acier', 'Stahlspundbohlen');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (11, 'Steel sheet piles (low carbon route)', 'Palplanches en acier (filière bas carbone)', 'Stahlspundbohlen (CO2-arm)');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (20, 'Global warming potential', 'Potentiel de réchauffement global', 'Treibhauspotenzial');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (21, 'Ozone depletion potential', 'Potentiel de destruction de l''ozone', 'Ozonabbaupotenzial');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (22, 'Acidification potential', 'Potentiel d''acidification', 'Versauerungspotenzial');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (23, 'Eutrophication potential', 'Potentiel d''eutrophisation', 'Eutrophierungspotenzial');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (24, 'Primary energy, non renewable', 'Énergie primaire non renouvelable', 'Primärenergie, nicht erneuerbar');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (30, 'Truck', 'Camion', 'Lkw');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (31, 'Train', 'Train', 'Bahn');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (32, 'Barge', 'Barge', 'Binnenschiff');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (40, 'EN 1993-5', 'EN 1993-5', 'EN 1993-5');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (41, 'NF EN 1993-5/NA (France)', 'NF EN 1993-5/NA (France)', 'NF EN 1993-5/NA (Frankreich)');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (42, 'DIN EN 1993-5/NA (Germany)', 'DIN EN 1993-5/NA (Allemagne)', 'DIN EN 1993-5/NA (Deutschland)');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (43, 'Specific', 'Spécifique', 'Benutzerdefiniert');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (50, 'EN 1993-5 Table 4-1', 'EN 1993-5 Tableau 4-1', 'EN 1993-5 Tabelle 4-1');
INSERT INTO [Texts] ([id_text], [English], [Français], [Deutsch]) VALUES (51, 'EAU 2012', 'EAU 2012', 'EAU 2012');

CREATE TABLE [SheetPileTypes] (
  [Type] TEXT,
  [Order] INTEGER
);
INSERT INTO [SheetPileTypes] ([Type], [Order]) VALUES ('AZ', 1);
INSERT INTO [SheetPileTypes] ([Type], [Order]) VALUES ('AU', 2);
INSERT INTO [SheetPileTypes] ([Type], [Order]) VALUES ('PU', 3);
INSERT INTO [SheetPileTypes] ([Type], [Order]) VALUES ('GU', 4);

CREATE TABLE [Serie] (
  [SerieName] TEXT
);
INSERT INTO [Serie] ([SerieName]) VALUES ('Z');
INSERT INTO [Serie] ([SerieName]) VALUES ('U');

CREATE TABLE [SteelGradeTypes] (
  [Id] INTEGER,
  [Type] INTEGER,
  [Order] INTEGER
);
INSERT INTO [SteelGradeTypes] ([Id], [Type], [Order]) VALUES (0, 1, 1);
INSERT INTO [SteelGradeTypes] ([Id], [Type], [Order]) VALUES (1, 2, 2);
INSERT INTO [SteelGradeTypes] ([Id], [Type], [Order]) VALUES (2, 3, 3);

CREATE TABLE [Steel Grades] (
  [Steel Grades] TEXT,
  [FyMetric] REAL,
  [FyImperial] REAL,
  [SteelGradeType] INTEGER,
  [Order] INTEGER
);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 240 GP', 240, 34.8, 0, 1);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 270 GP', 270, 39.2, 0, 2);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 320 GP', 320, 46.4, 0, 3);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 355 GP', 355, 51.5, 0, 4);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 390 GP', 390, 56.6, 0, 5);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 430 GP', 430, 62.4, 0, 6);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 460 AP', 460, 66.7, 0, 7);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('A 690', 345, 50, 0, 8);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('S 355 GP galvanized', 355, 51.5, 1, 9);
INSERT INTO [Steel Grades] ([Steel Grades], [FyMetric], [FyImperial], [SteelGradeType], [Order]) VALUES ('AMLoCor Blue 355', 355, 51.5, 2, 10);

CREATE TABLE [Steel Grade - Notes] (
  [Id] INTEGER,
  [Description] TEXT
);
INSERT INTO [Steel Grade - Notes] ([Id], [Description]) VALUES (1, 'Available on request');
INSERT INTO [Steel Grade - Notes] ([Id], [Description]) VALUES (2, 'Minimum order quantity applies');

CREATE TABLE [SheetPiles] (
  [Wall] TEXT,
  [Serie] TEXT,
  [KingPile] INTEGER,
  [Order] INTEGER,
  [Bsyst] REAL,
  [Height] REAL,
  [tflange] REAL,
  [tweb] REAL,
  [bflange] REAL,
  [bout] REAL,
  [bin] REAL,
  [bc] REAL,
  [alpha] REAL,
  [r0] REAL,
  [Sx] REAL,
  [Sy] REAL,
  [Weight] REAL,
  [EI] REAL,
  [c ant] REAL,
  [l ec] REAL,
  [F Rd,int] REAL,
  [Max L] REAL,
  [kl] REAL,
  [Fec,355] REAL,
  [Default ha] REAL,
  [Default ba] REAL,
  [Default ta] REAL,
  [Min ba] REAL,
  [Max ba] REAL,
  [c] REAL,
  [A0] REAL,
  [Ix0] REAL,
  [Wx,el0] REAL,
  [Wx,pl0] REAL,
  [A1] REAL,
  [Ix1] REAL,
  [Wx,el1] REAL,
  [Wx,pl1] REAL,
  [A2] REAL,
  [Ix2] REAL,
  [Wx,el2] REAL,
  [Wx,pl2] REAL,
  [A3] REAL,
  [Ix3] REAL,
  [Wx,el3] REAL,
  [Wx,pl3] REAL,
  [A4] REAL,
  [Ix4] REAL,
  [Wx,el4] REAL,
  [Wx,pl4] REAL,
  [A5] REAL,
  [Ix5] REAL,
  [Wx,el5] REAL,
  [Wx,pl5] REAL,
  [A6] REAL,
  [Ix6] REAL,
  [Wx,el6] REAL,
  [Wx,pl6] REAL,
  [A7] REAL,
  [Ix7] REAL,
  [Wx,el7] REAL,
  [Wx,pl7] REAL
);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AZ 18-700', 'Z', 0, 1, 700, 420, 9, 9, 348, 366, 330, 244, 51.2, 15, 1067.5, 1067.5, 109.2, 79.38, 25, 1.4, 1008, 33.6, 210, 6390, 231, 191, 20, 139, 348, 7.5, 139.1, 37800, 1800, 2135, 123.6, 33600, 1600, 1897.8, 108.2, 29400, 1400, 1660.6, 92.7, 25200, 1200, 1423.3, 77.3, 21000, 1000, 1186.1, 61.8, 16800, 800, 948.9, 46.4, 12600, 600, 711.7, 30.9, 8400, 400, 474.4);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AZ 26-700', 'Z', 0, 2, 700, 460, 12.2, 12.2, 347, 371.4, 322.6, 243, 55.2, 15, 1529.5, 1529.5, 146, 125.412, 25, 1.4, 1366.4, 36.8, 230, 8662, 253, 191, 20, 139, 347, 7.5, 186, 59720, 2600, 3059, 170.8, 54825, 2383.7, 2808.3, 155.5, 49930, 2170.9, 2557.5, 140.3, 45035, 1958, 2306.8, 125, 40140, 1745.2, 2056, 109.8, 35245, 1532.4, 1805.3, 94.5, 30350, 1319.5, 1554.6, 79.3, 25454, 1106.7, 1303.8);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AZ 36-700N', 'Z', 0, 3, 700, 499, 15, 11.2, 347, 377, 317, 243, 63.2, 15, 2127.5, 2127.5, 169.6, 188.454, 25, 1.4, 1254.4, 39.9, 250, 7952, 274, 191, 20, 139, 347, 7.5, 216, 89740, 3600, 4255, 199.5, 82890, 3322.2, 3930.2, 183, 76039, 3047.7, 3605.4, 166.5, 69189, 2773.1, 3280.6, 150, 62338, 2498.5, 2955.8, 133.6, 55488, 2224, 2631, 117.1, 48638, 1949.4, 2306.1, 100.6, 41787, 1674.8, 1981.3);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AZ 18-800', 'Z', 0, 4, 800, 449.5, 8.5, 8.5, 350, 367, 333, 245, 52.3, 15, 1077.5, 1077.5, 101.3, 86.772, 25, 1.6, 1088, 36, 225, 6035, 247, 193, 20, 140, 350, 7.5, 129.1, 41320, 1840, 2155, 113.9, 36459, 1622.2, 1901.5, 98.7, 31598, 1405.9, 1647.9, 83.5, 26736, 1189.6, 1394.4, 68.3, 21875, 973.3, 1140.9, 53.2, 17014, 757, 887.4, 38, 12153, 540.7, 633.8, 22.8, 7292, 324.4, 380.3);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AU 14', 'U', 0, 5, 750, 408, 10, 8.3, 360, 380, 340, 252, 47.8, 15, 827, 827, 103.8, 60.228, 25, 1.5, 996, 32.6, 204, 5893, 224, 198, 20, 144, 360, 7.5, 132.3, 28680, 1405, 1654, 117.8, 25546, 1252.2, 1473.2, 103.4, 22411, 1098.6, 1292.5, 88.9, 19277, 944.9, 1111.7, 74.5, 16142, 791.3, 930.9, 60, 13008, 637.6, 750.2, 45.5, 9873, 484, 569.4, 31.1, 6739, 330.3, 388.6);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AU 18', 'U', 0, 6, 750, 441, 10.5, 9.1, 371, 392, 350, 260, 54.7, 15, 1041, 1041, 118, 82.53, 25, 1.5, 1092, 35.3, 220, 6461, 243, 204, 20, 148, 371, 7.5, 150.3, 39300, 1780, 2082, 135, 35290, 1600.4, 1869.6, 119.6, 31280, 1418.6, 1657.1, 104.3, 27269, 1236.7, 1444.7, 89, 23259, 1054.8, 1232.2, 73.6, 19249, 873, 1019.8, 58.3, 15239, 691.1, 807.3, 42.9, 11229, 509.2, 594.9);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('AU 25', 'U', 0, 7, 750, 450, 14.5, 10.2, 371, 400, 342, 260, 53.9, 15, 1449.5, 1449.5, 136.2, 118.104, 25, 1.5, 1224, 36, 225, 7242, 248, 204, 20, 148, 371, 7.5, 173.5, 56240, 2500, 2899, 159.5, 51686, 2297.2, 2664.3, 145.4, 47132, 2094.8, 2429.5, 131.4, 42578, 1892.4, 2194.8, 117.3, 38025, 1690, 1960.1, 103.3, 33471, 1487.6, 1725.3, 89.2, 28917, 1285.2, 1490.6, 75.2, 24363, 1082.8, 1255.8);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('PU 18', 'U', 0, 8, 600, 430, 11.2, 9, 259, 281.4, 236.6, 181, 57.5, 15, 1067, 1067, 128.2, 81.165, 25, 1.2, 864, 34.4, 215, 6390, 237, 142, 20, 104, 259, 7.5, 163.3, 38650, 1800, 2134, 147.1, 34823, 1619.7, 1922.7, 131, 30997, 1441.7, 1711.4, 114.8, 27170, 1263.7, 1500.1, 98.6, 23343, 1085.7, 1288.9, 82.5, 19516, 907.7, 1077.6, 66.3, 15690, 729.7, 866.3, 50.1, 11863, 551.8, 655);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('PU 22', 'U', 0, 9, 600, 450, 12.1, 9.5, 258, 282.2, 233.8, 181, 59.6, 15, 1294.5, 1294.5, 143.7, 103.866, 25, 1.2, 912, 36, 225, 6745, 248, 142, 20, 103, 258, 7.5, 183.1, 49460, 2200, 2589, 166.1, 44880, 1994.7, 2349.3, 149.2, 40301, 1791.1, 2109.6, 132.2, 35721, 1587.6, 1869.8, 115.3, 31141, 1384.1, 1630.1, 98.3, 26562, 1180.5, 1390.4, 81.4, 21982, 977, 1150.7, 64.4, 17403, 773.4, 910.9);
INSERT INTO [SheetPiles] ([Wall], [Serie], [KingPile], [Order], [Bsyst], [Height], [tflange], [tweb], [bflange], [bout], [bin], [bc], [alpha], [r0], [Sx], [Sy], [Weight], [EI], [c ant], [l ec], [F Rd,int], [Max L], [kl], [Fec,355], [Default ha], [Default ba], [Default ta], [Min ba], [Max ba], [c], [A0], [Ix0], [Wx,el0], [Wx,pl0], [A1], [Ix1], [Wx,el1], [Wx,pl1], [A2], [Ix2], [Wx,el2], [Wx,pl2], [A3], [Ix3], [Wx,el3], [Wx,pl3], [A4], [Ix4], [Wx,el4], [Wx,pl4], [A5], [Ix5], [Wx,el5], [Wx,pl5], [A6], [Ix6], [Wx,el6], [Wx,pl6], [A7], [Ix7], [Wx,el7], [Wx,pl7]) VALUES ('GU 16N', 'U', 0, 10, 600, 430, 10.2, 8.4, 259, 279.4, 238.6, 181, 55.5, 15, 975.5, 975.5, 122.5, 75.495, 25, 1.2, 806.4, 34.4, 215, 5964, 237, 142, 20, 104, 259, 7.5, 156.1, 35950, 1670, 1951, 139.3, 32084, 1492.3, 1741.2, 122.5, 28219, 1312.5, 1531.4, 105.7, 24353, 1132.7, 1321.6, 89, 20488, 952.9, 1111.9, 72.2, 16622, 773.1, 902.1, 55.4, 12756, 593.3, 692.3, 38.6, 8891, 413.5, 482.5);

CREATE TABLE [AllowedSteelGrade] (
  [SheetPileName] TEXT,
  [SteelGradeName] TEXT,
  [Status] INTEGER
);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-700', 'S 460 AP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 26-700', 'S 460 AP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 36-700N', 'S 460 AP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AZ 18-800', 'S 460 AP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 14', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 18', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('AU 25', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 18', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('PU 22', 'AMLoCor Blue 355', 2);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 240 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 270 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 320 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 355 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 390 GP', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 430 GP', 1);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'A 690', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'S 355 GP galvanized', 0);
INSERT INTO [AllowedSteelGrade] ([SheetPileName], [SteelGradeName], [Status]) VALUES ('GU 16N', 'AMLoCor Blue 355', 2);

CREATE TABLE [HzmPiles] (
  [HzmPileName] TEXT
);
INSERT INTO [HzmPiles] ([HzmPileName]) VALUES ('HZ 880M A');
INSERT INTO [HzmPiles] ([HzmPileName]) VALUES ('HZ 880M B');
INSERT INTO [HzmPiles] ([HzmPileName]) VALUES ('HZ 1080M A');

CREATE TABLE [HzmAzCombinations] (
  [HzmSolution] TEXT,
  [KingPile] TEXT,
  [InfillSheet] TEXT,
  [Wall] TEXT,
  [Order] INTEGER,
  [Bsyst] REAL,
  [Ix0] REAL,
  [Wx,el0] REAL,
  [Weight] REAL
);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('KingPile', 'HZ 880M A', 'AZ 18-700', 'HZ 880M A - 12 / AZ 18-700', 1, 1790, 236510, 5692, 236);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('KingPile', 'HZ 880M B', 'AZ 18-700', 'HZ 880M B - 12 / AZ 18-700', 2, 1790, 259840, 6224, 254);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('KingPile', 'HZ 1080M A', 'AZ 26-700', 'HZ 1080M A - 12 / AZ 26-700', 3, 1790, 410530, 7638, 301);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('Shaft', 'HZ 880M A', 'AZ 18-700', 'HZ 880M A - 24', 4, 1460, 385620, 9281, 372);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('ShiftSheet2', 'HZ 880M A', 'AZ 18-700', 'HZ 880M A - 12 / 2 AZ 18-700', 5, 3190, 149302, 3593, 180);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('ShiftSheet3', 'HZ 880M A', 'AZ 18-700', 'HZ 880M A - 12 / 3 AZ 18-700', 6, 4590, 115293, 2775, 159);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('ShiftSheet4', 'HZ 880M A', '', 'HZ 880M A - 12 / 4 AZ', 7, 5990, 97181, 2339, 147);
INSERT INTO [HzmAzCombinations] ([HzmSolution], [KingPile], [InfillSheet], [Wall], [Order], [Bsyst], [Ix0], [Wx,el0], [Weight]) VALUES ('ShiftSheet5', 'HZ 880M A', '', 'HZ 880M A - 12 / 5 AZ', 8, 7390, 85931, 2068, 140);

CREATE TABLE [Anchors] (
  [nID] INTEGER,
  [Anchor Code] TEXT,
  [dA] REAL,
  [Nominal Upset thread diameter] REAL,
  [Optimum Shaft diameter] REAL,
  [Thread tensile stress area] REAL,
  [Shaft gross area] REAL,
  [fy] REAL,
  [fua] REAL,
  [kt] REAL,
  [x'] REAL,
  [C] REAL,
  [E] REAL
);
INSERT INTO [Anchors] ([nID], [Anchor Code], [dA], [Nominal Upset thread diameter], [Optimum Shaft diameter], [Thread tensile stress area], [Shaft gross area], [fy], [fua], [kt], [x'], [C], [E]) VALUES (1, 'ASDO 500 M42', 42, 42, 35, 1121, 962, 500, 660, 0.6, 2, 25, 34);
INSERT INTO [Anchors] ([nID], [Anchor Code], [dA], [Nominal Upset thread diameter], [Optimum Shaft diameter], [Thread tensile stress area], [Shaft gross area], [fy], [fua], [kt], [x'], [C], [E]) VALUES (2, 'ASDO 500 M48', 48, 48, 40, 1473, 1257, 500, 660, 0.6, 2, 29, 38);
INSERT INTO [Anchors] ([nID], [Anchor Code], [dA], [Nominal Upset thread diameter], [Optimum Shaft diameter], [Thread tensile stress area], [Shaft gross area], [fy], [fua], [kt], [x'], [C], [E]) VALUES (3, 'ASDO 500 M56', 56, 56, 48, 2030, 1810, 500, 660, 0.9, 2, 34, 45);
INSERT INTO [Anchors] ([nID], [Anchor Code], [dA], [Nominal Upset thread diameter], [Optimum Shaft diameter], [Thread tensile stress area], [Shaft gross area], [fy], [fua], [kt], [x'], [C], [E]) VALUES (4, 'ASDO 500 M64', 64, 64, 55, 2676, 2376, 500, 660, 0.9, 2, 38, 51);
INSERT INTO [Anchors] ([nID], [Anchor Code], [dA], [Nominal Upset thread diameter], [Optimum Shaft diameter], [Thread tensile stress area], [Shaft gross area], [fy], [fua], [kt], [x'], [C], [E]) VALUES (10, 'TORREVAN 355 M45', 45, 45, 45, 1306, 1590, 355, 510, NULL, 2, 27, 36);

CREATE TABLE [Nuts] (
  [Anchor Code] TEXT,
  [dA] REAL,
  [dsg] REAL,
  [e] REAL
);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('ASDO 500 M42', 42, 65, 75.06);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('ASDO 500 M48', 48, 75, 86.6);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('ASDO 500 M56', 56, 85, 98.15);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('ASDO 500 M64', 64, 95, 109.7);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('TORREVAN 355 M45', 45, 70, 80.83);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('M24', 24, 36, 41.57);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('M30', 30, 46, 53.12);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('M36', 36, 55, 63.51);
INSERT INTO [Nuts] ([Anchor Code], [dA], [dsg], [e]) VALUES ('M42', 42, 65, 75.06);

CREATE TABLE [Bolt] (
  [ID] INTEGER,
  [Thread] TEXT,
  [dA] REAL,
  [fy] REAL,
  [fua] REAL,
  [Stress Are Asp] REAL,
  [Width Across Flats dsg] REAL,
  [x'] REAL,
  [C] REAL,
  [E] REAL
);
INSERT INTO [Bolt] ([ID], [Thread], [dA], [fy], [fua], [Stress Are Asp], [Width Across Flats dsg], [x'], [C], [E]) VALUES (1, 'M24', 24, 640, 800, 353, 36, 2, 14, 19);
INSERT INTO [Bolt] ([ID], [Thread], [dA], [fy], [fua], [Stress Are Asp], [Width Across Flats dsg], [x'], [C], [E]) VALUES (2, 'M30', 30, 640, 800, 561, 46, 2, 18, 24);
INSERT INTO [Bolt] ([ID], [Thread], [dA], [fy], [fua], [Stress Are Asp], [Width Across Flats dsg], [x'], [C], [E]) VALUES (3, 'M36', 36, 640, 800, 817, 55, 2, 22, 29);
INSERT INTO [Bolt] ([ID], [Thread], [dA], [fy], [fua], [Stress Are Asp], [Width Across Flats dsg], [x'], [C], [E]) VALUES (4, 'M42', 42, 640, 800, 1121, 65, 2, 25, 34);

CREATE TABLE [Swivel Plate] (
  [dA] REAL,
  [dsp] REAL,
  [bsp] REAL,
  [hsp] REAL,
  [tsp] REAL,
  [wsp] REAL
);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (42, 48, 140, 140, 30, 60);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (48, 54, 160, 160, 35, 70);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (56, 62, 180, 180, 40, 80);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (64, 70, 200, 200, 45, 90);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (28, 34, 100, 100, 20, 45);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (32, 38, 110, 110, 25, 50);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (40, 46, 130, 130, 30, 60);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (50, 56, 170, 170, 35, 75);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (63.5, 70, 200, 200, 45, 90);
INSERT INTO [Swivel Plate] ([dA], [dsp], [bsp], [hsp], [tsp], [wsp]) VALUES (45, 51, 150, 150, 30, 65);

CREATE TABLE [Table 6 Ancrage Excentrique] (
  [dA] REAL,
  [dSG] REAL,
  [e] REAL,
  [d (Plate sans Swivel plate)] REAL,
  [d' (sans SP)] REAL,
  [dSP] REAL,
  [d (Plate avec SP)] REAL,
  [bsp] REAL,
  [hsp] REAL,
  [tsp] REAL,
  [wsp] REAL
);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (42, 65, 75.06, 48, 52, 48, 56, 140, 140, 30, 60);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (48, 75, 86.6, 54, 58, 54, 62, 160, 160, 35, 70);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (56, 85, 98.15, 62, 66, 62, 70, 180, 180, 40, 80);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (64, 95, 109.7, 70, 74, 70, 78, 200, 200, 45, 90);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (28, 50, 57.74, 34, 38, 34, 42, 100, 100, 20, 45);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (32, 55, 63.51, 38, 42, 38, 46, 110, 110, 25, 50);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (40, 65, 75.06, 46, 50, 46, 54, 130, 130, 30, 60);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (50, 80, 92.38, 56, 60, 56, 64, 170, 170, 35, 75);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (63.5, 100, 115.47, 69.5, 73.5, 70, 78, 200, 200, 45, 90);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (45, 70, 80.83, 51, 55, 51, 59, 150, 150, 30, 65);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (24, 36, 41.57, 30, 34, 30, 38, 90, 90, 20, 40);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (30, 46, 53.12, 36, 40, 36, 44, 110, 110, 25, 50);
INSERT INTO [Table 6 Ancrage Excentrique] ([dA], [dSG], [e], [d (Plate sans Swivel plate)], [d' (sans SP)], [dSP], [d (Plate avec SP)], [bsp], [hsp], [tsp], [wsp]) VALUES (36, 55, 63.51, 42, 46, 42, 50, 120, 120, 25, 55);

CREATE TABLE [Waling] (
  [Designation] TEXT,
  [Wel,y] REAL,
  [A] REAL,
  [b] REAL,
  [H] REAL,
  [ss_cat] REAL
);
INSERT INTO [Waling] ([Designation], [Wel,y], [A], [b], [H], [ss_cat]) VALUES ('EuronormSteelWaling 2 UPN 260', 742, 96.6, 90, 260, 80);
INSERT INTO [Waling] ([Designation], [Wel,y], [A], [b], [H], [ss_cat]) VALUES ('EuronormSteelWaling 2 UPN 300', 1070, 117.6, 100, 300, 80);
INSERT INTO [Waling] ([Designation], [Wel,y], [A], [b], [H], [ss_cat]) VALUES ('EuronormSteelWaling 2 UPN 320', 1358, 151.6, 100, 320, 80);
INSERT INTO [Waling] ([Designation], [Wel,y], [A], [b], [H], [ss_cat]) VALUES ('EuronormSteelWaling 2 UPN 380', 2520, 160.4, 102, 380, 90);

CREATE TABLE [WalingSteelGrades] (
  [SteelGrade] TEXT,
  [Fy] REAL
);
INSERT INTO [WalingSteelGrades] ([SteelGrade], [Fy]) VALUES ('S 235', 235);
INSERT INTO [WalingSteelGrades] ([SteelGrade], [Fy]) VALUES ('S 275', 275);
INSERT INTO [WalingSteelGrades] ([SteelGrade], [Fy]) VALUES ('S 355', 355);

CREATE TABLE [TableEN1993-1-1] (
  [Id] INTEGER,
  [Steel Grade] TEXT,
  [fy t <= 3 mm] INTEGER,
  [fy t <= 16 mm] INTEGER,
  [fy t <= 40 mm] INTEGER,
  [fy t <= 50 mm] INTEGER,
  [fy t <= 63 mm] INTEGER,
  [fy t <= 80 mm] INTEGER,
  [fy t <= 90 mm] INTEGER,
  [fy t <= 100 mm] INTEGER,
  [fy t <= 125 mm] INTEGER,
  [fy t <= 140 mm] INTEGER,
  [fy t <= 150 mm] INTEGER,
  [fy t <= 200 mm] INTEGER,
  [fy t <= 250 mm] INTEGER
);
INSERT INTO [TableEN1993-1-1] ([Id], [Steel Grade], [fy t <= 3 mm], [fy t <= 16 mm], [fy t <= 40 mm], [fy t <= 50 mm], [fy t <= 63 mm], [fy t <= 80 mm], [fy t <= 90 mm], [fy t <= 100 mm], [fy t <= 125 mm], [fy t <= 140 mm], [fy t <= 150 mm], [fy t <= 200 mm], [fy t <= 250 mm]) VALUES (1, 'S 235', 235, 235, 225, 215, 215, 215, 215, 215, 195, 195, 195, 185, 175);
INSERT INTO [TableEN1993-1-1] ([Id], [Steel Grade], [fy t <= 3 mm], [fy t <= 16 mm], [fy t <= 40 mm], [fy t <= 50 mm], [fy t <= 63 mm], [fy t <= 80 mm], [fy t <= 90 mm], [fy t <= 100 mm], [fy t <= 125 mm], [fy t <= 140 mm], [fy t <= 150 mm], [fy t <= 200 mm], [fy t <= 250 mm]) VALUES (2, 'S 275', 275, 275, 265, 255, 255, 245, 235, 235, 225, 225, 225, 215, 205);
INSERT INTO [TableEN1993-1-1] ([Id], [Steel Grade], [fy t <= 3 mm], [fy t <= 16 mm], [fy t <= 40 mm], [fy t <= 50 mm], [fy t <= 63 mm], [fy t <= 80 mm], [fy t <= 90 mm], [fy t <= 100 mm], [fy t <= 125 mm], [fy t <= 140 mm], [fy t <= 150 mm], [fy t <= 200 mm], [fy t <= 250 mm]) VALUES (3, 'S 355', 355, 355, 345, 335, 335, 325, 315, 315, 295, 295, 295, 285, 275);
INSERT INTO [TableEN1993-1-1] ([Id], [Steel Grade], [fy t <= 3 mm], [fy t <= 16 mm], [fy t <= 40 mm], [fy t <= 50 mm], [fy t <= 63 mm], [fy t <= 80 mm], [fy t <= 90 mm], [fy t <= 100 mm], [fy t <= 125 mm], [fy t <= 140 mm], [fy t <= 150 mm], [fy t <= 200 mm], [fy t <= 250 mm]) VALUES (4, 'S 460', 460, 460, 440, 430, 430, 410, 400, 400, 380, 380, 380, 370, 360);

CREATE TABLE [GammaStandard] (
  [Id] INTEGER,
  [Code] INTEGER,
  [GammaM0] REAL,
  [GammaM1] REAL,
  [GammaM2] REAL,
  [GammaMtSer] REAL
);
INSERT INTO [GammaStandard] ([Id], [Code], [GammaM0], [GammaM1], [GammaM2], [GammaMtSer]) VALUES (1, 40, 1, 1, 1.25, 1.1);
INSERT INTO [GammaStandard] ([Id], [Code], [GammaM0], [GammaM1], [GammaM2], [GammaMtSer]) VALUES (2, 41, 1, 1.1, 1.25, 1.1);
INSERT INTO [GammaStandard] ([Id], [Code], [GammaM0], [GammaM1], [GammaM2], [GammaMtSer]) VALUES (3, 42, 1, 1.1, 1.25, 1.1);
INSERT INTO [GammaStandard] ([Id], [Code], [GammaM0], [GammaM1], [GammaM2], [GammaMtSer]) VALUES (4, 43, 1, 1, 1.25, 1.1);

CREATE TABLE [BetaStandard] (
  [Name] INTEGER,
  [Language] TEXT,
  [File] TEXT,
  [EnglishFile] TEXT,
  [OfficialTranslation] INTEGER
);
INSERT INTO [BetaStandard] ([Name], [Language], [File], [EnglishFile], [OfficialTranslation]) VALUES (50, 'en-US', 'EN1993-5.pdf', 'EN1993-5.pdf', 1);
INSERT INTO [BetaStandard] ([Name], [Language], [File], [EnglishFile], [OfficialTranslation]) VALUES (51, 'de-DE', 'EAU2012.pdf', 'EAU2012_en.pdf', 0);

CREATE TABLE [Eurocode_7_1_Factors] (
  [ApproachName] TEXT,
  [GammaPa] REAL,
  [GammaPaStb] REAL,
  [GammaPb] REAL,
  [GammaPwDst] REAL,
  [GammaPwStb] REAL,
  [GammaW] REAL,
  [GammaLoadsSoilGFavorable] REAL,
  [GammaLoadsSoilGUnFavorable] REAL,
  [GammaLoadsSoilQFavorable] REAL,
  [GammaLoadsSoilQUnFavorable] REAL,
  [GammaLoadsWallGFavorable] REAL,
  [GammaLoadsWallGUnFavorable] REAL,
  [GammaLoadsWallQFavorable] REAL,
  [GammaLoadsWallQUnFavorable] REAL,
  [DrainedGammaPhi] REAL,
  [DrainedGammaC] REAL,
  [UndrainedGammaPhi] REAL,
  [UndrainedGammaC] REAL,
  [GammaAnc] REAL,
  [GammaKrz] REAL
);
INSERT INTO [Eurocode_7_1_Factors] ([ApproachName], [GammaPa], [GammaPaStb], [GammaPb], [GammaPwDst], [GammaPwStb], [GammaW], [GammaLoadsSoilGFavorable], [GammaLoadsSoilGUnFavorable], [GammaLoadsSoilQFavorable], [GammaLoadsSoilQUnFavorable], [GammaLoadsWallGFavorable], [GammaLoadsWallGUnFavorable], [GammaLoadsWallQFavorable], [GammaLoadsWallQUnFavorable], [DrainedGammaPhi], [DrainedGammaC], [UndrainedGammaPhi], [UndrainedGammaC], [GammaAnc], [GammaKrz]) VALUES ('A1M1R1', 1.35, 1, 1, 1.35, 1, 1.35, 1, 1.35, 0, 1.5, 1, 1.35, 0, 1.5, 1, 1, 1, 1, 1.1, 1.1);
INSERT INTO [Eurocode_7_1_Factors] ([ApproachName], [GammaPa], [GammaPaStb], [GammaPb], [GammaPwDst], [GammaPwStb], [GammaW], [GammaLoadsSoilGFavorable], [GammaLoadsSoilGUnFavorable], [GammaLoadsSoilQFavorable], [GammaLoadsSoilQUnFavorable], [GammaLoadsWallGFavorable], [GammaLoadsWallGUnFavorable], [GammaLoadsWallQFavorable], [GammaLoadsWallQUnFavorable], [DrainedGammaPhi], [DrainedGammaC], [UndrainedGammaPhi], [UndrainedGammaC], [GammaAnc], [GammaKrz]) VALUES ('A1M2R1', 1, 1, 1, 1, 1, 1, 1, 1, 0, 1.3, 1, 1, 0, 1.3, 1.25, 1.25, 1, 1.4, 1.1, 1.1);
INSERT INTO [Eurocode_7_1_Factors] ([ApproachName], [GammaPa], [GammaPaStb], [GammaPb], [GammaPwDst], [GammaPwStb], [GammaW], [GammaLoadsSoilGFavorable], [GammaLoadsSoilGUnFavorable], [GammaLoadsSoilQFavorable], [GammaLoadsSoilQUnFavorable], [GammaLoadsWallGFavorable], [GammaLoadsWallGUnFavorable], [GammaLoadsWallQFavorable], [GammaLoadsWallQUnFavorable], [DrainedGammaPhi], [DrainedGammaC], [UndrainedGammaPhi], [UndrainedGammaC], [GammaAnc], [GammaKrz]) VALUES ('Custom', 1.35, 1, 1.4, 1.35, 1, 1.35, 1, 1.35, 0, 1.5, 1, 1.35, 0, 1.5, 1, 1, 1, 1, 1.1, 1.1);
INSERT INTO [Eurocode_7_1_Factors] ([ApproachName], [GammaPa], [GammaPaStb], [GammaPb], [GammaPwDst], [GammaPwStb], [GammaW], [GammaLoadsSoilGFavorable], [GammaLoadsSoilGUnFavorable], [GammaLoadsSoilQFavorable], [GammaLoadsSoilQUnFavorable], [GammaLoadsWallGFavorable], [GammaLoadsWallGUnFavorable], [GammaLoadsWallQFavorable], [GammaLoadsWallQUnFavorable], [DrainedGammaPhi], [DrainedGammaC], [UndrainedGammaPhi], [UndrainedGammaC], [GammaAnc], [GammaKrz]) VALUES ('NationalAnnex', 1.35, 1, 1.4, 1.35, 1, 1.35, 1, 1.35, 0, 1.5, 1, 1.35, 0, 1.5, 1, 1, 1, 1, 1.1, 1.1);
INSERT INTO [Eurocode_7_1_Factors] ([ApproachName], [GammaPa], [GammaPaStb], [GammaPb], [GammaPwDst], [GammaPwStb], [GammaW], [GammaLoadsSoilGFavorable], [GammaLoadsSoilGUnFavorable], [GammaLoadsSoilQFavorable], [GammaLoadsSoilQUnFavorable], [GammaLoadsWallGFavorable], [GammaLoadsWallGUnFavorable], [GammaLoadsWallQFavorable], [GammaLoadsWallQUnFavorable], [DrainedGammaPhi], [DrainedGammaC], [UndrainedGammaPhi], [UndrainedGammaC], [GammaAnc], [GammaKrz]) VALUES ('A2M1R1', 1, 1, 1, 1, 1, 1, 1, 1, 0, 1.3, 1, 1.35, 0, 1.5, 1.25, 1.25, 1, 1.4, 1.1, 1.1);

CREATE TABLE [Soil] (
  [SoilName] TEXT,
  [Gamma] REAL,
  [GammaD] REAL,
  [GammaPrime] REAL,
  [C] REAL,
  [Phi] REAL,
  [DeltaA/PhiPrime] REAL,
  [KaGamma] REAL,
  [Kac] REAL,
  [KaGammaMin] REAL,
  [DeltaP/PhiPrime] REAL,
  [KpGamma] REAL,
  [Kpc] REAL
);
INSERT INTO [Soil] ([SoilName], [Gamma], [GammaD], [GammaPrime], [C], [Phi], [DeltaA/PhiPrime], [KaGamma], [Kac], [KaGammaMin], [DeltaP/PhiPrime], [KpGamma], [Kpc]) VALUES ('Loose sand', 17, 16, 9, 0, 30, 0.667, 0.279, 1.238, 0.2, -0.667, 5.739, 6.293);
INSERT INTO [Soil] ([SoilName], [Gamma], [GammaD], [GammaPrime], [C], [Phi], [DeltaA/PhiPrime], [KaGamma], [Kac], [KaGammaMin], [DeltaP/PhiPrime], [KpGamma], [Kpc]) VALUES ('Dense sand and gravel', 19, 18, 11, 0, 35, 0.667, 0.224, 1.101, 0.2, -0.667, 9.152, 7.871);
INSERT INTO [Soil] ([SoilName], [Gamma], [GammaD], [GammaPrime], [C], [Phi], [DeltaA/PhiPrime], [KaGamma], [Kac], [KaGammaMin], [DeltaP/PhiPrime], [KpGamma], [Kpc]) VALUES ('Silty sand', 18, 17, 10, 2, 25, 0.667, 0.346, 1.388, 0.2, -0.667, 3.909, 5.175);
INSERT INTO [Soil] ([SoilName], [Gamma], [GammaD], [GammaPrime], [C], [Phi], [DeltaA/PhiPrime], [KaGamma], [Kac], [KaGammaMin], [DeltaP/PhiPrime], [KpGamma], [Kpc]) VALUES ('Stiff clay', 20, 18, 10, 10, 20, 0.667, 0.426, 1.554, 0.2, -0.667, 2.811, 4.348);

CREATE TABLE [EPD] (
  [Id] INTEGER,
  [IdType] INTEGER,
  [Code] TEXT,
  [Parameter] INTEGER,
  [Unit] TEXT,
  [ImperialUnit] TEXT,
  [ConversionFactor] REAL,
  [A1-A3] REAL,
  [C1] REAL,
  [C2] REAL,
  [C3] REAL,
  [C4] REAL,
  [D] REAL,
  [Value of scrap] REAL,
  [A1-A3 ECO] REAL,
  [C1 ECO] REAL,
  [C2 ECO] REAL,
  [C3 ECO] REAL,
  [C4 ECO] REAL,
  [Value of scrap ECO] REAL,
  [A1-A3 GU] REAL,
  [C1 GU] REAL,
  [C2 GU] REAL,
  [C3 GU] REAL,
  [C4 GU] REAL,
  [Value of scrap GU] REAL
);
INSERT INTO [EPD] ([Id], [IdType], [Code], [Parameter], [Unit], [ImperialUnit], [ConversionFactor], [A1-A3], [C1], [C2], [C3], [C4], [D], [Value of scrap], [A1-A3 ECO], [C1 ECO], [C2 ECO], [C3 ECO], [C4 ECO], [Value of scrap ECO], [A1-A3 GU], [C1 GU], [C2 GU], [C3 GU], [C4 GU], [Value of scrap GU]) VALUES (1, 1, 'GWP', 20, 'kg CO2 eq.', 'lb CO2 eq.', 2.20462, 843, 2.3, 5.9, 0, 0.1, -378, 0.6, 370, 2.3, 5.9, 0, 0.1, 0.6, 1050, 2.3, 5.9, 0, 0.1, 0.6);
INSERT INTO [EPD] ([Id], [IdType], [Code], [Parameter], [Unit], [ImperialUnit], [ConversionFactor], [A1-A3], [C1], [C2], [C3], [C4], [D], [Value of scrap], [A1-A3 ECO], [C1 ECO], [C2 ECO], [C3 ECO], [C4 ECO], [Value of scrap ECO], [A1-A3 GU], [C1 GU], [C2 GU], [C3 GU], [C4 GU], [Value of scrap GU]) VALUES (2, 1, 'ODP', 21, 'kg CFC11 eq.', 'lb CFC11 eq.', 2.20462, 2.9e-06, 4.6e-10, 1.1e-09, 0, 2.8e-11, 1.7e-07, 0.6, 1.7e-06, 4.6e-10, 1.1e-09, 0, 2.8e-11, 0.6, 3.4e-06, 4.6e-10, 1.1e-09, 0, 2.8e-11, 0.6);
INSERT INTO [EPD] ([Id], [IdType], [Code], [Parameter], [Unit], [ImperialUnit], [ConversionFactor], [A1-A3], [C1], [C2], [C3], [C4], [D], [Value of scrap], [A1-A3 ECO], [C1 ECO], [C2 ECO], [C3 ECO], [C4 ECO], [Value of scrap ECO], [A1-A3 GU], [C1 GU], [C2 GU], [C3 GU], [C4 GU], [Value of scrap GU]) VALUES (3, 1, 'AP', 22, 'kg SO2 eq.', 'lb SO2 eq.', 2.20462, 2.36, 0.02, 0.03, 0, 0.0005, -0.72, 0.6, 1.31, 0.02, 0.03, 0, 0.0005, 0.6, 2.95, 0.02, 0.03, 0, 0.0005, 0.6);
INSERT INTO [EPD] ([Id], [IdType], [Code], [Parameter], [Unit], [ImperialUnit], [ConversionFactor], [A1-A3], [C1], [C2], [C3], [C4], [D], [Value of scrap], [A1-A3 ECO], [C1 ECO], [C2 ECO], [C3 ECO], [C4 ECO], [Value of scrap ECO], [A1-A3 GU], [C1 GU], [C2 GU], [C3 GU], [C4 GU], [Value of scrap GU]) VALUES (4, 1, 'EP', 23, 'kg PO4 eq.', 'lb PO4 eq.', 2.20462, 0.21, 0.003, 0.006, 0, 0.0001, -0.06, 0.6, 0.12, 0.003, 0.006, 0, 0.0001, 0.6, 0.27, 0.003, 0.006, 0, 0.0001, 0.6);
INSERT INTO [EPD] ([Id], [IdType], [Code], [Parameter], [Unit], [ImperialUnit], [ConversionFactor], [A1-A3], [C1], [C2], [C3], [C4], [D], [Value of scrap], [A1-A3 ECO], [C1 ECO], [C2 ECO], [C3 ECO], [C4 ECO], [Value of scrap ECO], [A1-A3 GU], [C1 GU], [C2 GU], [C3 GU], [C4 GU], [Value of scrap GU]) VALUES (5, 1, 'PENRT', 24, 'MJ', 'Btu', 947.817, 9880, 31, 82, 0, 1.6, -3270, 0.6, 5210, 31, 82, 0, 1.6, 0.6, 12100, 31, 82, 0, 1.6, 0.6);

CREATE TABLE [EPDType] (
  [Id] INTEGER,
  [Type] INTEGER
);
INSERT INTO [EPDType] ([Id], [Type]) VALUES (1, 10);
INSERT INTO [EPDType] ([Id], [Type]) VALUES (2, 11);

CREATE TABLE [EPDTransport] (
  [Id] INTEGER,
  [Transport] INTEGER,
  [EPD] INTEGER,
  [Value] REAL
);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (1, 30, 1, 0.0921);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (2, 30, 2, 1.7e-11);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (3, 30, 3, 0.00032);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (4, 30, 4, 6.9e-05);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (5, 30, 5, 1.3);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (6, 31, 1, 0.0275);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (7, 31, 2, 4.4e-12);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (8, 31, 3, 0.00012);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (9, 31, 4, 2.9e-05);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (10, 31, 5, 0.44);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (11, 32, 1, 0.0337);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (12, 32, 2, 5.9e-12);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (13, 32, 3, 0.00035);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (14, 32, 4, 8e-05);
INSERT INTO [EPDTransport] ([Id], [Transport], [EPD], [Value]) VALUES (15, 32, 5, 0.45);

CREATE TABLE [Boundaries] (
  [VariableName] TEXT,
  [MinMetric] REAL,
  [MaxMetric] REAL,
  [InitialMetric] REAL,
  [MinImperial] REAL,
  [MaxImperial] REAL,
  [InitialImperial] REAL
);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('BetaB', 0.5, 1, 1, 0.5, 1, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('BetaD', 0.5, 1, 1, 0.5, 1, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('GammaM0', 1, 1.5, 1, 1, 1.5, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('GammaM1', 1, 1.5, 1, 1, 1.5, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('GammaM2', 1, 1.5, 1.25, 1, 1.5, 1.25);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('GammaMtSer', 1, 1.5, 1.1, 1, 1.5, 1.1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('ServiceLife', 1, 200, 50, 1, 200, 50);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('CorrosionTotalLoss', 0, 7, 0, 0, 0.275591, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('CorrosionRates', 0, 7, 0, 0, 0.275591, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Protection', 0, 200, 0, 0, 200, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('TfMin', 0, 30, 0, 0, 1.181102, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('TwMin', 0, 30, 0, 0, 1.181102, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('IMin', 0, 500000, 0, 0, 12012.55, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DiameterFilter', 0, 100, 0, 0, 3.937008, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('FyFilter', 0, 700, 0, 0, 101.5266, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('BucklingLength', 0, 100, 10, 0, 328.084, 32.8084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('MEd', -10000, 10000, 0, -2248.09, 2248.09, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('NEd', -10000, 10000, 0, -685.218, 685.218, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('VEd', -10000, 10000, 0, -685.218, 685.218, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DeflectionE', 0, 1000, 0, 0, 39.370079, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Fy', 200, 700, 355, 29.0076, 101.5266, 51.48849);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Z', -1000, 1000, 0, -3280.84, 3280.84, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('ZTop', -1000, 1000, 0, -3280.84, 3280.84, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('ZW', -1000, 1000, 0, -3280.84, 3280.84, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('MaxZW', 0, 20, 5, 0, 65.6168, 16.4042);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WaterPressure', 0, 20, 5, 0, 65.6168, 16.4042);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SSPLength', 1, 50, 15, 3.28084, 164.042, 49.2126);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WallLength', 1, 10000, 100, 3.28084, 32808.4, 328.084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('HzmAzRatio', 0, 10, 1, 0, 10, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Plate', 0, 2000, NULL, 0, 78.740157, NULL);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Ks', 0.1, 1, 0.6, 0.1, 1, 0.6);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Kt', 0.5, 1, 0.55, 0.5, 1, 0.55);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SfAsdoThread', 1, 3, 1.5, 1, 3, 1.5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SfAsdoShaft', 1, 3, 1.5, 1, 3, 1.5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SfTorrevanNetArea', 1, 3, 1.5, 1, 3, 1.5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WalingFS', 1, 3, 1.5, 1, 3, 1.5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Rsls', 0, 10000, 0, 0, 685.218, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Ruls', 0, 10000, 0, 0, 685.218, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('PlateT', 0, 100, 20, 0, 3.937008, 0.787402);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('NAnchor', 1, 10, 1, 1, 10, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Spacing', 0, 2000, 0, 0, 78.740157, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('TimesSSpUsed', 1, 10, 1, 1, 10, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('InitialLength', 1, 50, 15, 3.28084, 164.042, 49.2126);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('MinLength', 0, 50, 0, 0, 164.042, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('CuttingLength', 0, 50, 0, 0, 164.042, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('CuttingPercentage', 0, 100, 0, 0, 100, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('RecyclingRate', 0, 100, 100, 0, 100, 100);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Reuse', 0, 100, 0, 0, 100, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Recycle', 0, 100, 100, 0, 100, 100);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DistanceTransport', 0, 20000, 0, 0, 12427.42, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('CalculationStep', 0.01, 1, 0.1, 0.032808, 3.28084, 0.328084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('ClassicalSf', 1, 3, 1.5, 1, 3, 1.5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('Sf', 1, 3, 1.5, 1, 3, 1.5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SfMax', 1, 5, 2, 1, 5, 2);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DeltaE', 0, 1, 0.01, 0, 3.28084, 0.032808);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('PercentageOfF0', 0, 100, 10, 0, 100, 10);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('AnchorMaximumAccidentalBendingMomentPct', 0, 100, 25, 0, 100, 25);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DistanceBetweenWalls', 1, 100, 15, 3.28084, 328.084, 49.2126);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WallLambda', -30, 30, 0, -30, 30, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DeltaPhi', -1, 1, 0.667, -1, 1, 0.667);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DeltaPPhi', -1, 1, -0.667, -1, 1, -0.667);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('KGamma', 0, 20, 0.279, 0, 20, 0.279);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('KC', 0, 10, 1.1, 0, 10, 1.1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('KMin', 0, 1, 0.2, 0, 1, 0.2);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilPhi', 0, 50, 30, 0, 50, 30);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilC', 0, 500, 0, 0, 10442.7, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilGamma', 10, 25, 18, 63.6588, 159.147, 114.58584);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilGammaD', 10, 25, 17, 63.6588, 159.147, 108.21996);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilGammaPrime', 0, 15, 10, 0, 95.4882, 63.6588);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilHRefTop', -1000, 1000, 0, -3280.84, 3280.84, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SoilHRefBottom', -1000, 1000, -5, -3280.84, 3280.84, -16.4042);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('NglA', 0, 100, 0, 0, 328.084, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('NglB', 0, 100, 0, 0, 328.084, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('NglBeta', -45, 45, 0, -45, 45, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('NglDeltaA', -100, 100, 0, -328.084, 328.084, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('LoadsQ', -1000, 1000, 10, -20885.4, 20885.4, 208.854);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('LoadsQCaquot', -1000, 1000, 10, -20885.4, 20885.4, 208.854);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DistributedLoadsQ', -1000, 1000, 10, -20885.4, 20885.4, 208.854);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('LoadsF', -1000, 1000, 10, -68.5218, 68.5218, 0.685218);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('LoadsA', 0, 100, 1, 0, 328.084, 3.28084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('LoadsL', 0, 100, 1, 0, 328.084, 3.28084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('LoadsAlpha', -90, 90, 0, -90, 90, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('BetaAnchor', -45, 45, 0, -45, 45, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('PressureU', 0, 1000, 0, 0, 20885.4, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('StrutAlpha', -90, 90, 0, -90, 90, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('AnchorAlpha', -90, 90, 0, -90, 90, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('AnchorLFree', 0, 100, 10, 0, 328.084, 32.8084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('AnchorLEmbedded', 0, 100, 5, 0, 328.084, 16.4042);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('AnchorFed', 0, 10000, 0, 0, 685.218, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WaveLoadsH', 0, 20, 1, 0, 65.6168, 3.28084);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WaveLoadsT', 0, 30, 5, 0, 30, 5);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('WaveLoadsTheta', -90, 90, 0, -90, 90, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SeismicKh', 0, 1, 0, 0, 1, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('SeismicKv', -1, 1, 0, -1, 1, 0);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('DeltaF', 0, 1, 0.01, 0, 3.28084, 0.032808);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('F0Percent', 0, 100, 10, 0, 100, 10);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('FactorGamma', 0, 10, 1, 0, 10, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('FactorGeneral', 0, 10, 1, 0, 10, 1);
INSERT INTO [Boundaries] ([VariableName], [MinMetric], [MaxMetric], [InitialMetric], [MinImperial], [MaxImperial], [InitialImperial]) VALUES ('GammaFactors', 0, 10, 1.35, 0, 10, 1.35);

