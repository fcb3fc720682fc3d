/*
 * Builds the text of one SQL Server script that creates stored procedures for a single table.
 * funGenerateSps calls funGetColumns before any generator runs. It then walks the requested
 * procedure kinds in order and wraps each procedure in a USE line and GO separators. After that it
 * appends restore and select-by-value procedures when memHasIsDeletedField is set, and one Exists
 * procedure when Insert or Update was requested. Every generator reads shared CodeFactoryMain
 * fields (column arrays, name prefixes, the parameter prefix and flags) and builds its text from
 * small helpers that turn a column array into parameter declarations, WHERE conditions, SET
 * assignments or insert lists.
 */
using System;
using System.Data;
using System.Text;
using Main;

namespace CodeFactoryV3
{
    /// <summary>
    /// Generates stored procedure scripts for a table.
    /// </summary>
    public class SpGenerator:CodeFactoryMain
    {
        /// <summary>
        /// Holds no state of its own. Every generator works from its table-name argument and the
        /// shared CodeFactoryMain fields.
        /// </summary>
        public SpGenerator()
        {
        }

        /// <summary>
        /// Generate Stored Procedures
        /// </summary>
        /// <param name="parDatabaseName">Database Name</param>
        /// <param name="parTableName">Table Name</param>
        /// <param name="parTableOwner">Table Owner</param>
        /// <param name="parEnmTypesCanBeGenerated">Stored Procedures Types To Generate</param>
        /// <returns>Generated Stored Procedures In String</returns>
        public string funGenerateSps(string parDatabaseName,string parTableName,
            string parTableOwner,
            CodeFactoryMain.enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            //Get Columns Info
            funGetColumns(parDatabaseName,"",parTableName,parTableOwner);


            //Generate Types Of Stored Procedures
            StringBuilder lcStringBuilder=new StringBuilder();
            // Records whether any Insert or Update entry was seen, so the Exists procedure is
            // written once after the loop rather than once per entry.
            bool llInsertOrUpdateSpGenerated=false;

            // Each array entry gives one block, in array order. A duplicate entry, such as Insert
            // listed twice, writes its procedure twice. A value that matches none of the branches
            // below still gets its USE and GO lines, with nothing between them.
            foreach(CodeFactoryMain.enmTypesCanBeGenerated l_enmTypesCanBeGenerated in parEnmTypesCanBeGenerated)
            {
                // Every block names the database again, so each block selects the target database
                // by itself and does not depend on the blocks before it.
                lcStringBuilder.Append("USE ");
                lcStringBuilder.Append(
                    CodeFactoryMain.funChangeSpaceBySquareBrackets(parDatabaseName));
                // This GO ends the USE batch. The next text, a CREATE PROC or the drop block, then
                // opens a new batch, and SQL Server requires CREATE PROCEDURE to be the first
                // statement in its batch.
                lcStringBuilder.Append("\r\nGO\r\n");

                // Only these five enum values produce text. The comparisons run in order, and the
                // first match wins.
                if(l_enmTypesCanBeGenerated==enmTypesCanBeGenerated.Select)
                    lcStringBuilder.Append(funGenerateSelectSp(parTableName));
                else if(l_enmTypesCanBeGenerated==enmTypesCanBeGenerated.SelectById)
                    lcStringBuilder.Append(funGenerateSelectByIdSp(parTableName));
                else if(l_enmTypesCanBeGenerated==enmTypesCanBeGenerated.Insert)
                {
                    // With the deleted-flag field present, the insert variant that writes the flag
                    // as 0 is used. Either way the Exists procedure is added.
                    if(CodeFactoryMain.memHasIsDeletedField==true)
                        lcStringBuilder.Append(funGenerateInsertSpExists(parTableName));
                    else
                        lcStringBuilder.Append(funGenerateInsertSp(parTableName));
                    llInsertOrUpdateSpGenerated=true;
                }
                else if(l_enmTypesCanBeGenerated==enmTypesCanBeGenerated.Update)
                {
                    lcStringBuilder.Append(funGenerateUpdateSp(parTableName));
                    // The flag is set after Update too, so the Exists procedure is emitted once
                    // whenever Insert or Update was requested, however many times they appear.
                    llInsertOrUpdateSpGenerated=true;
                }
                else if(l_enmTypesCanBeGenerated==enmTypesCanBeGenerated.Delete)
                    lcStringBuilder.Append(funGenerateDeleteSp(parTableName));

                // A procedure body runs to the end of its batch. Without this GO, the next block's
                // USE line would become part of the procedure just created.
                lcStringBuilder.Append("\r\nGO\r\n");
				
            }

            //Generate This Sp If The CodeFactory Detects Bit Field(IsDeleted)
            if(CodeFactoryMain.memHasIsDeletedField==true)
            {
                //Restore Sp
                lcStringBuilder.Append("USE ");
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parDatabaseName));
                lcStringBuilder.Append("\r\nGO\r\n");
                // Restore and select-by-value are written whenever the deleted-flag field exists,
                // even if the array asked for neither. They follow all the requested blocks.
                lcStringBuilder.Append(funGenerateRestoreSp(parTableName));
                lcStringBuilder.Append("\r\nGO\r\n");

				
                //Select By Columns Without Identity And IsDeleted
                lcStringBuilder.Append("USE ");
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parDatabaseName));
                lcStringBuilder.Append("\r\nGO\r\n");
                // The select-by-value procedure is tied to the same flag check as Restore. It is
                // never emitted for a table without the deleted-flag field.
                lcStringBuilder.Append(funGenerateSelectByNonIdentifierColumnsSp(parTableName));
                lcStringBuilder.Append("\r\nGO\r\n");
            }

            //Generate This Sp If The CodeFactory Generates Insert Or Update Sp
            if(llInsertOrUpdateSpGenerated==true)
            {
                //Exists
                lcStringBuilder.Append("USE ");
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parDatabaseName));
                lcStringBuilder.Append("\r\nGO\r\n");
                // Exists comes last, after the deleted-flag procedures. For an array of Insert and
                // Update on a flagged table, the order is Insert, Update, Restore,
                // select-by-value, Exists.
                lcStringBuilder.Append(funGenerateExistsSp(parTableName));
                lcStringBuilder.Append("\r\nGO\r\n");
            }

            // Returns all the blocks as one script, with CRLF line breaks throughout. If the array
            // is empty and there is no deleted-flag field, the result is an empty string.
            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Selecting Data Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateSelectSp(string parTableName)
        {
            // Writes a parameterless procedure that returns every row of the table. When the table
            // has the deleted-flag field, it returns only rows not marked as deleted.
            StringBuilder lcStringBuilder=new StringBuilder();
            
            //Does m_ConfSelectSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(
                    CodeFactoryMain.memConfSelectSpName+CodeFactoryMain.funChangeSpaceByLowLine(parTableName)));

            // The procedure name is memConfSelectSpName followed by the table name passed through
            // funChangeSpaceByLowLine. It must be built exactly like the name in the drop check
            // above, or the drop would look for a different procedure.
            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfSelectSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            lcStringBuilder.Append("\r\n\r\nAS\r\n");

            // The raw table name goes into the SQL comment. The FROM clause uses the bracketed
            // form from funChangeSpaceBySquareBrackets.
            lcStringBuilder.Append("/*Gets All Data In "+parTableName+" */\r\n");
            lcStringBuilder.Append("\tSELECT * FROM ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));

            // Filters on flag value 0. The delete procedure marks a row with 1, and restore puts
            // it back to 0.
            if(CodeFactoryMain.memHasIsDeletedField==true)
            {
                lcStringBuilder.Append(" WHERE ");
                lcStringBuilder.Append( CodeFactoryMain.memIsDeletedFieldName);
                lcStringBuilder.Append("=0");
            }

            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Selecting Data Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateSelectByIdSp(string parTableName)
        {
            // Writes a procedure that takes one parameter per identifier column and returns the
            // rows matching all of them.
            StringBuilder lcStringBuilder=new StringBuilder();
            
            //Does m_ConfSelectSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(
                    CodeFactoryMain.memConfSelectSpName+CodeFactoryMain.funChangeSpaceByLowLine(parTableName)+
                    CodeFactoryMain.memIdentifierHeader));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfSelectSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            // The memIdentifierHeader suffix keeps this name apart from the select-all procedure,
            // which uses the same prefix. The drop check adds the same suffix.
            lcStringBuilder.Append(CodeFactoryMain.memIdentifierHeader);
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            // Parameters are declared without output, in the order of memIdentifierColumns.
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memIdentifierColumns,false));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            lcStringBuilder.Append("/*Gets Specific Data In "+parTableName+" */\r\n");
            lcStringBuilder.Append("\tSELECT * FROM ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
            lcStringBuilder.Append(" WHERE ");

            // The conditions are joined with AND over the identifier columns only. Unlike the
            // select-all procedure, no deleted-flag condition is added, so a row marked as deleted
            // is still returned by its key.
            lcStringBuilder.Append(funGenerateSqlWhereStatement(CodeFactoryMain.memIdentifierColumns));
            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Deleting Data Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateDeleteSp(string parTableName)
        {
            // Writes a procedure that removes the row matching the identifier parameters. It does
            // a hard DELETE, or, when the deleted-flag field exists, an UPDATE that sets the flag
            // to 1.
            StringBuilder lcStringBuilder=new StringBuilder();	

            //Does m_ConfDeleteSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement( CodeFactoryMain.memConfDeleteSpName+
                    CodeFactoryMain.funChangeSpaceByLowLine(parTableName)+CodeFactoryMain.memIdentifierHeader));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfDeleteSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            lcStringBuilder.Append(CodeFactoryMain.memIdentifierHeader);
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memIdentifierColumns,false));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            // The branch is chosen by the same flag that makes funGenerateSps add the Restore
            // procedure. A soft-deleted row can therefore be brought back by Restore, and a
            // hard-deleted one cannot.
            if(CodeFactoryMain.memHasIsDeletedField==true)
            {
                lcStringBuilder.Append("/*Signs The Record Of "+parTableName+
                    " Deleted By Setting The Value Of "+CodeFactoryMain.memIsDeletedFieldName+" true */\r\n");
                lcStringBuilder.Append("\tUPDATE ");
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
                lcStringBuilder.Append(" SET ");
                lcStringBuilder.Append(CodeFactoryMain.memIsDeletedFieldName);
                lcStringBuilder.Append("=1 ");
            }
            else
            {
                lcStringBuilder.Append("/*Deletes Data From "+parTableName+" */\r\n");
                lcStringBuilder.Append("\tDELETE FROM ");
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
            }

            // Both branches share this WHERE clause, so either statement only touches rows whose
            // identifier columns equal the parameters.
            lcStringBuilder.Append(" WHERE ");
            lcStringBuilder.Append(funGenerateSqlWhereStatement(CodeFactoryMain.memIdentifierColumns));
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Updating Data Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateUpdateSp(string parTableName)
        {
            // Writes a procedure that sets every column in memNonIdentifierColumnsIsDeleted on the
            // row picked by the identifier columns.
            StringBuilder lcStringBuilder=new StringBuilder();	

            //Does m_ConfUpdateSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement( CodeFactoryMain.memConfUpdateSpName+
                    CodeFactoryMain.funChangeSpaceByLowLine(parTableName)+CodeFactoryMain.memIdentifierHeader));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfUpdateSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            lcStringBuilder.Append(CodeFactoryMain.memIdentifierHeader);
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            // Parameters list the value columns first and the identifier columns last. Callers
            // that pass arguments by position must follow this order.
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memNonIdentifierColumnsIsDeleted,false));
            // The separator is added only when value parameters exist. For value columns Name and
            // Price and key Id, the text is Name, Price, a comma and a line break, then Id. With
            // no value columns, the list begins directly with Id.
            if(CodeFactoryMain.memNonIdentifierColumnsIsDeleted.Length>0)
            {
                lcStringBuilder.Append(",");
                lcStringBuilder.Append("\r\n\t");
            }
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memIdentifierColumns,false));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            lcStringBuilder.Append("/*Updates Data In "+parTableName+" */\r\n");
            lcStringBuilder.Append("\tUPDATE ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
            lcStringBuilder.Append(" SET ");

            // Identifier columns are left out of the SET list. Their parameters are used only to
            // find the row, so the key itself is never changed.
            lcStringBuilder.Append(funGenerateSqlUpdateStatement(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
            lcStringBuilder.Append(" WHERE ");

            lcStringBuilder.Append(funGenerateSqlWhereStatement(CodeFactoryMain.memIdentifierColumns));

            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Inserting Data Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateInsertSp(string parTableName)
        {
            // Writes the insert procedure used when the table has no deleted-flag field. Value
            // columns come in as parameters, and identity columns go back out as output
            // parameters.
            StringBuilder lcStringBuilder=new StringBuilder();	

            //Does m_ConfInsertSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(CodeFactoryMain.memConfInsertSpName+
                    CodeFactoryMain.funChangeSpaceByLowLine(parTableName)));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfInsertSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            lcStringBuilder.Append(funGenerateSqlVariables(
                CodeFactoryMain.memNonIdentifierColumnsIsDeleted,false));

            // A comma is needed only when identity parameters follow the value parameters.
            if(CodeFactoryMain.memIdentityColumns.Length!=0)
                lcStringBuilder.Append(",");

            lcStringBuilder.Append("\r\n\t");

            // Declared with output, so the caller can read the value set after the INSERT below.
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memIdentityColumns,true));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            lcStringBuilder.Append("/*Inserts Data To "+parTableName+" */\r\n");
            lcStringBuilder.Append("\tINSERT INTO ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));

            // Only memNonIdentifierColumnsIsDeleted is listed, so identity columns take their
            // values from the server rather than from parameters.
            lcStringBuilder.Append("(");
            lcStringBuilder.Append(
                funGenerateColumnsForInsertStatement(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
            lcStringBuilder.Append(") VALUES(");

            // Values come from the same array as the column list above, in the same order, so each
            // parameter lines up with its column.
            lcStringBuilder.Append(
                funGenerateParametersForInsertStatement(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
            lcStringBuilder.Append(")");

            lcStringBuilder.Append("\r\n\t");
            // Only a table with an identity column gets the new key back: the identity is then
            // the first identifier column, declared above as an output parameter.
            if(CodeFactoryMain.memIdentityColumns.Length!=0)
            {
                lcStringBuilder.Append("SET ");

                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(CodeFactoryMain.memIdentifierColumns[0].Name));
                lcStringBuilder.Append(" = @@IDENTITY");
            }
            lcStringBuilder.Append("\r\n\t");

            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Inserts Sp If Table Has IsDeleted Filed
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateInsertSpExists(string parTableName)
        {
            // Writes the insert procedure used when the table has the deleted-flag field. It
            // matches funGenerateInsertSp except that it also writes the flag. Both use the same
            // procedure name and drop check, and funGenerateSps picks only one of them per table.
            StringBuilder lcStringBuilder=new StringBuilder();	

            //Does m_ConfInsertSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(CodeFactoryMain.memConfInsertSpName+
                    CodeFactoryMain.funChangeSpaceByLowLine(parTableName)));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfInsertSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            lcStringBuilder.Append(funGenerateSqlVariables(
                CodeFactoryMain.memNonIdentifierColumnsIsDeleted,false));

            if(CodeFactoryMain.memIdentityColumns.Length!=0)
                lcStringBuilder.Append(",");

            lcStringBuilder.Append("\r\n\t");

            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memIdentityColumns,true));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            lcStringBuilder.Append("/*Inserts Data To "+parTableName+" */\r\n");
            lcStringBuilder.Append("\tINSERT INTO ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));

            lcStringBuilder.Append("(");
            lcStringBuilder.Append(
                funGenerateColumnsForInsertStatement(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
            
            // The deleted-flag column is named by memIsDeletedFieldName, as in the other
            // procedures.
            lcStringBuilder.Append(","+CodeFactoryMain.memIsDeletedFieldName);
            lcStringBuilder.Append(") VALUES(");

            lcStringBuilder.Append(
                funGenerateParametersForInsertStatement(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));

            // The literal 0 pairs with the flag column appended last to the column list, so every
            // new row starts as not deleted.
            lcStringBuilder.Append(",0");

            lcStringBuilder.Append(")");

            lcStringBuilder.Append("\r\n\t");
            // Sets the output parameter from @@IDENTITY only when the table has identity columns.
            // Otherwise the body ends after the INSERT.
            if(CodeFactoryMain.memIdentityColumns.Length!=0)
            {
                lcStringBuilder.Append("SET ");

                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(CodeFactoryMain.memIdentifierColumns[0].Name));
                lcStringBuilder.Append(" = @@IDENTITY");
            }
            lcStringBuilder.Append("\r\n\t");

            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Restore Deleted Row  Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateRestoreSp(string parTableName)
        {
            // Writes a procedure that clears the deleted flag on the row matching the identifier
            // parameters, undoing the soft delete written by funGenerateDeleteSp.
            StringBuilder lcStringBuilder=new StringBuilder();	

            //Does m_ConfRestoreSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(CodeFactoryMain.memConfRestoreSpName+
                    CodeFactoryMain.funChangeSpaceByLowLine(parTableName)+
                    CodeFactoryMain.memIdentifierHeader));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfRestoreSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            lcStringBuilder.Append(CodeFactoryMain.memIdentifierHeader);
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memIdentifierColumns,false));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            lcStringBuilder.Append("/*Signs The Record Of "+parTableName+
                " Restored By Setting The Value Of "+CodeFactoryMain.memIsDeletedFieldName+" false */\r\n");
            lcStringBuilder.Append("\tUPDATE ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
            lcStringBuilder.Append(" SET ");
            lcStringBuilder.Append(CodeFactoryMain.memIsDeletedFieldName);
            // The value 0 matches the filter used by the select-all procedure, so a restored row
            // shows up there again.
            lcStringBuilder.Append("=0 ");

            lcStringBuilder.Append(" WHERE ");
            lcStringBuilder.Append(funGenerateSqlWhereStatement(CodeFactoryMain.memIdentifierColumns));
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Exists Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateExistsSp(string parTableName)
        {
            // Writes a procedure that counts rows sharing the given values. It takes one parameter
            // for every column in memAllColumns.
            StringBuilder lcStringBuilder=new StringBuilder();
            
            //Does m_ConfCheckSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(
                    CodeFactoryMain.memConfCheckSpName+CodeFactoryMain.funChangeSpaceByLowLine(parTableName)+"Exists"));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfCheckSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            // The fixed Exists suffix is added here and in the drop check above, and the two names
            // must stay identical.
            lcStringBuilder.Append("Exists");
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            // Every column becomes a plain input parameter, including identity columns, because
            // the WHERE clause compares against them.
            lcStringBuilder.Append(funGenerateSqlVariables(CodeFactoryMain.memAllColumns,false));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            // Returns a single count instead of rows. A result of 0 means no matching row was
            // found.
            lcStringBuilder.Append("\tSELECT COUNT(*) FROM ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));

            lcStringBuilder.Append(" WHERE ");

            // The identity column is compared with <> and every other column with =. For columns
            // Id (identity) and Name, with Id 5 and Name A, the procedure counts rows named A
            // other than row 5.
            lcStringBuilder.Append(funGenerateSqlWhereStatementExists(CodeFactoryMain.memAllColumns));
            return lcStringBuilder.ToString();
        }


        /// <summary>
        /// Generate Selecting Data Sp
        /// </summary>
        /// <param name="parTableName">Table Name</param>
        /// <returns>Sp In String</returns>
        string funGenerateSelectByNonIdentifierColumnsSp(string parTableName)
        {
            // Writes a procedure that returns rows whose value columns equal all the given
            // parameters. funGenerateSps emits it only for tables with the deleted-flag field.
            StringBuilder lcStringBuilder=new StringBuilder();
            
            //Does m_ConfSelectSpName Exist
            if(CodeFactoryMain.memDeleteIfExistsSp==true)
                lcStringBuilder.Append(funGenerateIfExistsDropStatement(
                    CodeFactoryMain.memConfSelectSpName+CodeFactoryMain.funChangeSpaceByLowLine(parTableName)+
                    CodeFactoryMain.memNonIdentifierHeader));

            lcStringBuilder.Append("CREATE PROC ");
            lcStringBuilder.Append(CodeFactoryMain.memConfSelectSpName);
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parTableName));
            // The memNonIdentifierHeader suffix separates this name from the other select
            // procedures, which share memConfSelectSpName.
            lcStringBuilder.Append(CodeFactoryMain.memNonIdentifierHeader);
            lcStringBuilder.Append("\r\n\t");
            lcStringBuilder.Append("(");
            lcStringBuilder.Append(
                funGenerateSqlVariables(CodeFactoryMain.memNonIdentifierColumnsIsDeleted,false));
            lcStringBuilder.Append(")");
            lcStringBuilder.Append("\r\nAS\r\n");

            lcStringBuilder.Append("/*Gets Specific Data In "+parTableName+" */\r\n");
            lcStringBuilder.Append("\tSELECT * FROM ");
            lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parTableName));
            lcStringBuilder.Append(" WHERE ");

            // The conditions cover every column in memNonIdentifierColumnsIsDeleted joined with
            // AND, so each parameter must match exactly. No deleted-flag condition is added.
            lcStringBuilder.Append(funGenerateSqlWhereStatement(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));

            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Variables Part Of Stored Procedure 
        /// </summary>
        /// <example>
        /// @id int,
        /// @name nvarchar(30),
        /// @price money
        /// </example>
        /// <param name="parColumns">Columns Of Table</param>
        /// <param name="parGenerateParametersAsOutput">If Set Generates Parameters As Output</param>
        /// <returns>Variables Part Of Stored Procedure In String</returns>
        string funGenerateSqlVariables(SQLDMO.Column[] parColumns, bool parGenerateParametersAsOutput)
        {
            // Declares one parameter per column, joined by a comma, line break and tab, with
            // nothing after the last one. An empty array gives an empty string.
            StringBuilder lcStringBuilder=new StringBuilder();

            for(int intForindex=0; intForindex<parColumns.Length;intForindex++)
            {
                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parColumns[intForindex].Name));
                lcStringBuilder.Append(" ");
                // Datatype is written as the column reports it. Any size suffix is added by the
                // checks below.
                lcStringBuilder.Append(parColumns[intForindex].Datatype);

                // Types in this list need no length, so they get none. Every other type gets its
                // Length in parentheses: an nvarchar column of length 30 becomes nvarchar(30),
                // while int stays int.
                if(parColumns[intForindex].Datatype!="int" && parColumns[intForindex].Datatype!="smallint" &&
                    parColumns[intForindex].Datatype!="tinyint" && parColumns[intForindex].Datatype!="bigint" &&
                    parColumns[intForindex].Datatype!="datetime" && parColumns[intForindex].Datatype!="smalldatetime" &&
                    parColumns[intForindex].Datatype!="money" && parColumns[intForindex].Datatype!="smallmoney" &&
                    parColumns[intForindex].Datatype!="decimal" && parColumns[intForindex].Datatype!="float" &&
                    parColumns[intForindex].Datatype!="real" && parColumns[intForindex].Datatype!="bit" &&
                    parColumns[intForindex].Datatype!="uniqueidentifier")
                {
                    lcStringBuilder.Append("(");
                    lcStringBuilder.Append(parColumns[intForindex].Length.ToString());
                    lcStringBuilder.Append(")");
                }



                // Decimal parameters get the column's own precision and scale, e.g. decimal(10,3).
                if(parColumns[intForindex].Datatype=="decimal")
                {
                    lcStringBuilder.Append("(");
                    lcStringBuilder.Append(parColumns[intForindex].NumericPrecision+","+parColumns[intForindex].NumericScale);
                    lcStringBuilder.Append(")");
                }

                // When output is requested, it is applied to every parameter in the array, not
                // just the first.
                if(parGenerateParametersAsOutput==true)
                    lcStringBuilder.Append(" output");

                // The separator is skipped only after the last column, so the caller's closing
                // parenthesis follows directly.
                if(intForindex!=parColumns.Length-1)
                    lcStringBuilder.Append(",\r\n\t");
            }
			
            return lcStringBuilder.ToString();
        }

        /// <summary>
        /// Generate Where Part Of Stored Procedure 
        /// </summary>
        /// <example>
        /// WHERE id=@id
        /// </example>
        /// <param name="parColumns">Columns Of Table</param>
        /// <returns>Where Part Of Stored Procedure In String</returns>
        string funGenerateSqlWhereStatement(SQLDMO.Column[] parColumns)
        {
            // Builds equality conditions joined with AND. The result has no leading WHERE, because
            // callers append that themselves.
            StringBuilder lcStringBuilder=new StringBuilder();

            for(int intForindex=0; intForindex<parColumns.Length; intForindex++)
            {
                // The column side is passed through funChangeSpaceBySquareBrackets. The parameter
                // side uses the same transforms as funGenerateSqlVariables, so each name matches a
                // declared parameter.
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[intForindex].Name));
                lcStringBuilder.Append("=");
                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parColumns[intForindex].Name));

                if(intForindex!=parColumns.Length-1)
                    lcStringBuilder.Append(" AND ");

            }
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Where Part Of Exists Stored Procedure 
        /// </summary>
        /// <example>
        /// WHERE id&lt;&gt;@id AND name=@name
        /// </example>
        /// <param name="parColumns">Columns Of Table</param>
        /// <returns>Where Part Of Stored Procedure In String</returns>
        string funGenerateSqlWhereStatementExists(SQLDMO.Column[] parColumns)
        {
            // Works like funGenerateSqlWhereStatement, but reverses the comparison for identity
            // columns so that the row with the given key is left out of the match.
            StringBuilder lcStringBuilder=new StringBuilder();

            for(int intForindex=0; intForindex<parColumns.Length; intForindex++)
            {
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[intForindex].Name));
                
                // Identity is read per column. A table with no identity column gives only =
                // conditions, so the count then includes the row with the given values itself.
                if(parColumns[intForindex].Identity==true)
                    lcStringBuilder.Append("<>");
                else
                    lcStringBuilder.Append("=");
                
                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parColumns[intForindex].Name));

                if(intForindex!=parColumns.Length-1)
                    lcStringBuilder.Append(" AND ");

            }
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Update Part Of Stored Procedure 
        /// </summary>
        /// <example>
        /// Set id=@id,name=@name,price=@price
        /// </example>
        /// <param name="parColumns">Columns Of Table</param>
        /// <returns>Update Part Of Stored Procedure In String</returns>
        string funGenerateSqlUpdateStatement(SQLDMO.Column[] parColumns)
        {
            // Builds comma-separated column and parameter assignments with no SET keyword, which
            // the caller adds. An empty array gives an empty string.
            StringBuilder lcStringBuilder=new StringBuilder();

            for(int intForindex=0; intForindex<parColumns.Length; intForindex++)
            {
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[intForindex].Name));
                lcStringBuilder.Append("=");
                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parColumns[intForindex].Name));

                if(intForindex!=parColumns.Length-1)
                    lcStringBuilder.Append(",");

            }
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Column Part Of Insert Stored Procedure 
        /// </summary>
        /// <example>id,name,price</example> 
        /// <param name="parColumns">Columns Of Table</param>
        /// <returns>Colum Part In String</returns>
        string funGenerateColumnsForInsertStatement(SQLDMO.Column[] parColumns)
        {
            // Lists the bracketed column names, separated by commas, for an INSERT column list.
            StringBuilder lcStringBuilder=new StringBuilder();

            for(int intForindex=0; intForindex<parColumns.Length; intForindex++)
            {
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceBySquareBrackets(parColumns[intForindex].Name));

                if(intForindex!=parColumns.Length-1)
                    lcStringBuilder.Append(",");

            }
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Parameters Part Of Insert Stored Procedure 
        /// </summary>
        /// <example>@id,@name,@price</example> 
        /// <param name="parColumns">Columns Of Table</param>
        /// <returns>Parameters Part In String</returns>
        string funGenerateParametersForInsertStatement(SQLDMO.Column[] parColumns)
        {
            // Lists parameter names in the same order as funGenerateColumnsForInsertStatement for
            // the same array. Keeping both loops over one array is what keeps values and columns
            // aligned.
            StringBuilder lcStringBuilder=new StringBuilder();

            for(int intForindex=0; intForindex<parColumns.Length; intForindex++)
            {
                lcStringBuilder.Append(CodeFactoryMain.memConfSpParameterIdentifier);
                lcStringBuilder.Append(CodeFactoryMain.funChangeSpaceByLowLine(parColumns[intForindex].Name));

                if(intForindex!=parColumns.Length-1)
                    lcStringBuilder.Append(",");

            }
			
            return lcStringBuilder.ToString();

        }

        /// <summary>
        /// Generate Part Of SQL Which Drops SP If Exists
        /// </summary>
        /// <param name="parProcedureName">Procedure Name</param>
        /// <returns>Drop Statement In String</returns>
        string funGenerateIfExistsDropStatement(string parProcedureName)
        {
            // Builds a guard that drops the named procedure only if a procedure object with that
            // name exists, so that running the script a second time does not fail on the CREATE
            // PROC.
            StringBuilder lcStringBuilder=new StringBuilder();

            //IF EXISTS
            lcStringBuilder.Append("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id('"
                +parProcedureName+"') AND OBJECTPROPERTY(id, 'IsProcedure') = 1)");
            lcStringBuilder.Append("\r\n\t");
            
            //DROP PROCEDURE
            lcStringBuilder.Append("DROP PROCEDURE "+parProcedureName);
            lcStringBuilder.Append("\r\n");
            
            //GO
            lcStringBuilder.Append("GO");
            // The GO after the DROP ends that batch, so the CREATE PROC that callers append next
            // starts a batch of its own.
            lcStringBuilder.Append("\r\n");
            lcStringBuilder.Append("\r\n");

            // Ends with a blank line, which separates the drop block from the CREATE PROC text
            // that follows.
            return lcStringBuilder.ToString();

        }


    }
}
