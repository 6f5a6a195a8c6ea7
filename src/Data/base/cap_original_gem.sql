CREATE TABLE cap_original_gem (original_gem_type INTEGER DEFAULT 0, next_gem_rate REAL DEFAULT 0, next_gem_type INTEGER DEFAULT 0, return_gem_type INTEGER DEFAULT 0, cost_currency INTEGER DEFAULT 0, original_gem_name TEXT DEFAULT '');
INSERT INTO cap_original_gem VALUES (1, 0.5, 2, 1, 1000, '粗糙原石');
INSERT INTO cap_original_gem VALUES (2, 0.4, 3, 1, 2000, '普通原石');
INSERT INTO cap_original_gem VALUES (3, 0.3, 4, 1, 3000, '精致原石');
INSERT INTO cap_original_gem VALUES (4, 0.2, 5, 1, 4000, '完美原石');
INSERT INTO cap_original_gem VALUES (5, 0, 5, 1, 5000, '传说原石');
