/*
 * Builds the C# source text of an entity class for one database table and returns it as a string.
 * funGenerateEntityObject first calls funGetColumns and only then reads the column arrays held by
 * the base class. It then writes the header, the usings and the class shell, a private field and a
 * get/set property per column, the constructors the caller asks for, and a method that copies a
 * DataRow into the fields. The private helpers each return a text fragment, and the main method
 * appends them in order. Name prefixes, the project name and the DataRow method name come from
 * base class members with the memConf prefix.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using SQLDMO;

namespace LayerGenerator
{
	/// <summary>
	/// Relies on its base class for column lookup, SQL-to-C# type mapping and the naming helpers,
	/// none of which are declared here.
	/// </summary>
	public class EntityObjectGenerator : Main.CodeFactoryMain
	{
		public EntityObjectGenerator()
		{
		}
		
		
		
		
		/// <summary>
		/// Returns the complete class text. parTableName is used both to look up columns and to
		/// name the class. The order of parEnmTypesCanBeGenerated decides the order of the
		/// constructors. An empty array still yields fields, properties and the DataRow method, but
		/// an empty Constuctors region.
		/// </summary>
		public string funGenerateEntityObject(string parDatabaseName , string parTableName , string parTableOwner , enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
		{

			// Called before any text is built, because every column array read below is read only
			// after this call. The empty second argument is passed as it stands.
			funGetColumns(parDatabaseName , "" , parTableName , parTableOwner );
			
			StringBuilder myStringBuilder = new StringBuilder();
			
			// The class name is the entity prefix plus the table name passed through
			// funChangeSpaceByLowLine and funMakeFirstCharacterUpper. Each constructor helper
			// repeats that expression, so a change here must be matched there, or the constructors
			// will not carry the class name. Each region label is followed directly by its
			// fragment, and that fragment starts with its own line break, so members and
			// properties land on the lines below the label.
			myStringBuilder.Append("/////");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("////Class Name : " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) );			myStringBuilder.Append("\r\n");			myStringBuilder.Append("////Class Layer : " + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + memConfProjectName );			myStringBuilder.Append("\r\n");			myStringBuilder.Append("/////");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("using System;");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("using System.Collections.Generic;");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("using System.Text;");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("using System.Data;");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("namespace " + "EntityLayer" );			myStringBuilder.Append("\r\n");			myStringBuilder.Append("{");			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("public class " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) );			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("{");			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("#region Members" + funGenerateEntityMembers(proAllColumns , parTableName ));			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("#endregion");			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("#region Properties" + funGenerateEntityProperties(proAllColumns , parTableName ));			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("#endregion");			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("#region Constuctors");
			// Holds one signature string per constructor written so far. It is shared across every
			// pass of the loop, so the first requested kind with a given signature wins and later
			// kinds with that signature are skipped.
			List<string> mySignatures = new List<string>();
			foreach(enmTypesCanBeGenerated EnmTypeCanBeGenerated in parEnmTypesCanBeGenerated)
			{
				switch (EnmTypeCanBeGenerated)
				{
					// The Select constructor has no parameters, so its signature is the empty
					// string. If the table has no identifier columns, SelectById and Delete also
					// produce the empty signature and are skipped when they come after Select.
					case (enmTypesCanBeGenerated.Select):
					// The duplicate check compares the constructor's parameter types with those
					// of the constructors already written, so a kind listed twice in the request,
					// or two kinds whose constructors share a signature, are emitted only once.
					if(funIsNewConstructorSignature(mySignatures , new Column[0]))
					{
						myStringBuilder.Append(funGenerateEntitySelectCtor(parTableName));
					}
					break;

					case (enmTypesCanBeGenerated.SelectById):
					if(funIsNewConstructorSignature(mySignatures , proIdentifierColumns))
					{
						myStringBuilder.Append(funGenerateEntitySelectByIdCtor(parTableName));
					}
					break;

					case (enmTypesCanBeGenerated.Insert):
					// Insert takes only the non-identifier columns. When every column is an
					// identifier this list is empty and clashes with Select.
					if(funIsNewConstructorSignature(mySignatures , proNonIdentifierColumns))
					{
						myStringBuilder.Append(funGenerateEntityInsertCtor(parTableName));
					}
					break;

					case (enmTypesCanBeGenerated.Update):
					// Update takes every column, so it shares a signature with SelectById only
					// when every column is an identifier column.
					if(funIsNewConstructorSignature(mySignatures , proAllColumns))
					{
						myStringBuilder.Append(funGenerateEntityUpdateCtor(parTableName));
					}
					break;

					case (enmTypesCanBeGenerated.Delete):
					// Delete and SelectById take the same identifier columns, so whichever is
					// requested second is skipped by the signature check. Without that check the
					// generated class would declare the same constructor twice and fail to compile.
					if(funIsNewConstructorSignature(mySignatures , proIdentifierColumns))
					{
						myStringBuilder.Append(funGenerateEntityDeleteCtor(parTableName));
					}
					break;

				}
			}
			myStringBuilder.Append("\r\n\t");
			myStringBuilder.Append("#endregion");
			myStringBuilder.Append("\r\n\t");
			myStringBuilder.Append("#region Functions");
			myStringBuilder.Append("\r\n\t\t");
			// Emits a public void method whose DataRow parameter is the parameter prefix plus
			// "DataRow". The generated method returns at once when that row is null.
			myStringBuilder.Append("public void " + memConfClassFunctionIdentifier + memConfDataRowToEntityFunctionName + "(" + "DataRow " + memConfFunctionParameterIdentifier + "DataRow" + ")");
			myStringBuilder.Append("\r\n\t\t");
			myStringBuilder.Append("{");
			myStringBuilder.Append("\r\n\t\t\t");
			myStringBuilder.Append("if (" + memConfFunctionParameterIdentifier + "DataRow" + " == null)");
			myStringBuilder.Append("\r\n\t\t\t");
			myStringBuilder.Append("{");
			myStringBuilder.Append("\r\n\t\t\t\t");
			myStringBuilder.Append("return;");
			myStringBuilder.Append("\r\n\t\t\t");
			myStringBuilder.Append("}");
			myStringBuilder.Append("\r\n\t\t");
			// Iterates memAllColumns. For each column the generated code assigns the field only
			// when the cell is not DBNull, so a null cell leaves whatever value the field already
			// held.
			foreach (Column Column in memAllColumns)
			{
				myStringBuilder.Append("\r\n\t\t\t");
				// The cell is indexed by the column name unchanged, because the DataRow keeps the
				// database name. The field name goes through funChangeSpaceByLowLine, because a C#
				// identifier cannot contain a space.
				myStringBuilder.Append("if (" + memConfFunctionParameterIdentifier + "DataRow" + "[" + "\"" + Column.Name + "\"" + "]" + " != DBNull.Value)" );
				myStringBuilder.Append("\r\n\t\t\t");
				myStringBuilder.Append("{");
				myStringBuilder.Append("\r\n\t\t\t\t");
				myStringBuilder.Append("this." + memConfClassMemberIdentifier + funChangeSpaceByLowLine(Column.Name) + " = ");
				// Types other than string and ntext are wrapped in a Convert call, while those two
				// get .ToString(). The opening and closing halves use the same test, which keeps
				// the parentheses balanced. If the output-parameter type name is X?, the ? is
				// removed, giving Convert.ToX(...).
				if(funSqlTypeToCSharpType(Column) != "string" && funSqlTypeToCSharpType(Column) != "ntext")
				{
					myStringBuilder.Append("Convert.To" + funSqlTypeToCSharpTypeForOutputParameter(Column.Datatype).Replace("?","") + "(");
				}
				myStringBuilder.Append( memConfFunctionParameterIdentifier + "DataRow" + "[" + "\"" + Column.Name + "\"" + "]");
				if(funSqlTypeToCSharpType(Column) != "string" && funSqlTypeToCSharpType(Column) != "ntext")
				{
					myStringBuilder.Append(")");
				}
				else
				{
					myStringBuilder.Append(".ToString()");
				}
				myStringBuilder.Append(";");
				myStringBuilder.Append("\r\n\t\t\t");
				myStringBuilder.Append("}");
			}
			myStringBuilder.Append("\r\n\t\t");
			// Closes the DataRow method, the Functions region, the class and the namespace, in
			// that order.
			myStringBuilder.Append("}");			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("#endregion");			myStringBuilder.Append("\r\n\t");			myStringBuilder.Append("}");			myStringBuilder.Append("\r\n");			myStringBuilder.Append("}");
			return myStringBuilder.ToString();
		}

        /// <summary>
        /// Writes a parameterless constructor with an empty body. It feeds a zero-length column
        /// array to the shared parameter and body helpers, so its layout matches the other
        /// constructors.
        /// </summary>
        private string funGenerateEntitySelectCtor(string parTableName)
        {
            StringBuilder myStringBuilder = new StringBuilder();
            Column[] myColumns = new Column[0];

            myStringBuilder.Append(funGenerateConstructorComments(myColumns, parTableName));

            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("public " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + funGenerateConstructorsParameters(myColumns) + ")");
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("{");
            myStringBuilder.Append(funGenerateConstructorsFunctions(myColumns));
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("}");


            return myStringBuilder.ToString();
        }
        
        
        
        /// <summary>
        /// Writes a constructor that takes one parameter per identifier column and copies each
        /// parameter into its field.
        /// </summary>
        private string funGenerateEntitySelectByIdCtor(string parTableName)
        {
            StringBuilder myStringBuilder = new StringBuilder();

            myStringBuilder.Append(funGenerateConstructorComments(proIdentifierColumns, parTableName));
            
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("public " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + funGenerateConstructorsParameters(proIdentifierColumns) + ")");
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("{");
            myStringBuilder.Append(funGenerateConstructorsFunctions(proIdentifierColumns));
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("}");



            return myStringBuilder.ToString();
        }



        /// <summary>
        /// Produces the same text as funGenerateEntitySelectByIdCtor from the same
        /// proIdentifierColumns, which is why the caller's signature check lets only one of the two
        /// through.
        /// </summary>
        private string funGenerateEntityDeleteCtor(string parTableName)
        {
            StringBuilder myStringBuilder = new StringBuilder();

            myStringBuilder.Append(funGenerateConstructorComments(proIdentifierColumns, parTableName)); 
            
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("public " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + funGenerateConstructorsParameters(proIdentifierColumns) + ")");
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("{");
            myStringBuilder.Append(funGenerateConstructorsFunctions(proIdentifierColumns));
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("}");



            return myStringBuilder.ToString();
        }
        
        
        
        /// <summary>
        /// Writes a constructor over every column, so the generated object can be filled completely
        /// in one call.
        /// </summary>
        private string funGenerateEntityUpdateCtor(string parTableName)
        {
            StringBuilder myStringBuilder = new StringBuilder();

    		myStringBuilder.Append(funGenerateConstructorComments(proAllColumns, parTableName));
    		
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("public " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + funGenerateConstructorsParameters(proAllColumns) + ")");
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("{");
            myStringBuilder.Append(funGenerateConstructorsFunctions(proAllColumns));
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("}");




            return myStringBuilder.ToString();
        }
        
        
        
        /// <summary>
        /// Writes a constructor over the non-identifier columns only.
        /// </summary>
        private string funGenerateEntityInsertCtor(string parTableName)
        {
            StringBuilder myStringBuilder = new StringBuilder();

            myStringBuilder.Append(funGenerateConstructorComments(proNonIdentifierColumns, parTableName));
            
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("public " + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + funGenerateConstructorsParameters(proNonIdentifierColumns) + ")");
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("{");
            myStringBuilder.Append(funGenerateConstructorsFunctions(proNonIdentifierColumns));
            myStringBuilder.Append("\r\n\t\t");
            myStringBuilder.Append("}");


            return myStringBuilder.ToString();
        }
        
        
        
        /// <summary>
        /// Emits one private field per column. Each field is typed by funSqlTypeToCSharpType and
        /// named by the member prefix plus the adjusted column name; the properties and
        /// constructors refer to it by that same name.
        /// </summary>
        private string funGenerateEntityMembers(Column[] parColumns , string parTableName)
		{
			StringBuilder myStringBuilder = new StringBuilder();
			for (int i = 0; i < parColumns.Length; i++)
            {
				myStringBuilder.Append("\r\n\t\t");
				myStringBuilder.Append("private " + funSqlTypeToCSharpType(parColumns[i]) + " " + memConfClassMemberIdentifier + funChangeSpaceByLowLine(parColumns[i].Name) + ";");
			}
            return myStringBuilder.ToString();
		}
		
		
		
		private string funGenerateEntityProperties(Column[] parColumns , string parTableName)
		{
			StringBuilder myStringBuilder = new StringBuilder();
            for (int i = 0; i < parColumns.Length; i++)
			{

                myStringBuilder.Append(funGeneralPropertyBuilder(parColumns[i] , parTableName));

			}
            return myStringBuilder.ToString();
		}
		
		
		
		/// <summary>
		/// Writes a property named with the property prefix that reads and writes the matching
		/// member-prefixed field. If the two prefixes were equal, the property and the field would
		/// share one name and the generated class would not compile.
		/// </summary>
		private string funGeneralPropertyBuilder(Column parColumn , string parTableName)
		{
			StringBuilder myStringBuilder = new StringBuilder();
			
			myStringBuilder.Append("\r\n\t\t");
			myStringBuilder.Append("public " + funSqlTypeToCSharpType(parColumn) + " " + memConfClassPropertyIdentifier + funChangeSpaceByLowLine(parColumn.Name));
			myStringBuilder.Append("\r\n\t\t");
			myStringBuilder.Append("{");
			myStringBuilder.Append("\r\n\t\t\t");
			myStringBuilder.Append("get " + "{ " + "return " + memConfClassMemberIdentifier + funChangeSpaceByLowLine(parColumn.Name) + "; " + "}"); 
			myStringBuilder.Append("\r\n\t\t\t");
			myStringBuilder.Append("set " + "{ " + memConfClassMemberIdentifier + funChangeSpaceByLowLine(parColumn.Name) + " = value; " + "}");
			myStringBuilder.Append("\r\n\t\t");
			myStringBuilder.Append("}"); 

			return myStringBuilder.ToString();
		}
		
		/// <summary>
		/// Joins type-and-name pairs with ", ", writing the separator after every column except the
		/// last. Three columns give two separators, and an empty array gives an empty string, which
		/// is how the parameterless Select constructor is made.
		/// </summary>
		private string funGenerateConstructorsParameters(Column[] parColumns)
		{
			StringBuilder myStringBuilder = new StringBuilder();
			for(int i = 0;i < parColumns.Length;i++)
			{
				myStringBuilder.Append(funSqlTypeToCSharpType(parColumns[i]) + " " + memConfFunctionParameterIdentifier + funChangeSpaceByLowLine(parColumns[i].Name));
				if(i != parColumns.Length - 1)
				{
					myStringBuilder.Append(", ");
				}
			}
			return myStringBuilder.ToString();
		}
		
		/// <summary>
		/// Emits one assignment per column from parameter to field. The parameter and field names
		/// share the adjusted column name and differ only by prefix, matching what
		/// funGenerateConstructorsParameters declares.
		/// </summary>
		private string funGenerateConstructorsFunctions(Column[] parColumns)
		{
			StringBuilder myStringBuilder = new StringBuilder();
			for(int i = 0;i < parColumns.Length;i++)
			{
				myStringBuilder.Append("\r\n\t\t\t");
				myStringBuilder.Append("this." + memConfClassMemberIdentifier + funChangeSpaceByLowLine(parColumns[i].Name) + " = " + memConfFunctionParameterIdentifier + funChangeSpaceByLowLine(parColumns[i].Name) + ";");
			}
			return myStringBuilder.ToString();
		}
		
		/// <summary>
		/// Tells whether no constructor with these columns' parameter types is written yet, and
		/// records them. For example a string key and one more string column give SelectById and
		/// Insert the same signature.
		/// </summary>
		private bool funIsNewConstructorSignature(List<string> parSignatures , Column[] parColumns)
		{
			// Each column adds its C# type and a trailing comma: two columns mapped to int give
			// "int,int,", and no columns give "". Parameter names are left out because C# tells
			// overloads apart by parameter types alone.
			string mySignature = "";
			foreach (Column myColumn in parColumns)
			{
				mySignature += funSqlTypeToCSharpType(myColumn) + ",";
			}
			// A match returns false and adds nothing. A new signature is stored before true is
			// returned, so the caller must write the constructor whenever true comes back.
			if (parSignatures.Contains(mySignature))
			{
				return false;
			}
			parSignatures.Add(mySignature);
			return true;
		}

		/// <summary>
		/// Returns an empty string for every input, so no comment text precedes any generated
		/// constructor.
		/// </summary>
		private string funGenerateConstructorComments(Column[] parColumns , string parTableName)
		{
			return "";
		}
    }
}
