/*
 * Builds the C# text of one web method from a stored procedure's dependent tables and its body
 * text. It calls funGetParameters first, which fills storedProcedureDependencies and
 * memStoredProcedure, and then appends in a fixed order: the summary, one param tag per table, an
 * optional returns tag, the attribute, the signature, one business-layer object per table and one
 * call per table. The text "select" in the procedure decides between a void and a DataSet method.
 * The result is the method alone, without a surrounding class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Main;
using SQLDMO;

namespace MethodGenerator
{
    /// <summary>
    /// Produces a [WebMethod] that takes one entity per dependent table and hands them to the
    /// business layer; shared state comes from funGetParameters in the base class.
    /// </summary>
    public class WebServiceMethodsGenerator:CodeFactoryMain
    {
           public WebServiceMethodsGenerator()
            : base()
        {
            
        }

           #region Fuctions

           /// <summary>
           /// Generates The Web Service Methods As String
           /// </summary>
           /// <param name="parDatabaseName">DabaseName</param>
           /// <param name="parStoredProcedureName">StoredProcedureName</param>
           /// <param name="parStoredProcedureOwner">StoredProcedureOwner</param>
           /// <returns>Returns the Web Service Methods As String</returns>
           public string funGenerateWebServiceMethods(string parDatabaseName, string parStoredProcedureName, string parStoredProcedureOwner)
           {

               // getting Parameters
               funGetParameters(parDatabaseName, "", parStoredProcedureName, parStoredProcedureOwner);
               // Every loop and each select test below read the fields set by funGetParameters, so
               // that call must stay ahead of this point.
               StringBuilder strBuilderInsertFunction = new StringBuilder();
               //Including Header

               strBuilderInsertFunction.Append("/// <summary>");
               strBuilderInsertFunction.Append("\r\n");
               strBuilderInsertFunction.Append("///");
               strBuilderInsertFunction.Append("Provides");
               strBuilderInsertFunction.Append(parStoredProcedureName);
               strBuilderInsertFunction.Append(" Method For ");
               // storedProcedureDependencies has four columns per row, so Length / 4 is the table
               // count; column 1 holds the table name. For example, 2 tables give Length 8 and two
               // passes, each adding the name and " Table ".
               for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
               {
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(" Table ");
               }
               strBuilderInsertFunction.Append("To Web Service Subscribers ");
               strBuilderInsertFunction.Append("\r\n");
               strBuilderInsertFunction.Append("/// </summary>");
               //InsertFunction Parameters
               for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
               {
                   // Each tag name is built with the same parts as the matching signature
                   // parameter further down. If one of the two changes, the tag no longer names a
                   // real parameter.
                   strBuilderInsertFunction.Append("\r\n");
                   strBuilderInsertFunction.Append("/// <param name=\"");
                   strBuilderInsertFunction.Append(memConfFunctionParameterIdentifier);
                   strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append("\">");
                   strBuilderInsertFunction.Append("Instance Of ");
                   strBuilderInsertFunction.Append(memConfEntityLayerIdentifier);
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(" Entity");
                   strBuilderInsertFunction.Append("</param>");
               }

               // The return type is chosen by a plain substring search for "select" anywhere in
               // the procedure text, so a comment or a name that holds the word also gives a
               // DataSet method. The same test is repeated below and must stay in step.
               if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") != -1)
               {
                   // Only the DataSet branch gets a returns tag; a void method is written without
                   // one.
                   strBuilderInsertFunction.Append("\r\n");

                   strBuilderInsertFunction.Append("/// <returns>Returns DataSet Of ");

                   for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
                   {
                       strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                       strBuilderInsertFunction.Append(" Table ");
                   }
                   strBuilderInsertFunction.Append("Rows</returns>");
               }
               strBuilderInsertFunction.Append("\r\n");

               strBuilderInsertFunction.Append("[WebMethod]");

               strBuilderInsertFunction.Append("\r\n");
               strBuilderInsertFunction.Append("public ");
               // This repeats the test that wrote the returns tag, so the return type and its
               // documentation agree.
               if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") == -1)
               {
                   strBuilderInsertFunction.Append("void");
               }
               else
               {
                   strBuilderInsertFunction.Append("DataSet");
               }

               strBuilderInsertFunction.Append(" ");
               // The web method takes the function identifier plus the procedure name, and the
               // business calls below use the same name, so both layers share it.
               strBuilderInsertFunction.Append(memConfClassFunctionIdentifier);
               strBuilderInsertFunction.Append(parStoredProcedureName);
               strBuilderInsertFunction.Append("(");

               // Each parameter ends with a comma, and the last one is removed after the loop.
               for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
               {
                   // Appending an empty string adds nothing; the parameter text starts at the next
                   // line.
                   strBuilderInsertFunction.Append("");
                   // The parameter type is the entity identifier plus the table name. The
                   // parameter name is the function parameter identifier, the entity identifier
                   // with its first character raised, and the table name.
                   strBuilderInsertFunction.Append(memConfEntityLayerIdentifier);
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(" ");
                   strBuilderInsertFunction.Append(memConfFunctionParameterIdentifier);
                   strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(",");

               }
               // This removes the last comma; with no dependency rows none was written.
               if (storedProcedureDependencies.Length > 0)
                   strBuilderInsertFunction.Remove(strBuilderInsertFunction.Length - 1, 1);

               strBuilderInsertFunction.Append(")");
               strBuilderInsertFunction.Append("\r\n{");

               // All business objects are declared before any call is written, so every call can
               // use any of them.
               for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
               {

                   strBuilderInsertFunction.Append("\r\n\t");
                   strBuilderInsertFunction.Append(memConfBusinessLayerIdentifier);
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(" ");
                   strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                   strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(" = ");
                   strBuilderInsertFunction.Append("new ");
                   strBuilderInsertFunction.Append(memConfBusinessLayerIdentifier);
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append("();");
               }


               // Every business call gets all entities as arguments, in row order. For a select
               // procedure the last call is prefixed with return, so every call is reachable.
               for (int i = 0; i < (storedProcedureDependencies.Length / 4); i++)
               {

                   strBuilderInsertFunction.Append("\r\n\t");
                   // i equals the table count minus one only on the last row. For example, with 3
                   // tables the return is written when i is 2, and the results of the first two
                   // calls are not used. A void method gets no return.
                   if (memStoredProcedure.Text.ToLowerInvariant().IndexOf("select") > -1 && i == storedProcedureDependencies.Length / 4 - 1)
                       strBuilderInsertFunction.Append("return ");

                   strBuilderInsertFunction.Append(memConfClassInstanceIdentifier);
                   strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
                   strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[i, 1]));
                   strBuilderInsertFunction.Append(".");
                   strBuilderInsertFunction.Append(memConfClassFunctionIdentifier);
                   strBuilderInsertFunction.Append(parStoredProcedureName);
                   strBuilderInsertFunction.Append("(");

                   // Each call receives every table's entity in row order, not just its own
                   // table's entity. Each business method must therefore accept all of them in
                   // that order.
                   for (int j = 0; j < (storedProcedureDependencies.Length / 4); j++)
                   {
                       strBuilderInsertFunction.Append("");
                       strBuilderInsertFunction.Append(memConfFunctionParameterIdentifier);
                       strBuilderInsertFunction.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
                       strBuilderInsertFunction.Append(funChangeSpaceByLowLine(storedProcedureDependencies[j, 1]));
                       strBuilderInsertFunction.Append(",");

                   }
                   // Same trailing-comma removal as the signature; with no rows it would remove
                   // the "(" just written.
                   strBuilderInsertFunction.Remove(strBuilderInsertFunction.Length - 1, 1);

                   strBuilderInsertFunction.Append(");");
               }
               // The closing brace ends the method body. The caller gets only this method's text
               // and must place it inside a class.
               strBuilderInsertFunction.Append("\r\n}");
               return strBuilderInsertFunction.ToString();

               #endregion
           }

    }
}
