/*
 * Generates the source text of an ASP.NET web service class for one database table and returns it
 * as a single string. funGenerateWebServiceLayer writes the file banner, the using directives and
 * the class declaration. It then walks the requested enmTypesCanBeGenerated values and appends the
 * text from one private builder per value, adding a save method only when insert, update and
 * delete were all requested. Each builder returns a self-contained method that creates an instance
 * of the table's business class and forwards its argument to a business method. That business
 * method's name is put together from the same configuration fields, so the generated service
 * resolves only against business and entity layers named the same way. The builders share no state
 * beyond those inherited fields, and funGetColumns is called before any of them.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data;
using System.Xml.Serialization;
using System.Text;
using System.Web.UI.WebControls;

namespace LayerGenerator
{
    /// <summary>
    /// Every memConf field, memIdentifierHeader, enmTypesCanBeGenerated and the helpers
    /// funGetColumns, funChangeSpaceByLowLine and funMakeFirstCharacterUpper are used here without
    /// being declared in this class, so they reach it through Main.CodeFactoryMain. Changing any of
    /// them there changes every name this generator writes.
    /// </summary>
    public class WebServiceLayerGenerator: Main.CodeFactoryMain
    /// <summary>
    /// Gets Database Name, Table Name, Table Owner, And EnmTypes As Parameters To Generate The Layer
    /// </summary>
    /// <param name="parDatabaseName">Name Of The Related DataBase To Generate The Layer</param>
    /// <param name="parTableName">Name Of The Related Table Of The DataBase To Generate The Layer</param>
    /// <param name="parTableOwner">Owner Of The Related Table Of The DataBase To Generate The Layer</param>
    /// <param name="parEnmTypesCanBeGenerated">EnmTypes To Let Specified Functions Of Layer To Generate</param>
    {
        /// <summary>
        /// The body is empty, so construction only runs the parameterless constructor of
        /// Main.CodeFactoryMain. The builders read the configuration values the instance holds at
        /// the moment funGenerateWebServiceLayer is called.
        /// </summary>
        public WebServiceLayerGenerator()
        {
        }
        /// <summary>
        /// Returns the full text of one class file for parTableName. Its methods appear in the same
        /// order as the values in parEnmTypesCanBeGenerated, followed by a save method when the
        /// check after the loop holds. An empty array yields the banner, the using directives and a
        /// class with no members. A null array makes the foreach throw a NullReferenceException, so
        /// nothing is returned.
        /// </summary>
        public string funGenerateWebServiceLayer(string parDatabaseName, string parTableName, string parTableOwner, 
            enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        /// <summary>
        /// Generates Web Service Layer For Specified Table
        /// </summary>
        /// <param name="parDatabaseName">Database Name</param>
        /// <param name="parTableName">Table Name To Generate Layer For It</param>
        /// <param name="parTableOwner">Table Owner To Generate Layer For It</param>
        /// <param name="parEnmTypesCanBeGenerated">EnmTypes Array To Determine That Which Function Of Layer Must Generate</param>
        {
            // Called first, with an empty string in the second position; its return value is
            // discarded, and nothing below reads a result from it directly.
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            // All output goes into this one builder. Each private builder returns its own string,
            // which is appended here when the loop reaches its value. Lines throughout are joined
            // with a carriage return and line feed pair.
            StringBuilder varBuilder = new StringBuilder();

            // The two five-slash lines frame a plain comment at the top of the generated file. The
            // class name inside it is built with the same two calls as the class declaration
            // further down, so the banner and the declaration agree.
            varBuilder.Append("/////");
            varBuilder.Append("\r\n");
            varBuilder.Append("////Class Name : ");
            varBuilder.Append(memConfWebServiceLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("\r\n");
            // The layer label is the web service identifier with its first character raised by
            // funMakeFirstCharacterUpper, followed directly by the project name with no separator.
            // The entity and business using directives below are built the same way from their own
            // identifiers.
            varBuilder.Append("////Class Layer : ");
            varBuilder.Append(funMakeFirstCharacterUpper(memConfWebServiceLayerIdentifier));
            varBuilder.Append(memConfProjectName);
            varBuilder.Append("\r\n");
            varBuilder.Append("/////");
            varBuilder.Append("\r\n");
            // These directives supply the framework types the generated class uses: WebService,
            // WebMethod, WebServiceBinding and WsiProfiles from System.Web.Services, and DataSet
            // from System.Data.
            varBuilder.Append("using System;");
            varBuilder.Append("\r\n");
            varBuilder.Append("using System.Collections;");
            varBuilder.Append("\r\n");
            varBuilder.Append("using System.Web;");
            varBuilder.Append("\r\n");
            varBuilder.Append("using System.Web.Services;");
            varBuilder.Append("\r\n");
            varBuilder.Append("using System.Web.Services.Protocols;");
            varBuilder.Append("\r\n");
            varBuilder.Append("using System.Data;");
            varBuilder.Append("\r\n");
            // Imports the entity layer namespace so the entity parameter types written by the
            // select-by-id, insert, update and delete builders resolve without qualification.
            varBuilder.Append("using ");
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(memConfProjectName);
            varBuilder.Append(";");
            varBuilder.Append("\r\n");
            // Imports the business layer namespace. Every generated method body names a business
            // class from it, so a business layer in a namespace of any other shape leaves those
            // types unresolved.
            varBuilder.Append("using ");
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(memConfProjectName);
            varBuilder.Append(";");
            varBuilder.Append("\r\n");
            // The second line break leaves a blank line between the using block and the class
            // documentation.
            varBuilder.Append("\r\n");
            // The generated summary quotes parTableName as passed, not through
            // funChangeSpaceByLowLine. Because it sits inside a comment, it need not form a valid
            // identifier.
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n");
            varBuilder.Append("/// Provides Service To Clients For ");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table");
            varBuilder.Append("\r\n");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n");
            // The service namespace is a fixed literal written the same for every table; no
            // configuration field feeds it.
            varBuilder.Append("[WebService(Namespace = \"http://tempuri.org/\")]");
            varBuilder.Append("\r\n");
            // Marks the binding as conforming to the WS-I Basic Profile 1.1; like the namespace
            // attribute, it does not vary with the table.
            varBuilder.Append("[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]");
            varBuilder.Append("\r\n");
            // The class name is the web service identifier joined directly to the adjusted table
            // name, matching the banner. Deriving from System.Web.Services.WebService gives the
            // generated class the ASP.NET context members such as Session and Application.
            varBuilder.Append("public class ");
            varBuilder.Append(memConfWebServiceLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" : System.Web.Services.WebService");
            varBuilder.Append("\r\n");
            varBuilder.Append("{");
            // The newline and tab after the opening brace indent the first generated method. Each
            // method builder begins with its own newline and tab, so each method starts on a line of
            // its own.
            varBuilder.Append("\r\n\t");
            // Each array element is handled once and in array order, so the generated methods
            // follow that order. A value listed twice produces the same method twice, and any
            // value other than the five tested here adds nothing inside the loop.
            foreach (enmTypesCanBeGenerated varEnmTypesCanBeGenerated in parEnmTypesCanBeGenerated)
            {
                // Select maps to a parameterless method that returns the business layer's DataSet.
                if (varEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Select)
                {
                    varBuilder.Append(funGenerateWebServiceSelectFunction(parTableName));
                }
                else if (varEnmTypesCanBeGenerated == enmTypesCanBeGenerated.SelectById)
                {
                    // SelectById, Update and Delete all put memIdentifierHeader after the adjusted
                    // table name in the generated method name.
                    varBuilder.Append(funGenerateWebServiceSelectByIdFunction(parTableName));
                }
                else if (varEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Insert)
                {
                    // Insert takes the same entity parameter as update and delete, but its name
                    // ends at the adjusted table name with no memIdentifierHeader.
                    varBuilder.Append(funGenerateWebServiceInsertFunction(parTableName));
                }
                else if (varEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Update)
                {
                    varBuilder.Append(funGenerateWebServiceUpdateFunction(parTableName));
                }
                else if (varEnmTypesCanBeGenerated == enmTypesCanBeGenerated.Delete)
                {
                    varBuilder.Append(funGenerateWebServiceDeleteFunction(parTableName));
                }
            }
            // Save is not handled in the loop. It is added only when Insert, Update and Delete all
            // appear somewhere in the array, in any order and whether or not Select is present.
            // For example, an array of Insert, Delete, Update yields those three methods and then
            // a save method, while Insert and Update alone yield no save method.
            if (Array.IndexOf(parEnmTypesCanBeGenerated,enmTypesCanBeGenerated.Insert) > -1 && Array.IndexOf(parEnmTypesCanBeGenerated,
                enmTypesCanBeGenerated.Update) > -1 && Array.IndexOf(parEnmTypesCanBeGenerated,enmTypesCanBeGenerated.Delete) > -1)
            {
                // This line break and tab come on top of the ones the save builder writes first.
                // As a result, a line holding only a tab separates the last loop method from the
                // save method.
                varBuilder.Append("\r\n\t");
                varBuilder.Append(funGenerateWebServiceSaveFunction(parTableName));
            }
            // The last method ends with an indented closing brace, so this line break puts the
            // class's own closing brace at column zero on a new line.
            varBuilder.Append("\r\n");
            varBuilder.Append("}");
            // The string ends with that brace and no trailing line break. The generated text
            // declares no namespace, so the class falls into the global namespace of whatever
            // project compiles it.
            return varBuilder.ToString();
        }
        /// <summary>
        /// Builds a parameterless web method that returns the DataSet from the business class's
        /// select method, whose name has the same shape. Like every other builder, the text begins
        /// with a newline and tab, so it starts on its own line wherever Select comes in the array.
        /// </summary>
        private string funGenerateWebServiceSelectFunction(string parTableName)
        /// <summary>
        /// Generates Select Method For Specified Table For Web Service
        /// </summary>
        /// <param name="parTableName">Related Table To Generate For It</param>
        /// <returns>Returns String For Select Method</returns>
        {
            StringBuilder varBuilder = new StringBuilder();
            // From here on the doc comment, attribute, signature and braces sit at one tab, and
            // the two body lines use two tabs.
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// Passes The Data Of ");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table That Is Recived From Data Layer To Web Service Publisher Layer");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <returns>Returns DataSet Of ");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table Rows</returns>");
            varBuilder.Append("\r\n\t");
            // The WebMethod attribute is what lets ASP.NET expose this public method to service
            // callers; a public method without it is not exposed.
            varBuilder.Append("[WebMethod]");
            varBuilder.Append("\r\n\t");
            // The method name is the class function identifier, then the configured select name,
            // then the adjusted table name, with nothing between them. The business call below
            // repeats the same three parts.
            varBuilder.Append("public DataSet ");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfSelectFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("()");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("{");
            varBuilder.Append("\r\n\t\t");
            // The local's type is the business identifier as configured followed by the adjusted
            // table name. That must be the business class's actual name for the generated code to
            // resolve.
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            // The local's name is the instance identifier, then the business identifier with its
            // first character raised, then the adjusted table name.
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" = ");
            varBuilder.Append("new ");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("();");
            varBuilder.Append("\r\n\t\t");
            // The business method's result is returned as is, and the call passes no arguments.
            varBuilder.Append("return ");
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(".");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfSelectFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("(");
            varBuilder.Append(");");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("}");
            return varBuilder.ToString();
        }
        /// <summary>
        /// Builds a void web method that takes one entity instance and passes it to the business
        /// method of the same name. The name joins the class function identifier, the configured
        /// select name, the adjusted table name and memIdentifierHeader in that order. The
        /// parameter's type is the entity identifier plus the adjusted table name.
        /// </summary>
        private string funGenerateWebServiceSelectByIdFunction(string parTableName)
        /// <summary>
        /// Generates Select By Id Method For Specified Table For Web Service
        /// </summary>
        /// <param name="parTableName">Related Table To Generate For It</param>
        /// <returns>Returns String For Select By Id Method</returns>
        {
            StringBuilder varBuilder = new StringBuilder();
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// Provides Delete Method For");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table To Web Service Subscribers");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n\t");
            // The documented parameter name is built from the function parameter identifier
            // followed by the entity identifier with its first character raised.
            varBuilder.Append("/// <param name=\"");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(parTableName);
            varBuilder.Append("\">Instance Of ");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(parTableName);
            varBuilder.Append(" Entity</param>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("[WebMethod]");
            varBuilder.Append("\r\n\t");
            // Name parts in order: class function identifier, select name, adjusted table name,
            // memIdentifierHeader, with no separators.
            varBuilder.Append("public void ");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfSelectFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(memIdentifierHeader);
            varBuilder.Append("(");
            varBuilder.Append("");
            // The parameter's type uses the entity identifier as configured, while its name uses
            // the raised form after the parameter identifier.
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(")");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("{");
            varBuilder.Append("\r\n\t\t");
            // As in every builder, the body first creates a new business instance, so each service
            // call gets its own business object.
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" = ");
            varBuilder.Append("new ");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("();");
            varBuilder.Append("\r\n\t\t");
            // The entity parameter is forwarded to the business method named with the same four
            // parts, and nothing is returned to the caller.
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(".");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfSelectFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(memIdentifierHeader);
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(");");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("}");
            return varBuilder.ToString();
        }
        /// <summary>
        /// Same shape as the select-by-id builder, with the configured delete name in place of the
        /// select name. The swap applies both to the generated method name and to the business call
        /// it forwards to.
        /// </summary>
        private string funGenerateWebServiceDeleteFunction(string parTableName)
        /// <summary>
        /// Generates Delete Method For Specified Table For Web Service
        /// </summary>
        /// <param name="parTableName">Related Table To Generate For It</param>
        /// <returns>Returns String For Delete Method</returns>
        {
            StringBuilder varBuilder = new StringBuilder();
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// Provides Delete Method For");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table To Web Service Subscribers");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <param name=\"");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(parTableName);
            varBuilder.Append("\">Instance Of ");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(parTableName);
            varBuilder.Append(" Entity</param>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("[WebMethod]");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("public void ");
            // Name parts in order: class function identifier, delete name, adjusted table name,
            // memIdentifierHeader.
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfDeleteFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(memIdentifierHeader);
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(")");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("{");
            varBuilder.Append("\r\n\t\t");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" = ");
            varBuilder.Append("new ");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("();");
            varBuilder.Append("\r\n\t\t");
            // Hands the entity parameter to the business delete method. The business instance
            // created one line earlier is not kept after the call.
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(".");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfDeleteFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(memIdentifierHeader);
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(");");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("}");
            return varBuilder.ToString();
        }
        /// <summary>
        /// Same shape as the delete builder, using memConfUpdateFunctionName in both the generated
        /// method name and the forwarded call.
        /// </summary>
        private string funGenerateWebServiceUpdateFunction(string parTableName)
        /// <summary>
        /// Generates Update Method For Specified Table For Web Service
        /// </summary>
        /// <param name="parTableName">Related Table To Generate For It</param>
        /// <returns>Returns String For Update Method</returns>
        {
            StringBuilder varBuilder = new StringBuilder();
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// Provides Update Method For");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table To Web Service Subscribers");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <param name=\"");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(parTableName);
            varBuilder.Append("\">Instance Of ");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(parTableName);
            varBuilder.Append(" Entity</param>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("[WebMethod]");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("public void ");
            varBuilder.Append(memConfClassFunctionIdentifier);
            // The update name takes the place of the delete name; memIdentifierHeader still
            // follows the adjusted table name.
            varBuilder.Append(memConfUpdateFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(memIdentifierHeader);
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(")");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("{");
            varBuilder.Append("\r\n\t\t");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" = ");
            varBuilder.Append("new ");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("();");
            varBuilder.Append("\r\n\t\t");
            // The business update method receives the same entity parameter the service method was
            // given.
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(".");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfUpdateFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(memIdentifierHeader);
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(");");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("}");
            return varBuilder.ToString();
        }
        /// <summary>
        /// Differs from the update and delete builders only in naming. The configured insert name
        /// is followed by the adjusted table name and no memIdentifierHeader, in the generated
        /// method and in the business call alike.
        /// </summary>
        private string funGenerateWebServiceInsertFunction(string parTableName)
        /// <summary>
        /// Generates Insert Method For Specified Table For Web Service
        /// </summary>
        /// <param name="parTableName">Related Table To Generate For It</param>
        /// <returns>Returns String For Insert Method</returns>
        {
            StringBuilder varBuilder = new StringBuilder();
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// Provides Insert Method For");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table To Web Service Subscribers");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <param name=\"");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(parTableName);
            varBuilder.Append("\">Instance Of ");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(parTableName);
            varBuilder.Append(" Entity</param>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("[WebMethod]");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("public void ");
            varBuilder.Append(memConfClassFunctionIdentifier);
            // Name parts in order: class function identifier, insert name, adjusted table name.
            varBuilder.Append(memConfInsertFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfEntityLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(")");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("{");
            varBuilder.Append("\r\n\t\t");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" = ");
            varBuilder.Append("new ");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("();");
            varBuilder.Append("\r\n\t\t");
            // Forwards the entity parameter to the business insert method, whose name also lacks
            // the memIdentifierHeader suffix.
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(".");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfInsertFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfEntityLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(");");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("}");
            return varBuilder.ToString();
        }
        /// <summary>
        /// Builds a void web method that takes a whole DataSet rather than an entity and passes it
        /// to the business save method. It is reached only through the Insert, Update and Delete
        /// check in funGenerateWebServiceLayer.
        /// </summary>
        private string funGenerateWebServiceSaveFunction(string parTableName)
        /// <summary>
        /// Generates Save Method For Specified Table For Web Service
        /// </summary>
        /// <param name="parTableName">Related Table To Generate For It</param>
        /// <returns>Returns String For Save Method</returns>
        {
            StringBuilder varBuilder = new StringBuilder();
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// Provides Save Method For");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table To Web Service Subscribers");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// </summary>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("/// <param name=\"");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            // The documented parameter name puts the literal word DataSet between the parameter
            // identifier and the table name.
            varBuilder.Append("DataSet");
            varBuilder.Append(parTableName);
            varBuilder.Append("\">Dataset Of ");
            varBuilder.Append(parTableName);
            varBuilder.Append(" Table Rows</param>");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("[WebMethod]");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("public void ");
            varBuilder.Append(memConfClassFunctionIdentifier);
            // Name parts in order: class function identifier, save name, adjusted table name, with
            // no memIdentifierHeader.
            varBuilder.Append(memConfSaveFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("(");
            // The parameter type is the framework DataSet, so this method needs no entity type.
            // Its name is the parameter identifier, the word DataSet and the adjusted table name.
            varBuilder.Append("DataSet");
            varBuilder.Append(" ");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append("DataSet");
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(")");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("{");
            varBuilder.Append("\r\n\t\t");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" ");
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(" = ");
            varBuilder.Append("new ");
            varBuilder.Append(memConfBusinessLayerIdentifier);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("();");
            varBuilder.Append("\r\n\t\t");
            // The business save method is called with that DataSet parameter, and nothing is
            // returned to the caller.
            varBuilder.Append(memConfClassInstanceIdentifier);
            varBuilder.Append(funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier));
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(".");
            varBuilder.Append(memConfClassFunctionIdentifier);
            varBuilder.Append(memConfSaveFunctionName);
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append("(");
            varBuilder.Append("");
            varBuilder.Append(memConfFunctionParameterIdentifier);
            varBuilder.Append("DataSet");
            varBuilder.Append(funChangeSpaceByLowLine(parTableName));
            varBuilder.Append(");");
            varBuilder.Append("\r\n\t");
            varBuilder.Append("}");
            return varBuilder.ToString();
        }
    }
}
