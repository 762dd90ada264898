-- The DORDERIX catalogue database: films, people and the roles that link them.
CREATE TABLE MovieTable (
	Source    nvarchar(10)  NOT NULL,
	SourceID  nvarchar(50)  NOT NULL,
	Title     nvarchar(200) NULL,
	Release   nvarchar(4)   NULL,
	PRIMARY KEY (Source, SourceID)
);

CREATE TABLE PersonTable (
	Source    nvarchar(10)  NOT NULL,
	SourceID  nvarchar(50)  NOT NULL,
	FirstName nvarchar(100) NULL,
	LastName  nvarchar(100) NULL,
	Birthdate datetime      NULL,
	PRIMARY KEY (Source, SourceID)
);

CREATE TABLE RolesTable (
	movieSource  nvarchar(10)  NOT NULL,
	movieID      nvarchar(50)  NOT NULL,
	personSource nvarchar(10)  NOT NULL,
	personID     nvarchar(50)  NOT NULL,
	Role         nvarchar(50)  NOT NULL,
	Character    nvarchar(100) NULL,
	PRIMARY KEY (movieSource, movieID, personSource, personID, Role)
);
