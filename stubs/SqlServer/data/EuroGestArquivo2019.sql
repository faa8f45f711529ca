create table Arquivo(Numero int);
