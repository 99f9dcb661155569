-- Tables, clés et clés étrangères du modèle WinshoesEntityModel (base version 1.03).
-- Relançable : les clés étrangères et les tables existantes sont supprimées, puis recréées vides.

-- Suppression des clés étrangères existantes
IF OBJECT_ID(N'[dbo].[FK_MesureSetDataSet]', 'F') IS NOT NULL
    ALTER TABLE [dbo].[DataSet] DROP CONSTRAINT [FK_MesureSetDataSet];
IF OBJECT_ID(N'[dbo].[FK_ExamenSetMesureSet]', 'F') IS NOT NULL
    ALTER TABLE [dbo].[MesureSet] DROP CONSTRAINT [FK_ExamenSetMesureSet];
IF OBJECT_ID(N'[dbo].[FK_PatientSetExamenSet]', 'F') IS NOT NULL
    ALTER TABLE [dbo].[ExamenSet] DROP CONSTRAINT [FK_PatientSetExamenSet];
GO

-- Suppression des tables existantes (les tables filles d'abord)
IF OBJECT_ID(N'[dbo].[DataSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[DataSet];
IF OBJECT_ID(N'[dbo].[MesureSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[MesureSet];
IF OBJECT_ID(N'[dbo].[ExamenSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[ExamenSet];
IF OBJECT_ID(N'[dbo].[PatientSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[PatientSet];
IF OBJECT_ID(N'[dbo].[villes_france]', 'U') IS NOT NULL
    DROP TABLE [dbo].[villes_france];
IF OBJECT_ID(N'[dbo].[PraticienSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[PraticienSet];
IF OBJECT_ID(N'[dbo].[CorrespondantsSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[CorrespondantsSet];
IF OBJECT_ID(N'[dbo].[PathologiesSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[PathologiesSet];
IF OBJECT_ID(N'[dbo].[BddversionSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[BddversionSet];
IF OBJECT_ID(N'[dbo].[SemelleSet]', 'U') IS NOT NULL
    DROP TABLE [dbo].[SemelleSet];
GO

-- Création des tables
CREATE TABLE [dbo].[PatientSet] (
    [PatientId] int IDENTITY(1,1) NOT NULL,
    [Nom] nvarchar(max) NULL,
    [Prenom] nvarchar(max) NULL,
    [NumeroDossier] nvarchar(max) NULL,
    [DateCreation] datetime NULL,
    [CreateurId] int NULL,
    [Sexe] nvarchar(max) NULL,
    [DateNaissance] datetime NOT NULL,
    [LieuNaissance] nvarchar(max) NULL,
    [Pointure] nvarchar(max) NULL,
    [Taille] nvarchar(max) NULL,
    [Masse] nvarchar(max) NULL,
    [Profession] nvarchar(max) NULL,
    [Adresse] nvarchar(max) NULL,
    [CodePostal] nvarchar(max) NULL,
    [TelPortable] nvarchar(max) NULL,
    [TelFixe] nvarchar(max) NULL,
    [Notes] nvarchar(max) NULL,
    [Titre] nvarchar(max) NULL,
    [Patronyme] nvarchar(max) NULL,
    [Fax] nvarchar(max) NULL,
    [Adresse2] nvarchar(max) NULL,
    [Ville] nvarchar(max) NULL,
    [Age] nvarchar(max) NULL,
    [Mail] varchar(50) NULL,
    [Lateralisation] varchar(50) NULL,
    CONSTRAINT [PK_PatientSet] PRIMARY KEY CLUSTERED ([PatientId] ASC)
);
GO

CREATE TABLE [dbo].[ExamenSet] (
    [ExamenId] int IDENTITY(1,1) NOT NULL,
    [Date] datetime NOT NULL,
    [Titre] nvarchar(max) NULL,
    [PointureExam] nvarchar(max) NULL,
    [TailleExam] nvarchar(max) NULL,
    [MasseExam] nvarchar(max) NULL,
    [interrogatoire] nvarchar(max) NULL,
    [notes] nvarchar(max) NULL,
    [Examinateur] nvarchar(max) NULL,
    [Correspondant] nvarchar(max) NULL,
    [Pathologie] nvarchar(max) NULL,
    [Rapport1] varchar(150) NULL,
    [Rapport2] varchar(150) NULL,
    [Rapport3] varchar(150) NULL,
    [PatientSet_PatientId] int NOT NULL,
    CONSTRAINT [PK_ExamenSet] PRIMARY KEY CLUSTERED ([ExamenId] ASC)
);
GO

CREATE TABLE [dbo].[MesureSet] (
    [MesureId] int IDENTITY(1,1) NOT NULL,
    [Type] nvarchar(max) NULL,
    [Heure] datetime NOT NULL,
    [NbImages] nvarchar(max) NULL,
    [Duree] nvarchar(max) NULL,
    [Frequence] nvarchar(max) NULL,
    [PlaceCapteurs] nvarchar(max) NULL,
    [Commentaire] nvarchar(max) NULL,
    [Fondadresse] nvarchar(max) NULL,
    [Video1] varchar(150) NULL,
    [Video2] varchar(150) NULL,
    [Video3] varchar(150) NULL,
    [Triggers] varchar(100) NULL,
    [Synchrovideo] varchar(30) NULL,
    [Cadremin] varchar(30) NULL,
    [Cadremax] varchar(30) NULL,
    [ExamenSet_ExamenId] int NOT NULL,
    CONSTRAINT [PK_MesureSet] PRIMARY KEY CLUSTERED ([MesureId] ASC)
);
GO

CREATE TABLE [dbo].[DataSet] (
    [DataId] int IDENTITY(1,1) NOT NULL,
    [Acquisition] varbinary(max) NULL,
    [Numwinshoe] smallint NULL,
    [MesureSet_MesureId] int NOT NULL,
    CONSTRAINT [PK_DataSet] PRIMARY KEY CLUSTERED ([DataId] ASC)
);
GO

CREATE TABLE [dbo].[villes_france] (
    [ville_id] int IDENTITY(1,1) NOT NULL,
    [ville_departement] nvarchar(max) NULL,
    [ville_nom] nvarchar(max) NULL,
    [ville_nom_reel] nvarchar(max) NULL,
    [ville_code_postal] nvarchar(max) NULL,
    [ville_commune] nvarchar(max) NULL,
    [ville_arrondissement] nvarchar(max) NULL,
    [ville_longitude_deg] nvarchar(max) NULL,
    [ville_latitude_deg] nvarchar(max) NULL,
    CONSTRAINT [PK_villes_france] PRIMARY KEY CLUSTERED ([ville_id] ASC)
);
GO

CREATE TABLE [dbo].[PraticienSet] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Identifiant] nvarchar(max) NULL,
    [Mdp] nvarchar(max) NULL,
    [Nom] nvarchar(max) NULL,
    [Prenom] nvarchar(max) NULL,
    [Autorisation] int NOT NULL,
    CONSTRAINT [PK_PraticienSet] PRIMARY KEY CLUSTERED ([Id] ASC)
);
GO

CREATE TABLE [dbo].[CorrespondantsSet] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Nom] nvarchar(max) NULL,
    [Notes] nvarchar(max) NULL,
    [Date] datetime NULL,
    CONSTRAINT [PK_CorrespondantsSet] PRIMARY KEY CLUSTERED ([Id] ASC)
);
GO

CREATE TABLE [dbo].[PathologiesSet] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Nompathologie] nvarchar(max) NULL,
    CONSTRAINT [PK_PathologiesSet] PRIMARY KEY CLUSTERED ([Id] ASC)
);
GO

CREATE TABLE [dbo].[BddversionSet] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Version] nvarchar(max) NULL,
    [IDcode] varchar(20) NULL,
    CONSTRAINT [PK_BddversionSet] PRIMARY KEY CLUSTERED ([Id] ASC)
);
GO

CREATE TABLE [dbo].[SemelleSet] (
    [SemelleSetId] int IDENTITY(1,1) NOT NULL,
    [Numeroserie] varchar(50) NULL,
    [Placement] varchar(max) NULL,
    CONSTRAINT [PK_SemelleSet] PRIMARY KEY CLUSTERED ([SemelleSetId] ASC)
);
GO

-- Clés étrangères (suppression en cascade) et leurs index
ALTER TABLE [dbo].[ExamenSet]
ADD CONSTRAINT [FK_PatientSetExamenSet] FOREIGN KEY ([PatientSet_PatientId]) REFERENCES [dbo].[PatientSet] ([PatientId]) ON DELETE CASCADE ON UPDATE NO ACTION;
GO
CREATE INDEX [IX_FK_PatientSetExamenSet] ON [dbo].[ExamenSet] ([PatientSet_PatientId]);
GO

ALTER TABLE [dbo].[MesureSet]
ADD CONSTRAINT [FK_ExamenSetMesureSet] FOREIGN KEY ([ExamenSet_ExamenId]) REFERENCES [dbo].[ExamenSet] ([ExamenId]) ON DELETE CASCADE ON UPDATE NO ACTION;
GO
CREATE INDEX [IX_FK_ExamenSetMesureSet] ON [dbo].[MesureSet] ([ExamenSet_ExamenId]);
GO

ALTER TABLE [dbo].[DataSet]
ADD CONSTRAINT [FK_MesureSetDataSet] FOREIGN KEY ([MesureSet_MesureId]) REFERENCES [dbo].[MesureSet] ([MesureId]) ON DELETE CASCADE ON UPDATE NO ACTION;
GO
CREATE INDEX [IX_FK_MesureSetDataSet] ON [dbo].[DataSet] ([MesureSet_MesureId]);
GO
