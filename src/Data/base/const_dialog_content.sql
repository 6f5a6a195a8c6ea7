CREATE TABLE const_dialog_content (dialog_id INTEGER DEFAULT 0, dialog_step INTEGER DEFAULT 0, npc_id INTEGER DEFAULT 0, npc_name TEXT DEFAULT '', npc_pos INTEGER DEFAULT 0, content TEXT DEFAULT '');
INSERT INTO const_dialog_content VALUES (1, 1, 1, '长老', 0, '僵尸来袭，快保护家园！');
INSERT INTO const_dialog_content VALUES (1, 2, 0, '我', 1, '交给我吧！');
INSERT INTO const_dialog_content VALUES (2, 1, 1, '长老', 0, '草原深处的向日葵王在等着你。');
INSERT INTO const_dialog_content VALUES (3, 1, 1, '长老', 0, '干得好，去挑选你的第一只宠物吧。');
INSERT INTO const_dialog_content VALUES (4, 1, 2, '向导', 0, '欢迎来到植物世界，跟我来看看吧。');
