create table ParamGeral(NomeEmpresa nvarchar(100), Ano int);
insert into ParamGeral values ('Têxteis do Norte, S.A.', 2023);
