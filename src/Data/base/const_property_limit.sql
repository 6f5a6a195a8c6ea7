CREATE TABLE const_property_limit (property_id INTEGER DEFAULT 0, property_instance INTEGER DEFAULT 0, property_stage INTEGER DEFAULT 0, property_tip TEXT DEFAULT '');
INSERT INTO const_property_limit VALUES (1, 1, 0, '开始即开启');
INSERT INTO const_property_limit VALUES (2, 1, 2, '通关1-2后开启');
INSERT INTO const_property_limit VALUES (3, 2, 4, '通关2-2后开启');
INSERT INTO const_property_limit VALUES (4, 3, 6, '通关3-2后开启');
INSERT INTO const_property_limit VALUES (5, 4, 8, '通关4-2后开启');
