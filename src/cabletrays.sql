-- База расширения «Кабельные лотки и крепления»: таблицы и столбцы, которые читает и пишет расширение
CREATE TABLE IF NOT EXISTS TbSettings (
    Name TEXT PRIMARY KEY,
    Value TEXT
);

-- Лотки, крышки, полки и крепления проекта для отчёта (заполняет PrepareDataReport)
CREATE TABLE IF NOT EXISTS TbTraysInProject (
    CODE TEXT,
    MOUNTINGPITCH REAL,
    QUANTITY INTEGER,
    CURRENTQUANTITY REAL,
    PROJECTGUID TEXT
);

-- Лотки, выгруженные из проектов: одна строка на код
CREATE TABLE IF NOT EXISTS TbCableTrays (
    CODE TEXT PRIMARY KEY,
    ARTICLE TEXT,
    NAME TEXT,
    COMBITECHSYSTEM TEXT,
    UNITS TEXT,
    DESIGNATION TEXT,
    MASS REAL,
    RPOVIDER TEXT,
    QUANTITY REAL
);

-- Крышки лотка: одна строка на пару лоток/крышка
CREATE TABLE IF NOT EXISTS TbCableTrayCovers (
    TRAYCODE TEXT,
    COVERCODE TEXT,
    COMBITECHSYSTEM TEXT,
    QUANTITY INTEGER,
    PRIMARY KEY (TRAYCODE, COVERCODE)
);

-- Полки (перегородки) лотка
CREATE TABLE IF NOT EXISTS TbCableTrayPartitions (
    TRAYCODE TEXT PRIMARY KEY,
    PARTITIONCODE TEXT,
    QUANTITY INTEGER
);

-- Свойства, которые «Добавить (обновить) свойства» добавляет в проект
CREATE TABLE IF NOT EXISTS TbPropertyFormula (
    PGUID TEXT,
    PNAME TEXT,
    PROPERTYTYPE TEXT,
    OBJECTTYPEGUID TEXT,
    FORMULA TEXT,
    ENUMERATIONDATA TEXT,
    CSVEXPORTFLAG INTEGER
);
