/*
 * Drives the main form end to end: it connects through btnConnect, picks a table in the trvTables
 * tree, clicks btnGenerate, and then checks that txtOutput holds that table's stored procedures.
 */
using System.Windows.Forms;
using Main;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void MainWindowGeneratesTheStoredProceduresOfTheSelectedTable()
    {
        using (frmMain insForm = new frmMain())
        {
            insForm.Show();
            // The connection state lives statically on CodeFactoryMain, so an earlier test may
            // have left it open; closing it first makes the Connect click start from the same
            // state on every run.
            if (CodeFactoryMain.funIsConnectionOpen()) CodeFactoryMain.funDisconnect();
            ((Button)insForm.Controls.Find("btnConnect", false)[0]).PerformClick();
            TreeView insTables = (TreeView)insForm.Controls.Find("trvTables", false)[0];
            Assert.Equal("Kurye", insTables.Nodes[0].Text);
            // This selects the second child of the Kurye node, and the assertions below expect
            // that child to be the Gonderi table.
            insTables.SelectedNode = insTables.Nodes[0].Nodes[1];
            ((Button)insForm.Controls.Find("btnGenerate", false)[0]).PerformClick();
            string text = insForm.Controls.Find("txtOutput", false)[0].Text;
            Assert.Contains("CREATE PROC InsertGonderi", text);
            Assert.Contains("CREATE PROC SelectGonderiByGonderiId", text);
            Assert.Contains("CREATE PROC CheckGonderiExists", text);
        }
    }
}
