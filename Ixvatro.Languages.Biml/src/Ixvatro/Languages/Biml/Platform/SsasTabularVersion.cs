namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>
    /// SSAS tabular versions by compatibility level: V1400 is SQL Server 2017's level, V1500
    /// 2019's, V1600 2022's; Sql2016 is level 1200.
    /// </summary>
    public enum SsasTabularVersion
    {
        Sql2016 = 1200,
        V1400 = 1400,
        Sql2017 = V1400,
        V1470 = 1470,
        V1500 = 1500,
        Sql2019 = V1500,
        V1600 = 1600,
        Sql2022 = V1600,
    }
}
