CREATE TABLE cap_material (material_id INTEGER DEFAULT 0, material_name TEXT DEFAULT '', material_icon INTEGER DEFAULT 0, material_desc TEXT DEFAULT '', material_pay_type INTEGER DEFAULT 0, material_pay_num INTEGER DEFAULT 0);
INSERT INTO cap_material VALUES (101, '进化石', 101, '宠物进化所需的材料', 2, 10);
INSERT INTO cap_material VALUES (102, '技能书', 102, '学习和升级技能所需的材料', 1, 500);
INSERT INTO cap_material VALUES (103, '阵位石', 103, '升级阵位所需的材料', 2, 5);
INSERT INTO cap_material VALUES (104, '开孔钻', 104, '开启第6个宝石插槽所需的材料', 2, 50);
