-- Esquema da base SQLite da parte 002 (criada na pasta "Caminho DB" da configuração)

CREATE TABLE USUARIOS (
    usuario              varchar(20)  NOT NULL PRIMARY KEY,
    senha                varchar(20),
    nome                 varchar(100),
    sexo                 varchar(1),
    email                varchar(100),
    cidade               varchar(50),
    estado               varchar(2),
    posicao_logo         varchar(1),
    posicao_titulo       varchar(1),
    logotipo             varchar(255),
    tipo_pessoa          varchar(1),
    nome_simpl           varchar(50),
    telefone             varchar(20),
    tipo_usuario         varchar(1),
    pasta_entrada        integer,
    data_ultima_conexao  datetime,
    impressao_automatica varchar(1),
    separador_titulo     varchar(5)
);

CREATE TABLE PASTAS (
    usuario    varchar(20) NOT NULL,
    pasta      integer     NOT NULL,
    nome_pasta varchar(50),
    PRIMARY KEY (usuario, pasta)
);

CREATE TABLE CLIENTES (
    cliente varchar(20) NOT NULL PRIMARY KEY,
    nome    varchar(100),
    sislab  varchar(20)
);

CREATE TABLE USU_CLI (
    usuario     varchar(20) NOT NULL,
    cliente     varchar(20) NOT NULL,
    nome_logo   varchar(255),
    pos_logo    varchar(1),
    nome_rodape varchar(255),
    pos_rodape  varchar(1),
    nome_fundo  varchar(255),
    PRIMARY KEY (usuario, cliente)
);

CREATE TABLE DOCS (
    cliente         varchar(20) NOT NULL,
    usuario         varchar(20) NOT NULL,
    documento       varchar(20) NOT NULL,
    servico         varchar(2),
    titulo          varchar(255),
    data_inclusao   datetime,
    situacao        varchar(1),
    pasta           integer,
    conteudo        text,
    formatacao      text,
    mostracabrodape varchar(1),
    PRIMARY KEY (cliente, usuario, documento)
);
