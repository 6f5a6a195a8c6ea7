CREATE TABLE cap_gemstone_grid_open (grid_id INTEGER DEFAULT 0, plant_level INTEGER DEFAULT 0, cost_diamond INTEGER DEFAULT 0, material_id INTEGER DEFAULT 0, material_num INTEGER DEFAULT 0);
INSERT INTO cap_gemstone_grid_open VALUES (1, 1, 0, 0, 0);
INSERT INTO cap_gemstone_grid_open VALUES (2, 3, 0, 0, 0);
INSERT INTO cap_gemstone_grid_open VALUES (3, 5, 0, 0, 0);
INSERT INTO cap_gemstone_grid_open VALUES (4, 7, 0, 0, 0);
INSERT INTO cap_gemstone_grid_open VALUES (5, 9, 0, 0, 0);
INSERT INTO cap_gemstone_grid_open VALUES (6, 10, 100, 104, 1);
