/*
 * Checks the per-table generators on tables of the Kurye sample: the stored procedure script, the
 * entity class, the data and business layer classes, and the web service and proxy layers. The
 * asserted names line up across layers. Data methods carry the procedure names, the business layer
 * calls them, and the web service and proxy call the business methods by the same names. Tests
 * that change static settings on CodeFactoryMain, such as the soft-delete column name or the
 * function identifier, restore the defaults in finally, because every other test's expected text
 * uses them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Main;
using Xunit;

public class TableLayerTests
{
    [Fact]
    public void StoredProcedureScriptOfTheSoftDeleteTable()
    {
        Sample.Connect();
        string text = new CodeFactoryV3.SpGenerator().funGenerateSps(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        // The script first switches to the database passed in, here Kurye.
        Assert.StartsWith("USE Kurye\r\nGO\r\n", text);
        // The soft-delete column SilinmisMi gets a literal 0 instead of a parameter. The key
        // GonderiId is left out of the column list and comes back through the output parameter
        // checked next.
        Assert.Contains("INSERT INTO Gonderi(SehirId,Alici,TeslimTarihi,Ucret,Acil,SilinmisMi) VALUES(@pSehirId,@pAlici,@pTeslimTarihi,@pUcret,@pAcil,0)", text);
        Assert.Contains("@pGonderiId int output)", text);
        Assert.Contains("UPDATE Gonderi SET SehirId=@pSehirId,Alici=@pAlici,TeslimTarihi=@pTeslimTarihi,Ucret=@pUcret,Acil=@pAcil WHERE GonderiId=@pGonderiId", text);
        Assert.Contains("CREATE PROC DeleteGonderiByGonderiId\r\n\t(@pGonderiId int)", text);
        // Delete is soft: it sets SilinmisMi to 1 instead of removing the row.
        Assert.Contains("UPDATE Gonderi SET SilinmisMi=1  WHERE GonderiId=@pGonderiId", text);
        // Select-all returns only the rows whose soft-delete flag is 0.
        Assert.Contains("SELECT * FROM Gonderi WHERE SilinmisMi=0", text);
        Assert.Contains("SELECT * FROM Gonderi WHERE GonderiId=@pGonderiId", text);
        Assert.Contains("CREATE PROC RestoreGonderiByGonderiId", text);
        // The lookup procedure's name joins every column except the key and the soft-delete flag
        // with And, in table order: SehirId, Alici, TeslimTarihi, Ucret, Acil.
        Assert.Contains("CREATE PROC SelectGonderiBySehirIdAndAliciAndTeslimTarihiAndUcretAndAcil", text);
    }

    [Fact]
    public void InsertAloneOfASoftDeleteTableAddsTheExistsProcedure()
    {
        Sample.Connect();
        // Only Insert is requested, yet the exists procedure is still produced for this
        // soft-delete table.
        string text = new CodeFactoryV3.SpGenerator().funGenerateSps(Sample.Database, "Gonderi", "Kurye", new[] { CodeFactoryMain.enmTypesCanBeGenerated.Insert });
        Assert.Contains("CREATE PROC InsertGonderi", text);
        Assert.Contains("CREATE PROC CheckGonderiExists", text);
    }

    [Fact]
    public void StoredProcedureScriptFollowsTheSoftDeleteNameAndTheDecimalSize()
    {
        Sample.Connect();
        // The soft-delete column name is a static setting. Set to Pasif, it makes the Tasima
        // insert write Pasif with a literal 0.
        CodeFactoryMain.memIsDeletedFieldName = "Pasif";
        try
        {
            string text = new CodeFactoryV3.SpGenerator().funGenerateSps(Sample.Database, "Tasima", "Kurye", Sample.AllTypes);
            Assert.Contains("INSERT INTO Tasima(CikisSehirId,VarisSehirId,Agirlik,Pasif) VALUES(@pCikisSehirId,@pVarisSehirId,@pAgirlik,0)", text);
            // The decimal parameter keeps the column's precision and scale, here 10 and 3.
            Assert.Contains("@pAgirlik decimal(10,3)", text);
        }
        finally
        {
            // Puts back SilinmisMi, which the Gonderi assertions in the other tests expect.
            CodeFactoryMain.memIsDeletedFieldName = "SilinmisMi";
        }
    }

    [Fact]
    public void InsertProcedureOfATableWithoutIdentityReturnsNoKey()
    {
        Sample.Connect();
        string text = new CodeFactoryV3.SpGenerator().funGenerateSps(Sample.Database, "GonderiDurum", "Kurye", new[] { CodeFactoryMain.enmTypesCanBeGenerated.Insert });
        // GonderiDurum has no identity column, so the insert reads back no identity value.
        Assert.DoesNotContain("@@IDENTITY", text);
        // The NetronCodeFactoryv2 generator is driven through NetronCodeFactoryMain. That class is
        // constructed with the (local) server name, and its static funConnect is called before
        // generating.
        new NetronCodeFactoryMain("(local)");
        NetronCodeFactoryMain.funConnect();
        string older = new NetronCodeFactoryv2.SpGenerator().funGenerateSps(Sample.Database, "GonderiDurum", "Kurye", new[] { NetronCodeFactoryMain.enmTypesCanBeGenerated.Insert });
        // The last parameter must be followed by a line break, a tab and the closing parenthesis,
        // with no comma before them.
        Assert.Contains("@pAciklama varchar(200)\r\n\t)", older);
        Assert.DoesNotContain("@@IDENTITY", older);
    }

    [Fact]
    public void EntityClassOfTheSampleTable()
    {
        Sample.Connect();
        string text = new LayerGenerator.EntityObjectGenerator().funGenerateEntityObject(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        Assert.Contains("public class entGonderi", text);
        // The full constructor takes every column in table order, and TeslimTarihi is the only
        // nullable type, DateTime?.
        Assert.Contains("public entGonderi(int parGonderiId, int parSehirId, string parAlici, DateTime? parTeslimTarihi, decimal parUcret, bool parAcil, bool parSilinmisMi)", text);
        Assert.Contains("public entGonderi(int parGonderiId)", text);
        // Row values are converted by type: Convert.ToDateTime for dates and ToString for strings.
        Assert.Contains("this._TeslimTarihi = Convert.ToDateTime(parDataRow[\"TeslimTarihi\"]);", text);
        Assert.Contains("this._Alici = parDataRow[\"Alici\"].ToString();", text);
    }

    [Fact]
    public void EntityClassWritesOneConstructorASignature()
    {
        Sample.Connect();
        string text = new LayerGenerator.EntityObjectGenerator().funGenerateEntityObject(Sample.Database, "Ulke", "Kurye", Sample.AllTypes);
        // Exactly one constructor with a single string parameter must appear, because two with the
        // same signature would not compile.
        Assert.Single(Regex.Matches(text, @"public entUlke\(string \w+\)").Cast<Match>());
        Assert.Contains("public entUlke(string parUlkeKodu, string parUlkeAdi)", text);
    }

    [Fact]
    public void DataLayerClassOfTheSampleTable()
    {
        Sample.Connect();
        string text = new LayerGenerator.DataLayerGenerator().funGenerateDataLayer(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        Assert.Contains("public class datGonderi", text);
        Assert.Contains("public void InsertGonderi(entGonderi parEntGonderi, DbConnector parDbConnector)", text);
        // The output key is registered with its DbType rather than with a value.
        Assert.Contains("insDbParamCollection.AddOutput(\"@pGonderiId\",DbType.Int32);", text);
        Assert.Contains("parDbConnector.ExecuteNonQuery(\"DeleteGonderiByGonderiId\",insDbParamCollection);", text);
        // SelectGonderi takes no parameters, so null is passed in place of a collection.
        Assert.Contains("return parDbConnector.ExecuteDataTable(\"SelectGonderi\",null);", text);
        Assert.Contains("public void RestoreGonderiByGonderiId(entGonderi parEntGonderi, DbConnector parDbConnector)", text);
    }

    [Fact]
    public void RestoreOfALowerCaseTableMatchesTheEntityAndTheBusinessCall()
    {
        Sample.Connect();
        string data = new LayerGenerator.DataLayerGenerator().funGenerateDataLayer(Sample.Database, "adres", "Kurye", Sample.AllTypes);
        string business = new LayerGenerator.BusinessLayerGenerator().funGenerateBusinessLayer(Sample.Database, "adres", "Kurye", Sample.AllTypes);
        // The lower-case table name adres becomes Adres in the method and entity names, and the
        // business call must use the same spelling.
        Assert.Contains("public void RestoreAdresByAdresId(entAdres ", data);
        Assert.Contains("insDatAdres.RestoreAdresByAdresId(", business);
    }

    [Fact]
    public void BusinessLayerClassOfTheSampleTable()
    {
        Sample.Connect();
        string text = new LayerGenerator.BusinessLayerGenerator().funGenerateBusinessLayer(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        Assert.Contains("public class busGonderi:BusinessBase", text);
        Assert.Contains("insDatGonderi.SelectGonderiBySehirIdAndAliciAndTeslimTarihiAndUcretAndAcil(parEntGonderi, insDbConnector);", text);
        // The lookup by all non-key columns fills insDataTableGonderi, and the new key is taken
        // from its first cell and stored on the entity.
        Assert.Contains("parEntGonderi.GonderiId=Convert.ToInt32(insDataTableGonderi.Rows[0][0]);", text);
        Assert.Contains("insDatGonderi.RestoreGonderiByGonderiId(parEntGonderi, insDbConnector);", text);
        Assert.Contains("public void DeleteGonderiByGonderiId(entGonderi parEntGonderi)", text);
        Assert.Contains("return insDatGonderi.SelectGonderi(insDbConnector);", text);
    }

    [Fact]
    public void BusinessSelectAndItsCallersTakeTheFunctionIdentifierFirst()
    {
        Sample.Connect();
        // With the function identifier set to fun, the business select becomes funSelectGonderi.
        // The grid page then calls both its select and its delete with the prefix.
        CodeFactoryMain.memConfClassFunctionIdentifier = "fun";
        try
        {
            string text = new LayerGenerator.BusinessLayerGenerator().funGenerateBusinessLayer(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
            Assert.Contains("public DataTable funSelectGonderi()", text);
            string page = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormDataGridCsFile(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
            Assert.Contains("= this.Business.funSelectGonderi();", page);
            Assert.Contains("this.Business.funDeleteGonderiByGonderiId(this.Entity);", page);
        }
        finally
        {
            // The empty default gives the unprefixed names asserted in the other tests, such as
            // SelectGonderi.
            CodeFactoryMain.memConfClassFunctionIdentifier = "";
        }
    }

    [Fact]
    public void WebServiceLayersCallTheBusinessLayersMethods()
    {
        Sample.Connect();
        string business = new LayerGenerator.BusinessLayerGenerator().funGenerateBusinessLayer(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        string webService = new LayerGenerator.WebServiceLayerGenerator().funGenerateWebServiceLayer(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        string proxy = new LayerGenerator.WebServiceProxyLayerGenerator().funGenerateWebServiceProxyLayer(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        // The pattern catches methods whose first parameter is an entGonderi, plus parameterless
        // DataTable methods. Each match fills only one group and the other yields an empty string,
        // so joining the two gives the method name.
        string[] methods = Regex.Matches(business, @"public \w+ (\w+)\(entGonderi|public DataTable (\w+)\(\)").Cast<Match>().Select(m => m.Groups[1].Value + m.Groups[2].Value).ToArray();
        // The order is fixed: insert, update, delete, then the two selects.
        Assert.Equal(new[] { "InsertGonderi", "UpdateGonderiByGonderiId", "DeleteGonderiByGonderiId", "SelectGonderi", "SelectGonderiByGonderiId" }, methods);
        Assert.Contains("public class wspGonderi : System.Web.Services.WebService", webService);
        Assert.Contains("public class wssGonderi", proxy);
        // No doc comment may start on the same line as the closing brace before it.
        Assert.DoesNotContain("}/// <summary>", webService);
        // The parameterless select returns the service call directly. The loop below checks that
        // no method returns a call made with parEntGonderi.
        Assert.Contains("return insWspAirImport.SelectGonderi();", proxy);
        // Every business method must be called by the web service, and the proxy must have a
        // public method of the same name that calls the service.
        foreach (string method in methods)
        {
            Assert.DoesNotContain("return insWspAirImport." + method + "(parEntGonderi)", proxy);
            Assert.Contains("insBusGonderi." + method + "(", webService);
            Assert.Matches(@"public \w+ " + method + @"\(", proxy);
            Assert.Contains("insWspAirImport." + method + "(", proxy);
        }
    }
}
