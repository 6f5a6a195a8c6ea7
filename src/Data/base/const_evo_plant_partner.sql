CREATE TABLE const_evo_plant_partner (plant_id INTEGER DEFAULT 0, partner_id INTEGER DEFAULT 0);
INSERT INTO const_evo_plant_partner VALUES (1001, 1);
INSERT INTO const_evo_plant_partner VALUES (1002, 1);
INSERT INTO const_evo_plant_partner VALUES (2001, 2);
INSERT INTO const_evo_plant_partner VALUES (2002, 2);
