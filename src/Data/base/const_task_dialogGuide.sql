CREATE TABLE const_task_dialogGuide (task_id INTEGER DEFAULT 0, guide_id INTEGER DEFAULT 0, scense TEXT DEFAULT '');
INSERT INTO const_task_dialogGuide VALUES (1, 1, 'InstanceScene');
INSERT INTO const_task_dialogGuide VALUES (2, 2, 'MainMenuScene');
