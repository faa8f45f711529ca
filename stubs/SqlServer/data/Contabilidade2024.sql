create table ParamGeral(NomeEmpresa nvarchar(100), Ano int);
insert into ParamGeral values ('Contabilidade Geral', 2024);
