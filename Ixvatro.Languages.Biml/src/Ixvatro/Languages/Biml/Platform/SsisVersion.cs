namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>
    /// SSIS versions, ordered so later versions compare greater. SsisYYYY are the names --version
    /// accepts with the Ssis prefix; Ssis100 (the 10.0 engine), Sql2012/v2012 and SS2016 are the
    /// names the importer uses for the same versions. Default means "not chosen".
    /// </summary>
    public enum SsisVersion
    {
        Default = 0,
        V2005 = 2005,
        Ssis2005 = V2005,
        V2008 = 2008,
        Ssis2008 = V2008,
        Ssis100 = V2008,
        V2008R2 = 2009,
        Ssis2008R2 = V2008R2,
        V2012 = 2012,
        Ssis2012 = V2012,
        Sql2012 = V2012,
        v2012 = V2012,
        V2014 = 2014,
        Ssis2014 = V2014,
        V2016 = 2016,
        Ssis2016 = V2016,
        SS2016 = V2016,
        V2017 = 2017,
        Ssis2017 = V2017,
        V2019 = 2019,
        Ssis2019 = V2019,
        V2022 = 2022,
        Ssis2022 = V2022,
    }
}
