/*
 * Builds, as C# source text, a data-layer method for one stored procedure. The method loads entity
 * property values into a DAL.ParamCollection and runs the procedure through a DAL.DAL passed as
 * its last argument. After funGetParameters is called for the procedure, funGetColumns is called
 * for each dependency row's table, and the resulting proAllColumns entries are matched by name
 * against the procedure's parameter rows to decide which Add or AddOutput lines to emit.
 * Procedures whose text contains "select" return ExecuteDataSet's result. The rest call
 * ExecuteNonQuery and then copy output parameter values back onto entity properties, parsing
 * non-string types. The signature matches the calls BusinessMethodsGenerator emits.
 */
using System;
using System.Text;
using System.Data;

using SQLDMO;
using Main;

namespace MethodGenerator
{
    /// <summary>
    /// Declares no fields; all state it reads is inherited from CodeFactoryMain.
    /// </summary>
    public class DataMethodsGenerator : CodeFactoryMain
    {
        public DataMethodsGenerator()
        {
        }
        /// <summary>
        /// Returns the generated method as one string. It follows the business generator's doc and
        /// signature steps but adds a DAL.DAL parameter and a body that fills parameters from the
        /// entities.
        /// </summary>
        public string funGenerateDataMethods(string parDatabaseName, string parStoredProcedureName, string parStoredProcedureOwner)
        {
            // Called first, before the inherited dependency, parameter and procedure-text fields
            // are read below.
            CodeFactoryMain.funGetParameters(parDatabaseName, "", parStoredProcedureName, parStoredProcedureOwner);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("/// <summary>");
            stringBuilder.Append("\r\n");
            stringBuilder.Append("///");
            stringBuilder.Append("Sends The ");
            stringBuilder.Append(parStoredProcedureName);
            stringBuilder.Append(" Command For ");
            // Both loops walk storedProcedureDependencies as rows of four (Length / 4): the first
            // names the tables, the second the entities. So with two rows the summary lists two
            // tables, then two entities.
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" Table ");
            }
            stringBuilder.Append(" With The Assigned Values Of ");
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" Entity ");
            }
            stringBuilder.Append("\r\n");
            stringBuilder.Append("/// </summary>");
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append("\r\n");
                stringBuilder.Append("/// <param name=\"");
                stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append("\">");
                stringBuilder.Append("Instance Of ");
                stringBuilder.Append(CodeFactoryMain.memConfEntityLayerIdentifier);
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" Entity");
                stringBuilder.Append("</param>");
            }
            // The DAL parameter is documented after all entity parameters, matching its place last
            // in the signature.
            stringBuilder.Append("\r\n");
            stringBuilder.Append("/// <param name=\"");
            stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
            stringBuilder.Append("DAL");
            stringBuilder.Append("\">Instance Of Data Access Layer</param>");

            // A case-insensitive substring test for "select" on the procedure text. It decides the
            // returns tag, the DataSet or void type, and whether the body ends with ExecuteDataSet
            // or with ExecuteNonQuery plus output read-back.
            if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") != -1)
            {
                stringBuilder.Append("\r\n");
                stringBuilder.Append("/// <returns>Returns DataSet Of ");
                for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
                {
                    stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                    stringBuilder.Append(" Table ");
                }
                stringBuilder.Append("Rows</returns>");
            }
            stringBuilder.Append("\r\n");
            stringBuilder.Append("public ");
            if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") == -1)
            {
                stringBuilder.Append("void");
            }
            else
            {
                stringBuilder.Append("DataSet");
            }
            stringBuilder.Append(" ");
            stringBuilder.Append(CodeFactoryMain.memConfClassFunctionIdentifier);
            stringBuilder.Append(parStoredProcedureName);
            stringBuilder.Append("(");
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append("");
                stringBuilder.Append(CodeFactoryMain.memConfEntityLayerIdentifier);
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" ");
                stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(",");
            }
            // No comma is removed here: the loop's trailing comma separates the last entity from
            // the DAL parameter, and with no rows the list holds only the DAL.
            stringBuilder.Append("");
            stringBuilder.Append("DAL.DAL");
            stringBuilder.Append(" ");
            stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
            stringBuilder.Append("DAL");
            stringBuilder.Append(")");
            stringBuilder.Append("\r\n{");
            // The collection is named instance prefix plus "ParamCollection", the same name the
            // Add, Execute and GetOutputParameter lines rebuild.
            stringBuilder.Append("\r\n\t");
            stringBuilder.Append("DAL.ParamCollection ");
            stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
            stringBuilder.Append("ParamCollection = new DAL.ParamCollection();");
            // For each row, funGetColumns gets column 1 (through funChangeSpaceByLowLine) and
            // column 2, and proAllColumns is then scanned. storedProcedureParameters is read as
            // rows of five (Length / 5): column 0 is the parameter name, column 1 its SQL type and
            // column 4 the output flag.
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                funGetColumns(parDatabaseName, parStoredProcedureOwner, CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]), storedProcedureDependencies[i, 2]);
                for (int j = 0; j < storedProcedureParameters.Length / 5; j++)
                {
                    // For example, with a parameter prefix of "@", parameter "@OrderId" matches a
                    // column named "orderid". Replace strips every occurrence of the prefix, not
                    // only a leading one.
                    foreach (SQLDMO.Column Column in proAllColumns)
                    {
                        // A parameter maps to a column when its name, with the parameter prefix
                        // removed, equals the column name case-insensitively; parameters with no
                        // matching column get no Add line. If two tables share the column name,
                        // the parameter is added once, from the first table.
                        if (Column.Name.ToLowerInvariant() == storedProcedureParameters[j, 0].Replace(CodeFactoryMain.memConfSpParameterIdentifier, "").ToLowerInvariant() && stringBuilder.ToString().IndexOf("(\"" + storedProcedureParameters[j, 0] + "\",") == -1)
                        {
                            stringBuilder.Append("\r\n\t");
                            stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                            stringBuilder.Append("ParamCollection.");
                            // Only the exact string "1" in column 4 emits AddOutput; any other
                            // value emits Add. Each value is sent as the entity property's
                            // ToString().
                            stringBuilder.Append(storedProcedureParameters[j, 4] == "1" ? "AddOutput" : "Add");
                            stringBuilder.Append("(");
                            stringBuilder.Append("\"");
                            stringBuilder.Append(storedProcedureParameters[j, 0]);
                            stringBuilder.Append("\"");
                            stringBuilder.Append(",");
                            stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                            stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                            stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                            stringBuilder.Append(".");
                            stringBuilder.Append(CodeFactoryMain.memConfClassPropertyIdentifier);
                            stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(Column.Name));
                            stringBuilder.Append(".ToString());");
                        }
                    }
                }
            }
            // Non-query branch: the output assignments are emitted after the ExecuteNonQuery line,
            // so in the generated code they read the parameters once the procedure has run.
            if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") == -1)
            {
                stringBuilder.Append("\r\n\t");
                stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                stringBuilder.Append("DAL");
                stringBuilder.Append(".");
                stringBuilder.Append("ExecuteNonQuery(\"");
                stringBuilder.Append(parStoredProcedureName);
                stringBuilder.Append("\",");
                stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                stringBuilder.Append("ParamCollection);");
                stringBuilder.Append("\r\n\t");
                // Repeats the table and column scan for output parameters only. Unlike the Add
                // loop there is no duplicate check, so an output parameter whose name matches a
                // column in two tables is assigned to both entities. The assignments follow one
                // another on the line after ExecuteNonQuery.
                for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
                {
                    funGetColumns(parDatabaseName, parStoredProcedureOwner, CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]), storedProcedureDependencies[i, 2]);
                    for (int j = 0; j < storedProcedureParameters.Length / 5; j++)
                    {
                        if (storedProcedureParameters[j, 4] == "1")
                        {
                            foreach (SQLDMO.Column Column in proAllColumns)
                            {
                                if (Column.Name.ToLowerInvariant() == storedProcedureParameters[j, 0].Replace(CodeFactoryMain.memConfSpParameterIdentifier, "").ToLowerInvariant())
                                {
                                    stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                                    stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                                    stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                                    stringBuilder.Append(".");
                                    stringBuilder.Append(CodeFactoryMain.memConfClassPropertyIdentifier);
                                    stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(Column.Name));
                                    stringBuilder.Append(" = ");
                                    // If funSqlTypeToCSharpType returns, say, int, the value
                                    // becomes
                                    // int.Parse(...GetOutputParameter(name).Value.ToString()). For
                                    // "string" the ToString() text is assigned directly, and the
                                    // closing parenthesis below is added under the same test.
                                    if (NetronCodeFactoryMain.funSqlTypeToCSharpType(storedProcedureParameters[j, 1]) != "string")
                                    {
                                        stringBuilder.Append(NetronCodeFactoryMain.funSqlTypeToCSharpType(storedProcedureParameters[j, 1]));
                                        stringBuilder.Append(".Parse(");
                                    }

                                    // The collection is named from the instance prefix, as in its
                                    // declaration, and each output is read by its parameter name.
                                    stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                                    stringBuilder.Append("ParamCollection.GetOutputParameter(\"" + storedProcedureParameters[j, 0] + "\").Value.ToString()");

                                    if (NetronCodeFactoryMain.funSqlTypeToCSharpType(storedProcedureParameters[j, 1]) != "string")
                                    {
                                        stringBuilder.Append(")");
                                    }
                                    stringBuilder.Append(";");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Query branch: the body ends with a single return of ExecuteDataSet on the filled
                // collection, and no output values are read back, even where AddOutput lines were
                // emitted.
                stringBuilder.Append("\r\n\treturn ");
                stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                stringBuilder.Append("DAL");
                stringBuilder.Append(".");
                stringBuilder.Append("ExecuteDataSet(\"");
                stringBuilder.Append(parStoredProcedureName);
                stringBuilder.Append("\",");
                stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                stringBuilder.Append("ParamCollection);");
            }
            // Closes the generated method on its own line, with no trailing line break after the
            // brace.
            stringBuilder.Append("\r\n");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
