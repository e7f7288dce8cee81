-- Inmobiliario: esquema, funciones y datos iniciales. Cada ejecucion lo reconstruye todo.
drop schema if exists public cascade;
create schema public;
create extension if not exists pgcrypto;

-- Usuarios y sus roles; la clave se guarda con crypt, bcrypt con su propia sal.
create table Usuario (
    IdUsuario serial primary key,
    login varchar(50) not null unique,
    clave varchar(60) not null,
    nombre varchar(100) not null,
    EsAdministrador boolean not null default false,
    EsOfertante boolean not null default false,
    EsDemandante boolean not null default false
);
insert into Usuario (login, clave, nombre, EsAdministrador, EsOfertante, EsDemandante) values
    ('admin', crypt('admin123', gen_salt('bf', 10)), 'Administrador', true, false, false),
    ('ofertante', crypt('ofertante123', gen_salt('bf', 10)), 'Ofertante', false, true, false),
    ('demandante', crypt('demandante123', gen_salt('bf', 10)), 'Demandante', false, false, true);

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

-- Oficinas (pisos de los edificios) y locales comerciales, con sus caracteristicas.
insert into Parametros (descripcion, IdTipoPropiedad) values
    ('Aire acondicionado', 2), ('Cochera', 2), ('Amoblada', 2), ('Vitrina', 3), ('Almacen', 3), ('Bano propio', 3);
create table PisoOficina (
    IdPisoOficina serial primary key,
    IdEdificio int not null references Edificio on delete cascade,
    descripcion varchar(100) not null,
    piso int not null,
    metraje numeric(10,2) not null,
    costo numeric(14,2) not null,
    RutaFoto varchar(200) not null default ''
);
create table OficinaParametros (
    IdOficina int not null references PisoOficina on delete cascade,
    IdParametros int not null references Parametros,
    primary key (IdOficina, IdParametros)
);
insert into PisoOficina (IdEdificio, descripcion, piso, metraje, costo, RutaFoto) values
    (1, 'Oficina 301 Torre Larco', 3, 100, 150000, 'oficina301.jpg'),
    (1, 'Oficina 502 Torre Larco', 5, 200, 300000, 'oficina502.jpg'),
    (2, 'Oficina 401 Camino Real', 4, 90, 140000, 'oficina401.jpg');
insert into OficinaParametros values (1, 9), (1, 10), (2, 9), (3, 10), (3, 11);

create table TipoLocal (IdTipoLocal serial primary key, descripcion varchar(100) not null);
insert into TipoLocal (descripcion) values ('Tienda'), ('Restaurante'), ('Galeria');
create table LocalComercial (
    IdLocal serial primary key,
    descripcion varchar(100) not null,
    IdLugar int not null references Ubigeo,
    IdTipoLocal int not null references TipoLocal,
    metraje numeric(10,2) not null,
    costo numeric(14,2) not null,
    direccion varchar(200) not null default '',
    RutaFoto varchar(200) not null default ''
);
create table LocalParametros (
    IdLocal int not null references LocalComercial on delete cascade,
    IdParametros int not null references Parametros,
    primary key (IdLocal, IdParametros)
);
insert into LocalComercial (descripcion, IdLugar, IdTipoLocal, metraje, costo, direccion) values
    ('Local Larco 101', 1, 1, 60, 200000, 'Av. Larco 101'),
    ('Local Jockey Plaza', 3, 2, 150, 500000, 'Av. Javier Prado 4200'),
    ('Local Camino Real', 2, 1, 80, 260000, 'Av. Camino Real 390');
insert into LocalParametros values (1, 12), (2, 13), (2, 14), (3, 12), (3, 13);

-- Estados y operaciones: una propiedad esta en el estado del tipo de la operacion que la cubre en una fecha;
-- sin operacion, esta disponible.
create table Estado (IdEstado int primary key, descripcion varchar(50) not null);
insert into Estado values (1, 'Disponible'), (2, 'Alquilado'), (3, 'Vendido');
create table TipoOperacion (
    IdTipoOperacion serial primary key,
    descripcion varchar(50) not null,
    IdEstado int not null references Estado
);
insert into TipoOperacion (descripcion, IdEstado) values ('Alquiler', 2), ('Venta', 3);
-- La propiedad es la oficina, el terreno o el local que no es 0.
create table Operacion (
    IdOperacion serial primary key,
    IdTipoOperacion int not null references TipoOperacion,
    IdCliente int not null,
    Fecha date not null,
    FechaFin date not null,
    IdOficina int not null default 0,
    IdTerreno int not null default 0,
    IdLocal int not null default 0
);
insert into Operacion (IdTipoOperacion, IdCliente, Fecha, FechaFin, IdOficina, IdTerreno, IdLocal) values
    (1, 1, current_date - 30, current_date + 335, 1, 0, 0),
    (2, 1, current_date - 10, current_date + 3650, 0, 2, 0),
    (1, 1, current_date + 60, current_date + 120, 0, 0, 1);

-- Tipo de propiedad: 2 oficina, 3 local comercial, 4 terreno.
create function EstadoEn(fecha date, tipo int, id int) returns int as $$
    select coalesce((select t.IdEstado from Operacion o inner join TipoOperacion t on t.IdTipoOperacion=o.IdTipoOperacion
        where EstadoEn.fecha between o.Fecha and o.FechaFin and EstadoEn.id = case EstadoEn.tipo when 2 then o.IdOficina when 3 then o.IdLocal else o.IdTerreno end
        order by o.IdOperacion desc limit 1), 1)
$$ language sql stable;

create view VistaOficina as
    select o.IdPisoOficina as ID, o.IdPisoOficina, o.descripcion, e.IdLugar, o.metraje, o.costo, o.RutaFoto
    from PisoOficina o inner join Edificio e on e.IdEdificio=o.IdEdificio;
create view VistaTerreno as
    select IdTerreno as ID, IdTerreno, IdTipoTerreno, descripcion, IdLugar, metraje::numeric as metraje, costo, RutaFoto1 as RutaFoto from Terreno;
create view VistaLocal as
    select IdLocal as ID, IdLocal, IdTipoLocal, descripcion, IdLugar, metraje, costo, RutaFoto from LocalComercial;

-- Lista las propiedades de un tipo con su estado en una fecha: epo es la propiedad con su estado, u su lugar;
-- parametros (joins) y condicion (filtros) vienen armados por las paginas.
create type Propiedad as (ID int, RutaFoto varchar, descripcion varchar, lugar varchar, metraje numeric, costo numeric, estado varchar);
create function PropiedadListar(tipo int, fecha date, parametros text, condicion text) returns setof Propiedad as $$
begin
    return query execute 'select distinct epo.ID, epo.RutaFoto, epo.descripcion, u.descripcion, epo.metraje, epo.costo, e.descripcion from (select v.*, EstadoEn($1, '
        || tipo || ', v.ID) as IdEstado from ' || case tipo when 2 then 'VistaOficina' when 3 then 'VistaLocal' else 'VistaTerreno' end
        || ' v) epo left join Ubigeo u on u.IdUbigeo=epo.IdLugar inner join Estado e on e.IdEstado=epo.IdEstado'
        || parametros || condicion || ' order by 1' using fecha;
end $$ language plpgsql stable;

create function OficinaEstadoListar(parametros text, condicion text) returns setof Propiedad as $$
    select * from PropiedadListar(2, current_date, parametros, condicion) $$ language sql;
create function LocalComercialEstadoListar(parametros text, condicion text) returns setof Propiedad as $$
    select * from PropiedadListar(3, current_date, parametros, condicion) $$ language sql;
create function TerrenoEstadoListar(parametros text, condicion text) returns setof Propiedad as $$
    select * from PropiedadListar(4, current_date, parametros, condicion) $$ language sql;
create function OficinaProyectadaListar(fecha date, parametros text, condicion text) returns setof Propiedad as $$
    select * from PropiedadListar(2, fecha, parametros, ' where 1=1' || condicion) $$ language sql;
create function LocalComercialProyectadaListar(fecha date, parametros text, condicion text) returns setof Propiedad as $$
    select * from PropiedadListar(3, fecha, parametros, ' where 1=1' || condicion) $$ language sql;
create function TerrenoProyectadaListar(fecha date, parametros text, condicion text) returns setof Propiedad as $$
    select * from PropiedadListar(4, fecha, parametros, ' where 1=1' || condicion) $$ language sql;

-- Busquedas registradas por OficinaConsulta: tipo de consulta (2, 3, 4), su detalle (tipo de terreno o de local),
-- el usuario, metraje y costo (0 si no se dieron), sus lugares y parametros. Su estado empieza disponible.
create table Busqueda (
    IdBusqueda serial primary key,
    IdTipoConsulta int not null,
    IdTipoConsultaDetalle int not null,
    IdUsuario int not null,
    metraje numeric(10,2) not null,
    costo numeric(14,2) not null,
    IdEstado int not null default 1 references Estado,
    Fecha timestamp not null default now()
);
create table BusquedaLugar (IdBusqueda int not null references Busqueda on delete cascade, IdLugar int not null);
create table BusquedaParametro (IdBusqueda int not null references Busqueda on delete cascade, IdParametro int not null);

-- Historial: rb es cada busqueda con cada uno de sus lugares y parametros; la consulta da una fila por busqueda.
create view VistaBusqueda as
    select b.IdBusqueda, b.IdEstado, b.IdTipoConsulta, b.IdTipoConsultaDetalle,
        case when b.IdTipoConsulta=3 then b.IdTipoConsultaDetalle end as IdTipoLocal, b.metraje, b.costo, bl.IdLugar, bp.IdParametro
    from Busqueda b left join BusquedaLugar bl on bl.IdBusqueda=b.IdBusqueda left join BusquedaParametro bp on bp.IdBusqueda=b.IdBusqueda;
create view BusquedaResumen as
    select b.IdBusqueda as ID, ''::varchar as RutaFoto,
        case b.IdTipoConsulta when 2 then 'Oficina' when 3 then 'Local comercial' else 'Terreno' end as tipo,
        case b.IdTipoConsulta when 4 then tt.descripcion when 3 then tl.descripcion end as detalle,
        u.login as usuario, b.metraje, b.costo,
        (select string_agg(ub.descripcion, ', ' order by ub.descripcion) from BusquedaLugar bl
            inner join Ubigeo ub on ub.IdUbigeo=bl.IdLugar where bl.IdBusqueda=b.IdBusqueda) as lugares,
        (select string_agg(p.descripcion, ', ' order by p.IdParametros) from BusquedaParametro bp
            inner join Parametros p on p.IdParametros=bp.IdParametro where bp.IdBusqueda=b.IdBusqueda) as parametros,
        e.descripcion as estado, b.Fecha as fecha
    from Busqueda b inner join Estado e on e.IdEstado=b.IdEstado left join Usuario u on u.IdUsuario=b.IdUsuario
        left join TipoTerreno tt on tt.IdTipoTerreno=b.IdTipoConsultaDetalle left join TipoLocal tl on tl.IdTipoLocal=b.IdTipoConsultaDetalle;
create function BusquedaConsulta(condicion text) returns setof BusquedaResumen as $$
begin
    return query execute 'select * from BusquedaResumen where ID in (select rb.IdBusqueda from VistaBusqueda rb' || condicion || ') order by ID';
end $$ language plpgsql stable;
