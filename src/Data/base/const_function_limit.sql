CREATE TABLE const_function_limit (function_id INTEGER DEFAULT 0, function_description TEXT DEFAULT '', limit_guide_id INTEGER DEFAULT 0, unavailable_tip TEXT DEFAULT '', available_tip TEXT DEFAULT '');
INSERT INTO const_function_limit VALUES (1, '技能', 1, '完成新手引导1后开启技能', '技能已开启');
INSERT INTO const_function_limit VALUES (2, '竞技场', 2, '完成新手引导2后开启竞技场', '竞技场已开启');
INSERT INTO const_function_limit VALUES (3, '金矿', 2, '完成新手引导2后开启金矿', '金矿已开启');
