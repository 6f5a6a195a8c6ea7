CREATE TABLE cap_plant_evolution_cost (plant_evolution_id INTEGER DEFAULT 0, consume_type INTEGER DEFAULT 0, consume_ref_id INTEGER DEFAULT 0, consume_num INTEGER DEFAULT 0);
INSERT INTO cap_plant_evolution_cost VALUES (1, 1, 0, 1000);
INSERT INTO cap_plant_evolution_cost VALUES (1, 3, 101, 2);
INSERT INTO cap_plant_evolution_cost VALUES (2, 1, 0, 1000);
INSERT INTO cap_plant_evolution_cost VALUES (2, 3, 101, 2);
