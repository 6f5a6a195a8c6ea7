CREATE TABLE const_task (task_id INTEGER DEFAULT 0, task_type INTEGER DEFAULT 0, instance_group_id INTEGER DEFAULT 0, instance_id INTEGER DEFAULT 0, instance_mode INTEGER DEFAULT 0, stage_id INTEGER DEFAULT 0, talk_type INTEGER DEFAULT 0, dialog_id INTEGER DEFAULT 0);
INSERT INTO const_task VALUES (1, 1, 1, 1, 1, 2, 1, 2);
INSERT INTO const_task VALUES (2, 3, 0, 0, 0, 0, 0, 0);
INSERT INTO const_task VALUES (3, 12, 0, 0, 0, 0, 0, 0);
