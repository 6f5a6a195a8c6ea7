CREATE TABLE cap_instance_group_mapping (group_id INTEGER DEFAULT 0, instance_id INTEGER DEFAULT 0);
INSERT INTO cap_instance_group_mapping VALUES (1, 1);
INSERT INTO cap_instance_group_mapping VALUES (1, 2);
INSERT INTO cap_instance_group_mapping VALUES (1, 3);
INSERT INTO cap_instance_group_mapping VALUES (1, 4);
