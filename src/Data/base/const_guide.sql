CREATE TABLE const_guide (guide_id INTEGER DEFAULT 0, step INTEGER DEFAULT 0, method INTEGER DEFAULT 0, methodId INTEGER DEFAULT 0, iIsBeginFromMain INTEGER DEFAULT 0);
INSERT INTO const_guide VALUES (1, 1, 0, 4, 1);
INSERT INTO const_guide VALUES (1, 2, 1, 1, 1);
INSERT INTO const_guide VALUES (1, 2, 3, 1, 1);
INSERT INTO const_guide VALUES (1, 3, 2, 0, 1);
INSERT INTO const_guide VALUES (1, 4, 2, 0, 1);
INSERT INTO const_guide VALUES (1, 5, 2, 0, 1);
INSERT INTO const_guide VALUES (1, 6, 4, 1, 1);
INSERT INTO const_guide VALUES (2, 1, 0, 2, 0);
