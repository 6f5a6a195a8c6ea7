CREATE TABLE cap_gold_ore_level (level INTEGER DEFAULT 0, level_up_need_time INTEGER DEFAULT 0, need_money INTEGER DEFAULT 0, add_money INTEGER DEFAULT 0, exploit_cd_time INTEGER DEFAULT 0);
INSERT INTO cap_gold_ore_level VALUES (1, 3600000, 1000, 100, 1800000);
INSERT INTO cap_gold_ore_level VALUES (2, 7200000, 2000, 200, 3600000);
INSERT INTO cap_gold_ore_level VALUES (3, 14400000, 4000, 300, 5400000);
