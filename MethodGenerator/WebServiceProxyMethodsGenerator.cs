/*
 * Builds the C# source text of one client proxy method for a stored procedure and returns it as a
 * string. funGetParameters runs first and fills storedProcedureDependencies and
 * memStoredProcedure, which every later step reads. The generated text has an XML doc comment, a
 * signature with one entity parameter per dependency row, a statement that creates the proxy
 * instance, and a call to the proxy method of the same name. Whether the procedure text contains
 * "select" decides three things together: the returns tag, the void or DataSet return type, and
 * the leading "return " keyword.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;

using SQLDMO;
using Main;

namespace MethodGenerator
{
    /// <summary>
    /// Emits the client-side proxy method that forwards one stored-procedure call to the
    /// web-service layer with the same entity parameters.
    /// </summary>
    public class WebServiceProxyMethodsGenerator : CodeFactoryMain
    {
        public WebServiceProxyMethodsGenerator()
        {
        }
        /// <summary>
        /// Same signature rules as the business generator: a DataSet return only when the procedure
        /// text contains "select", one entity parameter per dependency row.
        /// </summary>
        public string funGenerateWebServiceProxyMethods(string parDatabaseName, string parStoredProcedureName, string parStoredProcedureOwner)
        {
            // Loads the procedure and its dependency rows into the shared state read below; must
            // precede all other steps.
            CodeFactoryMain.funGetParameters(parDatabaseName, "", parStoredProcedureName, parStoredProcedureOwner);
            // Collects the whole generated method; generated lines are separated by "\r\n", with a
            // tab for body indentation.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("/// <summary>");
            stringBuilder.Append("\r\n");
            stringBuilder.Append("///");
            // No space follows "///", so the summary line reads "///Calls Web Service Publisher's
            // ...".
            stringBuilder.Append("Calls Web Service Publisher's ");
            stringBuilder.Append(parStoredProcedureName);
            stringBuilder.Append(" Method For ");
            // Length / 4 is the number of dependency rows, assuming four columns per row; column 1
            // holds the table name. Spaces in the name become underscores, so tables "Order Items"
            // and "Customers" give "Order_Items Table Customers Table Via Proxy".
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" Table ");
            }
            stringBuilder.Append("Via Proxy");
            stringBuilder.Append("\r\n");
            stringBuilder.Append("/// </summary>");
            // Each param name is the parameter prefix, then the entity prefix with its first
            // character upper-cased, then the table name; this must match the signature names
            // built in the loop below.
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
            // Lower-casing makes the test case-insensitive, and IndexOf matches "select" anywhere
            // in the procedure text.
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
            // This test must give the same answer as the returns tag above and the "return " check
            // below, so the doc comment, return type and body stay consistent.
            if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") == -1)
            {
                stringBuilder.Append("void");
            }
            else
            {
                stringBuilder.Append("DataSet");
            }
            stringBuilder.Append(" ");
            // The function prefix plus the procedure name forms the method name, and the proxy
            // call further down uses the same name.
            stringBuilder.Append(CodeFactoryMain.memConfClassFunctionIdentifier);
            stringBuilder.Append(parStoredProcedureName);
            stringBuilder.Append("(");
            // Each parameter is typed as the entity prefix, unchanged, plus the table name, and is
            // followed by a comma that is removed after the loop.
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
            // Strips the last comma of the parameter list; with zero dependency rows there is none.
            if (storedProcedureDependencies.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(")");

            // The body opens on a new line, and each statement starts with "\r\n\t".
            stringBuilder.Append("\r\n{");
            stringBuilder.Append("\r\n\t");
            // The proxy type is built as prefix + web-service identifier + project name, then "."
            // and the web-service class name; the declaration and the constructor call must use
            // identical pieces.
            stringBuilder.Append(CodeFactoryMain.memConfWebServiceProxyIdentifier);
            stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfWebServiceLayerIdentifier));
            stringBuilder.Append(CodeFactoryMain.memConfProjectName);
            stringBuilder.Append(".");
            stringBuilder.Append(CodeFactoryMain.memConfWebServiceLayerIdentifier);
            stringBuilder.Append(CodeFactoryMain.memConfProjectName);
            stringBuilder.Append(" ");
            stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
            stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfWebServiceLayerIdentifier));
            stringBuilder.Append(CodeFactoryMain.memConfProjectName);
            stringBuilder.Append(" = new ");
            stringBuilder.Append(CodeFactoryMain.memConfWebServiceProxyIdentifier);
            stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfWebServiceLayerIdentifier));
            stringBuilder.Append(CodeFactoryMain.memConfProjectName);
            stringBuilder.Append(".");
            stringBuilder.Append(CodeFactoryMain.memConfWebServiceLayerIdentifier);
            stringBuilder.Append(CodeFactoryMain.memConfProjectName);
            stringBuilder.Append("();");
            stringBuilder.Append("\r\n\t");
            // "> -1" is the same test as "!= -1" above, so only DataSet methods return the proxy
            // result.
            if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") > -1)
            {
                stringBuilder.Append("return ");
            }
            // The call goes through the instance variable declared just above, built from the same
            // three pieces: instance prefix, upper-cased web-service identifier and project name.
            stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
            stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfWebServiceLayerIdentifier));
            stringBuilder.Append(CodeFactoryMain.memConfProjectName);
            stringBuilder.Append(".");
            stringBuilder.Append(CodeFactoryMain.memConfClassFunctionIdentifier);
            stringBuilder.Append(parStoredProcedureName);
            stringBuilder.Append("(");
            // Passes every entity parameter on in declaration order, so the argument list mirrors
            // the signature built above.
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append("");
                stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(",");
            }
            // Removes the trailing comma from the argument list; with no dependency rows there is
            // none.
            if (storedProcedureDependencies.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(");");

            // The closing brace ends the text with no trailing newline; the caller joins methods
            // as it needs.
            stringBuilder.Append("\r\n}");

            return stringBuilder.ToString();
        }
    }
}
