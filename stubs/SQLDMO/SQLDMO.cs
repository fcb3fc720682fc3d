// Stand-in for SQL-DMO, the COM library through which the program reads a SQL Server catalog.
// Neither SQL Server nor SQL-DMO can be had here, so this assembly reads the catalog of a local
// MariaDB server instead, through the NuGet package MySqlConnector. It holds only the members
// that the program calls; a MariaDB database stands where SQL Server has a database and an
// owner, so a table's or procedure's Owner is its database's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SQLDMO
{
    public enum SQLDMO_DEPENDENCY_TYPE
    {
        SQLDMODep_Parents
    }

    public class SQLServer
    {
        private MySqlConnection memConnection;
        private bool memLoginSecure;

        public bool LoginSecure
        {
            get { return memLoginSecure; }
            set { memLoginSecure = value; }
        }

        /// <summary>
        /// With LoginSecure the operating-system user logs in through the server's local socket
        /// (MariaDB's unix_socket login) and login and password are not used; otherwise the login
        /// and password go over TCP to the named server. "(local)" and "." name this machine.
        /// </summary>
        public void Connect(string parServerName, string parLogin, string parPassword)
        {
            MySqlConnectionStringBuilder insBuilder = new MySqlConnectionStringBuilder();
            if (memLoginSecure)
            {
                insBuilder.Server = "/run/mysqld/mysqld.sock";
                insBuilder.ConnectionProtocol = MySqlConnectionProtocol.UnixSocket;
                insBuilder.UserID = Environment.UserName;
            }
            else
            {
                insBuilder.Server = parServerName == "(local)" || parServerName == "." ? "localhost" : parServerName;
                insBuilder.UserID = parLogin;
                insBuilder.Password = parPassword;
            }
            insBuilder.Pooling = false;
            MySqlConnection insConnection = new MySqlConnection(insBuilder.ConnectionString);
            insConnection.Open();
            DisConnect();
            memConnection = insConnection;
        }

        public void DisConnect()
        {
            if (memConnection != null) memConnection.Close();
            memConnection = null;
        }

        public int ConnectionID
        {
            get { return memConnection == null ? 0 : memConnection.ServerThread; }
        }

        public Databases Databases
        {
            get
            {
                Databases insDatabases = new Databases();
                foreach (string[] row in funQuery("SELECT SCHEMA_NAME FROM information_schema.SCHEMATA ORDER BY SCHEMA_NAME"))
                    insDatabases.memItems.Add(new Database(this, row[0]));
                return insDatabases;
            }
        }

        /// <summary>
        /// Runs a catalog query whose values come in as @p0, @p1, ... and returns its rows as text.
        /// </summary>
        internal List<string[]> funQuery(string parSql, params string[] parValues)
        {
            if (memConnection == null) throw new InvalidOperationException("Not connected to a server.");
            List<string[]> rows = new List<string[]>();
            using (MySqlCommand insCommand = new MySqlCommand(parSql, memConnection))
            {
                for (int i = 0; i < parValues.Length; i++)
                    insCommand.Parameters.AddWithValue("@p" + i, parValues[i]);
                using (MySqlDataReader insReader = insCommand.ExecuteReader())
                {
                    while (insReader.Read())
                    {
                        string[] row = new string[insReader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = insReader.IsDBNull(i) ? null : Convert.ToString(insReader.GetValue(i));
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// The declared length of character and binary types, the size in bytes of the integer
        /// types and bit, else 0.
        /// </summary>
        internal static int funLength(string parDatatype, string parCharacterLength)
        {
            switch (parDatatype)
            {
                case "tinyint": case "bit": return 1;
                case "smallint": return 2;
                case "int": return 4;
                case "bigint": return 8;
            }
            return parCharacterLength == null ? 0 : (int)Math.Min(long.Parse(parCharacterLength), int.MaxValue);
        }
    }

    /// <summary>
    /// A collection that finds its items by name without regard to case, as SQL Server does.
    /// </summary>
    public class NamedCollection<T> : IEnumerable
    {
        internal List<T> memItems = new List<T>();
        internal Func<T, string> memName, memOwner;

        public int Count
        {
            get { return memItems.Count; }
        }

        public T Item(string parName, string parOwner)
        {
            foreach (T item in memItems)
                if (string.Equals(memName(item), parName, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(parOwner) || memOwner == null || string.Equals(memOwner(item), parOwner, StringComparison.OrdinalIgnoreCase)))
                    return item;
            throw new ArgumentException("No " + typeof(T).Name + " named '" + parName + "'" + (string.IsNullOrEmpty(parOwner) ? "" : " owned by '" + parOwner + "'") + ".");
        }

        public IEnumerator GetEnumerator()
        {
            return memItems.GetEnumerator();
        }
    }

    public class Databases : NamedCollection<Database>
    {
        public Databases() { memName = d => d.Name; }
    }

    public class Tables : NamedCollection<Table>
    {
        public Tables() { memName = t => t.Name; memOwner = t => t.Owner; }
    }

    public class StoredProcedures : NamedCollection<StoredProcedure>
    {
        public StoredProcedures() { memName = s => s.Name; memOwner = s => s.Owner; }
    }

    public class Database
    {
        private readonly SQLServer memServer;
        private readonly string memName;

        internal Database(SQLServer parServer, string parName)
        {
            memServer = parServer;
            memName = parName;
        }

        public string Name
        {
            get { return memName; }
        }

        public bool SystemObject
        {
            get { return Array.IndexOf(new string[] { "information_schema", "mysql", "performance_schema", "sys" }, memName.ToLowerInvariant()) > -1; }
        }

        public Tables Tables
        {
            get
            {
                Tables insTables = new Tables();
                foreach (string[] row in memServer.funQuery("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = @p0 AND TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME", memName))
                    insTables.memItems.Add(new Table(memServer, memName, row[0], SystemObject));
                return insTables;
            }
        }

        public StoredProcedures StoredProcedures
        {
            get
            {
                StoredProcedures insStoredProcedures = new StoredProcedures();
                foreach (string[] row in memServer.funQuery("SELECT ROUTINE_NAME, ROUTINE_DEFINITION FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = @p0 AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ROUTINE_NAME", memName))
                    insStoredProcedures.memItems.Add(new StoredProcedure(memServer, memName, row[0], row[1], SystemObject));
                return insStoredProcedures;
            }
        }
    }

    public class Table
    {
        private readonly SQLServer memServer;
        private readonly string memOwner, memName;
        private readonly bool memSystemObject;
        private Columns memColumns;
        private Keys memKeys;
        private Key memPrimaryKey;

        internal Table(SQLServer parServer, string parOwner, string parName, bool parSystemObject)
        {
            memServer = parServer;
            memOwner = parOwner;
            memName = parName;
            memSystemObject = parSystemObject;
        }

        public string Name
        {
            get { return memName; }
        }

        public string Owner
        {
            get { return memOwner; }
        }

        public bool SystemObject
        {
            get { return memSystemObject; }
        }

        public Columns Columns
        {
            get
            {
                if (memColumns == null)
                {
                    memColumns = new Columns();
                    foreach (string[] row in memServer.funQuery("SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, IS_NULLABLE, COLUMN_KEY, EXTRA, NUMERIC_PRECISION, NUMERIC_SCALE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 ORDER BY ORDINAL_POSITION", memOwner, memName))
                        memColumns.memItems.Add(new Column(row[0], row[1], SQLServer.funLength(row[1], row[2]), row[3] == "YES", row[4] == "PRI", row[5].Contains("auto_increment"), row[6] == null ? 0 : int.Parse(row[6]), row[7] == null ? 0 : int.Parse(row[7])));
                }
                return memColumns;
            }
        }

        /// <summary>
        /// The primary key and the foreign keys; PrimaryKey is the same object that Keys holds.
        /// </summary>
        public Keys Keys
        {
            get
            {
                funLoadKeys();
                return memKeys;
            }
        }

        public Key PrimaryKey
        {
            get
            {
                funLoadKeys();
                return memPrimaryKey;
            }
        }

        private void funLoadKeys()
        {
            if (memKeys == null)
            {
                memKeys = new Keys();
                Dictionary<string, Key> keysByName = new Dictionary<string, Key>();
                foreach (string[] row in memServer.funQuery("SELECT CONSTRAINT_NAME, COLUMN_NAME, REFERENCED_TABLE_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 AND (CONSTRAINT_NAME = 'PRIMARY' OR REFERENCED_TABLE_NAME IS NOT NULL) ORDER BY CONSTRAINT_NAME <> 'PRIMARY', CONSTRAINT_NAME, ORDINAL_POSITION", memOwner, memName))
                {
                    Key insKey;
                    if (!keysByName.TryGetValue(row[0], out insKey))
                    {
                        insKey = new Key(row[2] ?? "");
                        keysByName.Add(row[0], insKey);
                        memKeys.memItems.Add(insKey);
                        if (row[0] == "PRIMARY") memPrimaryKey = insKey;
                    }
                    insKey.KeyColumns.memItems.Add(row[1]);
                }
            }
        }
    }

    public class Columns : IEnumerable
    {
        internal List<Column> memItems = new List<Column>();

        public int Count
        {
            get { return memItems.Count; }
        }

        /// <summary>Counts from 1.</summary>
        public Column Item(int parIndex)
        {
            return memItems[parIndex - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return memItems.GetEnumerator();
        }
    }

    public interface _Column
    {
        string Name { get; }
        string Datatype { get; }
        bool AllowNulls { get; }
    }

    public class Column : _Column
    {
        private readonly string memName, memDatatype;
        private readonly int memLength, memNumericPrecision, memNumericScale;
        private readonly bool memAllowNulls, memInPrimaryKey, memIdentity;

        internal Column(string parName, string parDatatype, int parLength, bool parAllowNulls, bool parInPrimaryKey, bool parIdentity, int parNumericPrecision, int parNumericScale)
        {
            memName = parName;
            memDatatype = parDatatype;
            memLength = parLength;
            memAllowNulls = parAllowNulls;
            memInPrimaryKey = parInPrimaryKey;
            memIdentity = parIdentity;
            memNumericPrecision = parNumericPrecision;
            memNumericScale = parNumericScale;
        }

        public string Name { get { return memName; } }
        public string Datatype { get { return memDatatype; } }
        public int Length { get { return memLength; } }
        public bool AllowNulls { get { return memAllowNulls; } }
        public bool InPrimaryKey { get { return memInPrimaryKey; } }
        public bool Identity { get { return memIdentity; } }
        /// <summary>Digits and decimal places of a numeric type, else 0.</summary>
        public int NumericPrecision { get { return memNumericPrecision; } }
        public int NumericScale { get { return memNumericScale; } }
    }

    public class Keys : IEnumerable
    {
        internal List<Key> memItems = new List<Key>();

        public int Count
        {
            get { return memItems.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return memItems.GetEnumerator();
        }
    }

    public class Key
    {
        private readonly string memReferencedTable;
        private readonly KeyColumns memKeyColumns = new KeyColumns();

        internal Key(string parReferencedTable)
        {
            memReferencedTable = parReferencedTable;
        }

        /// <summary>"" for the primary key.</summary>
        public string ReferencedTable
        {
            get { return memReferencedTable; }
        }

        public KeyColumns KeyColumns
        {
            get { return memKeyColumns; }
        }
    }

    public class KeyColumns
    {
        internal List<string> memItems = new List<string>();

        /// <summary>Counts from 1: the name of a key column.</summary>
        public string Item(int parIndex)
        {
            return memItems[parIndex - 1];
        }
    }

    public class StoredProcedure
    {
        private readonly SQLServer memServer;
        private readonly string memOwner, memName, memBody;
        private readonly bool memSystemObject;
        private List<string[]> memParameterRows;
        private QueryResults memParents;

        internal StoredProcedure(SQLServer parServer, string parOwner, string parName, string parBody, bool parSystemObject)
        {
            memServer = parServer;
            memOwner = parOwner;
            memName = parName;
            memBody = parBody ?? "";
            memSystemObject = parSystemObject;
        }

        public string Name { get { return memName; } }
        public string Owner { get { return memOwner; } }
        public bool SystemObject { get { return memSystemObject; } }

        /// <summary>Read once, as Table reads its columns: callers ask for every cell anew.</summary>
        private List<string[]> funParameterRows()
        {
            return memParameterRows ?? (memParameterRows = memServer.funQuery("SELECT PARAMETER_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, ORDINAL_POSITION, PARAMETER_MODE, DTD_IDENTIFIER FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = @p0 AND SPECIFIC_NAME = @p1 AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", memOwner, memName));
        }

        /// <summary>The whole definition: the CREATE PROCEDURE line with its parameters, then the body.</summary>
        public string Text
        {
            get
            {
                StringBuilder insText = new StringBuilder("CREATE PROCEDURE " + memName + "(");
                List<string[]> rows = funParameterRows();
                for (int i = 0; i < rows.Count; i++)
                    insText.Append((i == 0 ? "" : ", ") + rows[i][4] + " " + rows[i][0] + " " + rows[i][5]);
                return insText.Append(")\r\n" + memBody).ToString();
            }
        }

        /// <summary>
        /// One row a parameter: name with '@' in front, type, length, position, and "1" for an OUT
        /// or INOUT parameter, else "0".
        /// </summary>
        public QueryResults EnumParameters()
        {
            QueryResults insResults = new QueryResults(5);
            foreach (string[] row in funParameterRows())
                insResults.memRows.Add(new string[] { "@" + row[0], row[1], SQLServer.funLength(row[1], row[2]).ToString(), row[3], row[4] == "IN" ? "0" : "1" });
            return insResults;
        }

        /// <summary>
        /// The parents: one row a base table of the same database that the body names, with object
        /// type, table name, table owner and sequence.
        /// </summary>
        public QueryResults EnumDependencies(SQLDMO_DEPENDENCY_TYPE parType)
        {
            if (memParents != null) return memParents;
            QueryResults insResults = new QueryResults(4);
            foreach (string[] row in memServer.funQuery("SELECT TABLE_TYPE, TABLE_NAME, TABLE_SCHEMA FROM information_schema.TABLES WHERE TABLE_SCHEMA = @p0 AND TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME", memOwner))
                if (Regex.IsMatch(memBody, @"\b" + Regex.Escape(row[1]) + @"\b", RegexOptions.IgnoreCase))
                    insResults.memRows.Add(new string[] { row[0], row[1], row[2], (insResults.Rows + 1).ToString() });
            return memParents = insResults;
        }
    }

    public class QueryResults
    {
        internal List<string[]> memRows = new List<string[]>();
        private readonly int memColumns;

        internal QueryResults(int parColumns)
        {
            memColumns = parColumns;
        }

        public int Rows { get { return memRows.Count; } }
        public int Columns { get { return memColumns; } }

        /// <summary>Row and column count from 1.</summary>
        public string GetColumnString(int parRow, int parColumn)
        {
            return memRows[parRow - 1][parColumn - 1];
        }
    }
}
