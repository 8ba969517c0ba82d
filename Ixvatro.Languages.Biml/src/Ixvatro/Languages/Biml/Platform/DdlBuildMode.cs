using System;

namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>
    /// How relational DDL is emitted. None, Undefined and Silent (the default) all emit no DDL;
    /// Single/SingleSqlFile writes one script, Multiple/MultipleSqlFiles one per object.
    /// </summary>
    [Flags]
    public enum DdlBuildMode
    {
        None = 0,
        Undefined = None,
        Silent = None,
        SsisPackages = 1,
        SingleSqlFile = 2,
        Single = SingleSqlFile,
        MultipleSqlFiles = 4,
        Multiple = MultipleSqlFiles,
    }
}
