/*
 * Generates the text of ASP.NET Web Forms pages for one database table: a list page with a grid
 * and an edit page, each as .aspx markup plus a code-behind class. Every public method calls
 * funGetColumns, then funGenerateControlSchemaXml, which rewrites controlSchema.xml with a grid
 * row, one row per column and five button rows. The private helpers reload that file and
 * controlTypes.xml as DataSets. They pair each formControl with the control type rows of its type
 * that carry Web and default 1. Markup and code-behind build control IDs and handler names from
 * the same prefix and name, so both sides must change together.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using Main;
using SQLDMO;

namespace LayerGenerator
{
    /// <summary>
    /// Gets from CodeFactoryMain the helpers and state that every generated name is built from:
    /// funGetColumns, funChangeSpaceByLowLine, funSqlTypeToCSharpType, the column arrays, proTable
    /// and the memConf naming settings. The public methods only return text; the one file written
    /// to disk is controlSchema.xml.
    /// </summary>
    public class ASPNetGuiLayerGenerator : CodeFactoryMain
    {
        /// <summary>
        /// Emits an error check for a generated method: if (X.HasErrors) with
        /// this.MessageBoxShow(X); inside braces, where X is the given expression. Unlike
        /// funGenerateValidation, the generated method carries on past the block. For "oBusCity"
        /// the output tests oBusCity.HasErrors and passes oBusCity to MessageBoxShow.
        /// </summary>
        private string funGenerateValidationWithoutReturn(string str)
        {
            StringBuilder vBuild = new StringBuilder();
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("if (");
            vBuild.Append(str);
            // With an empty expression no dot is added, so the test reads if (HasErrors) and the
            // call becomes this.MessageBoxShow(); with no argument.
            if (str != "")
                vBuild.Append(".");
            vBuild.Append("HasErrors)");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t\t\t");
            vBuild.Append("this.MessageBoxShow(");
            vBuild.Append(str);
            vBuild.Append(");");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("}");
            // Ends on a new line indented three tabs, so text the caller appends next lands at
            // method-body depth without needing its own line break.
            vBuild.Append("\r\n\t\t\t");
            return vBuild.ToString();
        }
        /// <summary>
        /// Same block as funGenerateValidationWithoutReturn plus a return; inside the braces. The
        /// generated method therefore stops at the first HasErrors and skips every statement
        /// appended after this block, including the base-class call. Called with "this" from the
        /// Save generator, it tests the page's own HasErrors after Validate().
        /// </summary>
        private string funGenerateValidation(string str)
        {
            StringBuilder vBuild = new StringBuilder();
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("if (");
            vBuild.Append(str);
            if (str != "")
                vBuild.Append(".");
            vBuild.Append("HasErrors)");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t\t\t");
            vBuild.Append("this.MessageBoxShow(");
            vBuild.Append(str);
            vBuild.Append(");");
            vBuild.Append("\r\n\t\t\t\t");
            vBuild.Append("return;");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("}");
            vBuild.Append("\r\n\t\t\t");
            return vBuild.ToString();
        }
        /// <summary>
        /// Returns the code-behind of the list page: a partial class named after the table through
        /// funChangeSpaceByLowLine, deriving from WisePage, with Entity and Business fields and the
        /// grid's two event handlers.
        /// </summary>
        public String funGenerateFormDataGridCsFile(String parDatabaseName, String parTableName, String parTableOwner, enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            // funGetColumns runs first for this table. funGenerateControlSchemaXml then rewrites
            // controlSchema.xml from memAllColumns and proTable. funGenerateFormDataGridFunctions
            // reads that file back, so without the rewrite it would see the file's earlier
            // contents.
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            funGenerateControlSchemaXml(parDatabaseName, parTableName);
            StringBuilder vBuild = new StringBuilder();
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("////Class Name : " + funChangeSpaceByLowLine(parTableName));
            vBuild.Append("\r\n");
            vBuild.Append("////Class Layer : WinGui");
            vBuild.Append("\r\n");
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("using System;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Configuration;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Collections;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.Security;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.UI;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.UI.WebControls;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.UI.WebControls.WebParts;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Data;");
            vBuild.Append("\r\n");
            vBuild.Append("using EntityLayer;");
            vBuild.Append("\r\n");
            vBuild.Append("using BusinessLayer;");
            vBuild.Append("\r\n");
            vBuild.Append("using WiseWebControls;");
            vBuild.Append("\r\n");
            vBuild.Append("\r\n");
            vBuild.Append("\r\n\t");
            vBuild.Append("public partial class " + funChangeSpaceByLowLine(parTableName) + " : WisePage");
            vBuild.Append("\r\n\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t");
            // The field types are the table name prefixed by memConfEntityLayerIdentifier and
            // memConfBusinessLayerIdentifier. The handlers below reach the page's objects through
            // memGuiGenericEntName and memGuiGenericBusName instead, so those settings decide
            // which members the generated calls use.
            vBuild.Append("private " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " Entity = new " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("private " + memConfBusinessLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " Business = new " + memConfBusinessLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");
            vBuild.Append("\r\n");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("\r\n\t\t");
            vBuild.Append(funGenerateFormDataGridFunctions());
            vBuild.Append("\r\n\t");
            vBuild.Append("}");
            return vBuild.ToString();
        }

        /// <summary>
        /// Builds the grid page's event handlers from the reloaded XML. For every pairing of the
        /// datagrid formControl with a matching control type row, it writes two handlers. A
        /// NeedDataSource handler fills the grid from the select function. A DeleteData handler
        /// sets the key on the entity, calls the delete function and rebinds. Two matching control
        /// type rows for datagrid would emit the handlers twice.
        /// </summary>
        private string funGenerateFormDataGridFunctions()
        {
            StringBuilder vBuild = new StringBuilder();

            DataSet vSchema = new DataSet();
            DataSet vControlTypes = new DataSet();
            // Both paths are relative and resolve against the process's current directory; the
            // calling method has just written controlSchema.xml there.
            vSchema.ReadXml("controlSchema.xml");
            vControlTypes.ReadXml("controlTypes.xml");
            string vTableName = "";

            foreach (DataRow vRow in vSchema.Tables["formControl"].Rows)
            {
                foreach (DataRow vControl in vControlTypes.Tables["dataToControlType"].Rows)
                {
                    // formControl fields are used by position: 0 name, 1 control type, 2 length, 3
                    // allowNull flag, 4 special, in the order funGenerateControlSchemaXml writes
                    // them. A control type row matches when its field 0 equals the control type,
                    // field 2 is Web and field 3 is 1; its field 4 is the control ID prefix.
                    if (vControl.ItemArray[0].ToString() == vRow.ItemArray[1].ToString() && vControl.ItemArray[2].ToString() == "Web" && vControl.ItemArray[3].ToString() == "1")
                    {
                        if (vRow.ItemArray[1].ToString() == "datagrid")
                        {
                            // The datagrid row's name is the table name written by
                            // funGenerateControlSchemaXml, so vTableName selects the business
                            // functions the handlers call.
                            vTableName = vRow.ItemArray[0].ToString();
                        }
                        if (vRow.ItemArray[1].ToString() == "datagrid")
                        {
                            vBuild.Append("\r\n\t\t");
                            // The handler name is prefix plus grid name plus _NeedDataSource, and
                            // funGenerateGrid writes the same string into OnNeedDataSource. The
                            // _DeleteData handler below is paired with OnDeleteData the same way.
                            vBuild.Append("protected void " + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "_NeedDataSource(object source, Telerik.WebControls.GridNeedDataSourceEventArgs e)");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            vBuild.Append("\r\n\t\t\t");
                            // Example: with instance identifier o, function identifier fun, select
                            // name Select and a table name that funChangeSpaceByLowLine leaves as
                            // City, this emits DataTable oDataTableCity = this.<business
                            // member>.funSelectCity();.
                            vBuild.Append("DataTable " + memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(vTableName) + " = " + "this." + memGuiGenericBusName + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funChangeSpaceByLowLine(vTableName) + "();");
                            // On errors the generated handler shows the message and returns before
                            // DataSource is assigned, so the grid keeps no new data.
                            vBuild.Append(funGenerateValidation("this." + memGuiGenericBusName));
                            vBuild.Append(vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + ".DataSource=" + memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(vTableName) + ";");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("protected void " + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "_DeleteData(WiseGridEventArgs e)");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            vBuild.Append("\r\n\t\t\t");
                            // Every identifier column is set from the same e.DataItem. For a
                            // non-string column, the name from
                            // funSqlTypeToCSharpTypeForOutputParameter loses its ? and becomes a
                            // Convert call, so a returned Int32? yields
                            // Convert.ToInt32(e.DataItem). A string column gets
                            // e.DataItem.ToString().
                            foreach (Column vColumn in memIdentifierColumns)
                            {
                                vBuild.Append("\r\n\t\t\t");
                                vBuild.Append("this." + memGuiGenericEntName + "." + vColumn.Name + " = " + (funSqlTypeToCSharpType(vColumn) != "string" ? "Convert.To" + funSqlTypeToCSharpTypeForOutputParameter(vColumn.Datatype).Replace("?", "") + "(" : "") + "e.DataItem" + (funSqlTypeToCSharpType(vColumn) != "string" ? ")" : ".ToString()") + ";");
                            }
                            vBuild.Append("\r\n\t\t\t");
                            // The delete function name joins the function identifier, delete name,
                            // table name and memIdentifierHeader; it receives the page entity
                            // whose key fields were just assigned.
                            vBuild.Append("this." + memGuiGenericBusName + "." + memConfClassFunctionIdentifier + memConfDeleteFunctionName + funChangeSpaceByLowLine(vTableName) + memIdentifierHeader + "(" + "this." + memGuiGenericEntName + ");");
                            vBuild.Append(funGenerateValidation("this." + memGuiGenericBusName));
                            // Rebind is reached only when the delete left no errors, because the
                            // validation block above returns first.
                            vBuild.Append(vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + ".Rebind()" + ";");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                        }
                    }
                }
            }
            return vBuild.ToString();
        }

        /// <summary>
        /// Returns the list page's .aspx markup: a Page directive on MasterPage.master, the control
        /// registrations, and the grid inside the ContentPlaceHolder1 content region. It repeats
        /// the same two preparation calls as the code-behind method, so either file can be
        /// generated on its own.
        /// </summary>
        public String funGenerateFormDataGridDesignerCsFile(String parDatabaseName, String parTableName, String parTableOwner, enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            funGenerateControlSchemaXml(parDatabaseName, parTableName);
            StringBuilder vBuild = new StringBuilder();
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("////Class Name : " + funChangeSpaceByLowLine(parTableName));
            vBuild.Append("\r\n");
            vBuild.Append("////Class Layer : WinGui");
            vBuild.Append("\r\n");
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            // CodeFile uses the raw table name, while Inherits names the code-behind class, whose
            // name goes through funChangeSpaceByLowLine.
            vBuild.Append("<%@ Page Language=\"C#\" MasterPageFile=\"~/MasterPage.master\" AutoEventWireup=\"true\" CodeFile=\"" + parTableName + ".aspx.cs\" Inherits=\"" + funChangeSpaceByLowLine(parTableName) + "\"%>");
            vBuild.Append("\r\n");
            vBuild.Append("<%@ Register Assembly=\"WiseWebControls\" Namespace=\"WiseWebControls\" TagPrefix=\"cc1\" %>");
            vBuild.Append("\r\n");
            vBuild.Append("<%@ Register TagPrefix=\"radgrid\" Namespace=\"Telerik.WebControls\" Assembly=\"RadGrid.Net2\" %>");
            vBuild.Append("\r\n");
            // ContentPlaceHolderID must name a placeholder defined in ~/MasterPage.master for the
            // generated page to compile.
            vBuild.Append("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"ContentPlaceHolder1\" Runat=\"Server\">");
            vBuild.Append(funGenerateGrid());
            vBuild.Append("\r\n");
            vBuild.Append("</asp:Content>");
            return vBuild.ToString();
        }

        /// <summary>
        /// Writes the grid markup in three passes. The first pass opens the wisegrid,
        /// MasterTableView and Columns tags for each datagrid pairing. The middle loop adds one
        /// bound column per non-identity column. The last pass closes the tags. The opening and
        /// closing passes use identical conditions, so the tags balance. The bound columns,
        /// however, are written even when no datagrid row matched.
        /// </summary>
        private string funGenerateGrid()
        {
            StringBuilder vBuild = new StringBuilder();
            DataSet vSchema = new DataSet();
            DataSet vControlTypes = new DataSet();
            vSchema.ReadXml("controlSchema.xml");
            vControlTypes.ReadXml("controlTypes.xml");

            foreach (DataRow vRow in vSchema.Tables["formControl"].Rows)
            {
                foreach (DataRow vControl in vControlTypes.Tables["dataToControlType"].Rows)
                {
                    if (vControl.ItemArray[0].ToString() == vRow.ItemArray[1].ToString() && vControl.ItemArray[2].ToString() == "Web" && vControl.ItemArray[3].ToString() == "1")
                    {
                        if (vRow.ItemArray[1].ToString() == "datagrid")
                        {
                            vBuild.Append("\r\n\t");
                            // EditForm points at <grid name>Edit.aspx, the page whose markup
                            // funGenerateFormEditDesignerCsFile builds for the same table name.
                            // EditFormHeight grows by 40 per column of memAllColumns, so 6 columns
                            // give 240; the width is fixed at 320.
                            vBuild.Append("<cc1:wisegrid id=\"" + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "\" runat=\"server\" OnDeleteData=\"" + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "_DeleteData\" OnNeedDataSource=\"" + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "_NeedDataSource\" EditForm=\"" + vRow.ItemArray[0].ToString() + "Edit.aspx\" EditFormHeight=\"" + memAllColumns.Length * 40 + "\" EditFormWidth=\"320\">");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("<MasterTableView DataKeyNames=\"");
                            // Identifier column names are joined with no separator: a single
                            // column OrderId gives DataKeyNames="OrderId", while OrderId and
                            // LineNo give "OrderIdLineNo".
                            foreach (Column vColumn in memIdentifierColumns)
                            {
                                vBuild.Append(vColumn.Name);
                            }
                            vBuild.Append("\" AutoGenerateColumns=\"false\">");
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("<Columns>");
                        }
                    }
                }
            }
            // UniqueName, HeaderText and DataField all take the raw column name, so the header
            // shows the database name as it is.
            foreach (Column vColumn in memNonIdentityColumns)
            {
                vBuild.Append("\r\n\t\t\t\t");
                vBuild.Append("<radgrid:GridBoundColumn UniqueName=\"" + vColumn.Name + "\" HeaderText=\"" + vColumn.Name + "\" DataField=\"" + vColumn.Name + "\"></radgrid:GridBoundColumn>");
            }
            foreach (DataRow vRow in vSchema.Tables["formControl"].Rows)
            {
                foreach (DataRow vControl in vControlTypes.Tables["dataToControlType"].Rows)
                {
                    if (vControl.ItemArray[0].ToString() == vRow.ItemArray[1].ToString() && vControl.ItemArray[2].ToString() == "Web" && vControl.ItemArray[3].ToString() == "1")
                    {
                        if (vRow.ItemArray[1].ToString() == "datagrid")
                        {
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("</Columns>");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("</MasterTableView>");
                            vBuild.Append("\r\n\t");
                            vBuild.Append("</cc1:wisegrid>");
                            vBuild.Append("\r\n");
                        }
                    }
                }
            }
            return vBuild.ToString();
        }

        /// <summary>
        /// Returns the edit page's code-behind. It is a &lt;Table&gt;Edit class deriving from
        /// WisePage with the same Entity and Business fields, a Page_Load, a save click handler,
        /// and the overrides from funGenerateFormEditFunctions. The class name must match the
        /// Inherits attribute written by funGenerateFormEditDesignerCsFile.
        /// </summary>
        public String funGenerateFormEditCsFile(String parDatabaseName, String parTableName, String parTableOwner, enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            funGenerateControlSchemaXml(parDatabaseName, parTableName);
            StringBuilder vBuild = new StringBuilder();
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("////Class Name : " + funChangeSpaceByLowLine(parTableName) + "Edit" + "\r\n");
            vBuild.Append("////Class Layer : WinGui");
            vBuild.Append("\r\n");
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("using System;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Configuration;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Collections;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.Security;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.UI;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.UI.WebControls;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Web.UI.WebControls.WebParts;");
            vBuild.Append("\r\n");
            vBuild.Append("using System.Data;");
            vBuild.Append("\r\n");
            vBuild.Append("using WiseWebControls;");
            vBuild.Append("\r\n");
            vBuild.Append("using EntityLayer;");
            vBuild.Append("\r\n");
            vBuild.Append("using BusinessLayer;");
            vBuild.Append("\r\n\t");
            // The Edit suffix keeps this class apart from the list page class generated for the
            // same table.
            vBuild.Append("public partial class " + funChangeSpaceByLowLine(parTableName) + "Edit" + " : WisePage");
            vBuild.Append("\r\n\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("private " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " Entity = new " + memConfEntityLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("private " + memConfBusinessLayerIdentifier + funChangeSpaceByLowLine(parTableName) + " Business = new " + memConfBusinessLayerIdentifier + funChangeSpaceByLowLine(parTableName) + "();");
            vBuild.Append("\r\n");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("\r\n\t\t");
            // The generated Load() runs only when IsPostBack is false, that is on the initial
            // request, and not when the save button posts back.
            vBuild.Append("protected void Page_Load(object sender, EventArgs e)");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append(" if (!Page.IsPostBack)");
            vBuild.Append("\r\n\t\t\t\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t\t\t\t");
            vBuild.Append("this.Load();");
            vBuild.Append("\r\n\t\t\t\t");
            vBuild.Append("}");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("}");
            vBuild.Append("\r\n\t\t");
            // wbtSave is the ID funGenerateControls gives the save button, whose onclick attribute
            // names this handler.
            vBuild.Append("protected void wbtSave_Click(object sender, EventArgs e)");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("this.Save();");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("}");
            vBuild.Append(funGenerateFormEditFunctions());
            vBuild.Append("\r\n\t");
            vBuild.Append("}");
            return vBuild.ToString();
        }
        /// <summary>
        /// Writes the edit page's overrides once per pairing of the datagrid formControl with a
        /// matching control type row. Load loads the combos, and each combo gets its own
        /// _NeedsDataSource handler. LoadExistingData reads the record and copies entity values
        /// into controls, and Save copies control values back. SaveNewData and SaveExistingData
        /// call the insert and update functions. vRow's name, the table name, picks those
        /// functions.
        /// </summary>
        private string funGenerateFormEditFunctions()
        {
            StringBuilder vBuild = new StringBuilder();

            DataSet vSchema = new DataSet();
            DataSet vControlTypes = new DataSet();
            vSchema.ReadXml("controlSchema.xml");
            vControlTypes.ReadXml("controlTypes.xml");

            foreach (DataRow vRow in vSchema.Tables["formControl"].Rows)
            {
                foreach (DataRow vControl in vControlTypes.Tables["dataToControlType"].Rows)
                {
                    if (vControl.ItemArray[0].ToString() == vRow.ItemArray[1].ToString() && vControl.ItemArray[2].ToString() == "Web" && vControl.ItemArray[3].ToString() == "1")
                    {
                        if (vRow.ItemArray[1].ToString() == "datagrid")
                        {
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("public override void Load()");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            // Combo rows are the foreign-key columns that
                            // funGenerateControlSchemaXml marked as combo; their field 4 holds the
                            // referenced table name.
                            foreach (DataRow vComboRow in vSchema.Tables["formControl"].Rows)
                            {
                                if (vComboRow.ItemArray[1].ToString() == "combo")
                                {
                                    // A combo is skipped when the text built so far already
                                    // contains the DataTable variable name for its referenced
                                    // table.
                                    if (vBuild.ToString().IndexOf(memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString())) == -1)
                                    {
                                        vBuild.Append("\r\n\t\t\t");
                                        // The combo ID prefix comes from the first row of
                                        // controlTypes.xml's first table that matches combo, Web
                                        // and default 1. If no such row exists, indexing the empty
                                        // Select result throws IndexOutOfRangeException. The
                                        // generated Load returns before base.Load() as soon as one
                                        // LoadComboBoxData() returns true.
                                        vBuild.Append("if(" + vControlTypes.Tables[0].Select("dataType='combo' And Platform='Web' And isDefault='1'")[0].ItemArray[4] + vComboRow.ItemArray[0].ToString() + ".LoadComboBoxData())");
                                        vBuild.Append("\r\n\t\t\t");
                                        vBuild.Append("{");
                                        vBuild.Append("\r\n\t\t\t\t");
                                        vBuild.Append("return;");
                                        vBuild.Append("\r\n\t\t\t");
                                        vBuild.Append("}");
                                    }
                                }
                            }
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("base.Load();");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                            vBuild.Append("\r\n\t\t");
                            // This second pass over the combo rows writes the handlers after
                            // Load's closing brace, so they become sibling methods in the
                            // generated class.
                            foreach (DataRow vComboRow in vSchema.Tables["formControl"].Rows)
                            {
                                if (vComboRow.ItemArray[1].ToString() == "combo")
                                {
                                    // Each combo gets its own handler, as the markup wires it, even
                                    // when two combos read the same referenced table; the text so
                                    // far is searched for this combo's handler only.
                                    if (vBuild.ToString().IndexOf(vControlTypes.Tables[0].Select("dataType='combo' And Platform='Web' And isDefault='1'")[0].ItemArray[4] + vComboRow.ItemArray[0].ToString() + "_NeedsDataSource()") == -1)
                                    {
                                        vBuild.Append("\r\n\t\t");
                                        vBuild.Append("protected bool " + vControlTypes.Tables[0].Select("dataType='combo' And Platform='Web' And isDefault='1'")[0].ItemArray[4] + vComboRow.ItemArray[0].ToString() + "_NeedsDataSource()");
                                        vBuild.Append("\r\n\t\t");
                                        vBuild.Append("{");
                                        vBuild.Append("\r\n\t\t\t");
                                        // Inside the handler, a business object of the referenced
                                        // table's class is created. It is named instance
                                        // identifier plus funMakeFirstCharacterUpper of the
                                        // business identifier plus the table name, and its select
                                        // function fills the DataTable.
                                        vBuild.Append("DataTable " + memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + ";");
                                        vBuild.Append("\r\n\t\t\t");
                                        vBuild.Append(memConfBusinessLayerIdentifier + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + " " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier) + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + " = new " + memConfBusinessLayerIdentifier + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + "();");
                                        vBuild.Append("\r\n\t\t\t");
                                        vBuild.Append(memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + " = " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier) + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + "();");
                                        // The variant without return is used so that SetData and
                                        // the final return still run after the message is shown;
                                        // the failure reaches the caller through the returned
                                        // HasErrors.
                                        vBuild.Append(funGenerateValidationWithoutReturn(memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier) + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString())));
                                    }
                                    // SetData receives three arguments: the DataTable, a display
                                    // field made by dropping the last two characters of the column
                                    // name and adding Name, and the column name itself. CityId
                                    // gives "CityName" and "CityId". A one-character column name
                                    // makes Remove throw ArgumentOutOfRangeException.
                                    vBuild.Append(vControlTypes.Tables[0].Select("dataType='combo' And Platform='Web' And isDefault='1'")[0].ItemArray[4] + vComboRow.ItemArray[0].ToString() + ".SetData(" + memConfClassInstanceIdentifier + "DataTable" + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + "," + "\"" + vComboRow.ItemArray[0].ToString().Remove(vComboRow.ItemArray[0].ToString().Length - 2) + "Name" + "\"" + "," + "\"" + vComboRow.ItemArray[0].ToString() + "\");");
                                    vBuild.Append("\r\n\t\t\t");
                                    // The handler's bool result is the HasErrors value of the
                                    // referenced table's business object.
                                    vBuild.Append("return " + memConfClassInstanceIdentifier + funMakeFirstCharacterUpper(memConfBusinessLayerIdentifier) + funChangeSpaceByLowLine(vComboRow.ItemArray[4].ToString()) + ".HasErrors;");
                                    vBuild.Append("\r\n\t\t");
                                    vBuild.Append("}");
                                }
                            }
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("\r\n\t\t");
                            // LoadNewData only forwards to the base class.
                            vBuild.Append("public override void LoadNewData()");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("base.LoadNewData();");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("public override void LoadExistingData()");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            // Each column in memIdentityColumns takes its key from
                            // ViewState["Id"], using the same Convert.To or ToString rule as the
                            // grid's delete handler. The select-by-identifier call then fills the
                            // entity, and on errors the method returns before any control is set.
                            foreach (Column vColumn in memIdentityColumns)
                            {
                                vBuild.Append("\r\n\t\t\t");
                                vBuild.Append("this." + memGuiGenericEntName + "." + vColumn.Name + " = " + (funSqlTypeToCSharpType(vColumn) != "string" ? "Convert.To" + funSqlTypeToCSharpTypeForOutputParameter(vColumn.Datatype).Replace("?", "") + "(" : "") + "ViewState[\"Id\"]" + (funSqlTypeToCSharpType(vColumn) != "string" ? ")" : ".ToString()") + ";");
                            }
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("this." + memGuiGenericBusName + "." + memConfClassFunctionIdentifier + memConfSelectFunctionName + funChangeSpaceByLowLine(vRow.ItemArray[0].ToString()) + memIdentifierHeader + "(" + "this." + memGuiGenericEntName + ");");
                            vBuild.Append(funGenerateValidation("this." + memGuiGenericBusName));
                            // For each non-identity column the statement is
                            // <prefix><column>.<value property> = this.<entity>.<property
                            // identifier><column>. The left side comes from the matching
                            // formControl and control type rows, whose field 5 is the property,
                            // and datagrid rows are skipped.
                            foreach (Column vNonIdentityColumn in memNonIdentityColumns)
                            {
                                foreach (DataRow vRow2 in vSchema.Tables["formControl"].Rows)
                                {
                                    if (vRow2.ItemArray[0].ToString() == vNonIdentityColumn.Name)
                                    {
                                        foreach (DataRow vControl2 in vControlTypes.Tables["dataToControlType"].Rows)
                                        {
                                            if (vRow2.ItemArray[1].ToString() != "datagrid")
                                            {
                                                if (vControl2.ItemArray[0].ToString() == vRow2.ItemArray[1].ToString() && vControl2.ItemArray[2].ToString() == "Web" && vControl2.ItemArray[3].ToString() == "1")
                                                {
                                                    vBuild.Append("\r\n\t\t\t");
                                                    vBuild.Append(vControl2.ItemArray[4].ToString() + vNonIdentityColumn.Name + "." + vControl2.ItemArray[5].ToString());
                                                    // Number and combo controls get a size suffix on the
                                                    // property from the column length: 1 appends Byte, 2
                                                    // Short and 8 Long. Any other length, such as 4,
                                                    // appends nothing. Save repeats the same rule.
                                                    if (vRow2.ItemArray[1].ToString() == "number" || vRow2.ItemArray[1].ToString() == "combo")
                                                    {
                                                        if (vRow2.ItemArray[2].ToString() == "1") { vBuild.Append("Byte"); }
                                                        if (vRow2.ItemArray[2].ToString() == "2") { vBuild.Append("Short"); }
                                                        if (vRow2.ItemArray[2].ToString() == "8") { vBuild.Append("Long"); }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The entity value gets .ToString() unless funSqlTypeToCSharpType
                                // gives string, DateTime, DateTime?, bool, bool?, int or int?. A
                                // column whose type name is decimal, for example, is assigned as
                                // text.
                                vBuild.Append(" = " + "this." + memGuiGenericEntName + "." + memConfClassPropertyIdentifier + vNonIdentityColumn.Name + (funSqlTypeToCSharpType(vNonIdentityColumn) == "string" ? "" : (funSqlTypeToCSharpType(vNonIdentityColumn) == "DateTime" || funSqlTypeToCSharpType(vNonIdentityColumn) == "bool" || funSqlTypeToCSharpType(vNonIdentityColumn) == "DateTime?" || funSqlTypeToCSharpType(vNonIdentityColumn) == "int?" || funSqlTypeToCSharpType(vNonIdentityColumn) == "int") || funSqlTypeToCSharpType(vNonIdentityColumn) == "bool?" ? "" : ".ToString()") + ";");
                            }
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("base.LoadExistingData();");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("public override void Save()");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            vBuild.Append("\r\n\t\t\t");
                            // Validate() runs first, and the block from
                            // funGenerateValidation("this") returns when the page's own HasErrors
                            // is set, so no control value is copied into the entity after a failed
                            // check.
                            vBuild.Append("this.Validate();");
                            vBuild.Append(funGenerateValidation("this"));
                            foreach (Column vNonIdentityColumn in memNonIdentityColumns)
                            {
                                // Each non-identity column becomes this.<entity>.<property
                                // identifier><column> = <prefix><column>.<value property>, the
                                // reverse direction of LoadExistingData.
                                vBuild.Append("this." + memGuiGenericEntName + "." + memConfClassPropertyIdentifier + vNonIdentityColumn.Name + " = ");
                                foreach (DataRow vRow2 in vSchema.Tables["formControl"].Rows)
                                {
                                    if (vRow2.ItemArray[0].ToString() == vNonIdentityColumn.Name)
                                    {
                                        foreach (DataRow vControl2 in vControlTypes.Tables["dataToControlType"].Rows)
                                        {
                                            if (vControl2.ItemArray[0].ToString() == vRow2.ItemArray[1].ToString() && vControl2.ItemArray[2].ToString() == "Web" && vControl2.ItemArray[3].ToString() == "1")
                                            {
                                                vBuild.Append(vControl2.ItemArray[4].ToString() + vNonIdentityColumn.Name + "." + vControl2.ItemArray[5].ToString());
                                                if (vRow2.ItemArray[1].ToString() == "number" || vRow2.ItemArray[1].ToString() == "combo")
                                                {
                                                    if (vRow2.ItemArray[2].ToString() == "1") { vBuild.Append("Byte"); }
                                                    if (vRow2.ItemArray[2].ToString() == "2") { vBuild.Append("Short"); }
                                                    if (vRow2.ItemArray[2].ToString() == "8") { vBuild.Append("Long"); }
                                                }
                                                // For decimal, number, datetime, combo and boolean
                                                // controls, .Value is added only when the column
                                                // does not allow nulls. Currency, string and any
                                                // other control type never get it.
                                                if (vRow2.ItemArray[1].ToString() == "decimal" || vRow2.ItemArray[1].ToString() == "number" || vRow2.ItemArray[1].ToString() == "datetime" || vRow2.ItemArray[1].ToString() == "combo" || vRow2.ItemArray[1].ToString() == "boolean")
                                                {
                                                    if (vNonIdentityColumn.AllowNulls != true)
                                                    {
                                                        vBuild.Append(".Value");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                vBuild.Append(";");
                                vBuild.Append("\r\n\t\t\t");
                            }
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("base.Save();");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("public override void SaveNewData()");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            vBuild.Append("\r\n\t\t\t");
                            // The insert and update function names follow the same pattern as
                            // select and delete, with the update also adding memIdentifierHeader.
                            // Each call is followed by a validation block that returns before the
                            // base call.
                            vBuild.Append("this." + memGuiGenericBusName + "." + memConfClassFunctionIdentifier + memConfInsertFunctionName + funChangeSpaceByLowLine(vRow.ItemArray[0].ToString()) + "(" + "this." + memGuiGenericEntName + ");");
                            vBuild.Append(funGenerateValidation("this." + memGuiGenericBusName));
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("base.SaveNewData();");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("public override void SaveExistingData()");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("{");
                            vBuild.Append("\r\n\t\t\t");
                            // The key comes from ViewState["Id"] and goes into the first
                            // identifier column only, converted the same way as in the grid delete
                            // handler.
                            vBuild.Append("this.Entity." + memIdentifierColumns[0].Name + " = " + (funSqlTypeToCSharpType(memIdentifierColumns[0]) != "string" ? "Convert.To" + funSqlTypeToCSharpTypeForOutputParameter(memIdentifierColumns[0].Datatype) + "(" : "") + "ViewState[\"Id\"]" + (funSqlTypeToCSharpType(memIdentifierColumns[0]) != "string" ? ")" : ".ToString()") + ";");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("this." + memGuiGenericBusName + "." + memConfClassFunctionIdentifier + memConfUpdateFunctionName + funChangeSpaceByLowLine(vRow.ItemArray[0].ToString()) + memIdentifierHeader + "(" + "this." + memGuiGenericEntName + ");");
                            vBuild.Append(funGenerateValidation("this." + memGuiGenericBusName));
                            vBuild.Append("\r\n\t\t\t");
                            vBuild.Append("base.SaveExistingData();");
                            vBuild.Append("\r\n\t\t");
                            vBuild.Append("}");
                        }
                    }
                }
            }
            return vBuild.ToString();
        }

        /// <summary>
        /// Returns the edit page's .aspx markup as a standalone XHTML page with no master page,
        /// hosting the field table inside an ajax panel. Its CodeFile and Inherits must match the
        /// code-behind from funGenerateFormEditCsFile.
        /// </summary>
        public String funGenerateFormEditDesignerCsFile(String parDatabaseName, String parTableName, String parTableOwner, enmTypesCanBeGenerated[] parEnmTypesCanBeGenerated)
        {
            funGetColumns(parDatabaseName, "", parTableName, parTableOwner);
            funGenerateControlSchemaXml(parDatabaseName, parTableName);
            StringBuilder vBuild = new StringBuilder();
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("////Class Name : " + funChangeSpaceByLowLine(parTableName) + "Edit" + "\r\n");
            vBuild.Append("////Class Layer : WinGui");
            vBuild.Append("\r\n");
            vBuild.Append("/////");
            vBuild.Append("\r\n");
            vBuild.Append("<%@ Page Language=\"C#\" AutoEventWireup=\"true\" CodeFile=\"" + parTableName + "Edit.aspx.cs\" Inherits=\"" + funChangeSpaceByLowLine(parTableName) + "Edit\"%>");
            vBuild.Append("\r\n");
            vBuild.Append("<%@ Register Assembly=\"WiseWebControls\" Namespace=\"WiseWebControls\" TagPrefix=\"cc1\" %>");
            vBuild.Append("\r\n");
            vBuild.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            vBuild.Append("\r\n");
            vBuild.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
            vBuild.Append("\r\n");
            vBuild.Append("<head runat=\"server\">");
            vBuild.Append("\r\n");
            // The title uses the raw table name, not the funChangeSpaceByLowLine form used for
            // class names.
            vBuild.Append("<title>" + parTableName + "</title>");
            vBuild.Append("\r\n");
            vBuild.Append("<script src=\"js/Controls.js\" type=\"text/javascript\"></script>");
            vBuild.Append("\r\n");
            vBuild.Append("<link href=\"Deneme.css\" rel=\"stylesheet\" type=\"text/css\" />");
            vBuild.Append("\r\n");
            vBuild.Append("</head>");
            vBuild.Append("\r\n");
            vBuild.Append("<body id=\"bd\" runat=\"server\">");
            vBuild.Append("\r\n");
            vBuild.Append("<form id=\"form1\" runat=\"server\">");
            vBuild.Append("\r\n");
            vBuild.Append("<script type='text/javascript'>");
            vBuild.Append("\r\n");
            // Client hook for the ajax panel. When the request's event target is wbtSave it
            // returns the result of Validate(); for any other target it returns nothing.
            vBuild.Append("function OnRequestStart(ajaxPanel, eventArgs)");
            vBuild.Append("\r\n\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("var eventTarget = eventArgs.EventTarget;");
            vBuild.Append("\r\n\t\t");
            vBuild.Append(" if (eventTarget == 'wbtSave')");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("{");
            vBuild.Append("\r\n\t\t\t\t");
            vBuild.Append("return Validate();");
            vBuild.Append("\r\n\t\t\t");
            vBuild.Append("}");
            vBuild.Append("\r\n\t");
            vBuild.Append("}");
            vBuild.Append("\r\n");
            vBuild.Append("</script>");
            vBuild.Append("\r\n");
            // ClientEvents-OnRequestStart names the script function above, so renaming one means
            // renaming the other.
            vBuild.Append("<cc1:WiseAjaxPanel ID=\"wiseAjaxPnl\" runat=\"server\" ClientEvents-OnRequestStart=\"OnRequestStart\" >");
            vBuild.Append("\r\n");
            vBuild.Append("<cc1:WiseWindowManager ID=\"wiseWindowMgr\" runat=\"server\"></cc1:WiseWindowManager>");
            vBuild.Append("\r\n");
            vBuild.Append(funGenerateControls());
            vBuild.Append("\r\n");
            vBuild.Append("</cc1:WiseAjaxPanel>");
            vBuild.Append("\r\n");
            vBuild.Append("</form>");
            vBuild.Append("\r\n");
            vBuild.Append("</body>");
            vBuild.Append("\r\n");
            vBuild.Append("</html>");
            return vBuild.ToString();
        }
        /// <summary>
        /// Builds a two-column HTML table with one row per matching formControl, holding a label
        /// and its input control, then a final row with the save button. A formControl gets one row
        /// for each control type row that matches it, so a type listed twice as default Web would
        /// produce two rows.
        /// </summary>
        private String funGenerateControls()
        {
            StringBuilder vBuild = new StringBuilder();

            DataSet vSchema = new DataSet();
            DataSet vControlTypes = new DataSet();
            vSchema.ReadXml("controlSchema.xml");
            vControlTypes.ReadXml("controlTypes.xml");
            vBuild.Append("<table>");

            foreach (DataRow vRow in vSchema.Tables["formControl"].Rows)
            {
                foreach (DataRow vControl in vControlTypes.Tables["dataToControlType"].Rows)
                {
                    // Field 4 equal to 1 marks identity columns, which get no input here. Combo
                    // rows hold a table name in that field and pass.
                    if (vControl.ItemArray[0].ToString() == vRow.ItemArray[1].ToString() && vControl.ItemArray[2].ToString() == "Web" && vControl.ItemArray[3].ToString() == "1" && vRow.ItemArray[4].ToString() != "1")
                    {
                        if ((vRow.ItemArray[1].ToString() != "datagrid" && (vRow.ItemArray[1].ToString() != "button" || vRow.ItemArray[0].ToString() != "Save" )))
                        {
                            // This test drops every datagrid and button row. The Add, Update,
                            // Delete, Save and GetById rows written by funGenerateControlSchemaXml
                            // therefore never appear here; the save button is added separately
                            // below.
                            if ((vRow.ItemArray[1].ToString() != "datagrid" && (vRow.ItemArray[1].ToString() != "button" )))
                            {
                                vBuild.Append("\r\n\t");
                                vBuild.Append("<tr>");
                                vBuild.Append("\r\n\t\t");
                                vBuild.Append("<td>");
                                if ((vRow.ItemArray[1].ToString() != "datagrid" && (vRow.ItemArray[1].ToString() != "button" )))
                                {
                                    vBuild.Append("\r\n\t\t\t");
                                    // The label ID lbl<name> is the value ControlsLabel refers to
                                    // on the input control below.
                                    vBuild.Append("<cc1:WiseLabel ID=\"lbl" + vRow.ItemArray[0].ToString() + "\" runat=\"server\" Text=\"" + vRow.ItemArray[0].ToString() + "\"></cc1:WiseLabel>");
                                }
                                vBuild.Append("\r\n\t\t");
                                vBuild.Append("</td>");
                                vBuild.Append("\r\n\t\t");
                                vBuild.Append("<td>");
                                vBuild.Append("\r\n\t\t\t");
                                // Field 1 of the control type row is the cc1 tag name and field 4
                                // is the ID prefix, the same prefix the code-behind uses to
                                // address the control.
                                vBuild.Append("<cc1:" + vControl.ItemArray[1].ToString() + " ID=\"" + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "\" runat=\"server\"");
                                vBuild.Append(" ControlsLabel=\"lbl" + vRow.ItemArray[0].ToString() + "\"");
                                // String controls get MaxLength from the length field. Unknown SQL
                                // types map to string, so a uniqueidentifier column also gets one.
                                if (vRow.ItemArray[1].ToString() == "string") { vBuild.Append(" MaxLength = \"" + vRow.ItemArray[2].ToString() + "\""); }
                                // Every remaining type except boolean gets AllowNull, true when
                                // the allowNull field is 1 and false otherwise.
                                if ((vRow.ItemArray[1].ToString() != "datagrid" && vRow.ItemArray[1].ToString() != "button" ) && vRow.ItemArray[1].ToString() != "boolean") { vBuild.Append(" AllowNull=\"");
                                    if (vRow.ItemArray[3].ToString() == "1"){ vBuild.Append("true"); }
                                    else { vBuild.Append("false"); }
                                    vBuild.Append("\"");
                                }
                                // A combo names its _NeedsDataSource handler, which
                                // funGenerateFormEditFunctions writes with the same prefix and
                                // name.
                                if (vRow.ItemArray[1].ToString() == "combo") { vBuild.Append(" OnNeedsDataSource=\"" + vControl.ItemArray[4].ToString() + vRow.ItemArray[0].ToString() + "_NeedsDataSource\""); }
                                vBuild.Append(">" + "</cc1:" + vControl.ItemArray[1].ToString() + ">");
                                vBuild.Append("\r\n\t\t");
                                vBuild.Append("</td>");
                                vBuild.Append("\r\n\t");
                                vBuild.Append("</tr>");
                            }
                        }
                    }
                }
            }
            vBuild.Append("\r\n\t");
            vBuild.Append("<tr>");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("<td>");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("</td>");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("<td>");
            vBuild.Append("\r\n\t\t\t");
            // The wbtSave ID ties this button to both the client OnRequestStart check and the
            // wbtSave_Click handler; it is the only control given IsSubmitButton.
            vBuild.Append("<cc1:wisebutton id=\"wbtSave\" IsSubmitButton=\"True\" runat=\"server\" onclick=\"wbtSave_Click\" Text=\"" + "Kaydet" + "\"></cc1:wisebutton>");
            vBuild.Append("\r\n\t\t");
            vBuild.Append("</td>");
            vBuild.Append("\r\n\t");
            vBuild.Append("</tr>");
            vBuild.Append("</table>");
            vBuild.Append("\r\n\t\t\t");
            return vBuild.ToString();
        }
        /// <summary>
        /// Maps a SQL Server type name to the control type written into controlSchema.xml, and
        /// combo passes through for foreign-key columns. Any name not listed, such as text or
        /// uniqueidentifier, becomes string. Matching is exact and case-sensitive, so INT also
        /// becomes string.
        /// </summary>
        private String funSqlTypeToControlType(String parSqlType)
        {
            if (parSqlType == "bigint" || parSqlType == "int" || parSqlType == "smallint" || parSqlType == "tinyint")
            {
                return "number";
            }
            else if (parSqlType == "nvarchar" || parSqlType == "varchar" || parSqlType == "nchar" || parSqlType == "char")
            {
                return "string";
            }
            else if (parSqlType == "datetime" || parSqlType == "smalldatetime")
            {
                return "datetime";
            }
            else if (parSqlType == "decimal" || parSqlType == "float" || parSqlType == "real")
            {
                return "decimal";
            }
            else if (parSqlType == "money" || parSqlType == "smallmoney")
            {
                return "currency";
            }
            else if (parSqlType == "bit")
            {
                return "boolean";
            }
            else if (parSqlType == "combo")
            {
                return "combo";
            }
            else
            {
                return "string";
            }
        }
        /// <summary>
        /// Maps a control type from funSqlTypeToControlType to a DataGridView column class name.
        /// boolean and combo map to the stock DataGridViewCheckBoxColumn and
        /// DataGridViewComboBoxColumn, and anything unmatched falls back to the free box column.
        /// </summary>
        private String funSqlTypeToDataGridViewColumnType(String parSqlType)
        {
            if (parSqlType == "number")
            {
                return "NetronDataGridViewNumericBoxColumn";
            }
            else if (parSqlType == "string")
            {
                return "NetronDataGridViewFreeBoxColumn";
            }
            else if (parSqlType == "datetime")
            {
                return "NetronDataGridViewDateTimePickerColumn";
            }
            else if (parSqlType == "decimal")
            {
                return "NetronDataGridViewDecimalNumericBoxColumn";
            }
            else if (parSqlType == "currency")
            {
                return "NetronDataGridViewCurrencyBoxColumn";
            }
            else if (parSqlType == "boolean")
            {
                return "DataGridViewCheckBoxColumn";
            }
            else if (parSqlType == "combo")
            {
                return "DataGridViewComboBoxColumn";
            }
            else
            {
                return "NetronDataGridViewFreeBoxColumn";
            }
        }
        /// <summary>
        /// Rewrites controlSchema.xml to describe the form for proTable. It writes a formControls
        /// root with one datagrid formControl named after the table, one formControl per column of
        /// memAllColumns, and five button rows. Each formControl has name, type, length, allowNull
        /// and special children in that order, the field order the readers index by. A table of 4
        /// columns yields 10 formControl elements.
        /// </summary>
        private void funGenerateControlSchemaXml(String parDatabaseName, String parTableName)
        {
            XmlDocument vDocument = new XmlDocument();
            // With no resolver, loading fetches no external DTD or entity the file might
            // reference.
            vDocument.XmlResolver = null;
            // Load needs the file to exist and be well-formed, yet RemoveAll discards its content;
            // the document is rebuilt and saved over it.
            vDocument.Load("controlSchema.xml");
            vDocument.RemoveAll();
            XmlNode vFormControls = vDocument.CreateElement("formControls");
            vDocument.AppendChild(vFormControls);

            // vRelKeys and vRelCols run in parallel: position n holds proTable's n-th key and the
            // column name returned by that key's KeyColumns.Item(1).
            Key[] vRelKeys = new Key[proTable.Keys.Count];
            String[] vRelCols = new String[proTable.Keys.Count];
            Int32 vKeyIndex = 0;
            foreach (Key vKey in proTable.Keys)
            {
                vRelKeys[vKeyIndex] = vKey;
                vRelCols[vKeyIndex] = vKey.KeyColumns.Item(1);
                vKeyIndex++;
            }
            String vControlName = "";
            String vControlType = "";
            String vLength = "";
            String vAllowNulls = "";

            XmlNode vFormControl;
            XmlNode vName;
            XmlNode vType;
            XmlNode vLengthValue;
            XmlNode vAllowNullsValue;
            XmlNode vSpecial;

            XmlNode vNameText;
            XmlNode vTypeText;
            XmlNode vLengthValueText;
            XmlNode vAllowNullsValueText;
            XmlNode vSpecialText;

            // The grid row comes first, with length 0, allowNull 0 and an empty special; the
            // generators find it by its datagrid type.
            vFormControl = vDocument.CreateElement("formControl");
            vName = vDocument.CreateElement("name");
            vType = vDocument.CreateElement("type");
            vLengthValue = vDocument.CreateElement("length");
            vAllowNullsValue = vDocument.CreateElement("allowNull");
            vSpecial = vDocument.CreateElement("special");
            vNameText = vDocument.CreateTextNode(parTableName);
            vTypeText = vDocument.CreateTextNode("datagrid");
            vLengthValueText = vDocument.CreateTextNode("0");
            vAllowNullsValueText = vDocument.CreateTextNode("0");
            vSpecialText = vDocument.CreateTextNode("");

            vFormControl.AppendChild(vName);
            vName.AppendChild(vNameText);
            vFormControl.AppendChild(vType);
            vType.AppendChild(vTypeText);
            vFormControl.AppendChild(vLengthValue);
            vLengthValue.AppendChild(vLengthValueText);
            vFormControl.AppendChild(vAllowNullsValue);
            vAllowNullsValue.AppendChild(vAllowNullsValueText);
            vFormControl.AppendChild(vSpecial);
            vSpecial.AppendChild(vSpecialText);

            XmlNode vNode = vDocument.SelectSingleNode("//formControls");
            vNode.AppendChild(vFormControl);
            // For each column, special is 1 for an identity column or the referenced table name
            // for a combo. type comes from funSqlTypeToControlType, length is Column.Length as
            // text, and allowNull is 1 or 0.
            foreach (Column vColumn in memAllColumns)
            {
                vFormControl = vDocument.CreateElement("formControl");
                vName = vDocument.CreateElement("name");
                vType = vDocument.CreateElement("type");
                vLengthValue = vDocument.CreateElement("length");
                vAllowNullsValue = vDocument.CreateElement("allowNull");
                vSpecial = vDocument.CreateElement("special");

                String vSpecialValue = "";
                if (vColumn.Identity == true) { vSpecialValue = "1"; }
                vControlName = vColumn.Name;
                // Array.IndexOf returns the first key whose Item(1) column has this name, so when
                // two keys start with the same column only the earlier one decides.
                int vRelIndex = Array.IndexOf<string>(vRelCols, vColumn.Name);
                if (vRelIndex > -1)
                {
                    // A key other than proTable.PrimaryKey leads to its referenced table; a column
                    // matched to the primary key keeps its SQL-derived type.
                    if (proTable.PrimaryKey != vRelKeys[vRelIndex])
                    {
                        Database vDatabase = funGetDatabaseByName(parDatabaseName, "");
                        Table vRelTable = funGetTableByName(vDatabase, vRelKeys[vRelIndex].ReferencedTable, "");
                        // A referenced table with exactly one key turns the column into a combo.
                        // Its special holds that table's name, which later names the business
                        // class and select function used to fill it. With zero or several keys the
                        // column keeps its SQL-derived type.
                        if (vRelTable.Keys.Count == 1)
                        {
                            vControlType = funSqlTypeToControlType("combo");
                            // This replaces an identity marker of 1, so such a column is not
                            // filtered out as identity by funGenerateControls.
                            vSpecialValue = vRelTable.Name;
                        }
                        else
                        {
                            vControlType = funSqlTypeToControlType(vColumn.Datatype);
                        }
                    }
                    else
                    {
                        vControlType = funSqlTypeToControlType(vColumn.Datatype);
                    }
                }
                else
                {
                    vControlType = funSqlTypeToControlType(vColumn.Datatype);
                }
                vLength = vColumn.Length.ToString();
                vAllowNulls = vColumn.AllowNulls == true ? "1" : "0";

                XmlNode vNameValueText;
                XmlNode vTypeValueText;
                XmlNode vLengthValueValueText;
                XmlNode vAllowNullsValueValueText;
                XmlNode vSpecialValueText;

                vNameValueText = vDocument.CreateTextNode(vControlName);
                vTypeValueText = vDocument.CreateTextNode(vControlType);
                vLengthValueValueText = vDocument.CreateTextNode(vLength);
                vAllowNullsValueValueText = vDocument.CreateTextNode(vAllowNulls);
                vSpecialValueText = vDocument.CreateTextNode(vSpecialValue);

                vFormControl.AppendChild(vName);
                vName.AppendChild(vNameValueText);
                vFormControl.AppendChild(vType);
                vType.AppendChild(vTypeValueText);
                vFormControl.AppendChild(vLengthValue);
                vLengthValue.AppendChild(vLengthValueValueText);
                vFormControl.AppendChild(vAllowNullsValue);
                vAllowNullsValue.AppendChild(vAllowNullsValueValueText);
                vFormControl.AppendChild(vSpecial);
                vSpecial.AppendChild(vSpecialValueText);
                vNode.AppendChild(vFormControl);
            }
            // Five button rows close the list, named Add, Update, Delete, Save and GetById, each
            // of type button with length and allowNull 0.
            for (int i = 1; i <= 5; i++)
            {
                vFormControl = vDocument.CreateElement("formControl");
                vName = vDocument.CreateElement("name");
                vType = vDocument.CreateElement("type");
                vLengthValue = vDocument.CreateElement("length");
                vAllowNullsValue = vDocument.CreateElement("allowNull");
                vSpecial = vDocument.CreateElement("special");

                String vNameValue = "";
                if (i == 1) { vNameValue = "Add"; }
                else if (i == 2) { vNameValue = "Update"; }
                else if (i == 3) { vNameValue = "Delete"; }
                else if (i == 4) { vNameValue = "Save"; }
                else if (i == 5) { vNameValue = "GetById"; }
                XmlNode vNameValueText = vDocument.CreateTextNode(vNameValue);
                XmlNode vTypeValueText = vDocument.CreateTextNode("button");
                XmlNode vLengthValueValueText = vDocument.CreateTextNode("0");
                XmlNode vAllowNullsValueValueText = vDocument.CreateTextNode("0");
                XmlNode vSpecialValueText = vDocument.CreateTextNode("");

                vFormControl.AppendChild(vName);
                vName.AppendChild(vNameValueText);
                vFormControl.AppendChild(vType);
                vType.AppendChild(vTypeValueText);
                vFormControl.AppendChild(vLengthValue);
                vLengthValue.AppendChild(vLengthValueValueText);
                vFormControl.AppendChild(vAllowNullsValue);
                vAllowNullsValue.AppendChild(vAllowNullsValueValueText);
                vFormControl.AppendChild(vSpecial);
                vSpecial.AppendChild(vSpecialValueText);
                vNode.AppendChild(vFormControl);
            }
            // Saving overwrites the file that the helper methods reload by the same relative path
            // right after this call returns.
            vDocument.Save("controlSchema.xml");
        }
    }
}
