/*
 * Builds C# source text for a Windows form: a button click handler and a private method that fill
 * entity objects from form controls and pass them to web service proxy insert calls.
 * funGenerateGuiMethods first calls the inherited funGetParameters. It then walks
 * storedProcedureDependencies (one row per table) and storedProcedureParameters. For each table it
 * calls funGetColumns, which refills proAllColumns, and matches parameters to columns by name.
 * funSqlTypeToControlType turns a SQL type name into the category used to find the control in
 * controlTypes.xml.
 */
using System;
using System.Text;
using Main;
using SQLDMO;
using System.Data;

namespace MethodGenerator
{
    /// <summary>
    /// Relies on base-class members it never sets itself: the memConf* naming identifiers,
    /// storedProcedureParameters, storedProcedureDependencies, proAllColumns, funGetParameters,
    /// funGetColumns and the naming helpers.
    /// </summary>
    public class GuiMethodsGenerator : CodeFactoryMain
    {
         public GuiMethodsGenerator()
            : base()
        {
            
        }

        #region Fuctions

        /// <summary>
        /// Generates The Gui Methods As String
        /// </summary>
        /// <param name="parDatabaseName">DabaseName</param>
        /// <param name="parStoredProcedureName">StoredProcedureName</param>
        /// <param name="parStoredProcedureOwner">StoredProcedureOwner</param>
        /// <returns>Returns the Gui Methods As String</returns>
        public string funGenerateGuiMethods(string parDatabaseName, string parStoredProcedureName, string parStoredProcedureOwner)
        {

            // getting Parameters
            funGetParameters(parDatabaseName, "", parStoredProcedureName, parStoredProcedureOwner);
            // Collects two generated members in order: the click handler, then the private method
            // it calls. The returned text ends at that method's closing brace with no trailing
            // line break.
            StringBuilder strBuilderInsertFunction = new StringBuilder();
            //Including Header


            #region Button Click Event
            strBuilderInsertFunction.Append("/// <summary>");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("///An Event Which Occurs On Click Of btn");
            strBuilderInsertFunction.Append(parStoredProcedureName);
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("/// </summary>");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("/// <param name=\"sender\">Sender Of Event</param>");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("/// <param name=\"e\">Arguments Of Event</param>");
            strBuilderInsertFunction.Append("\r\n");
            // The handler calls a method named memConfClassFunctionIdentifier plus the procedure
            // name, the same two parts used for the declaration further down. If either naming
            // changes, both places must change together or the generated code will not compile.
            strBuilderInsertFunction.Append("private void btn");
            strBuilderInsertFunction.Append(parStoredProcedureName);
            strBuilderInsertFunction.Append("_Click(object sender, EventArgs e)");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("{");
            strBuilderInsertFunction.Append("\r\n\t");
            strBuilderInsertFunction.Append("this.");
            strBuilderInsertFunction.Append(memConfClassFunctionIdentifier);
            strBuilderInsertFunction.Append(parStoredProcedureName);
            strBuilderInsertFunction.Append("();");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("}");
            strBuilderInsertFunction.Append("\r\n");
            #endregion
            #region ClassConstructor
            strBuilderInsertFunction.Append("/// <summary>");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("///");
            strBuilderInsertFunction.Append("Initializes a new instance of the");
            // Length / 4 is the row count only while the dependency array has four columns; for
            // example, 3 tables × 4 columns = 12, and 12 / 4 gives 3 iterations. Only columns 1
            // (table name) and 2 are read here.
            for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
            {
                strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(" Entity ");
            }
            strBuilderInsertFunction.Append(" And Calls The Web Service Subscriber Layers ");
            strBuilderInsertFunction.Append(parStoredProcedureName);
            strBuilderInsertFunction.Append(" Method ");
            
            // Each dependency table's name is appended once, followed by " Table ". With no
            // dependencies, the summary ends right after " Method ".
            for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
            {
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(" Table ");
            }
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("/// </summary>");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("private void ");
            strBuilderInsertFunction.Append(memConfClassFunctionIdentifier);
            strBuilderInsertFunction.Append(parStoredProcedureName);
            strBuilderInsertFunction.Append("()");
            strBuilderInsertFunction.Append("\r\n");
            strBuilderInsertFunction.Append("{");
            // For each table, the generated code declares a proxy object and an entity object.
            // Their variable names are memConfClassInstanceIdentifier, then the layer identifier
            // with its first character raised, then the table name. The property assignments and
            // insert calls below rebuild exactly these names, so the three places must stay in
            // step.
            for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
            {
                strBuilderInsertFunction.Append("\r\n\t");
                strBuilderInsertFunction.Append(memConfWebServiceProxyLayerIdentifier);
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(" ");
                strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfWebServiceProxyLayerIdentifier));
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(" = new ");
                strBuilderInsertFunction.Append(memConfWebServiceProxyLayerIdentifier);
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append("();");
                strBuilderInsertFunction.Append("\r\n\t");
                strBuilderInsertFunction.Append(memConfEntityLayerIdentifier);
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(" ");
                strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(" = new ");
                strBuilderInsertFunction.Append(memConfEntityLayerIdentifier);
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append("();");
            }
            // Each assignment below also starts with its own line break and tab, so this one
            // leaves a blank indented line between the declarations and the assignments.
            strBuilderInsertFunction.Append("\r\n\t");            
            for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
            {
                // funGetColumns refills proAllColumns for the current table, so the column loop
                // below only ever sees that table's columns; column 2 of the dependency row is
                // passed as its fourth argument.
                funGetColumns(parDatabaseName, parStoredProcedureOwner, funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]), storedProcedureDependencies[i, 2]);
                // Length / 5 gives the parameter count for a five-column array. Only columns 0
                // (name) and 1 (SQL type) are read. The work grows as tables × parameters ×
                // columns.
                for (int j = 0; j < (storedProcedureParameters.Length / 5); j++)
                {
                    foreach (Column curColumn in proAllColumns)
                    {
                        // Every occurrence of memConfSpParameterIdentifier is removed from the
                        // parameter name, and both sides are compared in lower case. For example,
                        // with an identifier of "p_", the parameter "p_CustomerName" matches the
                        // column "customername". A parameter that matches columns in two tables
                        // produces one assignment for each table.
                        if (curColumn.Name.ToLowerInvariant() == storedProcedureParameters[j, 0].Replace(memConfSpParameterIdentifier, "").ToLowerInvariant())
                        {
                            strBuilderInsertFunction.Append("\r\n\t");
                            strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                            strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                            strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                            strBuilderInsertFunction.Append(".");
                            strBuilderInsertFunction.Append(memConfClassPropertyIdentifier);
                            strBuilderInsertFunction.Append(funChangeSpaceByLowLine(curColumn.Name));
                            strBuilderInsertFunction.Append(" = ");                            
                            // controlTypes.xml is read again for every matched column, by a
                            // relative path resolved against the process's current directory. Only
                            // its first table is used.
                            DataSet ds = new DataSet();
                            ds.ReadXml("controlTypes.xml");
                            // When the mapped C# type is not "string", the control value is
                            // wrapped as "<type>.Parse(... .ToString())". For example, if the
                            // mapping gives "int" for column Age, the output is int.Parse(<item
                            // 4>Age.<item 5>.ToString()). Text values are assigned directly.
                            if (NetronCodeFactoryMain.funSqlTypeToCSharpType(storedProcedureParameters[j, 1]) != "string")
                            {
                                strBuilderInsertFunction.Append(NetronCodeFactoryMain.funSqlTypeToCSharpType(storedProcedureParameters[j, 1]));
                                strBuilderInsertFunction.Append(".Parse(");
                            }
                            // The filter picks rows whose dataType is the control category, whose
                            // platform is 'Windows' and whose isDefault is '1', and uses the first
                            // such row. If no row matches, indexing [0] throws an
                            // IndexOutOfRangeException, and generation stops with an exception
                            // instead of returning text. Item 4 of that row is written before the
                            // column name.
                            strBuilderInsertFunction.Append(ds.Tables[0].Select("dataType='" + funSqlTypeToControlType(storedProcedureParameters[j, 1]) + "' And platform='Windows' And isDefault='1'")[0][4].ToString());
                            // Spaces in the column name become underscores, as in the property
                            // name, so the control reference is a valid identifier.
                            strBuilderInsertFunction.Append(funChangeSpaceByLowLine(curColumn.Name));
                            // Item 5 of the same matching row follows the dot, completing the
                            // control member reference.
                            strBuilderInsertFunction.Append(".");
                            strBuilderInsertFunction.Append(ds.Tables[0].Select("dataType='" + funSqlTypeToControlType(storedProcedureParameters[j, 1]) + "' And platform='Windows' And isDefault='1'")[0][5].ToString());
                            if (NetronCodeFactoryMain.funSqlTypeToCSharpType(storedProcedureParameters[j, 1]) != "string")
                            {
                                strBuilderInsertFunction.Append(".ToString())");
                            }
                            strBuilderInsertFunction.Append(";");
                        }
                    }
                }
            }
            // The insert calls are emitted only after every property assignment, one per
            // dependency table and in dependency order. Each call passes the entity variable
            // declared for that same table to the proxy method named
            // memConfClassFunctionIdentifier + memConfInsertFunctionName + table name.
            for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
            {
                strBuilderInsertFunction.Append("\r\n\t");
                strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfWebServiceProxyLayerIdentifier));
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(".");
                strBuilderInsertFunction.Append(memConfClassFunctionIdentifier);
                strBuilderInsertFunction.Append(memConfInsertFunctionName);
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append("( ");
                strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                strBuilderInsertFunction.Append(");");
                strBuilderInsertFunction.Append("\r\n");
            }
            // Closes the generated private method; the click handler was already closed earlier.
            strBuilderInsertFunction.Append("}");
            return strBuilderInsertFunction.ToString();
            #endregion
        }
        /// <summary>
        /// Returns Control Type From Sql Data Type
        /// </summary>
        /// <param name="parSqlType">SqlDataType</param>
        /// <returns>Returns Control Type</returns>
        private string funSqlTypeToControlType(string parSqlType)
        {
            // Integer Types Change To Number
            if (parSqlType == "bigint" || parSqlType == "int" || parSqlType == "smallint" || parSqlType == "tinyint")
                return "number";
            // String Types Change To String
            if (parSqlType == "nvarchar" || parSqlType == "varchar" || parSqlType == "nchar" || parSqlType == "char")
                return "string";
            // DateTime Types Change To DateTime
            if (parSqlType == "datetime" || parSqlType == "smalldatetime")
                return "datetime";
            // Decimal Types Change To Decimal
            if (parSqlType == "decimal" || parSqlType == "float" || parSqlType == "real")
                return "decimal";
            // Money Types Change To Currency
            if (parSqlType == "money" || parSqlType == "smallmoney")
                return "currency";
            // Bit Type Changes To Boolean
            if (parSqlType == "bit")
                return "boolean";
            // Combo Type Stays Combo
            if (parSqlType == "combo")
                return "combo";
            // Any name not listed above falls back to "string". The comparisons are exact and
            // case-sensitive, so "INT", "text" or "uniqueidentifier" all end up here and are
            // looked up as string controls. "combo" is not a SQL type; it is passed through so
            // that callers can ask for that control category directly.
            return "string";
        } 
        #endregion


    }
}
