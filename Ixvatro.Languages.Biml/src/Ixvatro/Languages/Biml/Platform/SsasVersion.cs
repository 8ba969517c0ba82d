namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>SSAS (multidimensional) versions; SsasYYYY are the names --version accepts with the Ssas prefix.</summary>
    public enum SsasVersion
    {
        V2005 = 2005,
        Ssas2005 = V2005,
        V2008 = 2008,
        Ssas2008 = V2008,
        V2008R2 = 2009,
        Ssas2008R2 = V2008R2,
        V2012 = 2012,
        Ssas2012 = V2012,
        V2014 = 2014,
        Ssas2014 = V2014,
        V2016 = 2016,
        Ssas2016 = V2016,
        V2017 = 2017,
        Ssas2017 = V2017,
        V2019 = 2019,
        Ssas2019 = V2019,
        V2022 = 2022,
        Ssas2022 = V2022,
    }
}
