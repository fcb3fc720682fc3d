using System;
using System.Linq;
using System.Windows.Forms;
using Main;
using Xunit;

public class ConnectionTests
{
    [Fact]
    public void IntegratedLoginConnectsAndDisconnects()
    {
        Sample.Connect();
        Assert.True(CodeFactoryMain.funIsConnectionOpen());
        CodeFactoryMain.funDisconnect();
        Assert.False(CodeFactoryMain.funIsConnectionOpen());
    }

    [Fact]
    public void LoginAndPasswordConnectAfterAnIntegratedLogin()
    {
        Sample.Connect();
        new CodeFactoryMain("(local)", "master", "codefactory", "codefactory");
        CodeFactoryMain.funConnect();
        Assert.True(CodeFactoryMain.funIsConnectionOpen());
        Assert.Equal(new[] { "Kurye" }, CodeFactoryMain.insSQLServer.Databases.Cast<SQLDMO.Database>().Where(d => !d.SystemObject).Select(d => d.Name));
        Assert.Contains("LAST_INSERT_ID()", CodeFactoryMain.funGetStoredProcedureByName(CodeFactoryMain.funGetDatabaseByName("Kurye", ""), "GonderiEkle", "Kurye").Text);
    }

    [Fact]
    public void WrongPasswordShowsTheServersMessage()
    {
        Sample.Connect();
        new CodeFactoryMain("(local)", "master", "codefactory", "wrong");
        Exception ex = Assert.Throws<Exception>(() => CodeFactoryMain.funConnect());
        Assert.Contains("Access denied for user 'codefactory'", ex.Message);
    }

    [Fact]
    public void TableTreeHoldsUserDatabasesAndTheirTables()
    {
        Sample.Connect();
        TreeView tree = new TreeView();
        CodeFactoryMain.funFillTreeView(ref tree);
        TreeNode database = Assert.Single(tree.Nodes.Cast<TreeNode>());
        Assert.Equal("Kurye", database.Text);
        Assert.Equal(new[] { "adres", "Gonderi", "GonderiDurum", "Kayit", "Sehir", "Tasima", "Ulke" }, database.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("Kurye", database.Nodes[0].Tag);

        CodeFactoryMain.funDisconnect();
        CodeFactoryMain.funFillTreeView(ref tree);
        Assert.Empty(tree.Nodes);
    }

    [Fact]
    public void ProcedureTreeHoldsTheProcedures()
    {
        Sample.Connect();
        TreeView tree = new TreeView();
        CodeFactoryMain.funFillTreeViewWithStoredProcedures(ref tree);
        TreeNode database = Assert.Single(tree.Nodes.Cast<TreeNode>());
        Assert.Equal(new[] { "GonderiDurumEkle", "GonderiEkle", "GonderiListele", "GonderiTeslimEt", "SunucuSaati" }, database.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("Kurye", database.Nodes[0].Tag);
    }

    [Fact]
    public void SaveWritesTheTextToTheFile()
    {
        string path = System.IO.Path.GetTempFileName();
        CodeFactoryMain.funCreateFile(path, "CREATE PROC SelectGonderi");
        Assert.Equal("CREATE PROC SelectGonderi", System.IO.File.ReadAllText(path));
        System.IO.File.Delete(path);
    }
}
