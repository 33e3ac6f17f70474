-- The game's database: schema and first data (the state ResetBtn writes, with an empty user name).
CREATE TABLE userinfo (id INTEGER PRIMARY KEY, level TEXT, health TEXT, damage TEXT, speed TEXT, item TEXT, gold TEXT, exp INTEGER);
INSERT INTO userinfo VALUES (1, '1', '580', '87', '5', 'MainBlade', '1500', 0);

CREATE TABLE setting (id INTEGER PRIMARY KEY, ef_sound TEXT, bg_sound TEXT, play_mode INTEGER, standard INTEGER, user_name TEXT);
INSERT INTO setting VALUES (1, '0.5', '0.5', 0, 0, '');

CREATE TABLE inventory (id INTEGER PRIMARY KEY, name TEXT, worth INTEGER, sold INTEGER, damage INTEGER, speed INTEGER, used INTEGER);
INSERT INTO inventory VALUES
  (1, 'StarBlade', 300, 0, 95, 1, 0),
  (2, 'NaviBlade', 500, 0, 105, 2, 0),
  (3, 'TopBlade', 700, 0, 115, 2, 0),
  (4, 'BottomBlade', 900, 0, 125, 3, 0),
  (5, 'JapanBlade', 1100, 0, 140, 3, 0),
  (6, 'MainBlade', 200, 1, 87, 0, 1),
  (7, 'FinalSword', 1300, 0, 160, 4, 0),
  (8, 'DragonSword', 1600, 0, 190, 4, 0),
  (9, 'DaggerChain', 2000, 0, 230, 5, 0);

CREATE TABLE missionlist (id INTEGER PRIMARY KEY, name TEXT, state INTEGER);
INSERT INTO missionlist VALUES (1, 'Mission 1', 1), (2, 'Mission 2', 0), (3, 'Mission 3', 0), (4, 'Mission 4', 0), (5, 'Mission 5', 0), (6, 'Mission 6', 0);

CREATE TABLE other (id INTEGER PRIMARY KEY, nowmission INTEGER);
INSERT INTO other VALUES (1, 1);
