create table Documentos(Numero int, Descricao nvarchar(100));
