/*
 * Builds the C# source text of a data-access class for one database table by joining string
 * fragments. funGenerateDataLayer writes the header comment, using directives, namespace, class
 * and empty constructor, then appends one method per requested kind from the private fragment
 * builders and closes the region, class and namespace. Each fragment builder declares a parameter
 * collection inside the generated method, fills it through funGenerateDataLayerParameters, and
 * emits a call to ExecuteDataTable, ExecuteNonQuery or ExecuteScalar with a stored-procedure name
 * built from configured prefixes and the table name. All builders read inherited configuration
 * fields and column arrays, and funGetColumns is called at the start, before any of them run.
 */
using System;
using System.Text;
using Main;
using SQLDMO;
namespace LayerGenerator
{
    /// <summary>
    /// Takes every mem-prefixed field and fun-prefixed helper used below from CodeFactoryMain; this
    /// class declares no fields of its own and only produces source text.
    /// </summary>
    public class DataLayerGenerator:CodeFactoryMain
    {
        public DataLayerGenerator()
        {
        }
        /// <summary>
        /// Returns the complete generated file as a string and writes nothing itself. Methods
        /// appear in the order of parEnmTypesCanBeGenerated, so a kind listed twice is emitted
        /// twice and the output then holds duplicate method definitions. An empty array still
        /// yields a class skeleton, while a null array throws when the foreach starts.
        /// </summary>
        public string funGenerateDataLayer(string parDatabaseName, string parTableName, string parTableOwner, enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            // Runs before anything is appended. The builders below read inherited column arrays
            // and memHasIsDeletedField, none of which this class assigns, and this is the only
            // call here that receives the database, table and owner.
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            StringBuilder insStringBuilder;
            insStringBuilder = new StringBuilder();
            //Comment:
            insStringBuilder.Append("/////");
            // Every generated line break is CRLF, and the tabs after it set the indentation of the
            // next generated line: one tab at class level, two for members, three inside method
            // bodies.
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("////Class Name : " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("////Class Layer : " + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + memConfProjectName + "");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("/////");
            //Using:
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("using System;");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("using System.Collections.Generic;");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("using System.Text;");
            // The imported EntityLayer and DataAccessLayer names are fixed strings, as is the
            // DataLayer namespace below; none of them come from configuration.
            insStringBuilder.Append("\r\n" + "using " + "EntityLayer" + ";");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("using System.Data;");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("using DataAccessLayer;");
            insStringBuilder.Append("\r\n");


            //Namespace
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("namespace " + "DataLayer");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("{");
            insStringBuilder.Append("\r\n\t");
            insStringBuilder.Append("public class " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "");
            insStringBuilder.Append("\r\n\t");
            insStringBuilder.Append("{");

            //Constructor
            insStringBuilder.Append("\r\n\t\t");
            // Built with the same prefix and table-name expression as the class name above, which
            // C# requires for a constructor; its body is empty.
            insStringBuilder.Append("public " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "()");
            insStringBuilder.Append("\r\n\t\t");
            insStringBuilder.Append("{");
            insStringBuilder.Append("\r\n\t\t");
            insStringBuilder.Append("}");
            insStringBuilder.Append("\r\n\t\t");

            //Functions:
            insStringBuilder.Append("\r\n\t\t");
            // Every generated method, requested or added by the memHasIsDeletedField check, sits
            // between this region directive and the #endregion appended after the loop.
            insStringBuilder.Append("#region  Code Factory Generated Methods");

            bool insIsExists = false;

            // Each element is tested against all five kinds with separate ifs; an element can
            // match at most one, so it adds at most one method, and a value outside these five
            // adds nothing.
            foreach (enmTypesCanBeGenerated insEnmTypesCanBeGenerated in parEnmTypesCanBeGenerated)
            {
                if (insEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Select)
                {
                    insStringBuilder.Append(funGenerateDataSelectFunction(parTableName));
                }
                if (insEnmTypesCanBeGenerated == enmTypesCanBeGenerated.SelectById)
                {
                    insStringBuilder.Append(funGenerateDataSelectByIdFunction(parTableName));
                }
                if (insEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Insert)
                {
                    insStringBuilder.Append(funGenerateDataInsertFunction(parTableName));
                }
                if (insEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Update)
                {
                    insStringBuilder.Append(funGenerateDataUpdateFunction(parTableName));
                }
                if (insEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Delete)
                {
                    insStringBuilder.Append(funGenerateDataDeleteFunction(parTableName));
                }
            }
            // Restore and select-by-non-identifier methods are added whenever memHasIsDeletedField
            // is true, whatever kinds were requested, and always after the requested ones.
            if (memHasIsDeletedField == true)
            {
                insStringBuilder.Append(funGenerateDataRestoreFunction(parTableName));
                insStringBuilder.Append(funGenerateDataSelectByNonIdentifierColumnsFunction(parTableName));
            }
            if (insIsExists == true)
            {
                insStringBuilder.Append(funGenerateExistsFunction(parTableName));
            }
            insStringBuilder.Append("\r\n\t\t");
            insStringBuilder.Append("#endregion");
            insStringBuilder.Append("\r\n\t");
            insStringBuilder.Append("}");
            insStringBuilder.Append("\r\n");
            insStringBuilder.Append("}");
            // Only text is returned; whether the generated code compiles is not checked here.
            return insStringBuilder.ToString();
        }
        /// <summary>
        /// The generated method takes only the data-access object and passes null as the parameter
        /// collection, so it returns whatever rows the select procedure gives without filtering by
        /// any entity. Example: with memConfClassFunctionIdentifier "fun",
        /// memConfSelectFunctionName "Select" and a transformed table name "Customer", the header
        /// starts "public DataTable funSelectCustomer(".
        /// </summary>
        private string funGenerateDataSelectFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public DataTable " + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append("(");
            rStringBuilder.Append(memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("return " + memDataAccessLayerPropertyName + ".ExecuteDataTable(\"" + memConfSelectSpName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "\",null);");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }

        /// <summary>
        /// The generated method returns void: it sends the entity's identifier columns to the
        /// select-by-id procedure and fills the same entity object from the result, so the caller
        /// reads the outcome from the object it passed in.
        /// </summary>
        private string funGenerateDataSelectByIdFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public void " + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader);
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");
            // One Add statement per identifier column, in array order, each taking its value from
            // the matching entity property; a composite key therefore sends several parameters.
            rStringBuilder.Append(funGenerateDataLayerParameters(memIdentifierColumns, funMakeFirstCharacterUpper(parTableName), false));
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("DataTable insDataTable = new DataTable();");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("insDataTable = " + memDataAccessLayerPropertyName + ".ExecuteDataTable(\"" + memConfSelectSpName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "\"" + "," + "" + memConfClassInstanceIdentifier + memDbParameterName + ");");
            rStringBuilder.Append("\r\n\t\t\t");
            // With no rows the entity keeps the values the caller passed in; with several rows
            // only the first is copied, through the entity's DataRow-to-entity method.
            rStringBuilder.Append("if (insDataTable.Rows.Count>0)");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t\t");
            rStringBuilder.Append("" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfDataRowToEntityFunctionName + "(insDataTable.Rows[0]);");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("}");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }

        /// <summary>
        /// Uses the same identifier-only parameter setup as select-by-id and runs the delete
        /// procedure through ExecuteNonQuery; the generated method returns void, so any
        /// affected-row count is not passed back.
        /// </summary>
        private string funGenerateDataDeleteFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public void " + memConfClassFunctionIdentifier + memConfDeleteFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader);
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");
            rStringBuilder.Append(funGenerateDataLayerParameters(memIdentifierColumns, funMakeFirstCharacterUpper(parTableName), false));
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("" + memDataAccessLayerPropertyName + ".ExecuteNonQuery(\"" + memConfDeleteSpName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "\"" + "," + "" + memConfClassInstanceIdentifier+memDbParameterName +");");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }

        /// <summary>
        /// The generated update sends identifier columns first and then the
        /// memNonIdentifierColumnsIsDeleted columns, all as input values read from the entity; the
        /// Add statements appear in that order.
        /// </summary>
        private string funGenerateDataUpdateFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public void " + memConfClassFunctionIdentifier + memConfUpdateFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader);
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");

            rStringBuilder.Append(funGenerateDataLayerParameters(memIdentifierColumns, funMakeFirstCharacterUpper(parTableName), false));
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(funGenerateDataLayerParameters(memNonIdentifierColumnsIsDeleted, funMakeFirstCharacterUpper(parTableName), false));


            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("" + memDataAccessLayerPropertyName + ".ExecuteNonQuery(\"" + memConfUpdateSpName + funChangeSpaceByLowLine(parTableName) + memIdentifierHeader + "\"" + "," + "" + memConfClassInstanceIdentifier+memDbParameterName +");");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }

        /// <summary>
        /// The generated insert sends non-identifier columns as inputs, registers identifier
        /// columns as output parameters with a DbType and no value, and after execution writes the
        /// first identifier's output value back into the caller's entity.
        /// </summary>
        private string funGenerateDataInsertFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public void " + memConfClassFunctionIdentifier + memConfInsertFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");

            rStringBuilder.Append(funGenerateDataLayerParameters(memNonIdentifierColumnsIsDeleted, funMakeFirstCharacterUpper(parTableName), false));
            // True switches funGenerateDataLayerParameters to AddOutput, which emits a DbType
            // argument in place of an entity property value.
            rStringBuilder.Append(funGenerateDataLayerParameters(memIdentifierColumns, funMakeFirstCharacterUpper(parTableName), true));

            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("" + memDataAccessLayerPropertyName + ".ExecuteNonQuery(\"" + memConfInsertSpName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "\"" + "," + "" + memConfClassInstanceIdentifier+memDbParameterName +");");
            rStringBuilder.Append("\r\n\t\t\t");
            // Only memIdentifierColumns[0] is copied back, even when several outputs were
            // registered, and an empty identifier array throws IndexOutOfRangeException here while
            // generating. If funSqlTypeToCSharpType gives anything but "string", the value is
            // wrapped in Convert.To plus the output type name with "?" removed; for example
            // "Int32" yields Convert.ToInt32(...GetOutPutParameter().Value). Otherwise .ToString()
            // is appended to the value.
            rStringBuilder.Append("" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassPropertyIdentifier + funChangeSpaceByLowLine(memIdentifierColumns[0].Name) + " = " + ((funSqlTypeToCSharpType(memIdentifierColumns[0])!="string")?"Convert.To"+funSqlTypeToCSharpTypeForOutputParameter(memIdentifierColumns[0].Datatype).Replace("?","")+"(":"")+"" + memConfClassInstanceIdentifier+memDbParameterName +".GetOutPutParameter().Value"  +((funSqlTypeToCSharpType(memIdentifierColumns[0])!="string")?")":".ToString()") +";");

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }

        /// <summary>
        /// Emitted only when memHasIsDeletedField is true. The generated method passes the entity's
        /// non-identifier columns to the procedure named with memNonIdentifierHeader and returns
        /// the resulting DataTable directly.
        /// </summary>
        private string funGenerateDataSelectByNonIdentifierColumnsFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public DataTable " + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memNonIdentifierHeader);
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");

            rStringBuilder.Append(funGenerateDataLayerParameters(memNonIdentifierColumnsIsDeleted, funMakeFirstCharacterUpper(parTableName), false));

            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("DataTable insDataTable;");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("insDataTable = " + memDataAccessLayerPropertyName + ".ExecuteDataTable(\"" + memConfSelectSpName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memNonIdentifierHeader + "\"" + "," + "" + memConfClassInstanceIdentifier+memDbParameterName +");");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("return insDataTable;");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }


        /// <summary>
        /// Emitted only when memHasIsDeletedField is true. The generated method sends the
        /// identifier columns from the entity and runs the restore procedure through
        /// ExecuteNonQuery, returning nothing.
        /// </summary>
        private string funGenerateDataRestoreFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public void " + memConfClassFunctionIdentifier + memConfRestoreFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader);
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");
            rStringBuilder.Append(funGenerateDataLayerParameters(memIdentifierColumns, parTableName, false));
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("" + memDataAccessLayerPropertyName + ".ExecuteNonQuery(\"" + memConfRestoreSpName + funChangeSpaceByLowLine(parTableName) + memIdentifierHeader + "\"" + "," + "" + memConfClassInstanceIdentifier+memDbParameterName +");");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }

        /// <summary>
        /// The generated method sends both identifier and non-identifier columns and turns the
        /// scalar result of the exists procedure into a bool.
        /// </summary>
        private string funGenerateExistsFunction(string parTableName)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();

            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("public bool " + memConfClassFunctionIdentifier + memConfCheckFunctionName + funChangeSpaceByLowLine(parTableName) + "Exists");
            rStringBuilder.Append("(");
            rStringBuilder.Append("" + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName));
            rStringBuilder.Append(", " + memDataAccessLayerName + " " + memDataAccessLayerPropertyName);
            rStringBuilder.Append(")");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(memDbParameterName + " " + memConfClassInstanceIdentifier+memDbParameterName +" = new "+ memDbParameterName + "();");
            rStringBuilder.Append(funGenerateDataLayerParameters(memIdentifierColumns, parTableName, false));
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append(funGenerateDataLayerParameters(memNonIdentifierColumnsIsDeleted, parTableName, false));
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("object result = " + memDataAccessLayerPropertyName + ".ExecuteScalar(\"" + memConfCheckSpName + funChangeSpaceByLowLine(parTableName) + "Exists" + "\"" + "," + "" + memConfClassInstanceIdentifier+memDbParameterName +");");
            rStringBuilder.Append("\r\n\t\t\t");
            // A null result or DBNull.Value gives false; any other value goes through
            // Convert.ToInt32, so 1 or 5 gives true and 0 gives false, and a value that cannot
            // convert makes the generated code throw.
            rStringBuilder.Append("if (result == null || result==DBNull.Value)");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t\t");
            rStringBuilder.Append("return false;");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("}");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("else");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("{");
            rStringBuilder.Append("\r\n\t\t\t\t");
            rStringBuilder.Append("return (Convert.ToInt32(result)!=0);");
            rStringBuilder.Append("\r\n\t\t\t");
            rStringBuilder.Append("}");
            rStringBuilder.Append("\r\n\t\t");
            rStringBuilder.Append("}");
            return rStringBuilder.ToString();
        }


        /// <summary>
        /// Returns one generated statement per column, each on a new line indented by three tabs,
        /// in array order; an empty array returns an empty string, leaving the generated body with
        /// only the collection declaration and the procedure call.
        /// </summary>
        private string funGenerateDataLayerParameters(Column[] parColumns, string parTableName, bool parIsForOutputParameter)
        {
            StringBuilder rStringBuilder;
            rStringBuilder = new StringBuilder();
            foreach (Column insColumn in parColumns)
            {
                rStringBuilder.Append("\r\n\t\t\t");
                // In input mode a column named Name gives the instance name plus
                // memDbParameterName, then .Add("<sp prefix>Name", <entity parameter>.<property
                // prefix>Name). In output mode it gives .AddOutput("<sp
                // prefix>Name",DbType.<type>), with no value argument. The column name goes
                // through funChangeSpaceByLowLine for both the procedure parameter and the
                // property, so the two stay aligned.
                rStringBuilder.Append("" + memConfClassInstanceIdentifier+memDbParameterName + "."+((parIsForOutputParameter)?"AddOutput":"Add")+"(" + "\"" + memConfSpParameterIdentifier + funChangeSpaceByLowLine(insColumn.Name) + "\"" + ((!parIsForOutputParameter) ? "," + "" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassPropertyIdentifier + funChangeSpaceByLowLine(insColumn.Name) : "") + ((parIsForOutputParameter) ? ",DbType."+funSqlTypeToCSharpTypeForOutputParameter(insColumn.Datatype)  : "") +");");
            }
            return rStringBuilder.ToString();
        }
    }
}
