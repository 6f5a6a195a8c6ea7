CREATE TABLE cap_instance_group (group_id INTEGER DEFAULT 0, group_name TEXT DEFAULT '', player_min_level INTEGER DEFAULT 0, is_open INTEGER DEFAULT 0);
INSERT INTO cap_instance_group VALUES (1, '青青草原', 1, 1);
INSERT INTO cap_instance_group VALUES (2, '烈焰山谷', 10, 0);
