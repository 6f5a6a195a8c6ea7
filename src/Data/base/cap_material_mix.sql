CREATE TABLE cap_material_mix (mix_id INTEGER DEFAULT 0, src_material_id INTEGER DEFAULT 0, src_material_require_num TEXT DEFAULT '', dst_maerial_id INTEGER DEFAULT 0);
INSERT INTO cap_material_mix VALUES (1, 102, '3', 101);
INSERT INTO cap_material_mix VALUES (2, 103, '5', 104);
