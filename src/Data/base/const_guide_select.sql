CREATE TABLE const_guide_select (guideSelectId INTEGER DEFAULT 0, showRect TEXT DEFAULT '');
INSERT INTO const_guide_select VALUES (1, '100,100,200,80');
