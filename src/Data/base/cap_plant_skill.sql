CREATE TABLE cap_plant_skill (skill_id INTEGER DEFAULT 0, skill_name TEXT DEFAULT '', skill_type INTEGER DEFAULT 0, skill_nature INTEGER DEFAULT 0, family INTEGER DEFAULT 0, skill_affect_target INTEGER DEFAULT 0, skill_desc TEXT DEFAULT '', skill_icon INTEGER DEFAULT 0, skill_damage_type INTEGER DEFAULT 0, pos INTEGER DEFAULT 0);
INSERT INTO cap_plant_skill VALUES (1, '坚韧', 2, 2, 0, 1, '被动：提高自身物理防御', 1, 4, 1);
INSERT INTO cap_plant_skill VALUES (101, '旋风斩', 1, 1, 1, 2, '对敌方单体造成物理伤害', 101, 1, 1);
INSERT INTO cap_plant_skill VALUES (201, '火球术', 1, 1, 2, 2, '对敌方单体造成魔法伤害', 201, 2, 1);
INSERT INTO cap_plant_skill VALUES (301, '水箭', 1, 1, 3, 2, '对敌方单体造成物理伤害', 301, 1, 1);
INSERT INTO cap_plant_skill VALUES (102, '风刃', 1, 1, 1, 2, '对敌方单体造成物理伤害', 102, 1, 1);
INSERT INTO cap_plant_skill VALUES (103, '风暴', 1, 1, 1, 2, '对敌方全体造成魔法伤害', 103, 2, 1);
