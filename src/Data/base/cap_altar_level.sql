CREATE TABLE cap_altar_level (level INTEGER DEFAULT 0, level_up_need_time INTEGER DEFAULT 0, need_money INTEGER DEFAULT 0);
INSERT INTO cap_altar_level VALUES (1, 60, 1000);
INSERT INTO cap_altar_level VALUES (2, 120, 3000);
INSERT INTO cap_altar_level VALUES (3, 240, 6000);
