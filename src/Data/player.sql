-- player database template (Resources/Raw/player): what PersistenceUserData keeps on the device.
CREATE TABLE account (username TEXT DEFAULT '', password TEXT DEFAULT '', email TEXT DEFAULT '', phone TEXT DEFAULT '', question TEXT DEFAULT '', answer TEXT DEFAULT '');
CREATE TABLE user_server (third_part_id TEXT DEFAULT '', zone_id INTEGER DEFAULT 0);
CREATE TABLE user_mail (mail_id INTEGER PRIMARY KEY, user_id INTEGER DEFAULT 0, title TEXT DEFAULT '', senderId INTEGER DEFAULT 0, sendername TEXT DEFAULT '', content TEXT DEFAULT '', sendTime TEXT DEFAULT '', read INTEGER DEFAULT 0);
CREATE TABLE const_lottery_history (user_id INTEGER DEFAULT 0, lottery_item_name TEXT DEFAULT '', lottery_item_num INTEGER DEFAULT 0);
CREATE TABLE const_user_announcement (id INTEGER, time TEXT, content TEXT, popup INTEGER, type INTEGER);
