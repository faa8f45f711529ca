create table ParamGeral(NomeEmpresa nvarchar(100), Ano int);
insert into ParamGeral values ('Metalúrgica Silva, Lda', 2024);
