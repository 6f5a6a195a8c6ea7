CREATE TABLE const_tip_content (tip_id INTEGER DEFAULT 0, tip_content TEXT DEFAULT '');
INSERT INTO const_tip_content VALUES (1, '宠物达到10级后可以进化。');
INSERT INTO const_tip_content VALUES (2, '每天登录可以领取连续登录奖励。');
INSERT INTO const_tip_content VALUES (3, '体力不足时可以用钻石购买体力。');
