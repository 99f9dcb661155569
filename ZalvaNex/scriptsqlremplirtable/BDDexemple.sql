-- Lignes de départ : la version de la base attendue par le logiciel et le compte Admin (sans mot de passe, administrateur).
INSERT [dbo].[BddversionSet] ([Version], [IDcode]) VALUES (N'1.03', NULL)
GO
INSERT [dbo].[PraticienSet] ([Identifiant], [Mdp], [Nom], [Prenom], [Autorisation]) VALUES (N'Admin', N'', N'Admin', N'', 0)
GO
