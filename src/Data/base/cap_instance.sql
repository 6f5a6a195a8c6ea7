CREATE TABLE cap_instance (instance_id INTEGER DEFAULT 0, min_level INTEGER DEFAULT 0, mode INTEGER DEFAULT 1);
INSERT INTO cap_instance VALUES (1, 1, 1);
INSERT INTO cap_instance VALUES (2, 1, 1);
INSERT INTO cap_instance VALUES (3, 3, 1);
INSERT INTO cap_instance VALUES (4, 5, 1);
