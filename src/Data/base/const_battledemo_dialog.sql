CREATE TABLE const_battledemo_dialog (demo_dialog_id INTEGER DEFAULT 0, dialog_content_id INTEGER DEFAULT 0, appear_phase INTEGER DEFAULT 0, appear_round INTEGER DEFAULT 0, bg_id INTEGER DEFAULT 0);
INSERT INTO const_battledemo_dialog VALUES (1, 1, 1, 0, 1);
INSERT INTO const_battledemo_dialog VALUES (2, 3, 3, 0, 1);
