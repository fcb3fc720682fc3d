using Main;
using Xunit;

// The program keeps its connection and catalog state in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The sample database that stubs/start-mariadb.sh loads from stubs/sample.sql.
/// </summary>
public static class Sample
{
    public const string Database = "Kurye";

    public static readonly CodeFactoryMain.enmTypesCanBeGenerated[] AllTypes =
    {
        CodeFactoryMain.enmTypesCanBeGenerated.Insert,
        CodeFactoryMain.enmTypesCanBeGenerated.Update,
        CodeFactoryMain.enmTypesCanBeGenerated.Delete,
        CodeFactoryMain.enmTypesCanBeGenerated.Select,
        CodeFactoryMain.enmTypesCanBeGenerated.SelectById
    };

    /// <summary>Connects through CodeFactoryMain with the integrated login, as the main window does.</summary>
    public static void Connect()
    {
        new CodeFactoryMain("(local)");
        CodeFactoryMain.funConnect();
    }
}
