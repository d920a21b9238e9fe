/*
 * Declares a typed DataSet with four table types: configurations with their validity bounds, name
 * and value informations, hosts, and companies. Each table's constructor adds its columns by name
 * and type. Its NewRowFromBuilder and GetRowType make the DataTable create the matching row class,
 * whose read-only properties read those columns by the same names. A column renamed in a
 * constructor must therefore be renamed in the row's getter too, or the getter throws at run time.
 */
namespace K2Config {
    using System;
    using System.Data;
    
    
    /// <summary>
    ///   Typed DataSet of the EB configuration database (schema: M4GOEBConfigurations.sql), with the
    ///   tables, columns and rows that K2ConfigManager reads.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class M4GOEBConfigurations : DataSet {
        
        public partial class EB_ConfigurationsDataTable : TypedTableBase<EB_ConfigurationsRow> {
            
            /// <summary>
            /// No column is made a primary key, unique or non-null, so duplicate ConfigurationGUID
            /// values and DBNull cells are accepted.
            /// </summary>
            public EB_ConfigurationsDataTable() {
                this.TableName = "EB_Configurations";
                this.Columns.Add("ConfigurationGUID", typeof(string));
                this.Columns.Add("ConfigurationValidityMinH", typeof(double));
                this.Columns.Add("ConfigurationValidityMaxH", typeof(double));
            }
            
            /// <summary>
            /// Count and the indexer exist only on this table; the other tables are reached through
            /// Rows or by enumerating TypedTableBase.
            /// </summary>
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public EB_ConfigurationsRow this[int index] {
                get {
                    // On an empty table Count is 0 and this[0] throws IndexOutOfRangeException
                    // from Rows. The cast holds because NewRowFromBuilder creates every row of
                    // this table as EB_ConfigurationsRow.
                    return ((EB_ConfigurationsRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// DataTable calls this whenever it creates a row, for example from NewRow, so
            /// GetRowType below must name the same class for the typed casts to hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EB_ConfigurationsRow(builder);
            }
            
            protected override Type GetRowType() {
                return typeof(EB_ConfigurationsRow);
            }
        }
        
        public partial class EB_ConfigurationsRow : DataRow {
            
            /// <summary>
            /// The constructor is internal, so outside this assembly rows come only from the table
            /// and not from direct construction.
            /// </summary>
            internal EB_ConfigurationsRow(DataRowBuilder rb) : 
                    base(rb) {
            }
            
            public double ConfigurationValidityMinH {
                get {
                    // A cell holding DBNull makes this unboxing throw InvalidCastException, so
                    // callers must test IsNull first when the bound may be empty.
                    return ((double)(this["ConfigurationValidityMinH"]));
                }
            }
            
            public double ConfigurationValidityMaxH {
                get {
                    return ((double)(this["ConfigurationValidityMaxH"]));
                }
            }
        }
        
        public partial class EB_ConfigurationsInformationsDataTable : TypedTableBase<EB_ConfigurationsInformationsRow> {
            
            public EB_ConfigurationsInformationsDataTable() {
                this.TableName = "EB_ConfigurationsInformations";
                // Each row is one pair of strings; with no key on Name, the same Name may appear
                // in several rows.
                this.Columns.Add("Name", typeof(string));
                this.Columns.Add("Value", typeof(string));
            }
            
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EB_ConfigurationsInformationsRow(builder);
            }
            
            protected override Type GetRowType() {
                return typeof(EB_ConfigurationsInformationsRow);
            }
        }
        
        public partial class EB_ConfigurationsInformationsRow : DataRow {
            
            internal EB_ConfigurationsInformationsRow(DataRowBuilder rb) : 
                    base(rb) {
            }
            
            public string Name {
                get {
                    // Casting a DBNull cell to string throws InvalidCastException instead of
                    // returning null, and each string getter of these row classes behaves the same
                    // way.
                    return ((string)(this["Name"]));
                }
            }
            
            public string Value {
                get {
                    return ((string)(this["Value"]));
                }
            }
        }
        
        public partial class EB_ConfigurationsHostsDataTable : TypedTableBase<EB_ConfigurationsHostsRow> {
            
            public EB_ConfigurationsHostsDataTable() {
                this.TableName = "EB_ConfigurationsHosts";
                // Addresses are kept as plain strings: the table neither parses nor checks
                // MACAddress, IPAddress or DNSSuffix.
                this.Columns.Add("HostGUID", typeof(string));
                this.Columns.Add("HostName", typeof(string));
                this.Columns.Add("MACAddress", typeof(string));
                this.Columns.Add("M4GOHost", typeof(string));
                this.Columns.Add("M4GOInstance", typeof(string));
                this.Columns.Add("IPAddress", typeof(string));
                this.Columns.Add("DNSSuffix", typeof(string));
            }
            
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EB_ConfigurationsHostsRow(builder);
            }
            
            protected override Type GetRowType() {
                return typeof(EB_ConfigurationsHostsRow);
            }
        }
        
        public partial class EB_ConfigurationsHostsRow : DataRow {
            
            internal EB_ConfigurationsHostsRow(DataRowBuilder rb) : 
                    base(rb) {
            }
            
            /// <summary>
            /// The getters only read; values change through the row's indexer, and the DataRow
            /// tracks that change like any other edit.
            /// </summary>
            public string HostGUID {
                get {
                    return ((string)(this["HostGUID"]));
                }
            }
            
            public string HostName {
                get {
                    return ((string)(this["HostName"]));
                }
            }
            
            public string MACAddress {
                get {
                    return ((string)(this["MACAddress"]));
                }
            }
            
            public string M4GOHost {
                get {
                    return ((string)(this["M4GOHost"]));
                }
            }
            
            public string M4GOInstance {
                get {
                    return ((string)(this["M4GOInstance"]));
                }
            }
            
            public string IPAddress {
                get {
                    return ((string)(this["IPAddress"]));
                }
            }
            
            public string DNSSuffix {
                get {
                    return ((string)(this["DNSSuffix"]));
                }
            }
        }
        
        public partial class EB_ConfigurationsCompaniesDataTable : TypedTableBase<EB_ConfigurationsCompaniesRow> {
            
            public EB_ConfigurationsCompaniesDataTable() {
                this.TableName = "EB_ConfigurationsCompanies";
                // DBServer and DBName are stored as separate strings, and nothing in this table
                // combines them into a connection string.
                this.Columns.Add("CompanyGUID", typeof(string));
                this.Columns.Add("DBServer", typeof(string));
                // Name and CompanyName are two distinct columns, each read by its own getter
                // below.
                this.Columns.Add("Name", typeof(string));
                this.Columns.Add("DBName", typeof(string));
                this.Columns.Add("CompanyName", typeof(string));
                this.Columns.Add("TaxIdNumber", typeof(string));
                this.Columns.Add("FiscalCode", typeof(string));
            }
            
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new EB_ConfigurationsCompaniesRow(builder);
            }
            
            protected override Type GetRowType() {
                return typeof(EB_ConfigurationsCompaniesRow);
            }
        }
        
        public partial class EB_ConfigurationsCompaniesRow : DataRow {
            
            internal EB_ConfigurationsCompaniesRow(DataRowBuilder rb) : 
                    base(rb) {
            }
            
            /// <summary>
            /// CompanyGUID is a string column, not Guid, so comparing it with a Guid needs a
            /// conversion and follows the letter case stored.
            /// </summary>
            public string CompanyGUID {
                get {
                    return ((string)(this["CompanyGUID"]));
                }
            }
            
            public string DBServer {
                get {
                    return ((string)(this["DBServer"]));
                }
            }
            
            public string Name {
                get {
                    return ((string)(this["Name"]));
                }
            }
            
            public string DBName {
                get {
                    return ((string)(this["DBName"]));
                }
            }
            
            public string CompanyName {
                get {
                    return ((string)(this["CompanyName"]));
                }
            }
            
            public string TaxIdNumber {
                get {
                    return ((string)(this["TaxIdNumber"]));
                }
            }
            
            public string FiscalCode {
                get {
                    return ((string)(this["FiscalCode"]));
                }
            }
        }
    }
}
