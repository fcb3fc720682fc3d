/*
 * Generates ASP.NET grid and edit pages and a Windows Forms button handler for tables of the Kurye
 * sample, then checks fragments of the produced text. Each test calls Sample.Connect before it
 * generates, and each generator call uses a new generator instance.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The ASP.NET pages and the GUI method, which read controlTypes.xml and controlSchema.xml from
/// the working folder.
/// </summary>
public class PageTests
{
    [Fact]
    public void GridPageCodeBehindAndMarkup()
    {
        Sample.Connect();
        string code = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormDataGridCsFile(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        Assert.Contains("public partial class Gonderi : WisePage", code);
        Assert.Contains("protected void wgrGonderi_NeedDataSource(", code);
        Assert.Contains("this.Business.DeleteGonderiByGonderiId(this.Entity);", code);
        string markup = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormDataGridDesignerCsFile(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        Assert.Contains("<cc1:wisegrid id=\"wgrGonderi\" runat=\"server\" OnDeleteData=\"wgrGonderi_DeleteData\" OnNeedDataSource=\"wgrGonderi_NeedDataSource\" EditForm=\"GonderiEdit.aspx\"", markup);
        Assert.Contains("<MasterTableView DataKeyNames=\"GonderiId\"", markup);
        Assert.Contains("</cc1:wisegrid>", markup);
    }

    [Fact]
    public void EditPageFillsTheForeignKeyFromTheLookupTable()
    {
        Sample.Connect();
        string code = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormEditCsFile(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        // SehirId is shown as a combo, so its handler loads rows through insBusSehir.SelectSehir
        // and displays SehirName while it stores SehirId.
        Assert.Contains("if(wcmSehirId.LoadComboBoxData())", code);
        Assert.Contains("insDataTableSehir = insBusSehir.SelectSehir();", code);
        Assert.Contains("wcmSehirId.SetData(insDataTableSehir,\"SehirName\",\"SehirId\");", code);
        Assert.Contains("wtbAlici.Text = this.Entity.Alici;", code);
        // Ucret is read through Value.Value, but TeslimTarihi takes wdpTeslimTarihi.Value
        // directly. This matches the entity asserted in TableLayerTests, where TeslimTarihi is
        // DateTime? and Ucret is a plain decimal.
        Assert.Contains("this.Entity.Ucret = wdbUcret.Value.Value;", code);
        Assert.Contains("this.Entity.TeslimTarihi = wdpTeslimTarihi.Value;", code);
        string markup = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormEditDesignerCsFile(Sample.Database, "Gonderi", "Kurye", Sample.AllTypes);
        Assert.Contains("<cc1:WiseComboBox ID=\"wcmSehirId\" runat=\"server\" ControlsLabel=\"lblSehirId\" AllowNull=\"false\" OnNeedsDataSource=\"wcmSehirId_NeedsDataSource\"></cc1:WiseComboBox>", markup);
        Assert.Contains("<cc1:WiseTextBox ID=\"wtbAlici\" runat=\"server\" ControlsLabel=\"lblAlici\" MaxLength = \"100\"", markup);
        // The key column GonderiId gets no input control in the edit markup.
        Assert.DoesNotContain("ID=\"wnbGonderiId\"", markup);
    }

    [Fact]
    public void EditPageGivesEachComboItsHandlerAndConvertsAStringKey()
    {
        Sample.Connect();
        string code = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormEditCsFile(Sample.Database, "Tasima", "Kurye", Sample.AllTypes);
        Assert.Contains("protected bool wcmCikisSehirId_NeedsDataSource()", code);
        Assert.Contains("protected bool wcmVarisSehirId_NeedsDataSource()", code);
        // Tasima has two combos, CikisSehirId and VarisSehirId, and each needs its own handler.
        // Equal counts of opening and closing braces show that emitting two handlers left no block
        // unclosed.
        Assert.Equal(code.Count(c => c == '{'), code.Count(c => c == '}'));
        code = new LayerGenerator.ASPNetGuiLayerGenerator().funGenerateFormEditCsFile(Sample.Database, "Ulke", "Kurye", Sample.AllTypes);
        // Ulke's key UlkeKodu is a string, as the entUlke constructor in TableLayerTests shows, so
        // the id kept in ViewState is assigned with ToString instead of being parsed.
        Assert.Contains("this.Entity.UlkeKodu = ViewState[\"Id\"].ToString();", code);
    }

    [Fact]
    public void GuiMethodOfTheInsertProcedure()
    {
        Sample.Connect();
        string text = new MethodGenerator.GuiMethodsGenerator().funGenerateGuiMethods(Sample.Database, "GonderiEkle", "Kurye");
        Assert.Contains("private void btnGonderiEkle_Click(object sender, EventArgs e)", text);
        // The numeric box value becomes the int SehirId through ToString and int.Parse, while the
        // text field Alici is copied as it is.
        Assert.Contains("insEntGonderi.SehirId = int.Parse(nbxSehirId.Value.ToString());", text);
        Assert.Contains("insEntGonderi.Alici = fbxAlici.Text;", text);
        Assert.Contains("insWssGonderi.InsertGonderi( insEntGonderi);", text);
    }
}
