// SqlServerStub: a stand-in for SQL Server, serving the EB configuration database on 127.0.0.1.
//
// It speaks only the part of TDS 7.4 that Mono's System.Data.SqlClient (the corefx one) uses:
//   PRELOGIN (answered with ENCRYPT_NOT_SUP, so no TLS), LOGIN7 (any login is accepted),
//   SQL batches, RPC requests for sp_executesql (how SqlCommand sends a command with parameters),
//   transaction-manager requests (begin, commit, rollback), ATTENTION and the reset of a pooled connection.
// It runs the project's T-SQL on SQLite (Microsoft.Data.Sqlite), translating only what that SQL
// needs and SQLite lacks: the "[dbo]." prefix is dropped and ISNULL( becomes IFNULL(.
// Parameters are bound by name; datetime values are stored as text yyyy-MM-ddTHH:mm:ss.
// Result columns are typed as the schema declares them; a computed column takes the type of the
// first [Column] its select expression names (MIN(ISNULL(C.[MaxHosts], 0)) is smallint).
//
// Usage:
//   dotnet stubs/sqlserver/bin/SqlServerStub.dll <sqlite-file> [port] [schema-file]
// port defaults to 1433. The data stays in <sqlite-file>. When that file has no tables yet, the
// schema is created from [schema-file], by default K2Config/src/M4GOEBConfigurations.sql,
// looked for in every folder from the stub's own folder up to the root, then from the current
// folder up (so it is found from the repo's build output or from the repo root).
// Connection string for clients: Data Source=127.0.0.1,1433;Initial Catalog=EB;User ID=k2;Password=k2
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStub
{
    public static class Program
    {
        public const string SchemaPath = "K2Config/src/M4GOEBConfigurations.sql";

        /// <summary>Declared type of each column of the database, by column name ("MaxHosts" -> "smallint").</summary>
        public static readonly Dictionary<String, String> ColumnTypes = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SqlServerStub <sqlite-file> [port] [schema-file]");
                return 2;
            }
            String sDbFile = Path.GetFullPath(args[0]);
            int iPort = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 1433;
            String sSchemaFile = args.Length > 2 ? args[2] : FindSchema();

            String sConnStr = new SqliteConnectionStringBuilder
            {
                DataSource = sDbFile,
                Mode = SqliteOpenMode.ReadWriteCreate,
                Pooling = false,
                DefaultTimeout = 30
            }.ToString();

            #region Schema
            using (SqliteConnection xConn = OpenDatabase(sConnStr))
            {
                SqliteCommand xCmd = xConn.CreateCommand();
                xCmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type='table'";
                if ((long)xCmd.ExecuteScalar() == 0)
                {
                    if (sSchemaFile == null || !File.Exists(sSchemaFile))
                    {
                        Console.Error.WriteLine("SqlServerStub: schema file not found (" + (sSchemaFile ?? SchemaPath) + ")");
                        return 1;
                    }
                    xCmd.CommandText = Translate(File.ReadAllText(sSchemaFile));
                    xCmd.ExecuteNonQuery();
                    Console.WriteLine("SqlServerStub: created the schema from " + sSchemaFile);
                }
                List<String> aTables = new List<String>();
                xCmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table'";
                using (SqliteDataReader xReader = xCmd.ExecuteReader())
                {
                    while (xReader.Read())
                    {
                        aTables.Add(xReader.GetString(0));
                    }
                }
                foreach (String sTable in aTables)
                {
                    xCmd.CommandText = "PRAGMA table_info([" + sTable + "])";
                    using (SqliteDataReader xReader = xCmd.ExecuteReader())
                    {
                        while (xReader.Read())
                        {
                            String sName = xReader.GetString(1);
                            if (!ColumnTypes.ContainsKey(sName))
                            {
                                ColumnTypes[sName] = xReader.GetString(2);
                            }
                        }
                    }
                }
            }
            #endregion

            TcpListener xListener = new TcpListener(IPAddress.Loopback, iPort);
            xListener.Start();
            Console.WriteLine("SqlServerStub: listening on 127.0.0.1:" + iPort + ", database " + sDbFile);
            int iSpid = 50;
            while (true)
            {
                TcpClient xClient = xListener.AcceptTcpClient();
                TdsSession xSession = new TdsSession(xClient, sConnStr, (ushort)Interlocked.Increment(ref iSpid));
                Thread xThread = new Thread(xSession.Run);
                xThread.IsBackground = true;
                xThread.Start();
            }
        }

        public static SqliteConnection OpenDatabase(String sConnStr)
        {
            SqliteConnection xConn = new SqliteConnection(sConnStr);
            xConn.Open();
            SqliteCommand xCmd = xConn.CreateCommand();
            // Concurrent connections wait for each other's locks instead of failing at once.
            xCmd.CommandText = "PRAGMA busy_timeout=30000";
            xCmd.ExecuteNonQuery();
            return xConn;
        }

        private static String FindSchema()
        {
            foreach (String sStart in new String[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo xDir = new DirectoryInfo(sStart); xDir != null; xDir = xDir.Parent)
                {
                    String sFile = Path.Combine(xDir.FullName, SchemaPath);
                    if (File.Exists(sFile))
                    {
                        return sFile;
                    }
                }
            }
            return null;
        }

        /// <summary>The project's T-SQL as SQLite runs it: only what those statements need.</summary>
        public static String Translate(String sSql)
        {
            sSql = Regex.Replace(sSql, @"\[dbo\]\.", "", RegexOptions.IgnoreCase);
            sSql = Regex.Replace(sSql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            return sSql;
        }
    }

    /// <summary>One client connection: its socket, its own SQLite connection and its transaction.</summary>
    public class TdsSession
    {
        #region TDS constants
        private const byte PKT_SQLBATCH = 0x01, PKT_RPC = 0x03, PKT_REPLY = 0x04, PKT_ATTENTION = 0x06,
                           PKT_LOGIN7 = 0x10, PKT_TRANSACTION = 0x0E, PKT_PRELOGIN = 0x12;
        private const byte TOK_COLMETADATA = 0x81, TOK_ROW = 0xD1, TOK_DONE = 0xFD, TOK_DONEPROC = 0xFE, TOK_DONEINPROC = 0xFF,
                           TOK_ENVCHANGE = 0xE3, TOK_LOGINACK = 0xAD, TOK_ERROR = 0xAA, TOK_RETURNSTATUS = 0x79;
        private const ushort DONE_FINAL = 0x00, DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        private const byte TYPE_INTN = 0x26, TYPE_FLTN = 0x6D, TYPE_DATETIMN = 0x6F, TYPE_NVARCHAR = 0xE7, TYPE_BIGCHAR = 0xAF;
        // SQL_Latin1_General_CP1_CI_AS (code page 1252; char data is sent and read as Latin-1).
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
        #endregion

        private readonly TcpClient m_Client;
        private readonly String m_ConnStr;
        private readonly ushort m_Spid;
        private NetworkStream m_Stream;
        private SqliteConnection m_Db;
        private SqliteTransaction m_Transaction;
        private long m_TransactionID;
        private static long s_LastTransactionID;
        private int m_PacketSize = 4096;

        public TdsSession(TcpClient Client, String ConnStr, ushort Spid)
        {
            m_Client = Client;
            m_ConnStr = ConnStr;
            m_Spid = Spid;
        }

        public void Run()
        {
            try
            {
                m_Stream = m_Client.GetStream();
                m_Db = Program.OpenDatabase(m_ConnStr);
                byte bType, bStatus;
                byte[] aMessage;
                while ((aMessage = ReadMessage(out bType, out bStatus)) != null)
                {
                    // RESETCONNECTION: a pooled connection taken again; its open transaction ends, as on SQL Server.
                    if ((bStatus & 0x08) != 0 && m_Transaction != null)
                    {
                        m_Transaction.Dispose();
                        m_Transaction = null;
                    }
                    switch (bType)
                    {
                        case PKT_PRELOGIN: Send(PreLoginResponse()); break;
                        case PKT_LOGIN7: Login(aMessage); break;
                        case PKT_SQLBATCH: SqlBatch(aMessage); break;
                        case PKT_RPC: Rpc(aMessage); break;
                        case PKT_TRANSACTION: TransactionRequest(aMessage); break;
                        // Each request is answered in full before the next packet is read, so
                        // nothing is left running here, and ATTENTION only gets a DONE with
                        // DONE_ATTN. SQL Server, by contrast, stops the request in progress.
                        case PKT_ATTENTION:
                            TokenWriter xAttn = new TokenWriter();
                            xAttn.Done(TOK_DONE, DONE_ATTN, 0, 0);
                            Send(xAttn);
                            break;
                        default:
                            Console.Error.WriteLine("SqlServerStub: packet type 0x" + bType.ToString("X2") + " is not supported; closing the connection");
                            return;
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("SqlServerStub: connection " + m_Spid + ": " + ex);
            }
            finally
            {
                if (m_Transaction != null)
                {
                    m_Transaction.Dispose();
                }
                if (m_Db != null)
                {
                    m_Db.Dispose();
                }
                m_Client.Close();
            }
        }

        #region Packets
        /// <summary>Reads one message, joining its packets up to the one with status EOM; null at the end of the stream.</summary>
        private byte[] ReadMessage(out byte bType, out byte bStatus)
        {
            MemoryStream xMessage = new MemoryStream();
            bType = 0;
            bStatus = 0;
            while (true)
            {
                byte[] aHeader = ReadExact(8);
                if (aHeader == null)
                {
                    return null;
                }
                if (xMessage.Length == 0)
                {
                    bStatus = aHeader[1];
                }
                bType = aHeader[0];
                int iLength = (aHeader[2] << 8) | aHeader[3];
                byte[] aBody = ReadExact(iLength - 8);
                if (aBody == null)
                {
                    return null;
                }
                xMessage.Write(aBody, 0, aBody.Length);
                if ((aHeader[1] & 0x01) != 0)
                {
                    return xMessage.ToArray();
                }
            }
        }

        private byte[] ReadExact(int iCount)
        {
            byte[] aBuffer = new byte[iCount];
            int iRead = 0;
            while (iRead < iCount)
            {
                int n = m_Stream.Read(aBuffer, iRead, iCount - iRead);
                if (n <= 0)
                {
                    return null;
                }
                iRead += n;
            }
            return aBuffer;
        }

        /// <summary>Sends a reply message, split into packets of the negotiated size.</summary>
        private void Send(TokenWriter xTokens)
        {
            byte[] aData = xTokens.ToArray();
            int iMax = m_PacketSize - 8;
            int iOffset = 0;
            byte bPacketID = 1;
            do
            {
                int n = Math.Min(iMax, aData.Length - iOffset);
                bool bLast = iOffset + n == aData.Length;
                int iLength = n + 8;
                byte[] aHeader = { PKT_REPLY, (byte)(bLast ? 0x01 : 0x00), (byte)(iLength >> 8), (byte)iLength,
                                   (byte)(m_Spid >> 8), (byte)m_Spid, bPacketID++, 0 };
                m_Stream.Write(aHeader, 0, 8);
                m_Stream.Write(aData, iOffset, n);
                iOffset += n;
            } while (iOffset < aData.Length);
            m_Stream.Flush();
        }

        /// <summary>Offset of what follows the ALL_HEADERS block at the start of a request.</summary>
        private static int SkipAllHeaders(byte[] aMessage)
        {
            if (aMessage.Length < 4)
            {
                return 0;
            }
            int iTotal = BitConverter.ToInt32(aMessage, 0);
            return (iTotal >= 4 && iTotal <= aMessage.Length) ? iTotal : 0;
        }
        #endregion

        #region Prelogin and login
        private TokenWriter PreLoginResponse()
        {
            // Options VERSION, ENCRYPTION (NOT_SUP), INSTOPT (0: the instance matches), MARS (off); then their data.
            byte[][] aData = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] aTokens = { 0x00, 0x01, 0x02, 0x04 };
            TokenWriter xOut = new TokenWriter();
            int iOffset = aTokens.Length * 5 + 1;
            for (int i = 0; i < aTokens.Length; i++)
            {
                xOut.U8(aTokens[i]);
                xOut.U8((byte)(iOffset >> 8)); xOut.U8((byte)iOffset);
                xOut.U8(0); xOut.U8((byte)aData[i].Length);
                iOffset += aData[i].Length;
            }
            xOut.U8(0xFF);
            foreach (byte[] aOption in aData)
            {
                xOut.Bytes(aOption);
            }
            return xOut;
        }

        private void Login(byte[] aLogin)
        {
            int iPacketSize = BitConverter.ToInt32(aLogin, 8);
            String sDatabase = LoginString(aLogin, 68);
            // An empty database name falls back to EB, and any other name is accepted without a
            // check. SQL Server uses the login's default database instead and fails the login for
            // a database that does not exist.
            if (String.IsNullOrEmpty(sDatabase))
            {
                sDatabase = "EB";
            }
            TokenWriter xOut = new TokenWriter();
            xOut.EnvChange(1, sDatabase, "master");
            xOut.EnvChangeBytes(7, Collation, new byte[0]);
            xOut.EnvChange(2, "us_english", "");
            // LOGINACK: SQL_TSQL interface, TDS 7.4, program name and version 15.0.2000.
            TokenWriter xAck = new TokenWriter();
            xAck.U8(1);
            xAck.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            xAck.BVarChar("Microsoft SQL Server");
            xAck.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            xOut.Token(TOK_LOGINACK, xAck);
            if (iPacketSize >= 512 && iPacketSize <= 32767)
            {
                xOut.EnvChange(4, iPacketSize.ToString(CultureInfo.InvariantCulture), m_PacketSize.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                iPacketSize = m_PacketSize;
            }
            xOut.Done(TOK_DONE, DONE_FINAL, 0, 0);
            Send(xOut);
            m_PacketSize = iPacketSize;
        }

        /// <summary>A string of LOGIN7, by the place of its offset and length pair.</summary>
        private static String LoginString(byte[] aLogin, int iPlace)
        {
            int iOffset = BitConverter.ToUInt16(aLogin, iPlace);
            int iChars = BitConverter.ToUInt16(aLogin, iPlace + 2);
            return Encoding.Unicode.GetString(aLogin, iOffset, iChars * 2);
        }
        #endregion

        #region Requests
        private void SqlBatch(byte[] aMessage)
        {
            int iStart = SkipAllHeaders(aMessage);
            String sSql = Encoding.Unicode.GetString(aMessage, iStart, aMessage.Length - iStart);
            TokenWriter xOut = new TokenWriter();
            Execute(xOut, sSql, new List<SqliteParameter>(), false);
            Send(xOut);
        }

        /// <summary>An RPC request: only sp_executesql, with its statement, parameter definitions and named parameters.</summary>
        private void Rpc(byte[] aMessage)
        {
            TokenWriter xOut = new TokenWriter();
            String sSql = null;
            List<SqliteParameter> aParams = new List<SqliteParameter>();
            try
            {
                ParamReader xIn = new ParamReader(aMessage, SkipAllHeaders(aMessage));
                ushort iNameLength = xIn.U16();
                String sProc = iNameLength == 0xFFFF ? "#" + xIn.U16() : xIn.Unicode(iNameLength * 2);
                // "#10" is the well-known TDS procedure ID of sp_executesql. Any other procedure,
                // including ones SQL Server provides such as sp_prepare, gets error 50000 here.
                if (sProc != "#10" && !sProc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException("Procedure " + sProc + " is not supported by the SQL Server stand-in (only sp_executesql).");
                }
                xIn.U16(); // option flags
                int iParam = 0;
                while (!xIn.AtEnd && xIn.Peek() < 0x80)
                {
                    String sName = xIn.Unicode(xIn.U8() * 2);
                    xIn.U8(); // status flags
                    object oValue = xIn.Value();
                    // The second parameter, which declares the parameter types, is read and
                    // discarded. Values are therefore bound with SQLite's own typing, whereas SQL
                    // Server converts each value to its declared type.
                    if (iParam == 0)
                    {
                        sSql = oValue as String;
                    }
                    else if (iParam > 1)
                    {
                        aParams.Add(new SqliteParameter(sName, oValue));
                    }
                    iParam++;
                }
                if (sSql == null)
                {
                    throw new NotSupportedException("sp_executesql without a statement.");
                }
            }
            catch (Exception ex)
            {
                xOut.Error(50000, ex.Message);
                xOut.Done(TOK_DONEPROC, DONE_ERROR, 0, 0);
                Send(xOut);
                return;
            }
            Execute(xOut, sSql, aParams, true);
            Send(xOut);
        }

        private void TransactionRequest(byte[] aMessage)
        {
            TokenWriter xOut = new TokenWriter();
            int iStart = SkipAllHeaders(aMessage);
            ushort iRequest = BitConverter.ToUInt16(aMessage, iStart);
            try
            {
                byte[] aDescriptor = BitConverter.GetBytes(m_TransactionID);
                switch (iRequest)
                {
                    case 5: // TM_BEGIN_XACT
                        if (m_Transaction != null)
                        {
                            throw new InvalidOperationException("A transaction is already open on this connection.");
                        }
                        // The isolation level in the request is not read, so every transaction
                        // here has SQLite's behaviour. SQL Server applies the requested level.
                        m_Transaction = m_Db.BeginTransaction(false);
                        m_TransactionID = Interlocked.Increment(ref s_LastTransactionID);
                        xOut.EnvChangeBytes(8, BitConverter.GetBytes(m_TransactionID), new byte[0]);
                        break;
                    case 7: // TM_COMMIT_XACT
                    case 8: // TM_ROLLBACK_XACT
                        if (m_Transaction != null)
                        {
                            if (iRequest == 7)
                            {
                                m_Transaction.Commit();
                            }
                            else
                            {
                                m_Transaction.Rollback();
                            }
                            m_Transaction.Dispose();
                            m_Transaction = null;
                        }
                        xOut.EnvChangeBytes((byte)(iRequest == 7 ? 9 : 10), new byte[0], aDescriptor);
                        break;
                    default:
                        throw new NotSupportedException("Transaction request " + iRequest + " is not supported by the SQL Server stand-in.");
                }
                xOut.Done(TOK_DONE, DONE_FINAL, 0, 0);
            }
            catch (Exception ex)
            {
                xOut.Error(50000, ex.Message);
                xOut.Done(TOK_DONE, DONE_ERROR, 0, 0);
            }
            Send(xOut);
        }
        #endregion

        #region Statements
        /// <summary>
        ///   Runs a statement on SQLite and writes its results: rows (COLMETADATA, ROW, DONE with the row
        ///   count), or DONE with the rows affected; an ERROR then DONE with the error flag when it fails.
        ///   Within an RPC the DONEs are DONEINPROC, followed by RETURNSTATUS and DONEPROC.
        /// </summary>
        private void Execute(TokenWriter xOut, String sSql, List<SqliteParameter> aParams, bool bInProc)
        {
            byte bDone = bInProc ? TOK_DONEINPROC : TOK_DONE;
            ushort iMore = bInProc ? DONE_MORE : (ushort)0;
            bool bError = false;
            String sTranslated = Program.Translate(sSql);
            try
            {
                using (SqliteCommand xCmd = m_Db.CreateCommand())
                {
                    xCmd.CommandText = sTranslated;
                    xCmd.Transaction = m_Transaction;
                    xCmd.Parameters.AddRange(aParams);
                    using (SqliteDataReader xReader = xCmd.ExecuteReader())
                    {
                        bool bRows = false;
                        bool bNext;
                        do
                        {
                            if (xReader.FieldCount > 0)
                            {
                                long iCount = WriteRows(xOut, xReader, bRows ? null : SelectList(sTranslated));
                                bNext = xReader.NextResult();
                                xOut.Done(bDone, (ushort)(DONE_COUNT | (bNext ? DONE_MORE : iMore)), 0xC1, iCount);
                                bRows = true;
                            }
                            else
                            {
                                bNext = xReader.NextResult();
                            }
                        } while (bNext);
                        if (!bRows)
                        {
                            int iAffected = xReader.RecordsAffected;
                            xOut.Done(bDone, (ushort)((iAffected >= 0 ? DONE_COUNT : 0) | iMore), CurrentCommand(sTranslated), Math.Max(iAffected, 0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bError = true;
                // Errors carry 50000 plus the SQLite error code rather than SQL Server's own
                // numbers. Code that checks SqlException.Number, for example 2627 for a duplicate
                // key, sees a different value here.
                int iNumber = ex is SqliteException ? 50000 + ((SqliteException)ex).SqliteErrorCode : 50000;
                xOut.Error(iNumber, ex.Message);
                xOut.Done(bDone, (ushort)(DONE_ERROR | iMore), 0, 0);
            }
            if (bInProc)
            {
                xOut.U8(TOK_RETURNSTATUS);
                xOut.I32(bError ? -6 : 0);
                xOut.Done(TOK_DONEPROC, bError ? DONE_ERROR : DONE_FINAL, 0, 0);
            }
        }

        private static ushort CurrentCommand(String sSql)
        {
            String sVerb = sSql.TrimStart().Split(new char[] { ' ', '\t', '\r', '\n', '(' }, 2)[0].ToUpperInvariant();
            switch (sVerb)
            {
                case "SELECT": return 0xC1;
                case "INSERT": return 0xC3;
                case "DELETE": return 0xC4;
                case "UPDATE": return 0xC5;
                default: return 0;
            }
        }

        /// <summary>The expressions of the select list of a statement that starts with SELECT, or null.</summary>
        private static List<String> SelectList(String sSql)
        {
            String s = sSql.TrimStart();
            if (!Regex.IsMatch(s, @"^SELECT\b", RegexOptions.IgnoreCase))
            {
                return null;
            }
            List<String> aList = new List<String>();
            int iDepth = 0;
            int iStart = 6;
            int i = 6;
            for (; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'' || c == '[' || c == '"')
                {
                    char cEnd = c == '[' ? ']' : c;
                    i = s.IndexOf(cEnd, i + 1);
                    if (i < 0)
                    {
                        i = s.Length;
                    }
                }
                else if (c == '(')
                {
                    iDepth++;
                }
                else if (c == ')')
                {
                    iDepth--;
                }
                else if (iDepth == 0 && c == ',')
                {
                    aList.Add(s.Substring(iStart, i - iStart));
                    iStart = i + 1;
                }
                else if (iDepth == 0 && Regex.IsMatch(s.Substring(i), @"^FROM\b", RegexOptions.IgnoreCase) &&
                         !(char.IsLetterOrDigit(s[i - 1]) || s[i - 1] == '_'))
                {
                    break;
                }
            }
            aList.Add(s.Substring(iStart, Math.Min(i, s.Length) - iStart));
            return aList;
        }

        /// <summary>Writes COLMETADATA and a ROW for each row; returns the number of rows.</summary>
        private long WriteRows(TokenWriter xOut, SqliteDataReader xReader, List<String> aSelect)
        {
            bool bHasRow = xReader.Read();
            int iColumns = xReader.FieldCount;
            SqlColumn[] aColumns = new SqlColumn[iColumns];
            for (int i = 0; i < iColumns; i++)
            {
                aColumns[i] = SqlColumn.For(xReader, i, aSelect != null && i < aSelect.Count ? aSelect[i] : null, bHasRow);
            }
            xOut.U8(TOK_COLMETADATA);
            xOut.U16((ushort)iColumns);
            foreach (SqlColumn xColumn in aColumns)
            {
                xColumn.WriteMetadata(xOut);
            }
            long iCount = 0;
            while (bHasRow)
            {
                xOut.U8(TOK_ROW);
                for (int i = 0; i < iColumns; i++)
                {
                    aColumns[i].WriteValue(xOut, xReader.IsDBNull(i) ? null : xReader.GetValue(i));
                }
                iCount++;
                bHasRow = xReader.Read();
            }
            return iCount;
        }
        #endregion

        /// <summary>A result column with its SQL Server type: nvarchar(n), char(n), tinyint/smallint/int/bigint, float or datetime.</summary>
        private class SqlColumn
        {
            public String Name;
            public byte Type;
            public int Size; // bytes: INTN/FLTN/DATETIMN length, nvarchar/char maximum length

            public static SqlColumn For(SqliteDataReader xReader, int iOrdinal, String sExpression, bool bHasRow)
            {
                SqlColumn xColumn = new SqlColumn();
                String sName = xReader.GetName(iOrdinal);
                // A computed column has no name in SQL Server.
                xColumn.Name = Regex.IsMatch(sName, @"^\w+$") ? sName : "";
                // The declared type of the first [Column] of the expression, or of the column's name; else the value's type.
                String sDecl = null;
                Match xMatch = sExpression == null ? Match.Empty : Regex.Match(sExpression, @"\[(\w+)\]");
                if (!xMatch.Success || !Program.ColumnTypes.TryGetValue(xMatch.Groups[1].Value, out sDecl))
                {
                    if (!Program.ColumnTypes.TryGetValue(sName, out sDecl))
                    {
                        try
                        {
                            sDecl = bHasRow && xReader.IsDBNull(iOrdinal) ? null : xReader.GetDataTypeName(iOrdinal);
                        }
                        catch (Exception)
                        {
                            sDecl = null;
                        }
                    }
                }
                Match xType = Regex.Match(sDecl ?? "", @"^\s*(\w+)\s*(?:\(\s*(\d+)\s*\))?");
                String sType = xType.Groups[1].Value.ToLowerInvariant();
                int iLength = xType.Groups[2].Success ? int.Parse(xType.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
                switch (sType)
                {
                    case "char":
                        xColumn.Type = TYPE_BIGCHAR; xColumn.Size = Math.Min(Math.Max(iLength, 1), 8000); break;
                    case "tinyint":
                        xColumn.Type = TYPE_INTN; xColumn.Size = 1; break;
                    case "smallint":
                        xColumn.Type = TYPE_INTN; xColumn.Size = 2; break;
                    case "int":
                    case "integer":
                        xColumn.Type = TYPE_INTN; xColumn.Size = 4; break;
                    case "bigint":
                        xColumn.Type = TYPE_INTN; xColumn.Size = 8; break;
                    case "float":
                    case "real":
                        xColumn.Type = TYPE_FLTN; xColumn.Size = 8; break;
                    case "datetime":
                        xColumn.Type = TYPE_DATETIMN; xColumn.Size = 8; break;
                    // A varchar, bit, uniqueidentifier or decimal column therefore arrives as
                    // nvarchar text here, whereas SQL Server would send the column's own type.
                    default: // nvarchar(n) and whatever else: nvarchar
                        xColumn.Type = TYPE_NVARCHAR; xColumn.Size = iLength > 0 ? Math.Min(iLength * 2, 8000) : 8000; break;
                }
                return xColumn;
            }

            public void WriteMetadata(TokenWriter xOut)
            {
                xOut.I32(0);     // user type
                // Every column is reported as nullable. SQL Server sets this flag from each
                // column's definition.
                xOut.U16(0x0001); // flags: nullable
                xOut.U8(Type);
                if (Type == TYPE_NVARCHAR || Type == TYPE_BIGCHAR)
                {
                    xOut.U16((ushort)Size);
                    xOut.Bytes(Collation);
                }
                else
                {
                    xOut.U8((byte)Size);
                }
                xOut.BVarChar(Name);
            }

            public void WriteValue(TokenWriter xOut, object oValue)
            {
                CultureInfo xInv = CultureInfo.InvariantCulture;
                if (Type == TYPE_NVARCHAR || Type == TYPE_BIGCHAR)
                {
                    if (oValue == null)
                    {
                        xOut.U16(0xFFFF);
                        return;
                    }
                    String sValue = Convert.ToString(oValue, xInv);
                    byte[] aText = Type == TYPE_NVARCHAR ? Encoding.Unicode.GetBytes(sValue) : Encoding.Latin1.GetBytes(sValue.PadRight(Size));
                    xOut.U16((ushort)aText.Length);
                    xOut.Bytes(aText);
                    return;
                }
                if (oValue == null)
                {
                    xOut.U8(0);
                    return;
                }
                xOut.U8((byte)Size);
                switch (Type)
                {
                    case TYPE_INTN:
                        long iValue = Convert.ToInt64(oValue, xInv);
                        byte[] aInt = BitConverter.GetBytes(iValue);
                        xOut.Bytes(aInt, Size);
                        break;
                    case TYPE_FLTN:
                        xOut.Bytes(BitConverter.GetBytes(Convert.ToDouble(oValue, xInv)));
                        break;
                    case TYPE_DATETIMN:
                        DateTime dValue = oValue is String ? DateTime.Parse((String)oValue, xInv) : Convert.ToDateTime(oValue, xInv);
                        TimeSpan xTime = dValue.TimeOfDay;
                        long iTicks = (long)Math.Round(xTime.TotalMilliseconds * 0.3);
                        int iDays = (dValue.Date - SqlEpoch).Days;
                        if (iTicks >= 300L * 86400)
                        {
                            iTicks = 0;
                            iDays++;
                        }
                        xOut.I32(iDays);
                        xOut.I32((int)iTicks);
                        break;
                }
            }
        }

        /// <summary>Reads the parameters of an RPC request: TYPE_INFO and value.</summary>
        private class ParamReader
        {
            private readonly byte[] m_Data;
            private int m_Pos;

            public ParamReader(byte[] Data, int Start)
            {
                m_Data = Data;
                m_Pos = Start;
            }

            public bool AtEnd { get { return m_Pos >= m_Data.Length; } }
            public byte Peek() { return m_Data[m_Pos]; }
            public byte U8() { return m_Data[m_Pos++]; }
            public ushort U16() { ushort i = BitConverter.ToUInt16(m_Data, m_Pos); m_Pos += 2; return i; }

            public byte[] Take(int iCount)
            {
                byte[] a = new byte[iCount];
                Array.Copy(m_Data, m_Pos, a, 0, iCount);
                m_Pos += iCount;
                return a;
            }

            public String Unicode(int iBytes) { return Encoding.Unicode.GetString(Take(iBytes)); }

            /// <summary>A parameter's value as SQLite stores it: long, double, string (also datetimes) or DBNull.</summary>
            public object Value()
            {
                byte bType = U8();
                switch (bType)
                {
                    case 0x1F: return DBNull.Value;                          // NULLTYPE
                    case 0x30: return Number(0x26, 1);                       // TINYINT
                    case 0x32: return Number(0x68, 1);                       // BIT
                    case 0x34: return Number(0x26, 2);                       // SMALLINT
                    case 0x38: return Number(0x26, 4);                       // INT
                    case 0x7F: return Number(0x26, 8);                       // BIGINT
                    case 0x3B: return Number(0x6D, 4);                       // REAL
                    case 0x3E: return Number(0x6D, 8);                       // FLOAT
                    case 0x3D: return Number(0x6F, 8);                       // DATETIME
                    case 0x26: case 0x68: case 0x6D: case 0x6F:              // INTN, BITN, FLTN, DATETIMN
                        U8(); // maximum length
                        int iLength = U8();
                        return iLength == 0 ? DBNull.Value : Number(bType, iLength);
                    case 0xE7: case 0xEF: case 0xA7: case 0xAF:              // NVARCHAR, NCHAR, VARCHAR, CHAR
                        ushort iMax = U16();
                        Take(5); // collation
                        byte[] aText = iMax == 0xFFFF ? Plp() : ShortLen();
                        if (aText == null)
                        {
                            return DBNull.Value;
                        }
                        return (bType == 0xE7 || bType == 0xEF) ? Encoding.Unicode.GetString(aText) : Encoding.Latin1.GetString(aText);
                    case 0x63: case 0x23:                                    // NTEXT (a statement over 4000 characters), TEXT
                        Take(4); // maximum length
                        Take(5); // collation
                        int iBytes = BitConverter.ToInt32(Take(4), 0);
                        if (iBytes < 0)
                        {
                            return DBNull.Value;
                        }
                        byte[] aLong = Take(iBytes);
                        return bType == 0x63 ? Encoding.Unicode.GetString(aLong) : Encoding.Latin1.GetString(aLong);
                    default:
                        // Parameters of other types, such as uniqueidentifier, decimal or
                        // varbinary, fail the whole request here, whereas SQL Server accepts them.
                        throw new NotSupportedException("Parameter type 0x" + bType.ToString("X2") + " is not supported by the SQL Server stand-in.");
                }
            }

            private byte[] ShortLen()
            {
                ushort iLength = U16();
                return iLength == 0xFFFF ? null : Take(iLength);
            }

            /// <summary>A PLP value (the max form): total length, then chunks up to an empty one.</summary>
            private byte[] Plp()
            {
                ulong iTotal = BitConverter.ToUInt64(Take(8), 0);
                if (iTotal == ulong.MaxValue)
                {
                    return null;
                }
                MemoryStream xValue = new MemoryStream();
                while (true)
                {
                    int iChunk = BitConverter.ToInt32(Take(4), 0);
                    if (iChunk == 0)
                    {
                        return xValue.ToArray();
                    }
                    xValue.Write(Take(iChunk), 0, iChunk);
                }
            }

            private object Number(byte bType, int iLength)
            {
                byte[] a = Take(iLength);
                switch (bType)
                {
                    case 0x26:
                        switch (iLength)
                        {
                            case 1: return (long)a[0];
                            case 2: return (long)BitConverter.ToInt16(a, 0);
                            case 4: return (long)BitConverter.ToInt32(a, 0);
                            default: return BitConverter.ToInt64(a, 0);
                        }
                    case 0x68:
                        return a[0] != 0 ? 1L : 0L;
                    case 0x6D:
                        return iLength == 4 ? (double)BitConverter.ToSingle(a, 0) : BitConverter.ToDouble(a, 0);
                    default: // datetime: days since 1900-01-01, then 1/300 s since midnight (smalldatetime: days, minutes)
                        DateTime dValue = iLength == 4
                            ? SqlEpoch.AddDays(BitConverter.ToUInt16(a, 0)).AddMinutes(BitConverter.ToUInt16(a, 2))
                            : SqlEpoch.AddDays(BitConverter.ToInt32(a, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(a, 4) / 0.3));
                        // Datetime parameters are kept to whole seconds, so milliseconds are lost.
                        // A SQL Server datetime keeps them in steps of 1/300 s.
                        return dValue.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>Builds the tokens of a reply (little-endian, as TDS sends them).</summary>
        private class TokenWriter
        {
            private readonly MemoryStream m_Data = new MemoryStream();

            public byte[] ToArray() { return m_Data.ToArray(); }
            public int Length { get { return (int)m_Data.Length; } }
            public void U8(byte b) { m_Data.WriteByte(b); }
            public void U16(ushort i) { Bytes(BitConverter.GetBytes(i)); }
            public void I32(int i) { Bytes(BitConverter.GetBytes(i)); }
            public void Bytes(byte[] a) { m_Data.Write(a, 0, a.Length); }
            public void Bytes(byte[] a, int iCount) { m_Data.Write(a, 0, iCount); }

            /// <summary>B_VARCHAR: length in characters (one byte), then UCS-2.</summary>
            public void BVarChar(String s)
            {
                U8((byte)s.Length);
                Bytes(Encoding.Unicode.GetBytes(s));
            }

            /// <summary>A token with a two-byte length before its body.</summary>
            public void Token(byte bToken, TokenWriter xBody)
            {
                U8(bToken);
                U16((ushort)xBody.Length);
                Bytes(xBody.ToArray());
            }

            public void EnvChange(byte bType, String sNew, String sOld)
            {
                TokenWriter xBody = new TokenWriter();
                xBody.U8(bType);
                xBody.BVarChar(sNew);
                xBody.BVarChar(sOld);
                Token(TOK_ENVCHANGE, xBody);
            }

            public void EnvChangeBytes(byte bType, byte[] aNew, byte[] aOld)
            {
                TokenWriter xBody = new TokenWriter();
                xBody.U8(bType);
                xBody.U8((byte)aNew.Length);
                xBody.Bytes(aNew);
                xBody.U8((byte)aOld.Length);
                xBody.Bytes(aOld);
                Token(TOK_ENVCHANGE, xBody);
            }

            public void Done(byte bToken, ushort iStatus, ushort iCurCmd, long iCount)
            {
                U8(bToken);
                U16(iStatus);
                U16(iCurCmd);
                Bytes(BitConverter.GetBytes(iCount));
            }

            /// <summary>ERROR (class 16): the client raises a SqlException; the connection stays usable.</summary>
            public void Error(int iNumber, String sMessage)
            {
                TokenWriter xBody = new TokenWriter();
                xBody.I32(iNumber);
                xBody.U8(1);  // state
                xBody.U8(16); // class
                xBody.U16((ushort)sMessage.Length);
                xBody.Bytes(Encoding.Unicode.GetBytes(sMessage));
                xBody.BVarChar("SqlServerStub");
                xBody.BVarChar("");
                xBody.I32(1); // line
                Token(TOK_ERROR, xBody);
            }
        }
    }
}
