CREATE TABLE cap_instance_stage (instance_id INTEGER DEFAULT 0, stage_id INTEGER DEFAULT 0, mode INTEGER DEFAULT 1, stage_type INTEGER DEFAULT 1, stage_name TEXT DEFAULT '', player_min_level INTEGER DEFAULT 0, physical_delta_value INTEGER DEFAULT 0, stage_boss_level INTEGER DEFAULT 0, stage_boss_icon INTEGER DEFAULT 0, model_id INTEGER DEFAULT 0, dropout_list TEXT DEFAULT '');
INSERT INTO cap_instance_stage VALUES (1, 1, 1, 1, '草原入口', 1, 5, 1, 1001, 1001, '101~10%');
INSERT INTO cap_instance_stage VALUES (1, 2, 1, 2, '向日葵王', 1, 5, 2, 1002, 1002, '101~20%,102~10%');
INSERT INTO cap_instance_stage VALUES (2, 3, 1, 1, '小河边', 1, 5, 3, 2001, 2001, '102~10%');
INSERT INTO cap_instance_stage VALUES (2, 4, 1, 2, '射手营地', 2, 5, 4, 2002, 2002, '103~20%');
INSERT INTO cap_instance_stage VALUES (3, 5, 1, 1, '沙丘', 3, 6, 5, 3001, 3001, '101~10%');
INSERT INTO cap_instance_stage VALUES (3, 6, 1, 2, '仙人掌堡', 3, 6, 6, 3001, 3001, '103~20%');
INSERT INTO cap_instance_stage VALUES (4, 7, 1, 1, '草原深处', 5, 6, 7, 1001, 1001, '102~10%');
INSERT INTO cap_instance_stage VALUES (4, 8, 1, 2, '草原之王', 5, 6, 8, 1002, 1002, '104~5%');
