CREATE TABLE cap_plant_evolution (plant_evolution_id INTEGER DEFAULT 0, src_plant_id INTEGER DEFAULT 0, min_plant_level INTEGER DEFAULT 0, dst_plant_id INTEGER DEFAULT 0);
INSERT INTO cap_plant_evolution VALUES (1, 1001, 10, 1002);
INSERT INTO cap_plant_evolution VALUES (2, 2001, 10, 2002);
