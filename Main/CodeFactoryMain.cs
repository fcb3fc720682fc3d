/*
 * Holds one process-wide SQL-DMO server connection, shared naming settings and the metadata of the
 * currently chosen table or stored procedure, all as static state. A caller sets server, catalog
 * and authentication through a constructor or the pro properties, calls funConnect, then can fill
 * a TreeView with non-system databases and their tables or stored procedures; each child node
 * keeps its owner in Tag, which the by-name lookups take as their owner argument. funGetColumns
 * sorts a table's columns into key, identity, identifier and soft-delete groups and builds the
 * "By..." name suffixes, while funGetParameters copies a procedure's parameter and
 * parent-dependency result sets into string grids. The other helpers turn SQL type names into C#
 * type names, adjust names that contain spaces or need a capital first letter, and write text to a
 * file. Every call overwrites the shared state left by the previous table, procedure or
 * constructor.
 */
using System;
using SQLDMO;
using Microsoft.Win32;
using System.Windows.Forms;
namespace Main
{
    public class CodeFactoryMain
    {
        #region Enums
        /// <summary>
        /// Chooses how funConnect logs in: WindowsAuthentication sets LoginSecure so the user id
        /// and password are not used for the login.
        /// </summary>
        public enum enmAuthenticationType
        {
            WindowsAuthentication,
            SQLAuthentication           
        }
        public enum enmTypesCanBeGenerated
        {
            Insert,
            Update,
            Delete,
            Select,
            SelectById
        }
        #endregion
        #region Declarations
        /// <summary>
        /// The single SQLServer object that every connect, disconnect, database lookup and tree
        /// fill in this class goes through; there is no per-instance connection.
        /// </summary>
        public static SQLDMO.SQLServer insSQLServer = new SQLDMO.SQLServer();

        /// <summary>
        /// Public mutable settings shared by every reader; the two header fields start as null and
        /// are only filled by funGetColumns, and the connection fields here are overwritten by
        /// whichever constructor runs.
        /// </summary>
        public static string
            memDataSource = "(local)",
            memInitialCatalog = "master",
            memUserId = "",
            memPassword = "",
            memConfSelectSpName = "Select",
            memConfInsertSpName = "Insert",
            memConfUpdateSpName = "Update",
            memConfDeleteSpName = "Delete",
            memConfRestoreSpName = "Restore",
            memConfCheckSpName = "Check",
            memConfSelectFunctionName = "Select",
            memConfInsertFunctionName = "Insert",
            memConfUpdateFunctionName = "Update",
            memConfDeleteFunctionName = "Delete",
            memConfRestoreFunctionName = "Restore",
            memConfCheckFunctionName = "Check",
            memConfSpParameterIdentifier = "@p",
            memConfClassMemberIdentifier = "_",
            memConfClassPropertyIdentifier = "",
            memConfFunctionParameterIdentifier = "par",
            memConfEntityLayerIdentifier = "ent",
            memConfDataLayerIdentifier = "dat",
            memConfBusinessLayerIdentifier = "bus",
            memConfClassFunctionIdentifier = "",
            memConfClassInstanceIdentifier = "ins",
            memConfWebServiceLayerIdentifier = "wsp",
            memConfWebServiceProxyLayerIdentifier = "wss",
            memConfWebServiceProxyIdentifier = "prx",
            memConfGuiLayerIdentifier = "win",
            memConfSaveFunctionName = "Save",
            memConfUserControlIdentifier = "uct",
            memConfProjectName="AirImport",
            memConfFormIdentifier="frm",
            memIdentifierHeader,
            memNonIdentifierHeader,
            memIsDeletedFieldName = "SilinmisMi",
            memDataAccessLayerPropertyName = "parDbConnector",
            memDataAccessLayerName = "DbConnector",
            memDbParameterName = "DbParamCollection",
            memGuiGenericBusName = "Business",
            memGuiGenericEntName = "Entity",
            memNameSpaceReferenceName = "Kurye",
            memConfDataRowToEntityFunctionName = "ToEntity";
            
        /// <summary>
        /// All these arrays stay null until funGetColumns has run once, and each later run replaces
        /// them with arrays for the newly chosen table.
        /// </summary>
        public static Column[] memNotIsdeletedColumns,memAllColumns, memPrimaryKeyColumns, memNonPrimaryKeyColumns, memIdentityColumns, memNonIdentityColumns, memIdentifierColumns, memNonIdentifierColumns, memNonIdentifierColumnsIsDeleted,memIsDeletedColumns;
        public static Table memTable;
        public static StoredProcedure memStoredProcedure;
        public static bool memHasIsDeletedField=false,memDeleteIfExistsSp = true;
        /// <summary>
        /// Zero-based copies of the SQL-DMO result grids built by funGetParameters; null until that
        /// method has run.
        /// </summary>
        public static string[,] storedProcedureParameters,storedProcedureDependencies;
        /// <summary>
        /// As an enum field it starts at its first member, WindowsAuthentication, even if no
        /// constructor runs.
        /// </summary>
        public static enmAuthenticationType memAuthenticationType;
        #endregion
        #region Properties
        /// <summary>
        /// The pro properties are plain pass-throughs to the static fields, so a value set through
        /// one is seen by every other caller at once.
        /// </summary>
        public static enmAuthenticationType proAuthenticationType
        {
            set { memAuthenticationType = value; }
            get { return memAuthenticationType; }
        }
	    public static string proDataSource
        {
		    set { memDataSource = value; }
            get { return memDataSource; }

	    }
        public static string proInitialCatalog
        {
            set { memInitialCatalog = value; }
            get { return memInitialCatalog; }
	    }
	    public static string proUserId 
        {
		    set { memUserId = value; }
            get { return memUserId; }	
        }
	    public static string proPassword 
        {
		    set { memPassword = value; }
            get { return memPassword; }
	    }
        public static SQLDMO.Table proTable
        {
            set { memTable = value; }
            get { return memTable; }
        }
        /// <summary>
        /// The column-array properties only hold meaningful data after funGetColumns, which assigns
        /// them all together at its end.
        /// </summary>
        public static SQLDMO.Column[] proAllColumns
        {
            set { memAllColumns = value; }
            get { return memAllColumns; }
        }
        public static SQLDMO.Column[] proIsDeletedColumns
        {
            set { memIsDeletedColumns = value; }
            get { return memIsDeletedColumns; }
        }
        public static SQLDMO.Column[] proPrimaryKeyColumns
        {
            set { memPrimaryKeyColumns = value; }
            get { return memPrimaryKeyColumns; }
        }
        public static SQLDMO.Column[] proNonPrimaryKeyColumns
        {
            set { memNonPrimaryKeyColumns = value; }
            get { return memNonPrimaryKeyColumns; }
        }
        public static SQLDMO.Column[] proIdentityColumns
        {
            set { memIdentityColumns = value; }
            get { return memIdentityColumns; }
        }
        public static SQLDMO.Column[] proNonIdentityColumns
        {
            set { memNonIdentityColumns = value; }
            get { return memNonIdentityColumns; }
        }
        public static SQLDMO.Column[] proIdentifierColumns
        {
            set { memIdentifierColumns = value; }
            get { return memIdentifierColumns; }
        }
        public static SQLDMO.Column[] proNonIdentifierColumns
        {
            set { memNonIdentifierColumns = value; }
            get { return memNonIdentifierColumns; }
        }
        public static string proIdentifierHeader
        {
            set { memIdentifierHeader = value; }
            get { return memIdentifierHeader; }
        }
        public static SQLDMO.Column[] proNonIdentifierColumnsIsDeleted
        {
            set { memNonIdentifierColumnsIsDeleted = value; }
            get { return memNonIdentifierColumnsIsDeleted; }
        }
        public static SQLDMO.Column[] proNotIsdeletedColumns
        {
            set { memNotIsdeletedColumns = value; }
            get { return memNotIsdeletedColumns; }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Constructors write only to static fields, so creating any instance resets the shared
        /// connection settings; this one uses "." for the local server instead of the field's
        /// initial "(local)".
        /// </summary>
        public CodeFactoryMain()
        {
            memDataSource = ".";
            memInitialCatalog = "master";
            memAuthenticationType = enmAuthenticationType.WindowsAuthentication;
            memUserId = null;
            memPassword = null;
        }

        public CodeFactoryMain(string parDataSource)
        {
            memDataSource = parDataSource;
            memInitialCatalog = "master";
            memAuthenticationType = enmAuthenticationType.WindowsAuthentication;
            memUserId = null;
            memPassword = null;
        }

        public CodeFactoryMain(string parDataSource, string parInitialCatalog)
        {
            memDataSource = parDataSource;
            memInitialCatalog = parInitialCatalog;
            memAuthenticationType = enmAuthenticationType.WindowsAuthentication;
            memUserId = null;
            memPassword = null;
        }

        /// <summary>
        /// The only constructor that switches to SQL authentication and keeps a user id and
        /// password; the others set both to null.
        /// </summary>
        public CodeFactoryMain(string parDataSource, string parInitialCatalog, string parUserId, string parPassword)
        {
            memDataSource = parDataSource;
            memInitialCatalog = parInitialCatalog;
            memAuthenticationType = enmAuthenticationType.SQLAuthentication;
            memUserId = parUserId;
            memPassword = parPassword;
        }

        /// <summary>
        /// The owner argument lets two tables with the same name under different owners be told
        /// apart; the tree fillers store that owner in each node's Tag.
        /// </summary>
        public static Table funGetTableByName(Database parDatabase, string parTableName, string parTableOwner)
        {
            return parDatabase.Tables.Item(parTableName, parTableOwner);
        }

        public static StoredProcedure funGetStoredProcedureByName(Database parDatabase, string parStoredProcedureName, string parStoredProcedureOwner)
        {
            return parDatabase.StoredProcedures.Item(parStoredProcedureName, parStoredProcedureOwner);
        }

        /// <summary>
        /// Databases are found through the shared server object, so this only works after
        /// funConnect has succeeded.
        /// </summary>
        public static Database funGetDatabaseByName(string parDatabaseName, string parDatabaseOwner)
        {
            return insSQLServer.Databases.Item(parDatabaseName, parDatabaseOwner);
        }
        
        /// <summary>
        /// Tracks only what funConnect and funDisconnect last did; funIsConnectionOpen asks the
        /// server object instead.
        /// </summary>
        public static bool isConnected = false;

        /// <summary>
        /// LoginSecure follows the authentication type, so a SQL login after a Windows login uses
        /// the login and password.
        /// </summary>
        public static void funConnect()
        {
            CodeFactoryMain.insSQLServer.LoginSecure = proAuthenticationType == enmAuthenticationType.WindowsAuthentication;
            try
            {
                // isConnected is set only after Connect returns, so a failed connect leaves the
                // flag as it was.
                CodeFactoryMain.insSQLServer.Connect(proDataSource, proUserId, proPassword);
                isConnected = true;
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception carrying only the original message, not the
                // original exception type.
                throw new Exception(ex.Message);
            }
        }

        public static void funDisconnect()
        {
            // If DisConnect throws, the next line is skipped and isConnected stays true.
            insSQLServer.DisConnect();
            isConnected = false;
        }

        public static void funGetColumns(string parDatabaseName, string parDatabaseOwner, string parTableName, string parTableOwner)
        {
            // The selected table is also stored in memTable for the generators.
            Table _Table = funGetTableByName(funGetDatabaseByName(parDatabaseName, parDatabaseOwner), parTableName, parTableOwner);
            // memTable changes here, before the column arrays are rebuilt, so an exception later
            // in this method leaves memTable on the new table while the arrays still describe the
            // previous one.
            memTable = _Table;
            // nonPrimaryKeysCount and nonIdentityColumnCount start at the full column count and
            // are decremented by the first loop, so each pair always adds up to columnCount.
            int columnCount = _Table.Columns.Count, primaryKeysCount = 0, nonPrimaryKeysCount = columnCount, nonIdentityColumnCount = columnCount, identityColumnCount = 0, nonIdentifierColumnsIsDeletedCount, identifierColumnCount = 0, nonIdentifierColumnCount;
            memHasIsDeletedField = false;
            foreach (Column column in _Table.Columns)
            {
                if (column.InPrimaryKey)
                {
                    primaryKeysCount++;
                    nonPrimaryKeysCount--;
                }
                if (column.Identity)
                {
                    identityColumnCount++;
                    nonIdentityColumnCount--;
                }

                // A soft-delete column is recognised only when both the configured name and the
                // bit data type match; a column with that name but another type is treated as
                // ordinary.
                if (column.Name == memIsDeletedFieldName && column.Datatype == "bit")
                {
                    memHasIsDeletedField = true;
                }
            }
            // Identifier choice: identity columns win, else primary key columns, else exactly one
            // column. Example: no identity and a 2-column key gives identifierColumnCount 2; a heap
            // with neither gives 1.
            if (identityColumnCount == 0)
            {
                if (primaryKeysCount == 0) identifierColumnCount = 1;
                else identifierColumnCount = primaryKeysCount;
            }
            else identifierColumnCount = identityColumnCount;
            
            // nonIdentifierColumnCount is the column count minus the identifier count, so a
            // 5-column table with one identity column gives 4 non-identifier slots.
            nonIdentifierColumnCount = columnCount - identifierColumnCount;
            // The soft-delete column is subtracted here; with a 6-column table, one identity
            // column and a soft-delete bit, this gives 5 then 4.
            nonIdentifierColumnsIsDeletedCount = nonIdentifierColumnCount;
            if (memHasIsDeletedField) nonIdentifierColumnsIsDeletedCount--;

            // notIsdeletedColumns is one shorter than the table when the soft-delete bit exists,
            // matching the single column the fill loop leaves out of it.
            Column[] columns = new Column[columnCount],
                primaryKeyColumns = new Column[primaryKeysCount],
                nonPrimaryKeyColumns = new Column[nonPrimaryKeysCount],
                identityColumns = new Column[identityColumnCount],
                nonIdentityColumns = new Column[nonIdentityColumnCount],
                identifierColumns = new Column[identifierColumnCount],
                nonIdentifierColumns = new Column[nonIdentifierColumnCount],
                notIsdeletedColumns = new Column[memHasIsDeletedField ? columns.Length - 1 : columns.Length],
                nonIdentifierColumnsIsDeleted;
            // Without an identity column one slot per identifier column is added, because the fill
            // loop below puts every non-identity column (including key columns) into this array.
            if (identityColumnCount != 0) nonIdentifierColumnsIsDeleted = new Column[nonIdentifierColumnsIsDeletedCount];
            else nonIdentifierColumnsIsDeleted = new Column[nonIdentifierColumnsIsDeletedCount + identifierColumnCount];
            // Length is 0 or 1, so callers can test Length to know whether the table has a
            // soft-delete column.
            Column[] isDeletedColumns = new Column[memHasIsDeletedField ? 1 : 0];
            int columnsCounter = 0, primaryKeyColumnsCounter = 0, nonPrimaryKeyColumnsCounter = 0, identityColumnsCounter = 0, nonIdentityColumnsCounter = 0, nonIdentifierColumnsIsDeletedCounter = 0, notIsdeletedColumnsCounter = 0;

            // The arrays are assigned by reference here, before the fill loop below writes into
            // them, so after that loop identifierColumns holds the filled key or identity columns
            // rather than empty slots.
            if (identityColumnCount == 0)
            {
                if (primaryKeysCount == 0)
                {
                    // SQL-DMO column Items are indexed from 1, so Item(1) is the table's first
                    // column; it becomes the single identifier when the table has neither identity
                    // nor primary key.
                    identifierColumns[0] = _Table.Columns.Item(1);
                    // The loop reads Item(c + 1) into index c - 1, so the non-identifier columns
                    // are columns 2..Count.
                    for (int c = 1; c < _Table.Columns.Count; c++)
                    {
                        nonIdentifierColumns[c - 1] = _Table.Columns.Item(c + 1);
                    }
                }
                else
                {
                    // The identifierColumns array allocated above is dropped here; the primary-key
                    // array takes its place and gets filled in the next loop.
                    identifierColumns = primaryKeyColumns;
                    nonIdentifierColumns = nonPrimaryKeyColumns;
                }
            }
            else
            {
                // Identity wins even if a primary key also exists, so a table with an identity
                // column and a different key column uses the identity column as its identifier.
                identifierColumns = identityColumns;
                nonIdentifierColumns = nonIdentityColumns;
            }

            // Fills every group in the table's column order, so all arrays keep the same relative
            // order as the table definition.
            foreach (Column column in _Table.Columns)
            {
                if (!(column.Name == memIsDeletedFieldName && column.Datatype == "bit"))
                {
                    // Uses the same name-and-bit test as the counting loop, which keeps this
                    // counter within the length chosen for notIsdeletedColumns.
                    notIsdeletedColumns[notIsdeletedColumnsCounter] = column;
                    notIsdeletedColumnsCounter++;
                }
                columns[columnsCounter] = column;
                columnsCounter++;
                if (column.InPrimaryKey)
                {
                    primaryKeyColumns[primaryKeyColumnsCounter] = column;
                    primaryKeyColumnsCounter++;
                }
                else
                {
                    nonPrimaryKeyColumns[nonPrimaryKeyColumnsCounter] = column;
                    nonPrimaryKeyColumnsCounter++;
                }

                if (column.Identity)
                {
                    identityColumns[identityColumnsCounter] = column;
                    identityColumnsCounter++;
                }
                else
                {
                    nonIdentityColumns[nonIdentityColumnsCounter] = column;
                    nonIdentityColumnsCounter++;

                    // The soft-delete column is only captured here when it is not an identity
                    // column; it then goes to isDeletedColumns instead of
                    // nonIdentifierColumnsIsDeleted.
                    if (!(column.Name == memIsDeletedFieldName && column.Datatype == "bit"))
                    {
                        nonIdentifierColumnsIsDeleted[nonIdentifierColumnsIsDeletedCounter] = column;
                        nonIdentifierColumnsIsDeletedCounter++;
                    }
                    else isDeletedColumns[0] = column;
                }
            }
            // Both headers always start with "By" and join column names with "And"; for an
            // identity column "Id" the identifier header becomes "ById", and for a key of
            // "OrderId" and "LineNo" it becomes "ByOrderIdAndLineNo".
            memIdentifierHeader = "By";
            memNonIdentifierHeader = "By";
            for (int i2 = 0; 
            i2 < identifierColumns.Length; i2++)
            {
                // Spaces become underscores before capitalising, so "order id" turns into
                // "Order_id".
                memIdentifierHeader += funMakeFirstCharacterUpper(funChangeSpaceByLowLine(identifierColumns[i2].Name));
                if (i2 != identifierColumns.Length - 1) memIdentifierHeader += "And";
            }
            for (int i2 = 0; 
            i2 < nonIdentifierColumns.Length; i2++)
            {
                // This skip compares only the name, not the bit type, and since "And" is added
                // based on the array position, a skipped last column leaves a trailing "And".
                if (nonIdentifierColumns[i2].Name != memIsDeletedFieldName)
                {
                    memNonIdentifierHeader += funMakeFirstCharacterUpper(funChangeSpaceByLowLine(nonIdentifierColumns[i2].Name));
                    if (i2 != nonIdentifierColumns.Length - 1) memNonIdentifierHeader += "And";
                }
            }
            // Removes that trailing "And"; with non-identifier columns Name and SilinmisMi the
            // loop builds "ByNameAnd" and this trims it to "ByName".
            if (memNonIdentifierHeader.EndsWith("And")) memNonIdentifierHeader = memNonIdentifierHeader.Remove(memNonIdentifierHeader.Length - 3);

            // All arrays are published together at the end, so readers see either the previous
            // table's complete set or this table's complete set, apart from the early change to
            // memTable.
            proAllColumns = columns;
            proIdentityColumns = identityColumns;
            proNonIdentityColumns = nonIdentityColumns;
            proPrimaryKeyColumns = primaryKeyColumns;
            proNonPrimaryKeyColumns = nonPrimaryKeyColumns;
            proIdentifierColumns = identifierColumns;
            proNonIdentifierColumns = nonIdentifierColumns;
            proNonIdentifierColumnsIsDeleted = nonIdentifierColumnsIsDeleted;
            proIsDeletedColumns = isDeletedColumns;
            proNotIsdeletedColumns = notIsdeletedColumns;
        }

        /// <summary>
        /// Reads the procedure's parameter and dependency result sets into memStoredProcedure and
        /// the two static grids; needs an open connection like the other lookups.
        /// </summary>
        public static void funGetParameters(string parDatabaseName, string parDatabaseOwner, string parStoredProcedureName, string parStoredProcedureOwner)
        {
            StoredProcedure _StoredProcedure = funGetStoredProcedureByName(funGetDatabaseByName(parDatabaseName, parDatabaseOwner), parStoredProcedureName, parStoredProcedureOwner);
            memStoredProcedure = _StoredProcedure;

            // The grid takes its size from the result's Rows and Columns, and the loops below turn
            // the 1-based GetColumnString coordinates into 0-based indexes, so row 1 column 1
            // lands in [0,0].
            string[,] parameters = new string[_StoredProcedure.EnumParameters().Rows, _StoredProcedure.EnumParameters().Columns];
            for (int i = 1; i <= _StoredProcedure.EnumParameters().Rows; i++)
            {
                for (int j = 1; j <= _StoredProcedure.EnumParameters().Columns; j++)
                {
                    parameters[i - 1, j - 1] = _StoredProcedure.EnumParameters().GetColumnString(i, j);
                }
            }
            storedProcedureParameters = parameters;
            // Same copy as for parameters, but over the result of EnumDependencies with the
            // Parents flag; a procedure with no such entries gives a grid with zero rows.
            string[,] dependencies = new string[_StoredProcedure.EnumDependencies(SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Rows, _StoredProcedure.EnumDependencies(SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Columns];
            for (int i = 1; i <= _StoredProcedure.EnumDependencies(SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Rows; i++)
            {
                for (int j = 1; j <= _StoredProcedure.EnumDependencies(SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Columns; j++)
                {
                    dependencies[i - 1, j - 1] = _StoredProcedure.EnumDependencies(SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).GetColumnString(i, j);
                }
            }
            storedProcedureDependencies = dependencies;
        }

        /// <summary>
        /// Builds a two-level tree: one node per non-system database, with a child per non-system
        /// stored procedure whose Text is the name and Tag the owner.
        /// </summary>
        public static void funFillTreeViewWithStoredProcedures(ref TreeView parTreeView)
        {
            // The tree is cleared first even when not connected, so a disconnected call leaves it
            // empty rather than showing stale servers.
            parTreeView.Nodes.Clear();
            if (isConnected)
            {
                System.Windows.Forms.TreeNode tn;
                foreach (SQLDMO.Database _Database in insSQLServer.Databases)
                {
                    // A database gets a node even when it has no user procedures, so some database
                    // nodes can have no children.
                    if (!_Database.SystemObject)
                    {
                        tn = new System.Windows.Forms.TreeNode();
                        tn.Text = _Database.Name;
                        parTreeView.Nodes.Add(tn);

                        foreach (SQLDMO.StoredProcedure _StoredProcedure in _Database.StoredProcedures)
                        {
                            if (!_StoredProcedure.SystemObject)
                            {
                                System.Windows.Forms.TreeNode tn2;
                                tn2 = new System.Windows.Forms.TreeNode();
                                tn2.Text = _StoredProcedure.Name;
                                tn2.Tag = _StoredProcedure.Owner;
                                tn.Nodes.Add(tn2);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same two-level layout as the stored-procedure tree, but the children are the non-system
        /// tables, again with the owner in Tag for later by-name lookups.
        /// </summary>
        public static void funFillTreeView(ref TreeView parTreeView)
        {
            parTreeView.Nodes.Clear();
            if (isConnected)
            {
                System.Windows.Forms.TreeNode tn;
                foreach (SQLDMO.Database _Database in insSQLServer.Databases)
                {
                    if (!_Database.SystemObject)
                    {
                        tn = new System.Windows.Forms.TreeNode();
                        tn.Text = _Database.Name;
                        parTreeView.Nodes.Add(tn);

                        foreach (SQLDMO.Table _Table in _Database.Tables)
                        {
                            if (!_Table.SystemObject)
                            {
                                System.Windows.Forms.TreeNode tn2;
                                tn2 = new System.Windows.Forms.TreeNode();
                                tn2.Text = _Table.Name;
                                tn2.Tag = _Table.Owner;
                                tn.Nodes.Add(tn2);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Asks the server object directly: a ConnectionID of 0 counts as closed, and any exception
        /// while reading it is also reported as closed.
        /// </summary>
        public static bool funIsConnectionOpen()
        {
            try
            {
                return insSQLServer.ConnectionID == 0 ? false : true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Brackets the whole name only when it contains a space, so "Order Date" becomes "[Order
        /// Date]" and "Name" comes back unchanged.
        /// </summary>
        public static string funChangeSpaceBySquareBrackets(string parValue)
        {
            if (parValue.IndexOf(" ") > -1)
            {
                parValue = "[" + parValue + "]";
            }
            return parValue;
        }

        /// <summary>
        /// Replaces every space, so "Unit Price" becomes "Unit_Price"; names without spaces are
        /// returned as they are.
        /// </summary>
        public static string funChangeSpaceByLowLine(string parValue)
        {
            if (parValue.IndexOf(" ") > -1)
            {
                parValue = parValue.Replace(" ", "_");
            }
            return parValue;
        }

        /// <summary>
        /// StreamWriter with only a path replaces any existing file at that path rather than
        /// appending to it.
        /// </summary>
        public static void funCreateFile(string parPath, string parText)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(parPath);
            sw.Write(parText);
            sw.Close();
        }

        /// <summary>
        /// Compares the SQL-DMO Datatype string exactly; value types get a "?" suffix when the
        /// column allows nulls, so a nullable "int" gives "int?" and a non-null "bit" gives "bool".
        /// </summary>
        public static string funSqlTypeToCSharpType(SQLDMO._Column parColumn)
        {
            if (parColumn.Datatype == "bigint")
            {
                if (parColumn.AllowNulls)
                {
                    return "long?";
                }
                else
                    return "long";
            }
            else if (parColumn.Datatype == "int")
            {
                if (parColumn.AllowNulls)
                {
                    return "int?";
                }
                else
                    return "int";
            }
            else if (parColumn.Datatype == "smallint")
            {
                if (parColumn.AllowNulls)
                {
                    return "short?";
                }
                else
                    return "short";
            }
            else if (parColumn.Datatype == "tinyint")
            {
                if (parColumn.AllowNulls)
                {
                    return "byte?";
                }
                else
                    return "byte";
            }
            else if (parColumn.Datatype == "nvarchar" || parColumn.Datatype == "varchar" || parColumn.Datatype == "nchar" || parColumn.Datatype == "char" || parColumn.Datatype == "varbinary" || parColumn.Datatype == "binary" || parColumn.Datatype == "ntext")
            {
                // These types map to string whatever AllowNulls says, since string can already
                // hold null; this includes binary, varbinary and ntext.
                return "string";
            }
            else if (parColumn.Datatype == "datetime" || parColumn.Datatype == "smalldatetime")
            {
                if (parColumn.AllowNulls)
                {
                    return "DateTime?";
                }
                else
                    return "DateTime";
            }
            else if (parColumn.Datatype == "money" || parColumn.Datatype == "smallmoney" || parColumn.Datatype == "decimal" || parColumn.Datatype == "float" || parColumn.Datatype == "real")
            {
                // Floating-point types float and real also map to decimal here, not to double or
                // float.
                if (parColumn.AllowNulls)
                {
                    return "decimal?";
                }
                else
                    return "decimal";
            }
            else if (parColumn.Datatype == "bit")
            {
                if (parColumn.AllowNulls)
                {
                    return "bool?";
                }
                else
                    return "bool";
            }
            else
            {
                // Any type not listed, such as text or uniqueidentifier, falls through to object.
                return "object";
            }
        }

        /// <summary>
        /// Works from a type name only, so there is no nullable form; it returns framework type
        /// names like Int32 instead of keywords, and unlike funSqlTypeToCSharpType it sends ntext
        /// to Object.
        /// </summary>
        public static string funSqlTypeToCSharpTypeForOutputParameter(string parSqlType)
        {
            if (parSqlType == "bigint")
            {
                return "Int64";
            }
            else if (parSqlType == "int")
            {
                return "Int32";
            }
            else if (parSqlType == "smallint")
            {
                return "Int16";
            }
            else if (parSqlType == "tinyint")
            {
                return "Byte";
            }
            else if (parSqlType == "nvarchar" || parSqlType == "varchar" || parSqlType == "nchar" || parSqlType == "char" || parSqlType == "varbinary" || parSqlType == "binary")
            {
                return "String";
            }
            else if (parSqlType == "datetime" || parSqlType == "smalldatetime")
            {
                return "DateTime";
            }
            else if (parSqlType == "money" || parSqlType == "smallmoney" || parSqlType == "decimal" || parSqlType == "float" || parSqlType == "real")
            {
                return "Decimal";
            }
            else if (parSqlType == "bit")
            {
                return "Boolean";
            }
            else
            {
                return "Object";
            }
        }

        /// <summary>
        /// Upper-cases only the first character and keeps the rest, so "id" gives "Id"; an empty
        /// string makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string funMakeFirstCharacterUpper(string parValue)
        {
            return parValue.Substring(0, 1).ToUpper() + parValue.Substring(1);
        }
        #endregion
    }
}
