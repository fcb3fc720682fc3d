/*
 * Builds the C# source of a business-layer class for one database table and returns it as a single
 * string. The public method first loads the table's column metadata through the inherited
 * funGetColumns. It then writes a comment banner, fixed using directives, a namespace and a class
 * deriving from BusinessBase, and appends one method per requested operation. Each private
 * generator returns one method as text, built from the configuration fields and naming helpers of
 * CodeFactoryMain, and the insert and save generators also branch on column state set by
 * funGetColumns. Every generated method forwards its work to a data-layer object together with a
 * data-access object and catches WiseException into ErrorMessage.
 */
using System;
using System.Text;
using Main;

namespace LayerGenerator
{
    /// <summary>
    /// Adds no fields of its own. Every prefix, function name and column fact used in the generated
    /// text comes from state inherited from CodeFactoryMain, so two calls with different
    /// configuration values produce different class shapes from the same code.
    /// </summary>
    public class BusinessLayerGenerator : CodeFactoryMain
    {
        /// <summary>
        /// Empty apart from the implicit base construction; nothing about the table or the
        /// requested methods is passed here, since both reach the generator only through
        /// funGenerateBusinessLayer's arguments.
        /// </summary>
        public BusinessLayerGenerator() 
        {
        } //End Constructor

        ////PUBLIC////

        ///Creates Basic Layer Method Class
        public string funGenerateBusinessLayer(string parDatabaseName,
                                                string parTableName,
                                                string parTableOwner,
                                                enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {

            // Must run before any code is appended. It fills the column state, including
            // memIdentifierColumns and memHasIsDeletedField, that every private generator below
            // reads.
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);

            // One builder collects the whole class. The private generators build their methods in
            // their own builders and return finished strings, which are appended here in the order
            // requested.
            StringBuilder GeneratedCode = new StringBuilder();

            // The banner lines all begin with slashes, so they stay comments in the generated file
            // and do not affect compilation.
            GeneratedCode.Append("/////");
            GeneratedCode.Append("\r\n");

            // Worked example: if memConfBusinessLayerIdentifier is "Bl" and the two helpers turn
            // the table name into "Customer", this line reads "////Class Name : BlCustomer",
            // matching the class declaration written further down.
            GeneratedCode.Append("////Class Name : " + memConfBusinessLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)));
            GeneratedCode.Append("\r\n");

            // The layer line joins the business-layer identifier, passed through
            // funMakeFirstCharacterUpper, with memConfProjectName. The project name appears
            // nowhere else in the output, not even in the namespace.
            GeneratedCode.Append("////Class Layer : " + funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier) + memConfProjectName);
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("/////");
            GeneratedCode.Append("\r\n");

            // The using list is fixed text and does not change with configuration or with the
            // methods requested, so it is emitted even when a listed namespace is not needed by
            // the chosen methods.
            GeneratedCode.Append("using System;");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("using System.Collections.Generic;");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("using System.Text;");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("using DataAccessLayer;");
            GeneratedCode.Append("\r\n");

            // EntityLayer and DataLayer are joined in as literal text.
            // memConfEntityLayerIdentifier and memConfDataLayerIdentifier only prefix type and
            // variable names inside method bodies and never change these namespace names.
            GeneratedCode.Append("using " + "EntityLayer" + ";");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("using " + "DataLayer" + ";");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("using System.Data;");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("using InfraStructureLayer;");
            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("\r\n");

            // The namespace is the literal BusinessLayer for every table, so all generated
            // business classes land in one namespace and their class names must differ by table
            // text alone.
            GeneratedCode.Append("namespace " + "BusinessLayer");

            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("{");

            // Indentation comes from the tab count after each CRLF: one tab for class-level
            // braces, two for members, three or more inside bodies. The private generators rely on
            // this nesting, because each string they return begins with a CRLF and two tabs.
            GeneratedCode.Append("\r\n\t");

            // The class name is built the same way as in the header comment above. Every method
            // body also builds its data-layer and entity type names the same way, so they must
            // stay in step with the data-layer generator's naming.
            GeneratedCode.Append("public class " + memConfBusinessLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ":BusinessBase");

            GeneratedCode.Append("\r\n\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t");

            // The generated constructor only chains to the parameterless base constructor. Its
            // name is built with the same expression as the class name above; if the two ever
            // differ, the output stops compiling.
            GeneratedCode.Append("public " + memConfBusinessLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "() : base()");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t");
            
            // No CRLF is appended after the region directive. Each method string begins with its
            // own CRLF and two tabs, which puts the first method on its own line.
            GeneratedCode.Append("#region  Code Factory Generated Methods");

            // Methods are emitted in the order of the array passed in. Duplicate entries produce
            // duplicate methods, so the generated class would not compile. Values not handled by
            // these branches are skipped without output, and an empty array yields a class with
            // only the constructor and an empty region.
            foreach (enmTypesCanBeGenerated l_enmTypesCanBeGenerated in parEnmTypesCanBeGenerated)
            {
                // Select-all is the only operation whose generated method takes no entity;
                // SelectById, Insert, Update and Delete all generate void methods that take one
                // entity of the table's entity type.
                if (l_enmTypesCanBeGenerated == enmTypesCanBeGenerated.Select)
                {
                    // Only the table name is passed to each generator. Everything else they need,
                    // including column state, is read from inherited fields, which is why the
                    // funGetColumns call above must come first.
                    GeneratedCode.Append(funGenerateBusinessSelectFunction(parTableName));
                }
                else if (l_enmTypesCanBeGenerated == enmTypesCanBeGenerated.SelectById)
                {
                    GeneratedCode.Append(funGenerateBusinessSelectByIdFunction(parTableName));
                }
                else if (l_enmTypesCanBeGenerated == enmTypesCanBeGenerated.Insert)
                {
                    GeneratedCode.Append(funGenerateBusinessInsertFunction(parTableName));
                }
                else if (l_enmTypesCanBeGenerated == enmTypesCanBeGenerated.Update)
                {
                    GeneratedCode.Append(funGenerateBusinessUpdateFunction(parTableName));
                }
                else if (l_enmTypesCanBeGenerated == enmTypesCanBeGenerated.Delete)
                {
                    GeneratedCode.Append(funGenerateBusinessDeleteFunction(parTableName));
                }
            }

            // This CRLF ends the last method's closing brace line. With no methods emitted,
            // #endregion lands on the line after #region.
            GeneratedCode.Append("\r\n\t\t");
            GeneratedCode.Append("#endregion");

            GeneratedCode.Append("\r\n\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n");

            GeneratedCode.Append("}");

            // The returned text ends with the namespace's closing brace and no trailing newline;
            // nothing is written to disk here.
            return GeneratedCode.ToString();

        }//End Method

        ////PRIVATE////

        ///Select Function
        private string funGenerateBusinessSelectFunction(string parTableName)
        {

            // A fresh builder per generator means these methods share no partial output and can be
            // called in any order once funGetColumns has run.
            StringBuilder GeneratedCode = new StringBuilder();

            GeneratedCode.Append("\r\n\t\t");

            // Select-all is the one generated method that returns a value. On a WiseException it
            // records the message in ErrorMessage and falls through to "return null", so callers
            // must check for null.
            GeneratedCode.Append("public DataTable " + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "()");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("try");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Worked example, assuming funMakeFirstCharacterUpper raises only the first letter:
            // with memConfDataLayerIdentifier "dl", memConfClassInstanceIdentifier "obj" and table
            // text "Customer", this emits "dlCustomer objDlCustomer = new dlCustomer();". The same
            // variable name is repeated in the call line below, so both expressions must stay
            // identical.
            GeneratedCode.Append(memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " = " + "new " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The data-access type and variable are named from memDataAccessLayerName alone, with
            // no table part. Every data-layer call generated in this file passes this object as
            // its last argument, so each generated method works through its own instance.
            GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The data-layer method called here has the same name as the generated business
            // method, built from memConfClassFunctionIdentifier, memConfSelectFunctionName and the
            // table text, so the two layers must be generated from the same configuration.
            GeneratedCode.Append("return " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            // Only WiseException is caught in the generated methods. Any other exception type
            // passes out to the caller.
            GeneratedCode.Append("catch (WiseException ex)");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // ErrorMessage is expected as a member of the generated class's base; the generated
            // code only assigns it and keeps going to the final return.
            GeneratedCode.Append("this.ErrorMessage = ex.Message;");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            // Reached only after the catch has run, because a successful try already returns the
            // data layer's table.
            GeneratedCode.Append("return null;");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("}");

            return GeneratedCode.ToString();

        }//End Method

        ///Select By Id Function
        private string funGenerateBusinessSelectByIdFunction(string parTableName)
        {

            StringBuilder GeneratedCode = new StringBuilder();

            GeneratedCode.Append("\r\n\t\t");

            // Fetch-by-key returns void: the data layer is handed the entity and is expected to
            // fill it in place. The identifier header suffix distinguishes this name from the
            // select-all method.
            GeneratedCode.Append("public void " + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "(" +  memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ")");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("try");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // In this method both objects are created inside the try, so a WiseException from
            // either constructor is caught. The delete, update and insert generators place the
            // data-access construction before the try instead.
            GeneratedCode.Append(memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " = " + "new " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The called data-layer method carries the same memIdentifierHeader suffix as the
            // generated signature, so the business and data-layer methods share one name.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("catch (WiseException ex)");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Nothing follows the catch, so a caught failure is reported only through
            // ErrorMessage; the caller receives no return value to test.
            GeneratedCode.Append("this.ErrorMessage=ex.Message;");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("}");

            return GeneratedCode.ToString();

        }//End Method

        ///Delete Function
        private string funGenerateBusinessDeleteFunction(string parTableName)
        {

            StringBuilder GeneratedCode = new StringBuilder();

            GeneratedCode.Append("\r\n\t\t");

            // Delete takes the whole entity rather than a key value and hands that same entity to
            // the data layer's delete method, whose name also carries memIdentifierHeader.
            GeneratedCode.Append("public void " + memConfClassFunctionIdentifier + memConfDeleteFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName))+ memIdentifierHeader + "(" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ")");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // In the generated delete method, the data-access object is created before the try. A
            // failure in its constructor is therefore not caught by the WiseException handler.
            GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("try");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Only the data-layer object is constructed inside the try in this method; its
            // declaration and assignment are a single statement here, unlike the update and insert
            // generators.
            GeneratedCode.Append(memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " = " + "new " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Argument order is entity first, data-access object second, the same order used by
            // every data-layer call in this file.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfDeleteFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName  + ");");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("catch (WiseException ex)");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("this.ErrorMessage=ex.Message;");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("}");

            return GeneratedCode.ToString();

        }//End Method

        ///Update Function
        private string funGenerateBusinessUpdateFunction(string parTableName)
        {

            StringBuilder GeneratedCode = new StringBuilder();

            GeneratedCode.Append("\r\n\t\t");

            // Update follows the delete naming pattern with memConfUpdateFunctionName in place of
            // the delete name, including the memIdentifierHeader suffix.
            GeneratedCode.Append("public void " + memConfClassFunctionIdentifier + memConfUpdateFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "(" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ")");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("{");

            // This append and the next both add a CRLF with tabs, which leaves one empty line in
            // the output before the declaration; only layout is affected.
            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("\r\n\t\t\t");
            // The data-layer variable is declared as null outside the try and created inside it.
            // This means a failing data-layer constructor is caught by the WiseException handler.
            GeneratedCode.Append(memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "=null;");

            GeneratedCode.Append("\r\n\t\t\t");

            // The data-access object is created before the try, as in delete, so only the
            // data-layer construction and the update call are covered by the WiseException
            // handler.
            GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("try");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Assigns the variable declared as null above; the declaration and this assignment
            // must use the same name expression or the generated method will not compile.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " = " + "new " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The entity is passed through unchanged; the generated business method adds no checks
            // of its own before the data-layer update.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfUpdateFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("catch (WiseException ex)");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("this.ErrorMessage=ex.Message;");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("}");

            return GeneratedCode.ToString();

        }//End Method

        ///Insert Function
        private string funGenerateBusinessInsertFunction(string parTableName)
        {

            // Both branches below write a complete method with the same signature, so callers of
            // the generated class see one insert method whatever the table's columns are.
            StringBuilder GeneratedCode = new StringBuilder();

            // The shape of the generated insert depends on memHasIsDeletedField, which
            // funGetColumns sets from the current table. This method is only valid after
            // funGetColumns has run for the same table.
            if (memHasIsDeletedField == true)
            {
                GeneratedCode.Append("\r\n\t\t");

                // The insert signature has no identifier header, unlike update and delete. Callers
                // of the generated class depend on this exact name.
                GeneratedCode.Append("public void " + memConfClassFunctionIdentifier + memConfInsertFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ")");

                GeneratedCode.Append("\r\n\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t");

                // As in update, the data-layer variable starts as null outside the try and is
                // assigned inside it.
                GeneratedCode.Append(memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "=null;");

                GeneratedCode.Append("\r\n\t\t\t\t");

                // The data-access object is built before the try, so it already exists when the
                // lookup, insert or restore calls inside the try use it.
                GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

                // This CRLF and the next one together leave a blank line before the try in the
                // output.
                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("try");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t");

                // Creating the data-layer object inside the try brings its constructor under the
                // WiseException handler, as the update generator does.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " = " + "new " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "();");

                GeneratedCode.Append("\r\n\t\t\t\t");

                // The lookup uses the non-identifier header, so it matches on the row's other
                // columns rather than its key. This lets a soft-deleted row with the same values
                // be found and restored instead of inserted again.
                GeneratedCode.Append("DataTable " + memConfClassInstanceIdentifier + "DataTable" + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "=" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memNonIdentifierHeader + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

                GeneratedCode.Append("\r\n\t\t\t\t");

                // Generated insert runs a plain insert only when the non-identifier lookup returns
                // zero rows. Any other count is treated as a match and falls through to the
                // restore path below.
                GeneratedCode.Append("if ( " + memConfClassInstanceIdentifier + "DataTable" + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ".Rows.Count==0" + ")");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t\t");

                // The plain insert call uses the name without memIdentifierHeader, matching the
                // generated method's own name rather than the update and delete names.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfInsertFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("else");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t\t");

                // Soft-delete branch: a matching row already exists, so the generated code copies
                // that row's key into the entity before the restore call. Only the first
                // identifier column is used, which assumes a single-column key that is the first
                // column of the row returned by the non-identifier lookup.
                GeneratedCode.Append(memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memIdentifierColumns[0].Name + "=");

                // When the key maps to a non-string C# type, the cell is wrapped in a Convert.ToX
                // call whose name comes from the output-parameter type mapping with any "?"
                // removed. For example, an int? key is emitted as "Convert.ToInt32(", assuming
                // that mapping returns "Int32".
                if (funSqlTypeToCSharpType(memIdentifierColumns[0]) != "string")
                {
                    GeneratedCode.Append("Convert."+"To"+ funSqlTypeToCSharpTypeForOutputParameter(memIdentifierColumns[0].Datatype).Replace("?",""));                       
                    GeneratedCode.Append("(");
                }

                // Reads row 0, column 0 of the lookup result. If several rows match, only the
                // first row's first cell is used and the others are left as they are.
                GeneratedCode.Append(memConfClassInstanceIdentifier + "DataTable" + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ".Rows[0][0]");

                // The same type test closes the Convert call here. String keys get ".ToString()"
                // instead, because a DataRow cell is typed as object and cannot be assigned to a
                // string property directly.
                if (funSqlTypeToCSharpType(memIdentifierColumns[0]) != "string")
                {
                    GeneratedCode.Append(")");
                }
                else
                {
                    GeneratedCode.Append(".ToString()");
                }
                
                // The semicolon is appended after either closing form, so the statement ends
                // correctly whether the cell was wrapped in a Convert call or followed by
                // ToString.
                GeneratedCode.Append(";");

                GeneratedCode.Append("\r\n\t\t\t\t\t");

                // Only the restore call runs on this path; the entity now carries the key copied
                // from the found row and is passed to the data layer with the same data-access
                // object.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfRestoreFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + memIdentifierHeader + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t\t");

                // As in the other generators, only WiseException is handled here, and the lookup,
                // insert and restore calls all sit inside this one try.
                GeneratedCode.Append("catch (WiseException ex)");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("this.ErrorMessage = ex.Message;");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t");

                GeneratedCode.Append("}");
                
            }
            else
            {
                // Tables without a soft-delete column get a direct insert, with no lookup for an
                // existing row.
                GeneratedCode.Append("\r\n\t\t");
                // The signature text is the same expression as in the soft-delete branch, so
                // switching a table's soft-delete column on or off changes the body but never the
                // method's name or parameter.
                GeneratedCode.Append("public void " + memConfClassFunctionIdentifier + memConfInsertFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + memConfEntityLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ")");
                GeneratedCode.Append("\r\n\t\t");
                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append(memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "=null;");

                GeneratedCode.Append("\r\n\t\t\t\t");

                // The data-access object is again created before the try, matching the soft-delete
                // branch.
                GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("try");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + " = " + "new " + memConfDataLayerIdentifier + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "();");

                GeneratedCode.Append("\r\n\t\t\t\t");

                // A single direct insert call; no lookup or key copy happens on this path, so
                // memIdentifierColumns is not read at all when the table has no soft-delete field.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "." + memConfClassFunctionIdentifier + memConfInsertFunctionName + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + "(" + memConfFunctionParameterIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funMakeFirstCharacterUpper(funChangeSpaceByLowLine(parTableName)) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("catch (WiseException ex)");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t");

                GeneratedCode.Append("this.ErrorMessage=ex.Message;");

                GeneratedCode.Append("\r\n\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t");

                GeneratedCode.Append("}");
            }

            // Either branch's text is returned; the caller appends it right after the previously
            // generated method.
            return GeneratedCode.ToString();

        }//End Method
   
        ///Save Function
        private string funGenerateBusinessSaveFunction(string parTableName)
        {

            // The generated save method works on a whole DataTable rather than one entity and
            // applies every pending change in it through the data layer.
            StringBuilder GeneratedCode = new StringBuilder();

            GeneratedCode.Append("\r\n\t\t");

            // This method is not called from funGenerateBusinessLayer, so it never appears in the
            // output. Unlike the other methods, it builds names from the table name without
            // funMakeFirstCharacterUpper. The generated names would differ from the rest for
            // tables whose names start with a lowercase letter.
            GeneratedCode.Append("public void " + memConfClassFunctionIdentifier + memConfSaveFunctionName + funChangeSpaceByLowLine(parTableName) + "(" + "DataTable" + " " + memConfFunctionParameterIdentifier + "DataTable" + funChangeSpaceByLowLine(parTableName) + ")");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t");

            // Declared null before the try and assigned inside it. The catch blocks below use only
            // the data-access object, not this variable.
            GeneratedCode.Append(memConfDataLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "=null;");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The data-access object must exist before BeginTransaction is called on it. The same
            // instance is then passed to every data-layer call in the three loops and later
            // commits or rolls back.
            GeneratedCode.Append(memDataAccessLayerName + " " + memConfClassInstanceIdentifier + memDataAccessLayerName + " = " + "new " + memDataAccessLayerName + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The transaction is opened before the try, so both generated catch blocks can roll it
            // back. The commit is the last statement inside the try.
            GeneratedCode.Append(memConfClassInstanceIdentifier + memDataAccessLayerName + "." + "BeginTransaction();");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("try");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + " = " + "new " + memConfDataLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // These three new DataTable values are replaced by the GetChanges results a few
            // statements below, so what reaches the loops is whatever GetChanges returns.
            GeneratedCode.Append("DataTable " + memConfClassInstanceIdentifier + "DataTableChanged = new " + "DataTable();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("DataTable " + memConfClassInstanceIdentifier + "DataTableDeleted = new " + "DataTable();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("DataTable " + memConfClassInstanceIdentifier + "DataTableAdded= new " + "DataTable();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // GetChanges returns null when no rows are in the requested state, which is why each
            // of the three loops below is guarded by a null test.
            GeneratedCode.Append(memConfClassInstanceIdentifier + "DataTableChanged" + " = " + memConfFunctionParameterIdentifier + "DataTable" + funChangeSpaceByLowLine(parTableName) + ".GetChanges(DataRowState.Modified);");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append(memConfClassInstanceIdentifier + "DataTableDeleted" + " = " + memConfFunctionParameterIdentifier + "DataTable" + funChangeSpaceByLowLine(parTableName) + ".GetChanges(DataRowState.Deleted);");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append(memConfClassInstanceIdentifier + "DataTableAdded" + " = " + memConfFunctionParameterIdentifier + "DataTable" + funChangeSpaceByLowLine(parTableName) + ".GetChanges(DataRowState.Added);");

            GeneratedCode.Append("\r\n\t\t\t\t");


            //DataTable Changed
            GeneratedCode.Append("if (" + memConfClassInstanceIdentifier + "DataTableChanged != null)");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            // Each loop walks its change table by index, from row 0 up to Rows.Count minus one.
            GeneratedCode.Append("for (int i = 0; i < " + memConfClassInstanceIdentifier + "DataTableChanged" + ".Rows.Count; i++)");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // The entity is declared inside the loop body, so each row gets a fresh object and no
            // values carry over from the previous row.
            GeneratedCode.Append(memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + " = " + "new " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // The row-to-entity method name is memConfClassFunctionIdentifier plus
            // memConfDataRowToEntityFunctionName with no table part, called on the entity just
            // created.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfDataRowToEntityFunctionName + "(" + memConfClassInstanceIdentifier + "DataTableChanged" + ".Rows[i]" + ")" + ";");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // The generated code raises a WiseBusinessException when the check call reports a
            // duplicate for a modified row. WiseBusinessException is caught by the WiseException
            // handler only if it derives from WiseException; that handler rolls back and records
            // the message.
            GeneratedCode.Append("if ( " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfCheckFunctionName + funChangeSpaceByLowLine(parTableName) + "Exists" + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + "))");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t\t");

            // The exception carries a fixed Turkish message literal; the same text is used again
            // in the added-row path for tables without a soft-delete field.
            GeneratedCode.Append("throw new WiseBusinessException(\"Bu Kayıt Mevcut\");");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // The update call runs only when the Exists check returned false, because a true
            // result throws and leaves the loop.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfUpdateFunctionName + funChangeSpaceByLowLine(parTableName) + memIdentifierHeader + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("}");


            //DataTable Deleted
            GeneratedCode.Append("\r\n\t\t\t\t");

            // Deleted rows are processed after all modified rows have been updated, within the
            // same transaction.
            GeneratedCode.Append("if (" + memConfClassInstanceIdentifier + "DataTableDeleted" + " != null)");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("for (int i = 0; i < " + memConfClassInstanceIdentifier + "DataTableDeleted" + ".Rows.Count; i++)");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            GeneratedCode.Append(memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + " = " + "new " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // Deleted rows keep their original values, which are needed to build the entity passed
            // to the delete call.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfDataRowToEntityFunctionName + "(" + memConfClassInstanceIdentifier + "DataTableDeleted" + ".Rows[i]" + ")" + ";");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // Each deleted row's entity goes to the data layer's delete method carrying
            // memIdentifierHeader, the same name the standalone delete generator calls.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfDeleteFunctionName + funChangeSpaceByLowLine(parTableName) + memIdentifierHeader + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("}");


            // DataTable Added
            GeneratedCode.Append("\r\n\t\t\t\t");

            // Added rows come last, so by the time they are looked up or checked, the modified and
            // deleted rows of this save have already been sent to the data layer.
            GeneratedCode.Append("if (" + memConfClassInstanceIdentifier + "DataTableAdded" + " != null)");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("for (int i = 0; i < " + memConfClassInstanceIdentifier + "DataTableAdded" + ".Rows.Count; i++)");

            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            GeneratedCode.Append(memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + " = " + "new " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");

            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // Converts the added row to an entity the same way as the other two loops before the
            // soft-delete decision below.
            GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfDataRowToEntityFunctionName + "(" + memConfClassInstanceIdentifier + "DataTableAdded" + ".Rows[i]" + ")" + ";");


            GeneratedCode.Append("\r\n\t\t\t\t\t\t");

            // Added rows follow the same soft-delete rule as the standalone insert: a match found
            // by the non-identifier lookup is restored rather than inserted.
            if (memHasIsDeletedField == true)
            {
                // This extra CRLF leaves a blank line before the lookup; the branch for tables
                // without the soft-delete field writes its if statement straight after the CRLF
                // from above.
                GeneratedCode.Append("\r\n\t\t\t\t\t\t");
                // The lookup result is declared inside the loop body, so each added row gets its
                // own table. Its name uses the table text without funMakeFirstCharacterUpper,
                // unlike the standalone insert's variable.
                GeneratedCode.Append("DataTable " + memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(parTableName) + "=" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funChangeSpaceByLowLine(parTableName) + memNonIdentifierHeader + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");
                
                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                // Same rule as the standalone insert: zero rows means insert, any other count
                // means restore.
                GeneratedCode.Append("if ( " + memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(parTableName) + ".Rows.Count==0" + ")");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t\t");

                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfInsertFunctionName + funChangeSpaceByLowLine(parTableName) + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("else");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t\t");

                // Like the standalone insert, this reads index 0 of memIdentifierColumns while
                // generating, so that entry must exist whenever the soft-delete field is present.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memIdentifierColumns[0].Name + "=");

                if (funSqlTypeToCSharpType(memIdentifierColumns[0]) != "string")
                {
                    // Unlike the standalone insert, this path parses the key from the cell's
                    // string form with the type's Parse method. For example, an int? key becomes
                    // "int.Parse(...ToString())".
                    GeneratedCode.Append((funSqlTypeToCSharpType(memIdentifierColumns[0]).Replace("?","")));
                    GeneratedCode.Append(".Parse(");
                }

                // Worked example: for a key whose mapped type is string, neither Parse wrapper is
                // written, so the output is the variable name followed by
                // ".Rows[0][0].ToString();".
                GeneratedCode.Append(memConfClassInstanceIdentifier  + "DataTable" + funChangeSpaceByLowLine(parTableName) + ".Rows[0][0].ToString()");

                if (funSqlTypeToCSharpType(memIdentifierColumns[0]) != "string")
                {
                    GeneratedCode.Append(")");
                }

                GeneratedCode.Append(";");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t\t");

                // Only restore runs for a matched added row; it receives the entity with the key
                // copied above.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfRestoreFunctionName + funChangeSpaceByLowLine(parTableName) + memIdentifierHeader + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("}");
            }
            else
            {
                // For tables without the soft-delete field, an added row the Exists check reports
                // as present aborts the whole save through the throw. Whichever catch block
                // matches calls RollbackTransaction before anything else.
                GeneratedCode.Append("if ( " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfCheckFunctionName + funChangeSpaceByLowLine(parTableName) + "Exists" + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + "))");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("{");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t\t");

                GeneratedCode.Append("throw new WiseBusinessException(\"Bu Kayıt Mevcut\");");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                GeneratedCode.Append("}");

                GeneratedCode.Append("\r\n\t\t\t\t\t\t");

                // Reached only when the Exists check returned false; the row is inserted with the
                // same data-access object as all other calls.
                GeneratedCode.Append(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfDataLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + "." + memConfClassFunctionIdentifier + memConfInsertFunctionName + funChangeSpaceByLowLine(parTableName) + "(" + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfEntityLayerIdentifier) + funChangeSpaceByLowLine(parTableName) + ", " + memConfClassInstanceIdentifier + memDataAccessLayerName + ");");                
            }
            
            // These two closing braces end the added-row for loop and its null check, so they are
            // written in both soft-delete cases.
            GeneratedCode.Append("\r\n\t\t\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("}");



            GeneratedCode.Append("\r\n\t\t\t\t");

            // The commit is reached only when all three loops finish without any exception.
            GeneratedCode.Append(memConfClassInstanceIdentifier + memDataAccessLayerName + "." + "CommitTransaction();");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            // Catches WiseException, including any exception type derived from it, before the
            // general Exception handler below.
            GeneratedCode.Append("catch (WiseException ex)");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Rollback must come before ErrorMessage is set, so a failed save leaves no partial
            // changes to the table.
            GeneratedCode.Append(memConfClassInstanceIdentifier + memDataAccessLayerName + "." + "RollbackTransaction();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            GeneratedCode.Append("this.ErrorMessage = ex.Message;");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t\t");

            // Any non-Wise exception also rolls back the transaction, then is rethrown wrapped in
            // WiseUnHandledException, so it is not swallowed.
            GeneratedCode.Append("catch (Exception ex)");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("{");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // The general handler also rolls back first, so a failure of any type ends the
            // transaction before control leaves the generated method.
            GeneratedCode.Append(memConfClassInstanceIdentifier + memDataAccessLayerName + "." + "RollbackTransaction();");

            GeneratedCode.Append("\r\n\t\t\t\t");

            // Unlike the WiseException handler, this one rethrows the original exception wrapped,
            // so callers see failures that are not WiseExceptions.
            GeneratedCode.Append("throw new WiseUnHandledException(ex);");

            GeneratedCode.Append("\r\n\t\t\t");

            GeneratedCode.Append("}");

            GeneratedCode.Append("\r\n\t\t");

            GeneratedCode.Append("}");


            // Returns the complete save method text, starting with a CRLF and two tabs like every
            // other generator in this class.
            return GeneratedCode.ToString();

        }//End Method


    }// End Class

} //End Namespace
