-- The device database, in the plainest form that the public jobs read. The build makes
-- DeviceDatabase.db from this file in the output folder. Flags are INTEGER 0/1.
CREATE TABLE Admin (PName TEXT PRIMARY KEY, PVal TEXT);
INSERT INTO Admin VALUES ('DBVersion', '1.0.0');

-- eapSizeBug: gateways of this class take credential entries only with the size field 1.
CREATE TABLE DeviceClasses (ID INTEGER PRIMARY KEY, eapSizeBug INTEGER NOT NULL DEFAULT 0);
INSERT INTO DeviceClasses VALUES (40, 0);
INSERT INTO DeviceClasses VALUES (41, 1);

-- A list object: its header, then the structure KNo = ID (length word and table), then DataSize
-- bytes of entries.
CREATE TABLE ListObjects (ID INTEGER PRIMARY KEY, Name TEXT, Version INTEGER, HeaderLen INTEGER, DataSize INTEGER);
INSERT INTO ListObjects VALUES (1, 'VN_TD_Containers', 1, 4, 512);

-- Position of an attribute of structure KNo in bytes, the fraction the bit; AttribName '' is the
-- size of the whole structure.
CREATE TABLE com_Struct_Fields (KNo INTEGER, AttribName TEXT, Position REAL);
INSERT INTO com_Struct_Fields VALUES (1, '', 66);
