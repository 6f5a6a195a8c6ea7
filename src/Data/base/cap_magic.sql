CREATE TABLE cap_magic (magic_id INTEGER DEFAULT 0, magic_name TEXT DEFAULT '', magic_icon INTEGER DEFAULT 0, magic_type INTEGER DEFAULT 0, magic_desc TEXT DEFAULT '');
INSERT INTO cap_magic VALUES (201, '体力药水', 201, 1, '使用后恢复20点体力');
INSERT INTO cap_magic VALUES (202, '金币袋', 202, 2, '使用后获得1000金币');
INSERT INTO cap_magic VALUES (203, '新手礼包', 203, 3, '打开后获得进化石和技能书');
