CREATE TABLE cap_guide (guide_id INTEGER DEFAULT 0, next_guid_id INTEGER DEFAULT 0);
INSERT INTO cap_guide VALUES (1, 2);
INSERT INTO cap_guide VALUES (2, 0);
