CREATE TABLE cap_gemstone (gem_id INTEGER DEFAULT 0, gem_type INTEGER DEFAULT 0, gem_quality INTEGER DEFAULT 0, gem_name TEXT DEFAULT '', gem_icon INTEGER DEFAULT 0, gem_desc TEXT DEFAULT '', exp INTEGER DEFAULT 0);
INSERT INTO cap_gemstone VALUES (1, 1, 1, '红宝石', 301, '镶嵌后提高生命', 10);
INSERT INTO cap_gemstone VALUES (2, 2, 1, '蓝宝石', 302, '镶嵌后提高攻击', 10);
INSERT INTO cap_gemstone VALUES (3, 3, 2, '绿宝石', 303, '镶嵌后提高防御', 20);
INSERT INTO cap_gemstone VALUES (4, 7, 3, '经验宝石', 304, '用于宝石升级，不可镶嵌', 50);
