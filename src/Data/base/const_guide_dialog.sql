CREATE TABLE const_guide_dialog (dialog_id INTEGER DEFAULT 0, npc_id INTEGER DEFAULT 0, npc_pos INTEGER DEFAULT 0, step INTEGER DEFAULT 0, content TEXT DEFAULT '', npc_name TEXT DEFAULT '');
INSERT INTO const_guide_dialog VALUES (1, 2, 0, 1, '欢迎来到植物世界，跟我来看看吧。', '向导');
INSERT INTO const_guide_dialog VALUES (1, 2, 0, 2, '点这里挑战第一关。', '向导');
