CREATE TABLE const_guide_model (modelGuideId INTEGER DEFAULT 0, showRect TEXT DEFAULT '', guideTargetDes TEXT DEFAULT '', direction INTEGER DEFAULT 0);
INSERT INTO const_guide_model VALUES (1, '300,200,200,200', 'instance', 1);
