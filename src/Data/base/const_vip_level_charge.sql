CREATE TABLE const_vip_level_charge (vip_level INTEGER DEFAULT 0, min_charge INTEGER DEFAULT 0);
INSERT INTO const_vip_level_charge VALUES (0, 0);
INSERT INTO const_vip_level_charge VALUES (1, 100);
INSERT INTO const_vip_level_charge VALUES (2, 500);
INSERT INTO const_vip_level_charge VALUES (3, 1000);
INSERT INTO const_vip_level_charge VALUES (4, 2000);
