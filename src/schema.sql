create table sucursal (
    idSucursal int primary key,
    abreviatura varchar(255)
);

create table devolucion (
    idDevolucion bigint primary key,
    identificador int,
    consecutivo int,
    elemento varchar(255),
    idElemento bigint,
    consecutivoElemento int,
    fechaElemento datetime,
    monto decimal(18,2),
    idSucursal int,
    atiende varchar(255),
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    motivo varchar(255),
    idSucursalOrigen int,
    estatus int,
    usuarioCancelacion varchar(255),
    fechaCancelacion datetime,
    motivoCancelacion varchar(255),
    folio int,
    estatusFinanciero int,
    fechaModificacion datetime,
    usuarioModificacion varchar(255),
    comentariosEstatus varchar(255)
);

create table diafestivo (
    idDiaFestivo bigint primary key,
    fecha date,
    descripcion varchar(255),
    estatus int,
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    fechaModificacion datetime,
    usuarioModificacion varchar(255)
);

create table encuesta (
    idEncuesta bigint primary key,
    consecutivo int,
    pregunta varchar(255),
    tipo int,
    tipoRespuesta int
);

create table respuestaencuesta (
    idPreguntaEncuesta bigint,
    idElemento bigint,
    respuesta varchar(255),
    usuario varchar(255),
    fecha datetime,
    tipo int
);

create table encuestaelemento (
    idEncuestaElemento bigint primary key,
    idElemento bigint,
    observaciones varchar(255),
    nombreCliente varchar(255),
    tipoEncuesta int,
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    usuarioModificacion varchar(255),
    fechaModificacion datetime
);

create table encuestarespondida (
    codigoElemento varchar(255),
    tipoEncuesta int,
    estatus int
);

create table portalfacturas (
    idFacturaPortal bigint primary key,
    codigoFacturacion varchar(255),
    idDatosFiscales bigint,
    idSucursal int,
    serie varchar(255) null,
    folio int null,
    total decimal(18,2),
    comentarios varchar(255),
    estatus int,
    estatusElemento int,
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    usuarioModificacion varchar(255),
    fechaModificacion datetime,
    idDocumento bigint,
    formaPago varchar(255),
    regimenFiscal varchar(255),
    usoCfdi varchar(255),
    fechaElemento datetime,
    consecutivoElemento int,
    tipoElemento int,
    idElemento bigint,
    intentos int not null default 0,
    contacto varchar(255)
);

create table contpaqifolio (
    idSucursal int,
    serie varchar(255),
    idEmpresaContpaq int,
    codigoConcepto varchar(255),
    folio int
);

create table productocontpaqi (
    idProductoContpaqi bigint auto_increment primary key,
    idFacturaPortal bigint,
    idProducto bigint,
    codigoProducto varchar(255),
    codigoUnidadBase varchar(255),
    controlExistencia int,
    tipoProducto int,
    fechaAltaProducto date,
    codigoAlmacen varchar(255),
    unidades decimal(18,2),
    precio decimal(18,2),
    usuarioCreacion varchar(255),
    fechaCreacion datetime
);

create table formapago (
    idFormaPago int primary key,
    descripcion varchar(255)
);

create table pago (
    idFormaPago int,
    monto decimal(18,2),
    referencia varchar(255),
    comision decimal(18,2),
    elemento varchar(255),
    idElemento bigint,
    cambio decimal(18,2),
    estatus int,
    idSucursalElemento int,
    usuario varchar(255),
    fecha datetime,
    usuarioReportar varchar(255),
    numeroViaje int,
    idSucursal int
);

create table retirodiario (
    identificador int,
    usuarioCreacion varchar(255),
    montoActual decimal(18,2)
);

create table renta (
    idRenta bigint primary key,
    consecutivo int,
    dias int,
    secciones int,
    tipo int,
    idCliente bigint,
    idDomicilio bigint,
    fechaInicio datetime,
    fechaFin datetime,
    idSucursal int,
    recibe varchar(255),
    estatus int,
    monto decimal(18,2),
    iva decimal(18,2),
    total decimal(18,2),
    impreso bit,
    atiende varchar(255),
    fechaPago datetime,
    motivoCancelacion varchar(255),
    llaveComprobante varchar(255),
    fleteDomingo bit,
    pagado bit,
    envioExpress bit,
    numeroImpresion int,
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    usuarioCancelacion varchar(255),
    fechaCancelacion datetime,
    comentarios varchar(255),
    usuarioPago varchar(255),
    sucursalPago int,
    esTransferencia bit
);

create table producto (
    idProducto bigint primary key,
    descripcion varchar(255),
    codigoInterno varchar(255),
    productoReferencia bigint,
    cantidadVenta decimal(18,2)
);

create table productorenta (
    idProductoRenta bigint primary key,
    idRenta bigint,
    idProducto bigint,
    cantidad decimal(18,2),
    precio decimal(18,2),
    importe decimal(18,2),
    iva decimal(18,2),
    subtotal decimal(18,2),
    descuento decimal(18,2),
    total decimal(18,2),
    idIncidenciaCliente bigint
);

create table estructuracarpetas (
    idEstructuraCarpetas bigint primary key,
    codigo varchar(255),
    nombreCarpeta varchar(255),
    nivel int,
    porcentaje decimal(18,2),
    padre bigint,
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    usuarioModificacion varchar(255),
    fechaModificacion datetime,
    consecutivo int,
    permiteAgregar bit
);

create table estructurasucursal (
    idEstructuraSucursal bigint primary key,
    codigo varchar(255),
    nombreArchivoCarpeta varchar(255),
    nivel int,
    porcentaje decimal(18,2),
    padre bigint,
    rutaFisica varchar(255),
    usuarioCreacion varchar(255),
    fechaCreacion datetime,
    usuarioModificacion varchar(255),
    fechaModificacion datetime,
    consecutivo int,
    tipoArchivo varchar(255),
    permiteAgregar bit,
    codigoPrincipal varchar(255)
);
