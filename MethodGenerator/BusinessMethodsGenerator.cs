/*
 * Builds, as C# source text, a business-layer method for one stored procedure. The text holds XML
 * doc comments, a signature taking one entity per dependency row, and a body that creates a
 * data-layer object per row plus one DAL.DAL. That body then passes the entities and that DAL to
 * each data-layer method of the same name. The class keeps no state of its own: it reads the
 * inherited storedProcedureDependencies and memStoredProcedure fields and uses static
 * CodeFactoryMain helpers for names. The argument list it emits matches the parameter list
 * DataMethodsGenerator writes: the entities in row order, then the DAL.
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
    /// Declares no fields; everything it reads lives on CodeFactoryMain.
    /// </summary>
    public class BusinessMethodsGenerator : CodeFactoryMain
    {
        public BusinessMethodsGenerator()
        {

        }
        /// <summary>
        /// Returns the whole generated method as one string with \r\n line breaks and tab indents.
        /// Whether the procedure text contains "select" decides two things: the return type,
        /// DataSet or void, and whether the last data-layer call is returned.
        /// </summary>
        public string funGenerateBusinessMethods(string parDatabaseName, string parStoredProcedureName, string parStoredProcedureOwner)
        {
            // Runs before any read of storedProcedureDependencies or memStoredProcedure below,
            // which the rest of the method is built from.
            CodeFactoryMain.funGetParameters(parDatabaseName, "", parStoredProcedureName, parStoredProcedureOwner);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("/// <summary>");
            stringBuilder.Append("\r\n");
            stringBuilder.Append("///");
            stringBuilder.Append("After Checking The Compability Of The Data Recieved From Web Service Publisher Layer Sends It Directly To The Data Layer For Execution Of ");
            stringBuilder.Append(parStoredProcedureName);
            stringBuilder.Append(" Command With The Assigned Values Of ");
            // storedProcedureDependencies is a two-dimensional array read as rows of four, so
            // Length / 4 is the row count: a 2×4 array has Length 8 and gives two passes. Column 1
            // of each row holds the table name used throughout.
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" Entity ");
            }
            stringBuilder.Append("\r\n");
            stringBuilder.Append("/// </summary>");
            // One param tag per dependency row, named from the same pieces as the matching
            // parameter in the signature below, so tag and parameter names agree.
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
            // The test is a plain substring search on the lowered procedure text, so "select"
            // anywhere counts, also inside a longer word. The same test picks the returns tag, the
            // return type and the return statement below.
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
            // Each entity parameter is typed as entity prefix plus table name and named as
            // parameter prefix plus capitalized entity prefix plus table name. Each one is
            // followed by a comma.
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
            // Drops the trailing comma left by the loop; with no dependency rows there is none.
            if (storedProcedureDependencies.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append(")");

            stringBuilder.Append("\r\n{");

            // Declares one data-layer object per dependency row, named from the instance prefix
            // and the capitalized data-layer prefix, so the calls below can rebuild the same name.
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append("\r\n\t");
                stringBuilder.Append(CodeFactoryMain.memConfDataLayerIdentifier);
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" ");
                stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfDataLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(" = ");
                stringBuilder.Append("new ");
                stringBuilder.Append(CodeFactoryMain.memConfDataLayerIdentifier);
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append("();");
            }

            // A single DAL.DAL instance is shared by every data-layer call in the generated body
            // and passed last to each.
            stringBuilder.Append("\r\n\t");
            stringBuilder.Append("DAL.DAL ");
            stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
            stringBuilder.Append("Dal = new DAL.DAL();");

            // With "select" in the text the last call returns its DataSet, so every call is
            // reachable in the generated code.
            for (int i = 0; i < storedProcedureDependencies.Length / 4; i++)
            {
                stringBuilder.Append("\r\n\t");
                // Only the last row gets "return": with three rows, i = 2 returns its DataSet
                // while the results of the calls for rows 0 and 1 are discarded.
                if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") > -1 && i == storedProcedureDependencies.Length / 4 - 1)
                {
                    stringBuilder.Append("return ");
                }
                stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfDataLayerIdentifier));
                stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                stringBuilder.Append(".");
                stringBuilder.Append(CodeFactoryMain.memConfClassFunctionIdentifier);
                stringBuilder.Append(parStoredProcedureName);
                stringBuilder.Append("(");
                // The entity arguments are always passed, as the data method declares them, and
                // each call is closed with the DAL instance.
                for (int j = 0; j < storedProcedureDependencies.Length / 4; j++)
                {
                    stringBuilder.Append("");
                    stringBuilder.Append(CodeFactoryMain.memConfFunctionParameterIdentifier);
                    stringBuilder.Append(CodeFactoryMain.funMakeFirstCharacterUpper(CodeFactoryMain.memConfEntityLayerIdentifier));
                    stringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(storedProcedureDependencies[j, 1]));
                    stringBuilder.Append(",");
                }
                stringBuilder.Append("");
                stringBuilder.Append(CodeFactoryMain.memConfClassInstanceIdentifier);
                stringBuilder.Append("Dal");
                stringBuilder.Append(");");
            }

            // Closes the generated method; the returned text has no trailing line break.
            stringBuilder.Append("\r\n}");

            return stringBuilder.ToString();
        }
    }
}
