CREATE TABLE cap_family_desc (family_id INTEGER DEFAULT 0, family_desc TEXT DEFAULT '');
INSERT INTO cap_family_desc VALUES (1, '风系：物理与魔法兼修，攻守均衡。');
INSERT INTO cap_family_desc VALUES (2, '火系：擅长魔法攻击，输出强大。');
INSERT INTO cap_family_desc VALUES (3, '水系：擅长物理攻击，生命坚韧。');
