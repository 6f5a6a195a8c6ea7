CREATE TABLE cap_gemstone_property (gem_id INTEGER DEFAULT 0, gem_level INTEGER DEFAULT 0, hp REAL DEFAULT 0, attack REAL DEFAULT 0, defense REAL DEFAULT 0, crit REAL DEFAULT 0, magic_parry REAL DEFAULT 0, physical_parry REAL DEFAULT 0, property_desc TEXT DEFAULT '');
INSERT INTO cap_gemstone_property VALUES (1, 1, 100, 0, 0, 0, 0, 0, '生命+100');
INSERT INTO cap_gemstone_property VALUES (1, 2, 200, 0, 0, 0, 0, 0, '生命+200');
INSERT INTO cap_gemstone_property VALUES (2, 1, 0, 20, 0, 0, 0, 0, '攻击+20');
INSERT INTO cap_gemstone_property VALUES (2, 2, 0, 40, 0, 0, 0, 0, '攻击+40');
INSERT INTO cap_gemstone_property VALUES (3, 1, 0, 0, 20, 0, 0, 0, '防御+20');
INSERT INTO cap_gemstone_property VALUES (3, 2, 0, 0, 40, 0, 0, 0, '防御+40');
