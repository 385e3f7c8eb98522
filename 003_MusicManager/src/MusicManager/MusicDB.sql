-- MusicDB: the tables, keys and stored procedures that MusicDBDataContext maps
-- (MusicDB.designer.cs, Song__Tagmap.cs). Run it with sqlcmd against an empty database MusicDB.

CREATE TABLE dbo.Interprets (
    ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Interprets PRIMARY KEY,
    Name nvarchar(250) NOT NULL
);

CREATE TABLE dbo.Albums (
    ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Albums PRIMARY KEY,
    Name nvarchar(250) NOT NULL,
    InterpretID int NULL CONSTRAINT FK_Albums_Interprets REFERENCES dbo.Interprets (ID)
);

CREATE TABLE dbo.Genres (
    ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Genres PRIMARY KEY,
    Name nvarchar(250) NOT NULL
);

CREATE TABLE dbo.Riddims (
    ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Riddims PRIMARY KEY,
    Name nvarchar(250) NOT NULL
);

CREATE TABLE dbo.Tags (
    ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Tags PRIMARY KEY,
    Name nvarchar(250) NOT NULL
);

CREATE TABLE dbo.Songs (
    ID int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Songs PRIMARY KEY,
    Title nvarchar(250) NOT NULL,
    AlbumID int NULL CONSTRAINT FK_Songs_Albums REFERENCES dbo.Albums (ID),
    InterpretID int NULL CONSTRAINT FK_Songs_Interprets REFERENCES dbo.Interprets (ID),
    RiddimID int NULL CONSTRAINT FK_Songs_Riddims REFERENCES dbo.Riddims (ID),
    BPM int NOT NULL,
    GenreID int NULL CONSTRAINT FK_Songs_Genres REFERENCES dbo.Genres (ID),
    Path nvarchar(max) NULL
);

-- A song's tag rows go with the song, and with the tag.
CREATE TABLE dbo.TagMaps (
    SongID int NOT NULL CONSTRAINT FK_TagMaps_Songs REFERENCES dbo.Songs (ID) ON DELETE CASCADE,
    TagID int NOT NULL CONSTRAINT FK_TagMaps_Tags REFERENCES dbo.Tags (ID) ON DELETE CASCADE,
    CONSTRAINT PK_TagMaps PRIMARY KEY (SongID, TagID)
);
GO

-- The songs at positions @start to @end - 1 (counted from 0). @orderBy picks one of a fixed set
-- of orders, 'Title ASC' or 'Title DESC'; any other value orders by ID. It is never run as SQL.
CREATE PROCEDURE dbo.GetSongs @start int, @end int, @orderBy nvarchar(50)
AS
SELECT ID, Title, AlbumID, InterpretID, RiddimID, BPM, GenreID, Path
FROM (
    SELECT ID, Title, AlbumID, InterpretID, RiddimID, BPM, GenreID, Path,
        ROW_NUMBER() OVER (ORDER BY
            CASE WHEN @orderBy = N'Title ASC' THEN Title END ASC,
            CASE WHEN @orderBy = N'Title DESC' THEN Title END DESC,
            ID) AS Position
    FROM dbo.Songs
) AS Numbered
WHERE Position > @start AND Position <= @end
ORDER BY Position;
GO

CREATE PROCEDURE dbo.GetInterpretByName @name nvarchar(250)
AS
SELECT ID, Name FROM dbo.Interprets WHERE Name = @name;
GO

CREATE PROCEDURE dbo.GetAlbumByName @name nvarchar(250)
AS
SELECT ID, Name, InterpretID FROM dbo.Albums WHERE Name = @name;
GO

CREATE PROCEDURE dbo.GetGenreByName @name nvarchar(250)
AS
SELECT ID, Name FROM dbo.Genres WHERE Name = @name;
GO
