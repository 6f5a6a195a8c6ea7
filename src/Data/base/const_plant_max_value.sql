CREATE TABLE const_plant_max_value (plant_id INTEGER DEFAULT 0, max_attact INTEGER DEFAULT 0, max_hp INTEGER DEFAULT 0, max_physical_shove REAL DEFAULT 0, max_critical_strikeRate REAL DEFAULT 0, max_physical_defense INTEGER DEFAULT 0, max_magic_defense INTEGER DEFAULT 0, max_magic_shove REAL DEFAULT 0);
INSERT INTO const_plant_max_value VALUES (1001, 300, 2000, 0.1, 0.1, 150, 150, 0.1);
INSERT INTO const_plant_max_value VALUES (1002, 600, 4000, 0.15, 0.15, 300, 300, 0.15);
INSERT INTO const_plant_max_value VALUES (2001, 350, 1800, 0.05, 0.15, 120, 180, 0.1);
INSERT INTO const_plant_max_value VALUES (2002, 700, 3600, 0.1, 0.2, 240, 360, 0.15);
INSERT INTO const_plant_max_value VALUES (3001, 320, 2400, 0.15, 0.1, 200, 120, 0.05);
INSERT INTO const_plant_max_value VALUES (4001, 900, 6000, 0.2, 0.25, 450, 400, 0.15);
INSERT INTO const_plant_max_value VALUES (4002, 950, 5400, 0.15, 0.25, 380, 480, 0.2);
