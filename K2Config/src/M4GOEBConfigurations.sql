-- EB configuration database: the tables that K2ConfigManager and the M4GOEBConfigurations
-- table adapters read and write. An entry of the Informations, Hosts and Companies tables is
-- in force while its IsDisabled is '0'; Disable takes it out of force, Enable adds a new one.

CREATE TABLE [dbo].[EB_Configurations] (
    [ConfigurationGUID]         nvarchar(36)   NOT NULL PRIMARY KEY,
    [NFS]                       char(1)        NOT NULL DEFAULT '0',
    [MaxHosts]                  smallint       NOT NULL DEFAULT 1,
    [MaxCompanies]              smallint       NOT NULL DEFAULT 1,
    [IsDisabled]                char(1)        NOT NULL DEFAULT '0',
    [DisableReason]             nvarchar(256)  NULL,
    [ConfigurationValidityMinH] float          NOT NULL DEFAULT 72,
    [ConfigurationValidityMaxH] float          NOT NULL DEFAULT 168,
    [TBCreated]                 datetime       NOT NULL,
    [TBModified]                datetime       NOT NULL
);

CREATE TABLE [dbo].[EB_Serials] (
    [Serial]            nvarchar(64)  NOT NULL PRIMARY KEY,
    [ConfigurationGUID] nvarchar(36)  NULL,
    [PingDate]          datetime      NULL,
    [TBModified]        datetime      NULL,
    [TBModifiedID]      int           NULL
);

CREATE TABLE [dbo].[EB_ConfigurationsInformations] (
    [ConfigurationGUID] nvarchar(36)   NOT NULL,
    [Name]              nvarchar(64)   NOT NULL,
    [Value]             nvarchar(1024) NULL,
    [IsDisabled]        char(1)        NOT NULL DEFAULT '0',
    [TBCreated]         datetime       NOT NULL,
    [TBModified]        datetime       NOT NULL
);

CREATE TABLE [dbo].[EB_ConfigurationsHosts] (
    [HostGUID]          nvarchar(36)   NOT NULL,
    [ConfigurationGUID] nvarchar(36)   NOT NULL,
    [HostName]          nvarchar(128)  NOT NULL,
    [MACAddress]        nvarchar(32)   NOT NULL,
    [M4GOHost]          nvarchar(128)  NULL,
    [M4GOInstance]      nvarchar(128)  NULL,
    [IPAddress]         nvarchar(64)   NULL,
    [DNSSuffix]         nvarchar(128)  NULL,
    [CurrentHostGUID]   nvarchar(36)   NULL,
    [IsDisabled]        char(1)        NOT NULL DEFAULT '0',
    [TBCreated]         datetime       NOT NULL,
    [TBModified]        datetime       NOT NULL
);

CREATE TABLE [dbo].[EB_ConfigurationsCompanies] (
    [CompanyGUID]        nvarchar(36)   NOT NULL,
    [ConfigurationGUID]  nvarchar(36)   NOT NULL,
    [DBServer]           nvarchar(128)  NOT NULL,
    [Name]               nvarchar(128)  NOT NULL,
    [DBName]             nvarchar(128)  NULL,
    [CompanyName]        nvarchar(256)  NULL,
    [TaxIdNumber]        nvarchar(32)   NULL,
    [FiscalCode]         nvarchar(32)   NULL,
    [CurrentCompanyGUID] nvarchar(36)   NULL,
    [IsDisabled]         char(1)        NOT NULL DEFAULT '0',
    [TBCreated]          datetime       NOT NULL,
    [TBModified]         datetime       NOT NULL
);
