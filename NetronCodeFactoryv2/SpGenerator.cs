/*
 * Builds the T-SQL text of stored procedures for one table and returns it as one string without
 * running it. funGenerateSps looks up the table's columns, then for each requested kind calls one
 * private generator and wraps the result in a USE line and GO separators. The generators take only
 * the table name and read the static column arrays of NetronCodeFactoryMain: identifier,
 * non-identifier, identity, non-identity and all columns. Small helpers turn those arrays into
 * parameter lists, WHERE clauses, SET lists and INSERT column and value lists.
 */
using System.Text;
using System.Windows.Forms;
using Main;

namespace NetronCodeFactoryv2
{
	/// <summary>
	/// Generator of CREATE PROC scripts; it keeps no state of its own and relies on the column
	/// arrays inherited from NetronCodeFactoryMain.
	/// </summary>
	public class SpGenerator : Main.NetronCodeFactoryMain
	{
		public SpGenerator()
		{
		}
        
		/*
		 * This is the only public method. The one that will be called to generate Stored Procedures.
		 * You pass to it the Database Name, Table Name, and Table Owner.
		 * It will generate all the Activated Procs passed. e.g. Select All, Insert, Update,...etc.
		 */  
		public string funGenerateSps(string parDatabaseName, string parTableName, string parTableOwner, enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)                
		{
  
			// The generators read the inherited column arrays instead of taking columns as
			// arguments, so this lookup comes before the loop; the empty second argument is passed
			// as it stands.
			funGetColumns(parDatabaseName, "", parTableName, parTableOwner);	
                
			//building the procs
			StringBuilder sb = new StringBuilder();
			// One pass per requested kind, in array order: a repeated kind yields the procedure
			// twice, an empty array yields an empty string, and a value matching no branch still
			// emits the USE line and both GO separators.
			foreach (enmTypesCanBeGenerated type in parEnmTypesCanBeGenerated)
			{
				//setting the database to be used
				sb.Append("USE " + NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parDatabaseName));	
				// GO ends the batch holding USE, so the CREATE PROC that follows starts its own
				// batch, as T-SQL requires for CREATE PROCEDURE.
				sb.Append("\r\nGO\r\n");
				
				//generating the proper procedure
				if (type == enmTypesCanBeGenerated.Select)  
				{
					sb.Append(funGenerateSelectSp(parTableName));
				}
				else if (type == enmTypesCanBeGenerated.SelectById)
				{
					sb.Append(funGenerateSelectByIdSp(parTableName));
				}
				else if (type == enmTypesCanBeGenerated.Insert)
				{
					sb.Append(funGenerateInsertSp(parTableName));      
				}
				else if (type == enmTypesCanBeGenerated.Update)
				{
					sb.Append(funGenerateUpdateSp(parTableName));      
				}
				else if (type == enmTypesCanBeGenerated.Delete)
				{
					sb.Append(funGenerateDeleteSp(parTableName));
				}
				// Closes this procedure's batch so the next USE and CREATE PROC are not read as
				// part of its body.
				sb.Append("\r\nGO\r\n");
                
			}
                        
			//returning the string
			return sb.ToString();

		}                        
        
		/// <summary>
		/// Emits a procedure with no parameters, named by the select prefix plus the table name
		/// passed through funChangeSpaceByLowLine, which returns every row and column.
		/// </summary>
		private string funGenerateSelectSp(string parTableName)
		{
			StringBuilder sb = new StringBuilder();
                        
			sb.Append("CREATE PROC " + NetronCodeFactoryMain.memConfSelectSpName + NetronCodeFactoryMain.funChangeSpaceByLowLine(parTableName));
			sb.Append("\r\n\r\nAS\r\n");
			sb.Append("/*Gets All Data In " + parTableName + " */\r\n");
			sb.Append("\tSELECT * FROM " + NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
                        
			return sb.ToString();
		}    
        
		/// <summary>
		/// Same shape as the full select, but it takes one parameter per identifier column and
		/// filters on all of them joined by AND; it uses the same name prefix as
		/// funGenerateSelectSp.
		/// </summary>
		private string funGenerateSelectByIdSp(string parTableName)
		{
			StringBuilder sb = new StringBuilder();
                        
			sb.Append("CREATE PROC " + NetronCodeFactoryMain.memConfSelectSpName + NetronCodeFactoryMain.funChangeSpaceByLowLine(parTableName));
			sb.Append(NetronCodeFactoryMain.memIdentifierHeader + "\r\n");
			sb.Append("\t");
			sb.Append("(" + funGenerateSqlVariables(NetronCodeFactoryMain.memIdentifierColumns, false) + ")");
                        
			sb.Append("\r\nAS\r\n");
			sb.Append("/*Gets Specific Data In " + parTableName + " */\r\n");
			sb.Append("\tSELECT * FROM " + NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName) );
			sb.Append(" WHERE " + funGenerateSqlWhereStatement(NetronCodeFactoryMain.memIdentifierColumns));
                        
			return sb.ToString();
		}
        
		/// <summary>
		/// Deletes the rows whose identifier columns all equal the matching parameters; the
		/// parameter list and the WHERE list come from the same memIdentifierColumns array, so
		/// their names line up.
		/// </summary>
		private string funGenerateDeleteSp(string parTableName)
		{
			StringBuilder sb = new StringBuilder();
                        
			sb.Append("CREATE PROC " + NetronCodeFactoryMain.memConfDeleteSpName
				+ NetronCodeFactoryMain.funChangeSpaceByLowLine(parTableName));
			sb.Append(NetronCodeFactoryMain.memIdentifierHeader + "\r\n");
			sb.Append("\t");
			sb.Append("(" + funGenerateSqlVariables(NetronCodeFactoryMain.memIdentifierColumns, false) + ")");
                        
			sb.Append("\r\nAS\r\n");
			sb.Append("/*Deletes Data From " + parTableName + " */\r\n");
			sb.Append("\tDELETE FROM " + NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName) );
			sb.Append(" WHERE " + funGenerateSqlWhereStatement(NetronCodeFactoryMain.memIdentifierColumns));
                        
			return sb.ToString();
		}
        
		private string funGenerateUpdateSp(string parTableName)
		{
			StringBuilder sb = new StringBuilder();
                        
			sb.Append("CREATE PROC " + NetronCodeFactoryMain.memConfUpdateSpName + 
				NetronCodeFactoryMain.funChangeSpaceByLowLine(parTableName));
			sb.Append(NetronCodeFactoryMain.memIdentifierHeader + "\r\n");
			sb.Append("\t");
			// Parameters cover every column, identifiers included, because the SET list uses the
			// non-identifier columns and the WHERE clause uses the identifier ones.
			sb.Append("(" + funGenerateSqlVariables(NetronCodeFactoryMain.memAllColumns, false) + ")");
                        
			sb.Append("\r\nAS\r\n");
			sb.Append("/*Updates Data In " + parTableName + " */\r\n");
			sb.Append("\tUPDATE " + NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName) );
			// Identifier columns are left out of SET, so the key values only locate the row and
			// are never changed.
			sb.Append(" SET " + funGenerateSqlUpdateStatement(NetronCodeFactoryMain.memNonIdentifierColumns));
			sb.Append(" WHERE " + funGenerateSqlWhereStatement(NetronCodeFactoryMain.memIdentifierColumns));
                        
			return sb.ToString();
		}
        
		/// <summary>
		/// Inserts one row from parameters for the non-identity columns and hands the new identity
		/// back through output parameters declared for the identity columns.
		/// </summary>
		private string funGenerateInsertSp(string parTableName)
		{
			StringBuilder sb = new StringBuilder();
                        
			sb.Append("CREATE PROC " + NetronCodeFactoryMain.memConfInsertSpName + 
				NetronCodeFactoryMain.funChangeSpaceByLowLine(parTableName));
			sb.Append("\r\n\t");
			sb.Append("(");
			sb.Append(funGenerateSqlVariables(NetronCodeFactoryMain.memNonIdentityColumns, false));
			// The comma goes in only when identity output parameters follow; with no non-identity
			// columns the list starts with a bare comma.
			if (NetronCodeFactoryMain.memIdentityColumns.Length != 0)
				sb.Append(",");
			sb.Append("\r\n\t");
			// Identity columns are declared with the output flag after the input parameters, so
			// callers can read the generated value back.
			sb.Append(funGenerateSqlVariables(NetronCodeFactoryMain.memIdentityColumns, true));
			sb.Append(")");
                        
			sb.Append("\r\nAS\r\n");
			sb.Append("/*Inserts Data To " + parTableName + " */\r\n");
			sb.Append("\tINSERT INTO "  + NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
			sb.Append("(" + funGenerateColumnsForInsertStatement(NetronCodeFactoryMain.memNonIdentityColumns) + ") VALUES(");
			sb.Append(funGenerateParametersForInsertStatement(NetronCodeFactoryMain.memNonIdentityColumns) + ")");
                        
			//returning the new identity value through the OUTPUT param.
			sb.Append("\r\n\t");
			// The OUTPUT parameter is the first identity column, named as in its declaration above;
			// a table without one gets no SET. @@IDENTITY returns the last identity made in the
			// session, which can be one produced by a trigger on another table.
			if (NetronCodeFactoryMain.memIdentityColumns.Length != 0)
				sb.Append("SET " + NetronCodeFactoryMain.memConfSpParameterIdentifier + NetronCodeFactoryMain.funChangeSpaceByLowLine(NetronCodeFactoryMain.memIdentityColumns[0].Name) + " = @@IDENTITY");

			sb.Append("\r\n\t");
			return sb.ToString();
		}

		/// <summary>
		/// Turns columns into a parameter declaration list: parameter prefix, name with spaces
		/// replaced, datatype, optional size and optional output flag. Items are separated by a
		/// comma, newline and tab, with none after the last; an empty array gives an empty string.
		/// </summary>
		private string funGenerateSqlVariables(SQLDMO.Column[] parColumns, bool parGenerateParametersAsOutput)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parColumns.Length; i++)
			{
				sb.Append(NetronCodeFactoryMain.memConfSpParameterIdentifier);
				sb.Append(NetronCodeFactoryMain.funChangeSpaceByLowLine(parColumns[i].Name));
				sb.Append(" " + parColumns[i].Datatype);      
				
				//to add "(" only for the datatypes that need them	
				if (parColumns[i].Datatype != "int" && parColumns[i].Datatype != "smallint" && parColumns[i].Datatype != "tinyint" && parColumns[i].Datatype != "bigint"
					&& parColumns[i].Datatype != "datetime" && parColumns[i].Datatype != "smalldatetime" && parColumns[i].Datatype != "money"			   && parColumns[i].Datatype != "smallmoney"			
					&& parColumns[i].Datatype != "decimal" && parColumns[i].Datatype != "float" && parColumns[i].Datatype != "real" && parColumns[i].Datatype != "bit")
				{
					// Every type outside the list above gets its Length as a size, e.g. a varchar
					// column of length 50 becomes varchar(50); types the list does not name, such
					// as text, are sized too.
					sb.Append("(" + parColumns[i].Length + ")");
				}
				// Decimal parameters get the column's own precision and scale.
				if (parColumns[i].Datatype == "decimal")
				{
					sb.Append("(" + parColumns[i].NumericPrecision + "," + parColumns[i].NumericScale + ")");
				}
				
				// The flag applies to every column in the array, which is why the insert generator
				// calls this twice, once for each column group.
				if(parGenerateParametersAsOutput)
				{
					sb.Append(" output");
				}
				if (i != parColumns.Length - 1)
				{
					sb.Append(",\r\n\t");
				}
			}
			return sb.ToString();
		}    

		/// <summary>
		/// Builds column=parameter pairs joined by AND; with a parameter prefix p, columns A and B
		/// give A=pA AND B=pB, each name passed through its helper. An empty array gives an empty
		/// clause after WHERE.
		/// </summary>
		private string funGenerateSqlWhereStatement(SQLDMO.Column[] parColumns)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parColumns.Length; i++)
			{
				sb.Append(NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[i].Name) + "=");
				sb.Append(NetronCodeFactoryMain.memConfSpParameterIdentifier + 
					(NetronCodeFactoryMain.funChangeSpaceByLowLine(parColumns[i].Name)));
				if (i != parColumns.Length - 1)
				{
					sb.Append(" AND ");
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Same pairs as the WHERE builder but joined by a bare comma for an UPDATE SET list; an
		/// empty array gives an empty SET list.
		/// </summary>
		private string funGenerateSqlUpdateStatement(SQLDMO.Column[] parColumns)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parColumns.Length; i++)
			{
				sb.Append(NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[i].Name) + "=");
				sb.Append(NetronCodeFactoryMain.memConfSpParameterIdentifier + 
					(NetronCodeFactoryMain.funChangeSpaceByLowLine(parColumns[i].Name)));
				if (i != parColumns.Length - 1)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}     

		/// <summary>
		/// Column names for the INSERT, separated by commas.
		/// funGenerateParametersForInsertStatement walks the same array in the same order, so each
		/// value lands in its own column.
		/// </summary>
		private string funGenerateColumnsForInsertStatement(SQLDMO.Column[] parColumns)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parColumns.Length; i++)
			{
				sb.Append(NetronCodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[i].Name));
				if (i != parColumns.Length - 1)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Parameter references for VALUES, built with the same name conversion as the
		/// declarations, so each reference matches a declared parameter.
		/// </summary>
		private string funGenerateParametersForInsertStatement(SQLDMO.Column[] parColumns)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parColumns.Length; i++)
			{
				sb.Append(NetronCodeFactoryMain.memConfSpParameterIdentifier);
				sb.Append(NetronCodeFactoryMain.funChangeSpaceByLowLine(parColumns[i].Name));
				if (i != parColumns.Length - 1)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}
        
	}
}
