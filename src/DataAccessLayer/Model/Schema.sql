-- Creates the document database on SQLite; identity keys are INTEGER PRIMARY KEY.
CREATE TABLE t0001Projects (
    ProjectID TEXT NOT NULL PRIMARY KEY,
    ProjectP3ID INTEGER
);

CREATE TABLE t100SecurityUsers (
    UserID INTEGER PRIMARY KEY,
    LastName TEXT
);

CREATE TABLE TPurposeOfIssue (
    ID INTEGER PRIMARY KEY,
    Title TEXT,
    Description TEXT,
    Type INTEGER NOT NULL
);

CREATE TABLE TTransmittal (
    ID INTEGER PRIMARY KEY,
    TransmittalNo TEXT,
    TransmittalDate TEXT NOT NULL,
    Description TEXT,
    TransmittalType INTEGER NOT NULL,
    CreationUserID INTEGER NOT NULL,
    CreationDate TEXT NOT NULL,
    LastModifiedDate TEXT,
    LastModifiedUserID INTEGER
);

CREATE TABLE TEngineeringDocument (
    ID INTEGER PRIMARY KEY,
    DocumentNo TEXT,
    DocumentTitle TEXT,
    ProjectID TEXT NOT NULL,
    DisciplineID INTEGER NOT NULL,
    DisciplineName TEXT,
    SheetNo INTEGER,
    TransmittalID INTEGER,
    PurposeOfIssueID INTEGER,
    Description TEXT,
    Revision TEXT,
    CurrentState INTEGER,
    FileDirection TEXT,
    CreationUserID INTEGER NOT NULL,
    CreationDate TEXT NOT NULL,
    LastModifiedDate TEXT,
    LastModifiedUserID INTEGER,
    CheckDocNumber INTEGER,
    CheckUnitName INTEGER,
    CheckDocTitle INTEGER,
    CheckDocRev INTEGER,
    CheckPageNumber INTEGER,
    CheckTableContent INTEGER,
    ChecDocFormat INTEGER,
    CheckRevMark INTEGER,
    CheckProject INTEGER,
    UploadPdf INTEGER,
    Appendix INTEGER,
    ChangeReferPrevious INTEGER,
    ChangeLeadOptim INTEGER
);

-- The document catalogue: one row per engineering document with its project's int id.
CREATE VIEW VEngineeringDocument AS
SELECT d.ID AS Id, p.ProjectP3ID AS ProjId, d.ProjectID AS ProjectId, d.DocumentNo AS DocShortName,
       d.DocumentTitle AS DocTitle, d.DisciplineID AS DisciplineId, d.DisciplineName AS DisciplineName
FROM TEngineeringDocument d
LEFT JOIN t0001Projects p ON p.ProjectID = d.ProjectID;
