CREATE TABLE cap_material_achieve_type (material_id INTEGER DEFAULT 0, achieve_type TEXT DEFAULT '');
INSERT INTO cap_material_achieve_type VALUES (101, '闯关 1-2 掉落');
INSERT INTO cap_material_achieve_type VALUES (102, '商城购买');
INSERT INTO cap_material_achieve_type VALUES (103, '闯关 2-2 掉落');
INSERT INTO cap_material_achieve_type VALUES (104, '商城购买');
