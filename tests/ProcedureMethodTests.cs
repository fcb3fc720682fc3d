/*
 * Checks the per-procedure generators for named stored procedures of the Kurye sample. The data
 * method fills a parameter collection and executes the procedure. The business method calls the
 * data method of each table involved. The web service and proxy methods forward the call. Tests
 * that change a static setting on CodeFactoryMain restore its default in finally, because the
 * other tests expect the ins prefix.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Main;
using Xunit;

public class ProcedureMethodTests
{
    [Fact]
    public void DataMethodOfTheInsertProcedure()
    {
        Sample.Connect();
        string text = new MethodGenerator.DataMethodsGenerator().funGenerateDataMethods(Sample.Database, "GonderiEkle", "Kurye");
        Assert.Contains("public void GonderiEkle(entGonderi parEntGonderi,DAL.DAL parDAL)", text);
        // Input values are added as strings through ToString, and each name is @p plus the column
        // name.
        Assert.Contains("insParamCollection.Add(\"@pAlici\",parEntGonderi.Alici.ToString());", text);
        // GonderiId is added with AddOutput, so the key travels as an output parameter of the
        // procedure.
        Assert.Contains("insParamCollection.AddOutput(\"@pGonderiId\",parEntGonderi.GonderiId.ToString());", text);
        Assert.Contains("parDAL.ExecuteNonQuery(\"GonderiEkle\",insParamCollection);", text);
    }

    [Fact]
    public void DataMethodReadsEachOutputFromItsCollectionByName()
    {
        Sample.Connect();
        // The instance identifier prefixes generated local variables. With loc, the collection
        // becomes locParamCollection instead of the insParamCollection asserted in the other
        // tests.
        CodeFactoryMain.memConfClassInstanceIdentifier = "loc";
        try
        {
            string text = new MethodGenerator.DataMethodsGenerator().funGenerateDataMethods(Sample.Database, "GonderiTeslimEt", "Kurye");
            // Each output is read back by name and parsed with the parse method of its column
            // type: DateTime for TeslimTarihi and bool for Acil.
            Assert.Contains("parEntGonderi.TeslimTarihi = DateTime.Parse(locParamCollection.GetOutputParameter(\"@pTeslimTarihi\").Value.ToString());", text);
            Assert.Contains("parEntGonderi.Acil = bool.Parse(locParamCollection.GetOutputParameter(\"@pAcil\").Value.ToString());", text);
        }
        finally
        {
            // Puts back the ins prefix that the other tests' expected strings depend on.
            CodeFactoryMain.memConfClassInstanceIdentifier = "ins";
        }
    }

    [Fact]
    public void DataMethodAddsAParameterOfTwoTablesOnce()
    {
        Sample.Connect();
        string text = new MethodGenerator.DataMethodsGenerator().funGenerateDataMethods(Sample.Database, "GonderiDurumEkle", "Kurye");
        // GonderiDurumEkle spans two tables that both carry GonderiId. The pattern matches Add(
        // but not AddOutput(, and exactly one such call must appear.
        Assert.Single(Regex.Matches(text, "Add\\(\"@pGonderiId\"").Cast<Match>());
    }

    [Fact]
    public void BusinessMethodOfTheInsertProcedure()
    {
        Sample.Connect();
        string text = new MethodGenerator.BusinessMethodsGenerator().funGenerateBusinessMethods(Sample.Database, "GonderiEkle", "Kurye");
        Assert.Contains("public void GonderiEkle(entGonderi parEntGonderi)", text);
        Assert.Contains("datGonderi insDatGonderi = new datGonderi();", text);
        Assert.Contains("insDatGonderi.GonderiEkle(parEntGonderi,insDal);", text);
    }

    [Fact]
    public void BusinessMethodClosesTheCallOfEachTable()
    {
        Sample.Connect();
        string text = new MethodGenerator.BusinessMethodsGenerator().funGenerateBusinessMethods(Sample.Database, "GonderiDurumEkle", "Kurye");
        Assert.Contains("public void GonderiDurumEkle(entGonderi parEntGonderi,entGonderiDurum parEntGonderiDurum)", text);
        // With two tables, the data method of each table is called with every entity plus insDal.
        // The trailing CRLF checks that each call is closed and ends its own line.
        Assert.Contains("\tinsDatGonderi.GonderiDurumEkle(parEntGonderi,parEntGonderiDurum,insDal);\r\n", text);
        Assert.Contains("\tinsDatGonderiDurum.GonderiDurumEkle(parEntGonderi,parEntGonderiDurum,insDal);\r\n", text);
    }

    [Fact]
    public void SelectMethodsReturnFromTheLastCallOnly()
    {
        Sample.Connect();
        string business = new MethodGenerator.BusinessMethodsGenerator().funGenerateBusinessMethods(Sample.Database, "GonderiListele", "Kurye");
        string webService = new MethodGenerator.WebServiceMethodsGenerator().funGenerateWebServiceMethods(Sample.Database, "GonderiListele", "Kurye");
        // Only the last table's call is returned, and the earlier calls are plain statements; the
        // single match of return below confirms this.
        Assert.Contains("\tinsDatGonderi.GonderiListele(parEntGonderi,parEntSehir,insDal);\r\n\treturn insDatSehir.GonderiListele(", business);
        Assert.Single(Regex.Matches(business, "return ").Cast<Match>());
        Assert.Contains("\tinsBusGonderi.GonderiListele(parEntGonderi,parEntSehir);\r\n\treturn insBusSehir.GonderiListele(", webService);
    }

    [Fact]
    public void MethodsOfAProcedureWithoutTablesKeepTheirParentheses()
    {
        Sample.Connect();
        // A procedure that involves no tables still gets an empty parameter list in the business,
        // web service and proxy methods.
        Assert.Contains("public void SunucuSaati()", new MethodGenerator.BusinessMethodsGenerator().funGenerateBusinessMethods(Sample.Database, "SunucuSaati", "Kurye"));
        Assert.Contains("public void SunucuSaati()", new MethodGenerator.WebServiceMethodsGenerator().funGenerateWebServiceMethods(Sample.Database, "SunucuSaati", "Kurye"));
        string proxy = new MethodGenerator.WebServiceProxyMethodsGenerator().funGenerateWebServiceProxyMethods(Sample.Database, "SunucuSaati", "Kurye");
        Assert.Contains("public void SunucuSaati()", proxy);
        Assert.Contains("insWspAirImport.SunucuSaati();", proxy);
    }

    [Fact]
    public void WebServiceMethodOfTheInsertProcedure()
    {
        Sample.Connect();
        string text = new MethodGenerator.WebServiceMethodsGenerator().funGenerateWebServiceMethods(Sample.Database, "GonderiEkle", "Kurye");
        // The WebMethod attribute must sit on the line directly above the signature.
        Assert.Contains("[WebMethod]\r\npublic void GonderiEkle(entGonderi parEntGonderi)", text);
        Assert.Contains("insBusGonderi.GonderiEkle(parEntGonderi);", text);
    }

    [Fact]
    public void WebServiceProxyMethodOfTheInsertProcedure()
    {
        Sample.Connect();
        string text = new MethodGenerator.WebServiceProxyMethodsGenerator().funGenerateWebServiceProxyMethods(Sample.Database, "GonderiEkle", "Kurye");
        Assert.Contains("public void GonderiEkle(entGonderi parEntGonderi)", text);
        Assert.Contains("insWspAirImport.GonderiEkle(parEntGonderi);", text);
    }
}
