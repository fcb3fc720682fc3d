/*
 * Connects to a SQL Server through SQL-DMO and lists its non-system databases, with their tables
 * or stored procedures, in a TreeView. It sorts a chosen table's columns into key, identity and
 * identifier groups, and copies a chosen procedure's parameters and dependencies into string
 * grids. It also offers name, type-mapping and file-writing helpers. All state lives in static
 * fields, so every caller shares one server object and one selection. The expected order is: set
 * the connection settings (through a constructor or the properties), call funConnect, fill a tree
 * view, then call funGetColumns or funGetParameters and read the results from the static
 * properties.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SQLDMO;

namespace Main
{
	/// <summary>
	/// Every field, property and method is static, so each constructor only overwrites the shared
	/// connection settings, and the instance it creates holds no state of its own.
	/// </summary>
	public class NetronCodeFactoryMain
	{
		//STATIC VARIABLES
		public static SQLDMO.SQLServer insSQLServer = new SQLServer();
		/// <summary>
		/// This default names the local default instance; the parameterless constructor replaces it
		/// with ".", which SQL Server treats the same way.
		/// </summary>
		public static string memDataSource = "(local)";
		public static string memInitialCatalog = "master";
		/// <summary>
		/// Until a constructor or the property sets it, this holds the enum's zero value,
		/// WindowsAuthentication.
		/// </summary>
		public static NetronCodeFactoryMain.enmAuthenticationType memAuthenticationType;
		public static string memUserId = "";
		public static string memPassword = "";
		/// <summary>
		/// This and the six arrays below stay null until funGetColumns runs, and each later call
		/// replaces all seven together.
		/// </summary>
		public static SQLDMO.Column[] memAllColumns;
		public static SQLDMO.Column[] memPrimaryKeyColumns;
		public static SQLDMO.Column[] memNonPrimaryKeyColumns;
		public static SQLDMO.Column[] memIdentityColumns;
		public static SQLDMO.Column[] memNonIdentityColumns;
		/// <summary>
		/// These are the identity columns if the table has any, else the primary key columns, else
		/// only the table's first column.
		/// </summary>
		public static SQLDMO.Column[] memIdentifierColumns;
		public static SQLDMO.Column[] memNonIdentifierColumns;
		public static SQLDMO.Table memTable;
		public static SQLDMO.StoredProcedure memStoredProcedure;
		/// <summary>
		/// These are row-by-column copies of the SQL-DMO query results, shifted to zero-based
		/// indexes.
		/// </summary>
		public static string[,] storedProcedureParameters;
		public static string[,] storedProcedureDependencies;
		/// <summary>
		/// The text is "By" followed by the identifier column names joined with "And", with spaces
		/// turned into underscores.
		/// </summary>
		public static string memIdentifierHeader;
		//ENUMS
		public enum enmTypesCanBeGenerated
		{
			Insert = 0,
			Update = 1,
			Delete = 2,
			Select = 3,
			SelectById = 4
		}

		public enum enmAuthenticationType
		{
			WindowsAuthentication = 0,
			SQLAuthentication = 1
		}

		//PROPERTIES
		public static NetronCodeFactoryMain.enmAuthenticationType proAuthenticationType
		{
			get
			{
				return memAuthenticationType;
			}
			set
			{
				memAuthenticationType = value;
			}
		}

		public static string proDataSource
		{
			get
			{
				return memDataSource;
			}
			set
			{
				memDataSource = value;
			}
		}

		public static string proInitialCatalog
		{
			get
			{
				return memInitialCatalog;
			}
			set
			{
				memInitialCatalog = value;
			}
		}

		public static string proUserId
		{
			get
			{
				return memUserId;
			}
			set
			{
				memUserId = value;
			}
		}

		public static string proPassword
		{
			get
			{
				return memPassword;
			}
			set
			{
				memPassword = value;
			}
		}

		public static SQLDMO.Table proTable
		{
			get
			{
				return memTable;
			}
			set
			{
				memTable = value;
			}
		}

		public static SQLDMO.Column[] proAllColumns
		{
			get
			{
				return memAllColumns;
			}
			set
			{
				memAllColumns = value;
			}
		}

		public static SQLDMO.Column[] proPrimaryKeyColumns
		{
			get
			{
				return memPrimaryKeyColumns;
			}
			set
			{
				memPrimaryKeyColumns = value;
			}
		}

		public static SQLDMO.Column[] proNonPrimaryKeyColumns
		{
			get
			{
				return memNonPrimaryKeyColumns;
			}
			set
			{
				memNonPrimaryKeyColumns = value;
			}
		}

		public static SQLDMO.Column[] proIdentityColumns
		{
			get
			{
				return memIdentityColumns;
			}
			set
			{
				memIdentityColumns = value;
			}
		}

		public static SQLDMO.Column[] proNonIdentityColumns
		{
			get
			{
				return memNonIdentityColumns;
			}
			set
			{
				memNonIdentityColumns = value;
			}
		}

		public static SQLDMO.Column[] proIdentifierColumns
		{
			get
			{
				return memIdentifierColumns;
			}
			set
			{
				memIdentifierColumns = value;
			}
		}

		public static SQLDMO.Column[] proNonIdentifierColumns
		{
			get
			{
				return memNonIdentifierColumns;
			}
			set
			{
				memNonIdentifierColumns = value;
			}
		}

		public static string proIdentifierHeader
		{
			get
			{
				return memIdentifierHeader;
			}
			set
			{
				memIdentifierHeader = value;
			}
		}
		//CONSTRUCTORS
		public NetronCodeFactoryMain()
		{
			// This connects to "." and master with Windows authentication; the null user id and
			// password are still passed to Connect, where LoginSecure makes them irrelevant.
			memDataSource = ".";
			memInitialCatalog = "master";
			memAuthenticationType = NetronCodeFactoryMain.enmAuthenticationType.WindowsAuthentication;
			memUserId = null;
			memPassword = null;
		}

		public NetronCodeFactoryMain(string parDataSource)
		{
			memDataSource = parDataSource;
			memInitialCatalog = "master";
			memAuthenticationType = NetronCodeFactoryMain.enmAuthenticationType.WindowsAuthentication;
			memUserId = null;
			memPassword = null;
		}

		public NetronCodeFactoryMain(string parDataSource, string parInitialCatalog)
		{
			memDataSource = parDataSource;
			memInitialCatalog = parInitialCatalog;
			memAuthenticationType = NetronCodeFactoryMain.enmAuthenticationType.WindowsAuthentication;
			memUserId = null;
			memPassword = null;
		}

		/// <summary>
		/// Only this overload switches to SQL authentication, and it replaces the credentials that
		/// every later funConnect call uses.
		/// </summary>
		public NetronCodeFactoryMain(string parDataSource, string parInitialCatalog, string parUserId, string parPassword)
		{
			memDataSource = parDataSource;
			memInitialCatalog = parInitialCatalog;
			memAuthenticationType = NetronCodeFactoryMain.enmAuthenticationType.SQLAuthentication;
			memUserId = parUserId;
			memPassword = parPassword;
		}
		//PUBLIC STATIC METHODS
		public static SQLDMO.Table funGetTableByName(SQLDMO.Database parDatabase, string parTableName, string parTableOwner)
		{
			return parDatabase.Tables.Item(parTableName, parTableOwner);
		}

		public static SQLDMO.StoredProcedure funGetStoredProcedureByName(SQLDMO.Database parDatabase, string parStoredProcedureName, string parStoredProcedureOwner)
		{
			return parDatabase.StoredProcedures.Item(parStoredProcedureName, parStoredProcedureOwner);
		}

		public static SQLDMO.Database funGetDatabaseByName(string parDatabaseName, string parDatabaseOwner)
		{
			// This reads the shared server object, so funConnect must succeed before any lookup
			// helper is called.
			return insSQLServer.Databases.Item(parDatabaseName, parDatabaseOwner);
		}

		public static void funConnect()
		{
			// LoginSecure follows the authentication type, so a later SQL login on the same static
			// server object uses the login and password.
			insSQLServer.LoginSecure = NetronCodeFactoryMain.proAuthenticationType == NetronCodeFactoryMain.enmAuthenticationType.WindowsAuthentication;
			try
			{
				// With LoginSecure set, the server uses Windows authentication, and the user id
				// and password sent here play no part in the login.
				insSQLServer.Connect(NetronCodeFactoryMain.proDataSource, NetronCodeFactoryMain.proUserId, NetronCodeFactoryMain.proPassword);
			}
			catch (Exception exc)
			{
				// Callers receive a plain Exception that carries only the SQL-DMO message; the
				// original exception is not attached as an inner exception.
				throw new Exception(exc.Message);
			}
		}

		public static void funDisconnect()
		{
			// Other code must call funConnect again before it uses the lookup, tree-fill or column
			// methods.
			insSQLServer.DisConnect();
		}

		public static void funGetColumns(string parDatabaseName, string parDatabaseOwner, string parTableName, string parTableOwner)
		{
			// The selected table is also kept in memTable, so it can be read later through
			// proTable.
			SQLDMO.Table tmpTable = NetronCodeFactoryMain.funGetTableByName(NetronCodeFactoryMain.funGetDatabaseByName(parDatabaseName, parDatabaseOwner), parTableName, parTableOwner);
			NetronCodeFactoryMain.memTable = tmpTable;
			// Each count of the "non" groups starts at the full column total and is lowered as
			// matching columns are found, so the two groups of each pair always add up to
			// colCount.
			int colCount = tmpTable.Columns.Count;
			int primaryKeyColCount = 0;
			int nonPrimaryKeyColCount = colCount;
			int identityColCount = 0;
			int nonIdentityColCount = colCount;
			int identifierColCount = 0;
			foreach (SQLDMO.Column tmpColumn in tmpTable.Columns)
			{
				if (tmpColumn.InPrimaryKey == true)
				{
					primaryKeyColCount += 1;
					nonPrimaryKeyColCount -= 1;
				}
				if (tmpColumn.Identity == true)
				{
					identityColCount += 1;
					nonIdentityColCount -= 1;
				}
			}
			// The identifier group follows this order of preference: identity, then primary key,
			// then a single first column. For example, a table with an identity column Id that is
			// also the primary key gives one identifier and colCount minus one non-identifiers.
			if (identityColCount == 0)
			{
				if (primaryKeyColCount == 0)
				{
					identifierColCount = 1;
				}
				else
				{
					identifierColCount = primaryKeyColCount;
				}
			}
			else
			{
				identifierColCount = identityColCount;
			}
			// In each branch this equals the count of the group that is actually used, so the
			// allocation matches whatever array ends up assigned below.
			int nonIdentifierColCount = colCount - identifierColCount;
			SQLDMO.Column[] tmpAllColumns = new SQLDMO.Column[colCount];
			SQLDMO.Column[] tmpPrimaryKeyColumns = new SQLDMO.Column[primaryKeyColCount];
			SQLDMO.Column[] tmpNonPrimaryKeyColumns = new SQLDMO.Column[nonPrimaryKeyColCount];
			SQLDMO.Column[] tmpIdentityColumns = new SQLDMO.Column[identityColCount];
			SQLDMO.Column[] tmpNonIdentityColumns = new SQLDMO.Column[nonIdentityColCount];
			SQLDMO.Column[] tmpIdentifierColumns = new SQLDMO.Column[identifierColCount];
			SQLDMO.Column[] tmpNonIdentifierColumns = new SQLDMO.Column[nonIdentifierColCount];
			int allColumnsCounter = 0;
			int primaryKeyColumnsCounter = 0;
			int nonPrimaryKeyColumnsCounter = 0;
			int identityColumnsCounter = 0;
			int nonIdentityColumnsCounter = 0;
			// This second pass keeps each column at the same position it has in the table, inside
			// every array.
			foreach (SQLDMO.Column tmpColumn in tmpTable.Columns)
			{
				tmpAllColumns[allColumnsCounter] = tmpColumn;
				allColumnsCounter += 1;
				if (tmpColumn.InPrimaryKey == true)
				{
					tmpPrimaryKeyColumns[primaryKeyColumnsCounter] = tmpColumn;
					primaryKeyColumnsCounter += 1;
				}
				else
				{
					tmpNonPrimaryKeyColumns[nonPrimaryKeyColumnsCounter] = tmpColumn;
					nonPrimaryKeyColumnsCounter += 1;
				}
				if (tmpColumn.Identity == true)
				{
					tmpIdentityColumns[identityColumnsCounter] = tmpColumn;
					identityColumnsCounter += 1;
				}
				else
				{
					tmpNonIdentityColumns[nonIdentityColumnsCounter] = tmpColumn;
					nonIdentityColumnsCounter++;
				}
			}
			if (identityColCount == 0)
			{
				if (primaryKeyColCount == 0)
				{
					// SQL-DMO collections start at 1. With columns A, B and C and no key or
					// identity, A becomes the only identifier, and the loop fills indexes 0 and 1
					// with Item(2) and Item(3), giving B and C.
					tmpIdentifierColumns[0] = tmpTable.Columns.Item(1);
					for (int i = 1; i < tmpTable.Columns.Count; i++)
						tmpNonIdentifierColumns[i - 1] = tmpTable.Columns.Item(i + 1);
				}
				else
				{
					// The arrays allocated earlier for identifiers are replaced by references to
					// the key arrays, so the identifier and key properties share the same array
					// objects.
					tmpIdentifierColumns = tmpPrimaryKeyColumns;
					tmpNonIdentifierColumns = tmpNonPrimaryKeyColumns;
				}
			}
			else
			{
				tmpIdentifierColumns = tmpIdentityColumns;
				tmpNonIdentifierColumns = tmpNonIdentityColumns;
			}
			// For example, identifier columns "Order Id" and "Line" give "ByOrder_IdAndLine"; a
			// single column "Id" gives "ById".
			memIdentifierHeader = "By";
			for (int i = 0; i < tmpIdentifierColumns.Length; i++)
			{
				memIdentifierHeader += funChangeSpaceByLowLine(tmpIdentifierColumns[i].Name);
				if (i != tmpIdentifierColumns.Length - 1)
				{
					memIdentifierHeader += "And";
				}
			}
			// Every property is assigned only after all the arrays are complete, so a failed
			// lookup above leaves the previous selection unchanged.
			NetronCodeFactoryMain.proAllColumns = tmpAllColumns;
			NetronCodeFactoryMain.proIdentityColumns = tmpIdentityColumns;
			NetronCodeFactoryMain.proNonIdentityColumns = tmpNonIdentityColumns;
			NetronCodeFactoryMain.proPrimaryKeyColumns = tmpPrimaryKeyColumns;
			NetronCodeFactoryMain.proNonPrimaryKeyColumns = tmpNonPrimaryKeyColumns;
			NetronCodeFactoryMain.proIdentifierColumns = tmpIdentifierColumns;
			NetronCodeFactoryMain.proNonIdentifierColumns = tmpNonIdentifierColumns;
		}

		public static void funGetParameters(string parDatabaseName, string parDatabaseOwner, string parStoredProcedureName, string parStoredProcedureOwner)
		{
			SQLDMO.StoredProcedure tmpStoredProcedure = funGetStoredProcedureByName(funGetDatabaseByName(parDatabaseName, parDatabaseOwner), parStoredProcedureName, parStoredProcedureOwner);
			NetronCodeFactoryMain.memStoredProcedure = tmpStoredProcedure;
			// EnumParameters is called again for each size check and each cell. The resulting grid
			// is read with one-based (row, column) indexes and copied to zero-based positions.
			string[,] tmpArray = new string[tmpStoredProcedure.EnumParameters().Rows, tmpStoredProcedure.EnumParameters().Columns];
			for (int i = 1; i <= tmpStoredProcedure.EnumParameters().Rows; i++)
			{
				for (int j = 1; j <= tmpStoredProcedure.EnumParameters().Columns; j++)
				{
					tmpArray[i - 1, j - 1] = tmpStoredProcedure.EnumParameters().GetColumnString(i, j);
				}
			}
			storedProcedureParameters = tmpArray;
			// The dependency grid uses the SQLDMODep_Parents option and is copied the same way as
			// the parameters. A procedure with no rows gives an empty array rather than null.
			string[,] tmpArray2 = new string[tmpStoredProcedure.EnumDependencies(SQLDMO.SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Rows, tmpStoredProcedure.EnumDependencies(SQLDMO.SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Columns];
			for (int i = 1; i <= tmpStoredProcedure.EnumDependencies(SQLDMO.SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Rows; i++)
			{
				for (int j = 1; j <= tmpStoredProcedure.EnumDependencies(SQLDMO.SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).Columns; j++)
				{
					tmpArray2[i - 1, j - 1] = tmpStoredProcedure.EnumDependencies(SQLDMO.SQLDMO_DEPENDENCY_TYPE.SQLDMODep_Parents).GetColumnString(i, j);
				}
			}
			storedProcedureDependencies = tmpArray2;
		}

		/// <summary>
		/// This clears the tree, then adds one top-level node for each non-system database. Under
		/// it go the database's non-system procedures, with the name in Text and the owner in Tag.
		/// </summary>
		public static void funFillTreeViewWithStoredProcedures(ref TreeView parTreeView)
		{
			parTreeView.Nodes.Clear();
			foreach (SQLDMO.Database database in insSQLServer.Databases)
			{
				if (database.SystemObject == false)
				{
					TreeNode tmpTreeNodeDatabase = new TreeNode();
					tmpTreeNodeDatabase.Text = database.Name;
					parTreeView.Nodes.Add(tmpTreeNodeDatabase);
					foreach (SQLDMO.StoredProcedure storedProcedure in database.StoredProcedures)
					{
						if (storedProcedure.SystemObject == false)
						{
							TreeNode tmpTreeNode = new TreeNode();
							tmpTreeNode.Text = storedProcedure.Name;
							tmpTreeNode.Tag = storedProcedure.Owner;
							tmpTreeNodeDatabase.Nodes.Add(tmpTreeNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// This builds the same layout as the procedure tree but lists tables. The owner in each
		/// child's Tag, together with its parent's text, supplies the names that funGetColumns
		/// needs.
		/// </summary>
		public static void funFillTreeView(ref TreeView parTreeView)
		{
			parTreeView.Nodes.Clear();
			foreach (SQLDMO.Database database in insSQLServer.Databases)
			{
				if (database.SystemObject == false)
				{
					TreeNode tmpTreeNodeDatabase = new TreeNode();
					tmpTreeNodeDatabase.Text = database.Name;
					parTreeView.Nodes.Add(tmpTreeNodeDatabase);
					foreach (SQLDMO.Table table in database.Tables)
					{
						if (table.SystemObject == false)
						{
							TreeNode tmpTreeNode = new TreeNode();
							tmpTreeNode.Text = table.Name;
							tmpTreeNode.Tag = table.Owner;
							tmpTreeNodeDatabase.Nodes.Add(tmpTreeNode);
						}
					}
				}
			}
		}

		public static bool funIsConnectionOpen()
		{
			try
			{
				// A ConnectionID of zero means no connection. Any exception raised while reading
				// it is also reported as "not connected" instead of being passed on.
				if (insSQLServer.ConnectionID == 0)
					return false;
				else
					return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The whole name is bracketed only when it contains a space, so "Order Id" becomes "[Order
		/// Id]" while "Order" stays unchanged.
		/// </summary>
		public static string funChangeSpaceBySquareBrackets(string parValue)
		{
			if (parValue.IndexOf(" ") > -1)
				parValue = "[" + parValue + "]";
			return parValue;
		}

		/// <summary>
		/// Every space is replaced, so "Unit Price Net" becomes "Unit_Price_Net"; the result is
		/// used in identifier text such as memIdentifierHeader.
		/// </summary>
		public static string funChangeSpaceByLowLine(string parValue)
		{
			if (parValue.IndexOf(" ") > -1)
				parValue = parValue.Replace(" ", "_");
			return parValue;
		}

		public static void funCreateFile(string parPath, string parText)
		{
			// This StreamWriter constructor overwrites any existing file at the path and writes
			// UTF-8 by default.
			StreamWriter file = new StreamWriter(parPath);
			file.Write(parText);
			file.Close();
		}

		public static string funSqlTypeToCSharpType(string parSqlType)
		{
			// Matching is exact and case-sensitive, so "INT" or any type not listed (for example
			// uniqueidentifier or text) maps to "object". Binary types map to "string", and float
			// and real map to "decimal".
			if (parSqlType == "bigint")
				return "long";
			else if (parSqlType == "int")
				return "int";
			else if (parSqlType == "smallint")
				return "short";
			else if (parSqlType == "tinyint")
				return "byte";
			else if (
				parSqlType == "nvarchar" ||
				parSqlType == "varchar" ||
				parSqlType == "nchar" ||
				parSqlType == "char" ||
				parSqlType == "varbinary" ||
				parSqlType == "binary")
				return "string";
			else if (
				parSqlType == "datetime" ||
				parSqlType == "smalldatetime")
				return "DateTime";
			else if (
				parSqlType == "money" ||
				parSqlType == "smallmoney" ||
				parSqlType == "decimal" ||
				parSqlType == "float" ||
				parSqlType == "real")
				return "decimal";
			else if (parSqlType == "bit")
				return "bool";
			else
				return "object";
		}

		public static string funMakeFirstCharacterUpper(string parValue)
		{
			// For example, "customer" becomes "Customer". An empty string throws
			// ArgumentOutOfRangeException, because Substring(0, 1) needs at least one character.
			return parValue.Substring(0, 1).ToUpper() + parValue.Substring(1);
		}
		//STATIC VARIABLES
		public static string memConfSelectSpName = "Get";
		/// <summary>
		/// These naming values are public static fields with no property wrappers, so any code can
		/// change them at run time for every caller.
		/// </summary>
		public static string memConfInsertSpName = "Add";
		public static string memConfUpdateSpName = "Update";
		public static string memConfDeleteSpName = "Delete";
		public static string memConfSelectFunctionName = "Get";
		public static string memConfInsertFunctionName = "Add";
		public static string memConfUpdateFunctionName = "Update";
		public static string memConfDeleteFunctionName = "Delete";
		public static string memConfSpParameterIdentifier = "@p";
		public static string memConfClassMemberIdentifier = "mem";
		public static string memConfClassPropertyIdentifier = "pro";
		public static string memConfFunctionParameterIdentifier = "par";
		public static string memConfEntityLayerIdentifier = "ent";
		public static string memConfDataLayerIdentifier = "dat";
		public static string memConfBusinessLayerIdentifier = "bus";
		public static string memConfClassFunctionIdentifier = "fun";
		public static string memConfClassInstanceIdentifier = "ins";
		public static string memConfWebServiceLayerIdentifier = "wss";
		public static string memConfWebServiceProxyLayerIdentifier = "wsp";
		public static string memConfWebServiceProxyIdentifier = "prx";
		public static string memConfGuiLayerIdentifier = "gui";
		public static string memConfSaveFunctionName = "Save";
		public static string memConfUserControlIdentifier = "uct";
		public static string memConfProjectName = "AirImport";
	}
}
