/*
 * Generates the text of one C# proxy class for a single database table, whose methods forward
 * calls to a web service class. funGenerateWebServiceProxyLayer writes the file header, the using
 * lines, the namespace, the class and an empty constructor. It then appends one method fragment
 * for each requested operation by calling the private generators, and finally closes the class and
 * namespace. Each generator rebuilds its identifiers from the same inherited configuration fields
 * rather than sharing them, so a name in a signature must be spelled from the same parts as where
 * a body uses it. Every fragment starts with its own line break and two tabs, so fragments can be
 * concatenated in any order.
 */
using System;
using System.Text;
using System.Data;

namespace LayerGenerator
{
    /// <summary>
    /// Every name in the output comes from fields of Main.CodeFactoryMain, so changing one of those
    /// settings changes the matching identifier in every generated method at once.
    /// </summary>
    public class WebServiceProxyLayerGenerator: Main.CodeFactoryMain
    {
        /// <summary>
        /// Sets up nothing of its own. Settings are read from the base class each time a generator
        /// runs, not captured when the object is built.
        /// </summary>
        public WebServiceProxyLayerGenerator() { }

        /// <summary>
        /// Returns the complete text of one proxy source file for parTableName. The enum array
        /// decides which methods appear and in what order. An empty array gives a class with only
        /// the constructor. A null array throws a NullReferenceException at the foreach loop before
        /// anything is returned.
        /// </summary>
        public string funGenerateWebServiceProxyLayer(string parDatabaseName , string parTableName, string parTableOwner , enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            // Called before any text is built, with an empty string as its second argument. Any
            // value it returns is not kept, and the text generated in this class does not read
            // column data directly.
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            StringBuilder theStrBuilder = new StringBuilder();

            // Explicit \r\n gives Windows line endings on every platform, unlike AppendLine, which
            // follows Environment.NewLine. The header lines start with slashes, so they stay
            // comments in the generated file.
            theStrBuilder.Append("/////");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("////Class Name : ");
            // The class name in the header is the same two parts as the class declaration further
            // down: the proxy layer identifier, then the funChangeSpaceByLowLine form of the table
            // name.
            theStrBuilder.Append(memConfWebServiceProxyLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("////Class Layer : ");

            // The namespace written below is built from the same parts as this header line, so
            // the header always names the real namespace.
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceProxyLayerIdentifier));
            theStrBuilder.Append(memConfProjectName);
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("/////");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("using System;");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("using System.Collections.Generic;");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("using System.Text;");
            theStrBuilder.Append("\r\n");
            // The entity namespace is built the same way as the proxy namespace: the capitalised
            // entity identifier followed by the project name. Entity types in the generated
            // signatures are written without a namespace, so they rely on this using line to
            // resolve.
            theStrBuilder.Append("using ");
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(memConfProjectName);
            theStrBuilder.Append(";");
            theStrBuilder.Append("\r\n");
            // System.Data brings in DataSet, which the Select fragment returns and the Save
            // fragment takes as its parameter.
            theStrBuilder.Append("using System.Data;");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("namespace ");
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceProxyLayerIdentifier));
            theStrBuilder.Append(memConfProjectName);
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("{");
            // Indentation is by tabs: one for class-level lines, two for members and three for
            // statements inside method bodies. Each \r\n is followed by the tab count of the next
            // line's level.
            theStrBuilder.Append("\r\n\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t");
            theStrBuilder.Append("/// Enable Client Applications To Work Integrated With Web Service Publisher Layer");
            theStrBuilder.Append("\r\n\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t");
            theStrBuilder.Append("public class ");
            // The class name must equal the constructor name written below. Both concatenate
            // the same identifier and the cleaned table name.
            theStrBuilder.Append(memConfWebServiceProxyLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("\r\n\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            // Doc comment text uses the raw parTableName, while identifiers use the
            // funChangeSpaceByLowLine result. Keep that split when editing, because only the
            // identifiers have to be valid C# names.
            theStrBuilder.Append("///Initializes a new instance of the");
            theStrBuilder.Append(memConfWebServiceProxyLayerIdentifier);
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Class ");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("public ");
            theStrBuilder.Append(memConfWebServiceProxyLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("()");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t");
            // The constructor's closing brace has no line break after it. Each appended fragment
            // begins with \r\n\t\t, which puts the next member on its own line.
            theStrBuilder.Append("}");
            // Fragments appear in array order, not enum order. Each occurrence is handled, so
            // {Select, Select} gives two identical Select methods. A value matched by none of
            // these tests adds nothing.
            foreach (enmTypesCanBeGenerated type in parEnmTypesCanBeGenerated)
            {
                // Select and SelectById both build on memConfSelectFunctionName. The
                // memIdentifierHeader suffix in the SelectById fragment is what keeps the two
                // generated method names different.
                if (type == enmTypesCanBeGenerated.Select) 
                    theStrBuilder.Append(funGenerateWebServiceProxySelectFunction(parTableName));
                if (type == enmTypesCanBeGenerated.SelectById) 
                    theStrBuilder.Append(funGenerateWebServiceProxySelectByIdFunction(parTableName));
                if (type == enmTypesCanBeGenerated.Insert) 
                    theStrBuilder.Append(funGenerateWebServiceProxyInsertFunction(parTableName));
                if (type == enmTypesCanBeGenerated.Update) 
                    theStrBuilder.Append(funGenerateWebServiceProxyUpdateFunction(parTableName));
                if (type == enmTypesCanBeGenerated.Delete) 
                    theStrBuilder.Append(funGenerateWebServiceProxyDeleteFunction(parTableName));
            }
            // Save is added once, after all other fragments, and only when Insert, Update and
            // Delete each appear at least once; Select is not required. For {Select, Insert,
            // Update, Delete} the class gets four methods and then Save. For {Insert, Update} it
            // gets two methods and no Save. Array.IndexOf returns -1 for a missing value, hence
            // the greater-than-minus-one tests.
            if (Array.IndexOf(parEnmTypesCanBeGenerated, enmTypesCanBeGenerated.Insert) > -1
                && Array.IndexOf(parEnmTypesCanBeGenerated, enmTypesCanBeGenerated.Update) > -1
                 && Array.IndexOf(parEnmTypesCanBeGenerated, enmTypesCanBeGenerated.Delete) > -1)
                theStrBuilder.Append(funGenerateWebServiceProxySaveFunction(parTableName));
            
            // Closes the class at one tab and the namespace at column zero. No line break follows
            // the final brace.
            theStrBuilder.Append("\r\n\t");
            theStrBuilder.Append("}");
            theStrBuilder.Append("\r\n");
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }

        /// <summary>
        /// Emits a parameterless method that returns DataSet, creates a new proxy instance and
        /// returns the result of the web service method with the same name. The name is
        /// memConfClassFunctionIdentifier, memConfSelectFunctionName and the cleaned table name,
        /// with no memIdentifierHeader suffix. The forwarded call is spelled from the same three
        /// parts, so the proxy and the service must share that name.
        /// </summary>
        string funGenerateWebServiceProxySelectFunction(string parTableName)
        {
            StringBuilder theStrBuilder = new StringBuilder();

            // The leading \r\n\t\t ends the previous member's line and indents this member by two
            // tabs.
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// Calls Web Service Publisher's Select Method For ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Via Proxy");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <returns>Returns DataSet Of ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Rows</returns>");
            theStrBuilder.Append("\r\n\t\t");
            // Select is the only fragment whose generated method returns a value. All the others
            // emit void methods.
            theStrBuilder.Append("public DataSet ");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfSelectFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("()");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t\t");
            // The proxy type is a dotted name. Before the dot are memConfWebServiceProxyIdentifier
            // and the capitalised web service identifier and project name. After the dot are the
            // uncapitalised web service identifier and project name. The same expression is
            // repeated after new, so both copies must change together.
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append(" ");
            // The local variable is memConfClassInstanceIdentifier followed by the same
            // capitalised pair. The return statement below reuses that spelling, so the
            // declaration and the use must match.
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(" = ");
            // The generated method creates a new proxy object on every call. Nothing is cached
            // between calls.
            theStrBuilder.Append("new ");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append("();");
            theStrBuilder.Append("\r\n\t\t\t");
            // The web service result is passed back to the caller unchanged.
            theStrBuilder.Append("return ");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfSelectFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("(");
            theStrBuilder.Append(");");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }
        /// <summary>
        /// Emits a void method that takes one entity instance and forwards it to the web service
        /// method with the same name. Unlike the Select fragment, the name ends with
        /// memIdentifierHeader.
        /// </summary>
        string funGenerateWebServiceProxySelectByIdFunction(string parTableName)
        {
            StringBuilder theStrBuilder = new StringBuilder();

            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// Calls Web Service Publisher's Select Method For ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Via Proxy");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <param name=\"");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append("\">Instance Of ");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Entity</param>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("public void ");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfSelectFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            // memIdentifierHeader is appended directly after the table name with no separator. The
            // call line below appends it in the same position, so both name the same service
            // method.
            theStrBuilder.Append(memIdentifierHeader);
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            // The parameter type is the entity layer identifier followed by the cleaned table
            // name. The parameter name is the parameter identifier, the capitalised entity
            // identifier and the cleaned table name. The call below passes that name, so
            // both must change together.
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(")");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t\t");
            // This is the same proxy declaration as in the Select fragment. The type and variable
            // name are rebuilt here from the fields rather than shared, so any change to proxy
            // naming must be made in every generator.
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(" = ");
            theStrBuilder.Append("new ");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append("();");
            theStrBuilder.Append("\r\n\t\t\t");
            // The call is written as a statement, so the generated method does not use any value
            // the web service method returns.
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfSelectFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(memIdentifierHeader);
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(");");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }
        /// <summary>
        /// Same shape as the SelectById fragment, but with memConfDeleteFunctionName: a void method
        /// with the memIdentifierHeader suffix that takes one entity and passes it to the service
        /// method of the same name.
        /// </summary>
        string funGenerateWebServiceProxyDeleteFunction(string parTableName)
        {
            StringBuilder theStrBuilder = new StringBuilder();

            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// Calls Web Service Publisher's Delete Method For ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Via Proxy");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <param name=\"");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append("\">Instance Of ");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Entity</param>");
            theStrBuilder.Append("\r\n\t\t");
            // The signature is made of the function identifier, the delete name, the cleaned table
            // name and memIdentifierHeader, followed by one parameter whose type is the entity
            // identifier plus the cleaned table name.
            theStrBuilder.Append("public void ");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfDeleteFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(memIdentifierHeader);
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(")");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t\t");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(" = ");
            theStrBuilder.Append("new ");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append("();");
            theStrBuilder.Append("\r\n\t\t\t");
            // The forwarded call must use the same name parts as the signature above, including
            // memIdentifierHeader, or it names a different service method.
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfDeleteFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(memIdentifierHeader);
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(");");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }
        /// <summary>
        /// Same structure as the Delete fragment. Only memConfUpdateFunctionName and the summary
        /// wording differ, so changes to one usually belong in the other too.
        /// </summary>
        string funGenerateWebServiceProxyUpdateFunction(string parTableName)
        {
            StringBuilder theStrBuilder = new StringBuilder();

            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// Calls Web Service Publisher's Update Method For ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Via Proxy");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <param name=\"");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append("\">Instance Of ");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Entity</param>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("public void ");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfUpdateFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            // Update carries the memIdentifierHeader suffix, like Delete and SelectById. Insert,
            // Select and Save do not.
            theStrBuilder.Append(memIdentifierHeader);
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(")");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t\t");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(" = ");
            theStrBuilder.Append("new ");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append("();");
            theStrBuilder.Append("\r\n\t\t\t");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfUpdateFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(memIdentifierHeader);
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(");");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }
        /// <summary>
        /// Emits a void method that forwards one entity to the service's insert method. Its name
        /// has no memIdentifierHeader suffix, unlike Update and Delete, so the service's insert
        /// method has to be named without it as well.
        /// </summary>
        string funGenerateWebServiceProxyInsertFunction(string parTableName)
        {
            StringBuilder theStrBuilder = new StringBuilder();

            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// Calls Web Service Publisher's Insert Method For ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Via Proxy");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <param name=\"");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append("\">Instance Of ");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Entity</param>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("public void ");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            // The method name is only the function identifier, the insert name and the cleaned
            // table name.
            theStrBuilder.Append(memConfInsertFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfEntityLayerIdentifier);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(")");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t\t");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(" = ");
            theStrBuilder.Append("new ");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append("();");
            theStrBuilder.Append("\r\n\t\t\t");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            theStrBuilder.Append(memConfInsertFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            // The call repeats the signature's name parts and passes the entity parameter under
            // the same name.
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(");");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }
        /// <summary>
        /// Emits a void method that takes a DataSet instead of an entity and forwards it to the
        /// service's save method. funGenerateWebServiceProxyLayer calls this only when Insert,
        /// Update and Delete were all requested, and places the result after every other method.
        /// </summary>
        string funGenerateWebServiceProxySaveFunction(string parTableName)
        {
            StringBuilder theStrBuilder = new StringBuilder();

            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// Calls Web Service Publisher's Save Method For ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Via Proxy");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// </summary>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("/// <param name=\"");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append("DataSet");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append("\">Dataset Of ");
            theStrBuilder.Append(parTableName);
            theStrBuilder.Append(" Table Rows</param>");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("public void ");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            // The save method name has no memIdentifierHeader suffix. The call below must use
            // the same parts.
            theStrBuilder.Append(memConfSaveFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("(");
            // The parameter type is DataSet, which resolves through the System.Data using line
            // written in the file header.
            theStrBuilder.Append("DataSet");
            theStrBuilder.Append(" ");
            // The parameter name is the parameter identifier, then "Dataset", then the cleaned
            // table name. The forwarded argument below spells the same three parts.
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append("Dataset");
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(")");
            theStrBuilder.Append("\r\n\t\t");
            theStrBuilder.Append("{");
            theStrBuilder.Append("\r\n\t\t\t");
            // The proxy declaration is built from the same fields as in every other fragment, so
            // all methods of one generated class use the same proxy type.
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append(" ");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(" = ");
            theStrBuilder.Append("new ");
            theStrBuilder.Append(memConfWebServiceProxyIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfWebServiceLayerIdentifier + memConfProjectName);
            theStrBuilder.Append("();");
            theStrBuilder.Append("\r\n\t\t\t");
            theStrBuilder.Append(memConfClassInstanceIdentifier);
            theStrBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier) + funMakeFirstCharacterUpper(memConfProjectName));
            theStrBuilder.Append(".");
            theStrBuilder.Append(memConfClassFunctionIdentifier);
            // The name parts match the signature: function identifier, save name and cleaned table
            // name, with no suffix.
            theStrBuilder.Append(memConfSaveFunctionName);
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append("(");
            theStrBuilder.Append("");
            theStrBuilder.Append(memConfFunctionParameterIdentifier);
            theStrBuilder.Append("Dataset");
            theStrBuilder.Append(funChangeSpaceByLowLine(parTableName));
            theStrBuilder.Append(");");
            theStrBuilder.Append("\r\n\t\t");
            // The fragment ends at the method's closing brace without a line break. The next
            // fragment, or the class closer, supplies it.
            theStrBuilder.Append("}");
            return theStrBuilder.ToString();
        }
    }
}
