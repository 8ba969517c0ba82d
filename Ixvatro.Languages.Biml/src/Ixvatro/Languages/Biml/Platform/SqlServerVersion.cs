namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>SQL Server versions; SqlYYYY are the names --version accepts with the Sql prefix.</summary>
    public enum SqlServerVersion
    {
        V2005 = 2005,
        Sql2005 = V2005,
        V2008 = 2008,
        Sql2008 = V2008,
        V2008R2 = 2009,
        Sql2008R2 = V2008R2,
        V2012 = 2012,
        Sql2012 = V2012,
        V2014 = 2014,
        Sql2014 = V2014,
        V2016 = 2016,
        Sql2016 = V2016,
        SqlServer2016 = V2016,
        V2017 = 2017,
        Sql2017 = V2017,
        V2019 = 2019,
        Sql2019 = V2019,
        V2022 = 2022,
        Sql2022 = V2022,
    }
}
