/*
 * Runs the SQL statements on the EB configuration tables, with one adapter class per table, and
 * all of them share EB_TableAdapter's Connection and Transaction. Each public method passes its
 * statement and name/value pairs to NewCommand, which builds a parameterized SqlCommand. The
 * method then runs it through Execute (rows affected), Fill (rows loaded into a typed DataTable)
 * or GetString (one scalar as a string). Rows of the information, host and company tables are not
 * deleted here: Disable sets IsDisabled to '1', Enable inserts a new row and Ping refreshes
 * TBModified on an enabled row. Their Fill queries return only rows whose IsDisabled is '0'.
 */
namespace K2Config.M4GOEBConfigurationsTableAdapters {
    using System;
    using System.Data.SqlClient;
    
    
    /// <summary>
    ///   Connection, transaction and parameterized commands shared by the table adapters of the
    ///   EB configuration database.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class EB_TableAdapter : System.ComponentModel.Component {
        
        /// <summary>
        /// Connection for every command the adapters build. Execute and GetString need it open,
        /// while SqlDataAdapter.Fill opens a closed connection itself and closes it again
        /// afterwards.
        /// </summary>
        public SqlConnection Connection { get; set; }
        
        /// <summary>
        /// When this is not null, every command joins the transaction, and SqlCommand then requires
        /// it to belong to Connection. When it is null, each statement runs on its own.
        /// </summary>
        public SqlTransaction Transaction { get; set; }
        
        /// <param name="NamesValues">Each parameter's name followed by its value.</param>
        protected SqlCommand NewCommand(string Query, params object[] NamesValues) {
            // NamesValues alternates name and value. For example ("@A", 1, "@B", null) binds @A to
            // 1 and @B to DBNull.Value. An array of odd length throws IndexOutOfRangeException
            // when the loop reads the missing value.
            SqlCommand sqlCmd = new SqlCommand(Query, this.Connection, this.Transaction);
            for (int i = 0; i < NamesValues.Length; i += 2) {
                // A null value is replaced by DBNull.Value because a SqlParameter whose Value is
                // null is not sent, and the server then reports the parameter as not supplied.
                // AddWithValue takes the SQL type from the CLR value: a string becomes nvarchar, a
                // short becomes smallint and a DateTime becomes datetime.
                sqlCmd.Parameters.AddWithValue((string)(NamesValues[i]), NamesValues[(i + 1)] ?? DBNull.Value);
            }
            return sqlCmd;
        }
        
        protected int Execute(string Query, params object[] NamesValues) {
            // Returns the rows affected. An INSERT gives 1, and an UPDATE gives the number of rows
            // its WHERE clause matched, so 0 means no row matched.
            return this.NewCommand(Query, NamesValues).ExecuteNonQuery();
        }
        
        protected int Fill(System.Data.DataTable dataTable, string Query, params object[] NamesValues) {
            // Returns the number of rows added to dataTable.
            return new SqlDataAdapter(this.NewCommand(Query, NamesValues)).Fill(dataTable);
        }
        
        protected string GetString(string Query, params object[] NamesValues) {
            // ExecuteScalar gives null when the query returns no rows, and DBNull when it returns
            // a NULL, as a MAX over no rows does. Both cases become null, and any other value must
            // be a string or the cast throws.
            object oValue = this.NewCommand(Query, NamesValues).ExecuteScalar();
            return ((oValue == null || oValue == DBNull.Value) ? null : ((string)(oValue)));
        }
    }
    
    public partial class EB_ConfigurationsTableAdapter : EB_TableAdapter {
        
        public virtual int New(string ConfigurationGUID, string NFS, short MaxHosts, short MaxCompanies, DateTime TBModified) {
            return this.Execute("INSERT INTO [dbo].[EB_Configurations] ([ConfigurationGUID], [NFS], [MaxHosts], [MaxCompanies], [TBCreated], [TBModified]) " +
                    "VALUES (@ConfigurationGUID, @NFS, @MaxHosts, @MaxCompanies, @TBModified, @TBModified)",
                    "@ConfigurationGUID", ConfigurationGUID, "@NFS", NFS, "@MaxHosts", MaxHosts, "@MaxCompanies", MaxCompanies, "@TBModified", TBModified);
        }
        
        /// <summary>
        /// Returns 0 when no row has this ConfigurationGUID, because an UPDATE inserts nothing.
        /// </summary>
        public virtual int Ping(DateTime TBModified, string ConfigurationGUID) {
            return this.Execute("UPDATE [dbo].[EB_Configurations] SET [TBModified]=@TBModified WHERE [ConfigurationGUID]=@ConfigurationGUID",
                    "@TBModified", TBModified, "@ConfigurationGUID", ConfigurationGUID);
        }
        
        /// <summary>
        /// Returns a new table that is empty when the GUID is unknown, and it fills only the three
        /// selected columns.
        /// </summary>
        public virtual M4GOEBConfigurations.EB_ConfigurationsDataTable GetData(string ConfigurationGUID) {
            M4GOEBConfigurations.EB_ConfigurationsDataTable dataTable = new M4GOEBConfigurations.EB_ConfigurationsDataTable();
            this.Fill(dataTable, "SELECT [ConfigurationGUID], [ConfigurationValidityMinH], [ConfigurationValidityMaxH] FROM [dbo].[EB_Configurations] " +
                    "WHERE [ConfigurationGUID]=@ConfigurationGUID",
                    "@ConfigurationGUID", ConfigurationGUID);
            return dataTable;
        }
    }
    
    public partial class EB_ConfigurationsInformationsTableAdapter : EB_TableAdapter {
        
        /// <summary>
        /// Loads only the enabled information rows of the configuration and returns their count.
        /// </summary>
        public virtual int Fill(M4GOEBConfigurations.EB_ConfigurationsInformationsDataTable dataTable, string ConfigurationGUID) {
            return this.Fill(dataTable, "SELECT [Name], [Value] FROM [dbo].[EB_ConfigurationsInformations] " +
                    "WHERE [ConfigurationGUID]=@ConfigurationGUID AND [IsDisabled]='0'",
                    "@ConfigurationGUID", ConfigurationGUID);
        }
        
        /// <summary>
        /// The stored Value is compared through ISNULL, so a NULL in the table matches an empty
        /// string. A null Value argument is sent as DBNull, and "= NULL" is never true, so only ""
        /// matches such a row. The condition IsDisabled='0' keeps an already disabled row from
        /// being counted again.
        /// </summary>
        public virtual int Disable(DateTime TBModified, string ConfigurationGUID, string Name, string Value) {
            return this.Execute("UPDATE [dbo].[EB_ConfigurationsInformations] SET [IsDisabled]='1', [TBModified]=@TBModified " +
                    "WHERE [ConfigurationGUID]=@ConfigurationGUID AND [Name]=@Name AND ISNULL([Value],'')=@Value AND [IsDisabled]='0'",
                    "@TBModified", TBModified, "@ConfigurationGUID", ConfigurationGUID, "@Name", Name, "@Value", Value);
        }
        
        /// <summary>
        /// Uses the same match as Disable, but only refreshes TBModified, so 0 means no enabled row
        /// has this name and value.
        /// </summary>
        public virtual int Ping(DateTime TBModified, string ConfigurationGUID, string Name, string Value) {
            return this.Execute("UPDATE [dbo].[EB_ConfigurationsInformations] SET [TBModified]=@TBModified " +
                    "WHERE [ConfigurationGUID]=@ConfigurationGUID AND [Name]=@Name AND ISNULL([Value],'')=@Value AND [IsDisabled]='0'",
                    "@TBModified", TBModified, "@ConfigurationGUID", ConfigurationGUID, "@Name", Name, "@Value", Value);
        }
        
        /// <summary>
        /// Adds a new row and leaves any disabled row with the same name and value untouched. The
        /// parameter order in the array does not have to follow the column list, because parameters
        /// are bound by name.
        /// </summary>
        public virtual int Enable(string ConfigurationGUID, DateTime TBModified, string Name, string Value) {
            return this.Execute("INSERT INTO [dbo].[EB_ConfigurationsInformations] ([ConfigurationGUID], [Name], [Value], [TBCreated], [TBModified]) " +
                    "VALUES (@ConfigurationGUID, @Name, @Value, @TBModified, @TBModified)",
                    "@ConfigurationGUID", ConfigurationGUID, "@TBModified", TBModified, "@Name", Name, "@Value", Value);
        }
    }
    
    public partial class EB_ConfigurationsHostsTableAdapter : EB_TableAdapter {
        
        /// <summary>
        /// Identity of a host row within a configuration (name plus MAC address). GetID, Disable
        /// and Ping all use it.
        /// </summary>
        private const string sHostIs = "[ConfigurationGUID]=@ConfigurationGUID AND [HostName]=@HostName AND [MACAddress]=@MACAddress";
        
        /// <summary>
        /// Starts with " AND" so it can be appended to sHostIs. Every optional column is compared
        /// through ISNULL, so NULL and "" are equal, and only enabled rows match.
        /// </summary>
        private const string sValuesAre = " AND ISNULL([M4GOHost],'')=@M4GOHost AND ISNULL([M4GOInstance],'')=@M4GOInstance " +
                "AND ISNULL([IPAddress],'')=@IPAddress AND ISNULL([DNSSuffix],'')=@DNSSuffix AND [IsDisabled]='0'";
        
        public virtual int Fill(M4GOEBConfigurations.EB_ConfigurationsHostsDataTable dataTable, string ConfigurationGUID) {
            return this.Fill(dataTable, "SELECT [HostGUID], [HostName], [MACAddress], [M4GOHost], [M4GOInstance], [IPAddress], [DNSSuffix] " +
                    "FROM [dbo].[EB_ConfigurationsHosts] WHERE [ConfigurationGUID]=@ConfigurationGUID AND [IsDisabled]='0'",
                    "@ConfigurationGUID", ConfigurationGUID);
        }
        
        /// <summary>
        /// There is no IsDisabled condition, so disabled rows are counted too. MAX returns a single
        /// HostGUID even when several rows share the identity, and null, through GetString, when
        /// none does.
        /// </summary>
        public virtual string GetID(string ConfigurationGUID, string HostName, string MACAddress) {
            return this.GetString("SELECT MAX([HostGUID]) FROM [dbo].[EB_ConfigurationsHosts] WHERE " + sHostIs,
                    "@ConfigurationGUID", ConfigurationGUID, "@HostName", HostName, "@MACAddress", MACAddress);
        }
        
        /// <summary>
        /// All eight values must equal the stored row. A host whose IP address, for example, has
        /// changed is not matched, and the call returns 0.
        /// </summary>
        public virtual int Disable(DateTime TBModified, string ConfigurationGUID, string HostName, string MACAddress, string M4GOHost, string M4GOInstance, string IPAddress, string DNSSuffix) {
            return this.Execute("UPDATE [dbo].[EB_ConfigurationsHosts] SET [IsDisabled]='1', [TBModified]=@TBModified WHERE " + sHostIs + sValuesAre,
                    "@TBModified", TBModified, "@ConfigurationGUID", ConfigurationGUID, "@HostName", HostName, "@MACAddress", MACAddress,
                    "@M4GOHost", M4GOHost, "@M4GOInstance", M4GOInstance, "@IPAddress", IPAddress, "@DNSSuffix", DNSSuffix);
        }
        
        /// <summary>
        /// Matches by HostGUID as well as by the full identity and values, and records
        /// CurrentHostGUID beside the new TBModified. The call returns 0 if any stored value
        /// differs.
        /// </summary>
        public virtual int Ping(DateTime TBModified, string CurrentHostGUID, string HostGUID, string ConfigurationGUID, string HostName, string MACAddress, string M4GOHost, string M4GOInstance, string IPAddress, string DNSSuffix) {
            return this.Execute("UPDATE [dbo].[EB_ConfigurationsHosts] SET [TBModified]=@TBModified, [CurrentHostGUID]=@CurrentHostGUID " +
                    "WHERE [HostGUID]=@HostGUID AND " + sHostIs + sValuesAre,
                    "@TBModified", TBModified, "@CurrentHostGUID", CurrentHostGUID, "@HostGUID", HostGUID, "@ConfigurationGUID", ConfigurationGUID,
                    "@HostName", HostName, "@MACAddress", MACAddress, "@M4GOHost", M4GOHost, "@M4GOInstance", M4GOInstance, "@IPAddress", IPAddress, "@DNSSuffix", DNSSuffix);
        }
        
        public virtual int Enable(string ConfigurationGUID, DateTime TBModified, string HostName, string MACAddress, string M4GOHost, string M4GOInstance, string IPAddress, string DNSSuffix, string HostGUID) {
            return this.Execute("INSERT INTO [dbo].[EB_ConfigurationsHosts] ([HostGUID], [ConfigurationGUID], [HostName], [MACAddress], [M4GOHost], [M4GOInstance], [IPAddress], [DNSSuffix], [TBCreated], [TBModified]) " +
                    "VALUES (@HostGUID, @ConfigurationGUID, @HostName, @MACAddress, @M4GOHost, @M4GOInstance, @IPAddress, @DNSSuffix, @TBModified, @TBModified)",
                    "@ConfigurationGUID", ConfigurationGUID, "@TBModified", TBModified, "@HostName", HostName, "@MACAddress", MACAddress,
                    "@M4GOHost", M4GOHost, "@M4GOInstance", M4GOInstance, "@IPAddress", IPAddress, "@DNSSuffix", DNSSuffix, "@HostGUID", HostGUID);
        }
    }
    
    public partial class EB_ConfigurationsCompaniesTableAdapter : EB_TableAdapter {
        
        /// <summary>
        /// Identity of a company row within a configuration (database server plus name). GetID,
        /// Disable and Ping all use it.
        /// </summary>
        private const string sCompanyIs = "[ConfigurationGUID]=@ConfigurationGUID AND [DBServer]=@DBServer AND [Name]=@Name";
        
        /// <summary>
        /// Appended after sCompanyIs. It compares optional columns with NULL treated as "" and
        /// restricts the match to enabled rows.
        /// </summary>
        private const string sValuesAre = " AND ISNULL([DBName],'')=@DBName AND ISNULL([CompanyName],'')=@CompanyName " +
                "AND ISNULL([TaxIdNumber],'')=@TaxIdNumber AND ISNULL([FiscalCode],'')=@FiscalCode AND [IsDisabled]='0'";
        
        public virtual int Fill(M4GOEBConfigurations.EB_ConfigurationsCompaniesDataTable dataTable, string ConfigurationGUID) {
            return this.Fill(dataTable, "SELECT [CompanyGUID], [DBServer], [Name], [DBName], [CompanyName], [TaxIdNumber], [FiscalCode] " +
                    "FROM [dbo].[EB_ConfigurationsCompanies] WHERE [ConfigurationGUID]=@ConfigurationGUID AND [IsDisabled]='0'",
                    "@ConfigurationGUID", ConfigurationGUID);
        }
        
        /// <summary>
        /// Like the host GetID, disabled rows count, several matches collapse to their MAX, and no
        /// match gives null.
        /// </summary>
        public virtual string GetID(string ConfigurationGUID, string DBServer, string Name) {
            return this.GetString("SELECT MAX([CompanyGUID]) FROM [dbo].[EB_ConfigurationsCompanies] WHERE " + sCompanyIs,
                    "@ConfigurationGUID", ConfigurationGUID, "@DBServer", DBServer, "@Name", Name);
        }
        
        /// <summary>
        /// Disables only an enabled row whose every value still equals the arguments, and otherwise
        /// returns 0.
        /// </summary>
        public virtual int Disable(DateTime TBModified, string ConfigurationGUID, string DBServer, string Name, string DBName, string CompanyName, string TaxIdNumber, string FiscalCode) {
            return this.Execute("UPDATE [dbo].[EB_ConfigurationsCompanies] SET [IsDisabled]='1', [TBModified]=@TBModified WHERE " + sCompanyIs + sValuesAre,
                    "@TBModified", TBModified, "@ConfigurationGUID", ConfigurationGUID, "@DBServer", DBServer, "@Name", Name,
                    "@DBName", DBName, "@CompanyName", CompanyName, "@TaxIdNumber", TaxIdNumber, "@FiscalCode", FiscalCode);
        }
        
        /// <summary>
        /// Refreshes TBModified and sets CurrentCompanyGUID only on the enabled row with this
        /// CompanyGUID and identical values.
        /// </summary>
        public virtual int Ping(DateTime TBModified, string CurrentCompanyGUID, string CompanyGUID, string ConfigurationGUID, string DBServer, string Name, string DBName, string CompanyName, string TaxIdNumber, string FiscalCode) {
            return this.Execute("UPDATE [dbo].[EB_ConfigurationsCompanies] SET [TBModified]=@TBModified, [CurrentCompanyGUID]=@CurrentCompanyGUID " +
                    "WHERE [CompanyGUID]=@CompanyGUID AND " + sCompanyIs + sValuesAre,
                    "@TBModified", TBModified, "@CurrentCompanyGUID", CurrentCompanyGUID, "@CompanyGUID", CompanyGUID, "@ConfigurationGUID", ConfigurationGUID,
                    "@DBServer", DBServer, "@Name", Name, "@DBName", DBName, "@CompanyName", CompanyName, "@TaxIdNumber", TaxIdNumber, "@FiscalCode", FiscalCode);
        }
        
        /// <summary>
        /// Inserts a new company row under a caller-supplied CompanyGUID, created and modified at
        /// TBModified.
        /// </summary>
        public virtual int Enable(string ConfigurationGUID, DateTime TBModified, string DBServer, string Name, string DBName, string CompanyName, string TaxIdNumber, string FiscalCode, string CompanyGUID) {
            return this.Execute("INSERT INTO [dbo].[EB_ConfigurationsCompanies] ([CompanyGUID], [ConfigurationGUID], [DBServer], [Name], [DBName], [CompanyName], [TaxIdNumber], [FiscalCode], [TBCreated], [TBModified]) " +
                    "VALUES (@CompanyGUID, @ConfigurationGUID, @DBServer, @Name, @DBName, @CompanyName, @TaxIdNumber, @FiscalCode, @TBModified, @TBModified)",
                    "@ConfigurationGUID", ConfigurationGUID, "@TBModified", TBModified, "@DBServer", DBServer, "@Name", Name,
                    "@DBName", DBName, "@CompanyName", CompanyName, "@TaxIdNumber", TaxIdNumber, "@FiscalCode", FiscalCode, "@CompanyGUID", CompanyGUID);
        }
    }
}
