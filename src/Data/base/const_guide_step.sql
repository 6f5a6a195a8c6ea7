CREATE TABLE const_guide_step (guideStepId INTEGER DEFAULT 0, showRect TEXT DEFAULT '', clickRect TEXT DEFAULT '', direction INTEGER DEFAULT 0, endToMainMenuScene INTEGER DEFAULT 0);
INSERT INTO const_guide_step VALUES (1, '400,240,120,60', '400,240,120,60', 1, 0);
INSERT INTO const_guide_step VALUES (2, '600,100,120,60', '600,100,120,60', 2, 1);
