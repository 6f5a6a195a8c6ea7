-- resource.db: the resource store that JR_ResourceManager reads and JR_ResourceUpdater fills.
CREATE TABLE res_info (res_version INTEGER, res_stage INTEGER);
CREATE TABLE res_mapping (res_name TEXT PRIMARY KEY, res_size INTEGER, res_rowid INTEGER, res_ver INTEGER);
CREATE TABLE res_data (res_content BLOB);
INSERT INTO res_info VALUES (1, 0);
