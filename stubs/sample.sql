-- Sample database for the program and its tests: MariaDB stands in for SQL Server here
-- (see stubs/SQLDMO). Loaded by stubs/start-mariadb.sh; running it again starts it afresh.
DROP DATABASE IF EXISTS Kurye;
CREATE DATABASE Kurye;
USE Kurye;

-- Lookup table with an identity key.
CREATE TABLE Sehir (
    SehirId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SehirAdi varchar(50) NOT NULL
);

-- Identity key, a foreign key to the lookup table, varied types and the soft-delete column.
CREATE TABLE Gonderi (
    GonderiId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SehirId int NOT NULL,
    Alici varchar(100) NOT NULL,
    TeslimTarihi datetime NULL,
    Ucret decimal(18,2) NOT NULL,
    Acil bit NOT NULL,
    SilinmisMi bit NOT NULL DEFAULT 0,
    CONSTRAINT FK_Gonderi_Sehir FOREIGN KEY (SehirId) REFERENCES Sehir (SehirId)
);

-- A two-column key and no identity.
CREATE TABLE GonderiDurum (
    GonderiId int NOT NULL,
    SiraNo int NOT NULL,
    Aciklama varchar(200) NULL,
    PRIMARY KEY (GonderiId, SiraNo)
);

-- No key and no identity.
CREATE TABLE Kayit (
    Mesaj varchar(200) NOT NULL,
    Tarih datetime NULL,
    Kullanici varchar(50) NULL
);

-- A name that starts in lower case, with the soft-delete column.
CREATE TABLE adres (
    AdresId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Sokak varchar(100) NOT NULL,
    SilinmisMi bit NOT NULL DEFAULT 0
);

-- Two foreign keys to the same lookup table, a decimal of another size and a bit column
-- under another name than the soft-delete one.
CREATE TABLE Tasima (
    TasimaId int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    CikisSehirId int NOT NULL,
    VarisSehirId int NOT NULL,
    Agirlik decimal(10,3) NOT NULL,
    Pasif bit NOT NULL DEFAULT 0,
    CONSTRAINT FK_Tasima_CikisSehir FOREIGN KEY (CikisSehirId) REFERENCES Sehir (SehirId),
    CONSTRAINT FK_Tasima_VarisSehir FOREIGN KEY (VarisSehirId) REFERENCES Sehir (SehirId)
);

-- A string key and one more column of the same type.
CREATE TABLE Ulke (
    UlkeKodu char(2) NOT NULL PRIMARY KEY,
    UlkeAdi varchar(50) NOT NULL
);

DELIMITER //
CREATE PROCEDURE GonderiEkle(IN pSehirId int, IN pAlici varchar(100), IN pUcret decimal(18,2), OUT pGonderiId int)
BEGIN
    INSERT INTO Gonderi (SehirId, Alici, Ucret, Acil, SilinmisMi) VALUES (pSehirId, pAlici, pUcret, 0, 0);
    SET pGonderiId = LAST_INSERT_ID();
END //
-- Selects from two tables.
CREATE PROCEDURE GonderiListele(IN pSehirId int)
BEGIN
    SELECT g.*, s.SehirAdi FROM Gonderi g JOIN Sehir s ON s.SehirId = g.SehirId WHERE g.SehirId = pSehirId AND g.SilinmisMi = 0;
END //
-- Names two tables.
CREATE PROCEDURE GonderiDurumEkle(IN pGonderiId int, IN pSiraNo int, IN pAciklama varchar(200))
BEGIN
    INSERT INTO GonderiDurum (GonderiId, SiraNo, Aciklama) VALUES (pGonderiId, pSiraNo, pAciklama);
    UPDATE Gonderi SET TeslimTarihi = NOW() WHERE GonderiId = pGonderiId;
END //
-- Two output parameters.
CREATE PROCEDURE GonderiTeslimEt(IN pGonderiId int, OUT pTeslimTarihi datetime, OUT pAcil bit)
BEGIN
    SET pTeslimTarihi = NOW();
    SET pAcil = 0;
    UPDATE Gonderi SET TeslimTarihi = pTeslimTarihi, Acil = pAcil WHERE GonderiId = pGonderiId;
END //
-- Names no table.
CREATE PROCEDURE SunucuSaati(OUT pSaat datetime)
BEGIN
    SET pSaat = NOW();
END //
DELIMITER ;

INSERT INTO Sehir (SehirAdi) VALUES ('Ankara'), ('Istanbul');

-- A login with a password, for the login-and-password connection.
CREATE USER IF NOT EXISTS 'codefactory'@'localhost' IDENTIFIED BY 'codefactory';
CREATE USER IF NOT EXISTS 'codefactory'@'127.0.0.1' IDENTIFIED BY 'codefactory';
GRANT ALL ON Kurye.* TO 'codefactory'@'localhost';
GRANT ALL ON Kurye.* TO 'codefactory'@'127.0.0.1';
-- Lets the login read the procedures' text, as SQL Server shows it to a database owner.
GRANT SELECT ON mysql.proc TO 'codefactory'@'localhost';
GRANT SELECT ON mysql.proc TO 'codefactory'@'127.0.0.1';
