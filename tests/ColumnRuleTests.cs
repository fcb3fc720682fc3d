using System.Linq;
using Main;
using Xunit;

public class ColumnRuleTests
{
    private static string[] Names(SQLDMO.Column[] parColumns)
    {
        return parColumns.Select(c => c.Name).ToArray();
    }

    [Fact]
    public void SoftDeleteTableSplitsIdentifierNonIdentifierAndSoftDeleteColumns()
    {
        Sample.Connect();
        CodeFactoryMain.funGetColumns(Sample.Database, "", "Gonderi", "Kurye");
        Assert.True(CodeFactoryMain.memHasIsDeletedField);
        Assert.Equal(new[] { "GonderiId" }, Names(CodeFactoryMain.memIdentifierColumns));
        Assert.Equal(new[] { "SehirId", "Alici", "TeslimTarihi", "Ucret", "Acil", "SilinmisMi" }, Names(CodeFactoryMain.memNonIdentifierColumns));
        Assert.Equal(new[] { "SehirId", "Alici", "TeslimTarihi", "Ucret", "Acil" }, Names(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
        Assert.Equal(new[] { "SilinmisMi" }, Names(CodeFactoryMain.memIsDeletedColumns));
        Assert.Equal("ByGonderiId", CodeFactoryMain.memIdentifierHeader);
        Assert.Equal("BySehirIdAndAliciAndTeslimTarihiAndUcretAndAcil", CodeFactoryMain.memNonIdentifierHeader);
    }

    [Fact]
    public void TableWithoutSoftDeleteColumnKeepsEveryNonIdentifierColumn()
    {
        Sample.Connect();
        CodeFactoryMain.funGetColumns(Sample.Database, "", "Sehir", "Kurye");
        Assert.False(CodeFactoryMain.memHasIsDeletedField);
        Assert.Equal(new[] { "SehirId" }, Names(CodeFactoryMain.memIdentifierColumns));
        Assert.Equal(new[] { "SehirAdi" }, Names(CodeFactoryMain.memNonIdentifierColumns));
        Assert.Equal(new[] { "SehirAdi" }, Names(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
        Assert.Empty(CodeFactoryMain.memIsDeletedColumns);
    }

    [Fact]
    public void TableWithoutKeyOrIdentityTakesItsFirstColumnAsIdentifier()
    {
        Sample.Connect();
        CodeFactoryMain.funGetColumns(Sample.Database, "", "Kayit", "Kurye");
        Assert.Equal(new[] { "Mesaj" }, Names(CodeFactoryMain.memIdentifierColumns));
        Assert.Equal(new[] { "Tarih", "Kullanici" }, Names(CodeFactoryMain.memNonIdentifierColumns));
        Assert.Equal("ByTarihAndKullanici", CodeFactoryMain.memNonIdentifierHeader);
    }

    [Fact]
    public void TableWithTwoColumnKeyAndNoIdentity()
    {
        Sample.Connect();
        CodeFactoryMain.funGetColumns(Sample.Database, "", "GonderiDurum", "Kurye");
        Assert.Equal(new[] { "GonderiId", "SiraNo" }, Names(CodeFactoryMain.memIdentifierColumns));
        Assert.Equal(new[] { "Aciklama" }, Names(CodeFactoryMain.memNonIdentifierColumns));
        Assert.Equal(new[] { "GonderiId", "SiraNo", "Aciklama" }, Names(CodeFactoryMain.memNonIdentifierColumnsIsDeleted));
        Assert.Equal("ByGonderiIdAndSiraNo", CodeFactoryMain.memIdentifierHeader);
    }
}
