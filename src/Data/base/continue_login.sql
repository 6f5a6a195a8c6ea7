CREATE TABLE continue_login (day_id INTEGER DEFAULT 0, prize_name TEXT DEFAULT '', prize_num INTEGER DEFAULT 0);
INSERT INTO continue_login VALUES (1, '金币', 1000);
INSERT INTO continue_login VALUES (2, '体力药水', 1);
INSERT INTO continue_login VALUES (3, '钻石', 20);
