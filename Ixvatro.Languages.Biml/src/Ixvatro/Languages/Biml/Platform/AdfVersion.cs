namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>Data Factory targets: native Azure Data Factory (version 2) or Microsoft Fabric.</summary>
    public enum AdfVersion
    {
        V2 = 2,
        Version2 = V2,
        Native = V2,
        AdfNative = V2,
        Fabric = 3,
        AdfFabric = Fabric,
    }
}
