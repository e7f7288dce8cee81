-- Inmobiliario: esquema, funciones y datos iniciales. Cada ejecucion lo reconstruye todo.
drop schema if exists public cascade;
create schema public;

-- Usuarios y sus roles; la clave se guarda como md5.
create table Usuario (
    IdUsuario serial primary key,
    login varchar(50) not null unique,
    clave varchar(32) not null,
    nombre varchar(100) not null,
    EsAdministrador boolean not null default false,
    EsOfertante boolean not null default false,
    EsDemandante boolean not null default false
);
insert into Usuario (login, clave, nombre, EsAdministrador, EsOfertante, EsDemandante) values
    ('admin', md5('admin123'), 'Administrador', true, false, false),
    ('ofertante', md5('ofertante123'), 'Ofertante', false, true, false),
    ('demandante', md5('demandante123'), 'Demandante', false, false, true);

-- Lugares.
create table Ubigeo (
    IdUbigeo serial primary key,
    descripcion varchar(100) not null unique
);
insert into Ubigeo (descripcion) values ('Miraflores'), ('San Isidro'), ('Surco'), ('La Molina');

-- Caracteristicas de cada tipo de propiedad: 1 edificio, 2 oficina, 3 local comercial, 4 terreno.
create table Parametros (
    IdParametros serial primary key,
    descripcion varchar(100) not null,
    IdTipoPropiedad int not null
);
insert into Parametros (descripcion, IdTipoPropiedad) values
    ('Ascensor', 1), ('Estacionamiento', 1), ('Seguridad 24 horas', 1), ('Grupo electrogeno', 1);

create table Edificio (
    IdEdificio serial primary key,
    Descripcion varchar(100) not null,
    IdLugar int not null references Ubigeo,
    NumeroPisos int not null,
    Costo numeric(14,2) not null,
    direccion varchar(200) not null default '',
    numero varchar(20) not null default '',
    propietario varchar(100) not null default '',
    RutaFoto1 varchar(200) not null default '',
    RutaFoto2 varchar(200) not null default ''
);
create table EdificioParametros (
    IdEdificio int not null references Edificio on delete cascade,
    IdParametros int not null references Parametros,
    primary key (IdEdificio, IdParametros)
);
insert into Edificio (Descripcion, IdLugar, NumeroPisos, Costo, direccion, numero, propietario) values
    ('Torre Larco', 1, 12, 3500000, 'Av. Larco', '1150', 'Inversiones Larco'),
    ('Centro Empresarial Camino Real', 2, 8, 2800000, 'Av. Camino Real', '390', 'Camino Real SAC');
insert into EdificioParametros values (1, 1), (1, 2), (2, 1);

-- Terrenos; un terreno puede no tener lugar (0).
create table TipoTerreno (
    IdTipoTerreno serial primary key,
    descripcion varchar(100) not null
);
insert into TipoTerreno (descripcion) values ('Urbano'), ('Agricola'), ('Industrial');
insert into Parametros (descripcion, IdTipoPropiedad) values
    ('Agua', 4), ('Desague', 4), ('Luz', 4), ('Cerco perimetrico', 4);

create table Terreno (
    IdTerreno serial primary key,
    descripcion varchar(100) not null,
    metraje int not null,
    costo numeric(14,2) not null,
    propietario varchar(100) not null default '',
    direccion varchar(200) not null default '',
    numero varchar(20) not null default '',
    IdLugar int not null default 0,
    CantidadPisos int not null default 0,
    IdTipoTerreno int not null references TipoTerreno,
    RutaFoto1 varchar(200) not null default '',
    RutaFoto2 varchar(200) not null default ''
);
-- Sus caracteristicas, con cantidad y precio (no costo: los filtros de busqueda nombran costo sin tabla).
create table TerrenoParametros (
    IdTerreno int not null references Terreno on delete cascade,
    IdParametros int not null references Parametros,
    cantidad numeric(14,2) not null,
    precio numeric(14,2) not null
);
insert into Terreno (descripcion, metraje, costo, propietario, direccion, numero, IdLugar, IdTipoTerreno) values
    ('Terreno La Molina', 500, 250000, 'Familia Rojas', 'Av. La Molina', '800', 4, 1),
    ('Terreno Surco', 1200, 600000, 'Industrias Surco', 'Av. Caminos del Inca', '2100', 3, 3),
    ('Lote Miraflores', 300, 450000, 'Inversiones Larco', 'Calle Berlin', '350', 1, 1);
insert into TerrenoParametros values (1, 5, 1, 1500), (1, 7, 1, 2000), (2, 5, 1, 3000);

-- Clientes; usuario es el login con el que el cliente entra, si lo tiene.
create table TipoDocumento (IdTipoDocumento serial primary key, descripcion varchar(100) not null);
create table GiroNegocio (IdGiroNegocio serial primary key, descripcion varchar(100) not null);
create table TipoEmpresa (IdTipoEmpresa serial primary key, descripcion varchar(100) not null);
insert into TipoDocumento (descripcion) values ('RUC'), ('DNI'), ('Carnet de extranjeria');
insert into GiroNegocio (descripcion) values ('Comercio'), ('Servicios'), ('Industria');
insert into TipoEmpresa (descripcion) values ('Sociedad anonima cerrada'), ('Sociedad de responsabilidad limitada'), ('Persona natural');
create table Cliente (
    IdCliente serial primary key,
    nombre varchar(150) not null,
    IdTipoDocumento int not null references TipoDocumento,
    ruc varchar(20) not null,
    IdZona int not null references Ubigeo,
    telefono varchar(30) not null,
    direccion varchar(200) not null,
    numero varchar(20) not null default '',
    observacion varchar(500) not null default '',
    IdGiroComercial int not null references GiroNegocio,
    IdTipoEmpresa int not null references TipoEmpresa,
    celular varchar(30) not null default '',
    contacto varchar(100) not null default '',
    contactoCargo varchar(100) not null default '',
    mail varchar(100) not null default '',
    usuario varchar(50) not null
);
insert into Cliente (nombre, IdTipoDocumento, ruc, IdZona, telefono, direccion, numero, IdGiroComercial, IdTipoEmpresa, contacto, contactoCargo, mail, usuario) values
    ('Comercial Andina', 1, '20512345678', 2, '4405566', 'Av. Javier Prado', '1200', 1, 1, 'Ana Quispe', 'Gerente', 'ventas@andina.pe', 'demandante');
