CREATE TABLE const_award_info (award_id INTEGER DEFAULT 0, award_title TEXT DEFAULT '', award_content TEXT DEFAULT '');
INSERT INTO const_award_info VALUES (1, '首充奖励', '首次充值任意金额，获得双倍钻石和新手礼包。');
INSERT INTO const_award_info VALUES (2, '单挑奖励', '每天按排名发放金币和钻石。');
INSERT INTO const_award_info VALUES (3, '秘境奖励', '每周按秘境排名发放奖励。');
INSERT INTO const_award_info VALUES (4, '世界Boss奖励', '按伤害排名发放金币和材料。');
