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
