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
        Assert.Contains("insParamCollection.Add(\"@pAlici\",parEntGonderi.Alici.ToString());", text);
        Assert.Contains("insParamCollection.AddOutput(\"@pGonderiId\",parEntGonderi.GonderiId.ToString());", text);
        Assert.Contains("parDAL.ExecuteNonQuery(\"GonderiEkle\",insParamCollection);", text);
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
        Assert.Contains("\tinsDatGonderi.GonderiDurumEkle(parEntGonderi,parEntGonderiDurum,insDal);\r\n", text);
        Assert.Contains("\tinsDatGonderiDurum.GonderiDurumEkle(parEntGonderi,parEntGonderiDurum,insDal);\r\n", text);
    }

    [Fact]
    public void WebServiceMethodOfTheInsertProcedure()
    {
        Sample.Connect();
        string text = new MethodGenerator.WebServiceMethodsGenerator().funGenerateWebServiceMethods(Sample.Database, "GonderiEkle", "Kurye");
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
