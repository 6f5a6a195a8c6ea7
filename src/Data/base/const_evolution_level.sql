CREATE TABLE const_evolution_level (process INTEGER DEFAULT 0, min_level INTEGER DEFAULT 0, max_level INTEGER DEFAULT 0);
INSERT INTO const_evolution_level VALUES (1, 1, 30);
INSERT INTO const_evolution_level VALUES (2, 1, 60);
