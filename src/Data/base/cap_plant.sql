CREATE TABLE cap_plant (plant_id INTEGER DEFAULT 0, plant_name TEXT DEFAULT '', plant_desc TEXT DEFAULT '', plant_process INTEGER DEFAULT 0, family INTEGER DEFAULT 0, attact_type INTEGER DEFAULT 0, plant_icon INTEGER DEFAULT 0, max_plant_process INTEGER DEFAULT 0, attack_attibute INTEGER DEFAULT 0);
INSERT INTO cap_plant VALUES (1001, '向日葵', '风系的小战士', 1, 1, 1, 1001, 2, 1);
INSERT INTO cap_plant VALUES (1002, '金盏花', '向日葵的进化形态', 2, 1, 1, 1002, 2, 1);
INSERT INTO cap_plant VALUES (2001, '豌豆射手', '火系的射手', 1, 2, 2, 2001, 2, 2);
INSERT INTO cap_plant VALUES (2002, '火焰射手', '豌豆射手的进化形态', 2, 2, 2, 2002, 2, 2);
INSERT INTO cap_plant VALUES (3001, '仙人掌', '水系的守卫', 1, 3, 1, 3001, 1, 1);
INSERT INTO cap_plant VALUES (4001, '太阳神', '风系的稀有神兽', 6, 1, 1, 4001, 6, 1);
INSERT INTO cap_plant VALUES (4002, '风神', '风系的稀有神兽', 6, 1, 2, 4002, 6, 2);
