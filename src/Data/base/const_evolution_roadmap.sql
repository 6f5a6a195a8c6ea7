CREATE TABLE const_evolution_roadmap (roadmap_id INTEGER DEFAULT 0, plant_id INTEGER DEFAULT 0, plant_name TEXT DEFAULT '', plant_icon INTEGER DEFAULT 0, min_plant_level INTEGER DEFAULT 0, roadmap_index INTEGER DEFAULT 0);
INSERT INTO const_evolution_roadmap VALUES (1, 1001, '向日葵', 1001, 10, 1);
INSERT INTO const_evolution_roadmap VALUES (1, 1002, '金盏花', 1002, 0, 2);
INSERT INTO const_evolution_roadmap VALUES (2, 2001, '豌豆射手', 2001, 10, 1);
INSERT INTO const_evolution_roadmap VALUES (2, 2002, '火焰射手', 2002, 0, 2);
INSERT INTO const_evolution_roadmap VALUES (3, 3001, '仙人掌', 3001, 0, 1);
