/*
 * Turns the database, schema and table nodes of a Biml root into SQL Server DDL scripts and writes
 * them to a DDL folder under the configured target path. Execute reads the build settings and
 * calls one Emit method per node. Each call returns a DdlEmit holding that asset's preamble,
 * creation text and constraint/permission text. Execute then writes one combined script, one file
 * per asset, or both, depending on the DdlBuildMode flags. The combined script relies on the list
 * keeping databases, then schemas, then tables. GetUniqueName shares a list of emitted file names
 * across the per-asset loop so that file names do not collide.
 */
namespace Ixvatro.Biml.CoreLowerer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine.IR;
    using Ixvatro.Flow.FlowFramework.Engine.Kernel;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Platform;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Biml.CoreLowerer.Capabilities;

    [PhaseFriendlyName("RelationalEmitterPhase")]
    public class RelationalEmitterPhase : BasicPhase
    {
        #region Constructors

        public override string Name
        {
            get
            {
                return "RelationalEmitterPhase";
            }
        }

        /// <summary>
        /// Declares the IR this phase expects; Execute passes any other IR through unchanged.
        /// </summary>
        public override Type InputIRType
        {
            get
            {
                return typeof(AstIR);
            }
        }

        public RelationalEmitterPhase(string workflowUniqueName, RunnableContext runnableContext)
            : this(workflowUniqueName, runnableContext, null)
        {

        }

        public RelationalEmitterPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
           : base(workflowUniqueName, runnableContext, condition)
        {

        }

        #endregion

        #region Main

        /// <summary>
        /// Returns the input unchanged when the condition fails, the phase is disabled, or the IR
        /// is not an AstIR with an AstRootNode root. Otherwise it writes files as a side effect and
        /// returns the same AstIR object.
        /// </summary>
        public override IIR Execute(IIR predecessorIR)
        {
            if (!this.EvaluateCondition(predecessorIR) || this.IsPhaseDisabled(predecessorIR.CompilerSettings))
            {
                return predecessorIR;
            }

            if (predecessorIR is AstIR astIr)
            {
                if (astIr.RootItem is AstRootNode astRootNode)
                {
                    // An absent DdlBuildMode setting becomes Undefined; a present value of another
                    // type makes the cast throw.
                    DdlBuildMode ddlBuildMode = astIr.CompilerSettings.ContainsKey("DdlBuildMode") ? (DdlBuildMode)astIr.CompilerSettings["DdlBuildMode"] : DdlBuildMode.Undefined;
                    // DdlBuildMode is a set of flags: each of the two modes runs when its flag is set.
                    if ((ddlBuildMode & (DdlBuildMode.Single | DdlBuildMode.Multiple)) != 0)
                    {
                        // A missing or empty TargetPath is reported and nothing is written.
                        if (!astIr.CompilerSettings.ContainsKey("TargetPath") || string.IsNullOrEmpty(astIr.CompilerSettings["TargetPath"] as string))
                        {
                            RunnableContext.ValidationReporter.Report(null, Severity.Error, ValidationCode.ConfigurationInformation,
                                "Internal Error: Could not find required compiler setting TargetPath. Please contact Ixvatro Support for more information.",
                                "Please contact Ixvatro Support");
                            return astIr;
                        }

                        var targetPath = astIr.CompilerSettings["TargetPath"].ToString();

                        // Without a SqlVersion setting, scripts target SqlServer2016; the chosen
                        // version is passed to every emitter.
                        var sqlServerVersion = astIr.CompilerSettings.ContainsKey("SqlVersion") ? (SqlServerVersion)astIr.CompilerSettings["SqlVersion"] : SqlServerVersion.SqlServer2016;

                        // Filled in a fixed order: every database, then every schema, then tables,
                        // so each asset type forms one contiguous run in the list.
                        List<DdlEmit> ddlEmit = new List<DdlEmit>();
                        foreach (AstDatabaseNode databaseNode in astRootNode.Databases)
                        {
                            ddlEmit.Add(this.EmitDatabase(databaseNode, sqlServerVersion));
                        }
                        foreach (AstSchemaNode schemaNode in astRootNode.Schemas)
                        {
                            ddlEmit.Add(this.EmitSchema(schemaNode, sqlServerVersion));
                        }
                        // Only tables whose View is null are emitted here.
                        foreach (AstTableNode tableNode in astRootNode.Tables
                            .Where(i => i.View == null)
                            .Where(i => i.View == null || i.View.ViewType != ViewType.Materialized))
                        {
                            ddlEmit.Add(this.EmitTable(tableNode, sqlServerVersion));
                        }

                        // Create output directories
                        Directory.CreateDirectory(targetPath);
                        // CreateDirectory does nothing for folders that already exist, so a rerun
                        // reuses the same DDL folder, and WriteAllText overwrites files of the
                        // same name.
                        var ddlFilePath = Path.Combine(targetPath, "DDL");
                        Directory.CreateDirectory(ddlFilePath);

                        // Combined mode: every creation statement comes first, then every
                        // constraint and permission block, all in ddl.sql.
                        if ((ddlBuildMode & DdlBuildMode.Single) != 0)
                        {
                            StringBuilder fullDdlScript = new StringBuilder();
                            string previousAssetType = null;
                            foreach(var ddlData in ddlEmit)
                            {
                                // The preamble is written only when the asset type changes, and
                                // the types are contiguous, so all schemas share a single DECLARE
                                // @x. Databases and tables leave the preamble null, which
                                // AppendLine writes as a blank line.
                                if (previousAssetType != ddlData.AssetType)
                                {
                                    fullDdlScript.AppendLine(ddlData.FirstOnlyObjectCreation);
                                }
                                previousAssetType = ddlData.AssetType;
                                fullDdlScript.AppendLine(ddlData.ObjectCreation);
                            }
                            // A second pass places constraints and grants after every creation
                            // statement, so each of them runs only once all objects in the script
                            // exist.
                            foreach (var ddlData in ddlEmit)
                            {
                                fullDdlScript.AppendLine(ddlData.ConstraintCreation);
                            }

                            File.WriteAllText(Path.Combine(ddlFilePath, "ddl.sql"), fullDdlScript.ToString());

                        }

                        // Shared by the GetUniqueName calls so that each per-asset file in this
                        // run gets a distinct name.
                        var emittedFileNames = new List<string>();
                        if ((ddlBuildMode & DdlBuildMode.Multiple) != 0)
                        {
                            foreach (var ddlData in ddlEmit)
                            {
                                // Each file carries its own preamble, so a schema file declares @x
                                // itself and can run on its own.
                                StringBuilder ddlScript = new StringBuilder();
                                ddlScript.AppendLine(ddlData.FirstOnlyObjectCreation);
                                ddlScript.AppendLine(ddlData.ObjectCreation);
                                ddlScript.AppendLine(ddlData.ConstraintCreation);
                                
                                var fileName = this.GetUniqueName(emittedFileNames, ddlData.AssetName, ".ddl.sql");
                                File.WriteAllText(Path.Combine(ddlFilePath, fileName), ddlScript.ToString());
                            }
                        }
                    }
                    return astIr;
                }
            }

            return predecessorIR;
        }

        /// <summary>
        /// Returns baseName plus the extension if that name is unused; otherwise it inserts 2, 3
        /// and so on before the extension until the name is free, then records the result. Example:
        /// with dbo.Sales.ddl.sql and dbo.Sales2.ddl.sql already taken, baseName dbo.Sales yields
        /// dbo.Sales3.ddl.sql.
        /// </summary>
        private string GetUniqueName(List<string> emittedNames, string baseName, string baseExtension)
        {
            // Filenames are case-insensitive on windows. Case-insensitive comparer
            // would be better but it would not detect unicode homographs.
            int i = 2;
            string candidateFileName = baseName + baseExtension;
            while (emittedNames.Contains(candidateFileName))
            {
                candidateFileName = baseName + i.ToString() + baseExtension;
                i++;
            }
            emittedNames.Add(candidateFileName);
            return candidateFileName;
        }

        /// <summary>
        /// ObjectCreation gets partition functions first, then partition schemes (a scheme names
        /// its function), then the database script. ConstraintCreation gets the database permission
        /// nodes that reference this database. FirstOnlyObjectCreation stays null.
        /// </summary>
        private DdlEmit EmitDatabase(AstDatabaseNode databaseNode, SqlServerVersion sqlServerVersion)
        {
            DdlEmit ddlEmit = new DdlEmit("Database", databaseNode.ScopedName);

            StringBuilder objectCreationSqlScript = new StringBuilder();
            foreach (AstPartitionFunctionNode partitionFunctionNode in databaseNode.PartitionFunctions)
            {
                objectCreationSqlScript.AppendLine(DatabaseToPackageLowerer.EmitPartitionFunctionScript(partitionFunctionNode, sqlServerVersion));
                objectCreationSqlScript.AppendLine();
            }

            foreach (AstPartitionSchemeNode partitionSchemeNode in databaseNode.PartitionSchemes)
            {
                objectCreationSqlScript.AppendLine(DatabaseToPackageLowerer.EmitPartitionSchemeScript(partitionSchemeNode, sqlServerVersion));
                objectCreationSqlScript.AppendLine();
            }

            objectCreationSqlScript.AppendLine(DatabaseToPackageLowerer.EmitDatabaseScript(databaseNode, sqlServerVersion));
            ddlEmit.ObjectCreation = objectCreationSqlScript.ToString();

            bool hasPermissions = false;
            StringBuilder constraintCreationSqlScript = new StringBuilder();

            foreach (FrameworkItemReference frameworkItemReference in databaseNode.References)
            {
                if (frameworkItemReference.ReferencingItem is AstDatabasePermissionNode databasePermissionNode)
                {
                    hasPermissions = true;
                    constraintCreationSqlScript.AppendLine(PermissionsLowerer.ProcessPermission(databasePermissionNode));
                }
            }

            // With no permissions ConstraintCreation stays null, and both writers then append just
            // an empty line for it.
            if(hasPermissions)
            {
                ddlEmit.ConstraintCreation = constraintCreationSqlScript.ToString();
            }

            return ddlEmit;
        }

        private DdlEmit EmitSchema(AstSchemaNode schemaNode, SqlServerVersion sqlServerVersion)
        {
            DdlEmit ddlEmit = new DdlEmit("Schema", schemaNode.ScopedName);

            // A null name becomes empty. The literal form only doubles quotes for N'...'. The
            // bracketed form doubles ] for the [..] identifier and then doubles quotes, because it
            // sits inside the '...' string assigned to @x. Example: O'Brien] gives literal
            // O''Brien] and bracketed O''Brien]].
            string literalSchemaName = (schemaNode.Name ?? string.Empty).Replace("'", "''");
            string bracketedSchemaName = (schemaNode.Name ?? string.Empty).Replace("]", "]]").Replace("'", "''");
            // CREATE SCHEMA must start its own batch, so it runs through EXEC inside the IF. The
            // NOT EXISTS check lets the script rerun where the schema is already present.
            string schemaDdl = $"SET @x = 'CREATE SCHEMA [{bracketedSchemaName}];';\r\nIF NOT EXISTS (SELECT * FROM sys.schemas WHERE name = N'{literalSchemaName}')\r\nEXEC(@x);";

            // In the combined script this is emitted once for the whole run of schemas, since
            // declaring the same variable twice in one batch is a T-SQL error.
            ddlEmit.FirstOnlyObjectCreation = "DECLARE @x nvarchar(4000);";
            ddlEmit.ObjectCreation = schemaDdl + Environment.NewLine;

            bool hasPermissions = false;
            StringBuilder constraintCreationSqlScript = new StringBuilder();
            if (schemaNode.References.Any(item => item.ReferencingItem is AstSchemaPermissionNode))
            {
                foreach (AstSchemaPermissionNode schemaPermissionNode in schemaNode.References.Select(item => item.ReferencingItem).OfType<AstSchemaPermissionNode>())
                {
                    hasPermissions = true;
                    constraintCreationSqlScript.AppendLine(PermissionsLowerer.ProcessPermission(schemaNode, schemaPermissionNode));
                }
            }

            if (hasPermissions)
            {
                ddlEmit.ConstraintCreation = constraintCreationSqlScript.ToString();
            }

            return ddlEmit;
        }

        /// <summary>
        /// The CREATE TABLE text and the static-row inserts go to ObjectCreation. The constraint
        /// script, followed by table and column grants, goes to ConstraintCreation. Unlike the
        /// other emitters, both sections are always set, even when empty.
        /// </summary>
        private DdlEmit EmitTable(AstTableNode tableNode, SqlServerVersion sqlServerVersion)
        {
            DdlEmit ddlEmit = new DdlEmit("Table", tableNode.ScopedName);

            StringBuilder objectCreationSqlScript = new StringBuilder();
            StringBuilder constraintCreationSqlScript = new StringBuilder();

            objectCreationSqlScript.AppendLine(TableToPackageLowerer.EmitTableCreationScript(tableNode, sqlServerVersion));
            constraintCreationSqlScript.AppendLine(TableToPackageLowerer.EmitTableConstraintScript(tableNode, sqlServerVersion));

            bool hasPermissions = false;
            StringBuilder permissionsSqlScript = new StringBuilder();
            foreach (FrameworkItemReference frameworkItemReference in tableNode.References)
            {
                if (frameworkItemReference.ReferencingItem is AstTablePermissionNode permissionNode)
                {
                    hasPermissions = true;
                    permissionsSqlScript.AppendLine(PermissionsLowerer.ProcessPermission(tableNode, permissionNode));
                }
            }

            // Column permissions are found through each column's own references, not the table's.
            foreach (AstTableColumnBaseNode colNode in tableNode.Columns)
            {
                foreach (FrameworkItemReference frameworkItemReference in colNode.References)
                {
                    if (frameworkItemReference.ReferencingItem is AstColumnPermissionNode columnPermissionNode)
                    {
                        hasPermissions = true;
                        permissionsSqlScript.AppendLine(PermissionsLowerer.ProcessPermission(colNode, columnPermissionNode));
                    }
                }
            }

            // Grants are added after the constraint script within the same ConstraintCreation
            // text.
            if (hasPermissions)
            {
                constraintCreationSqlScript.AppendLine(permissionsSqlScript.ToString());
            }

            foreach (AstTableSourceBaseNode tableSourceNode in tableNode.Sources)
            {
                // Static rows become INSERT statements only when rows exist and no merge package
                // is requested. Because they sit in ObjectCreation, the combined script runs them
                // before any constraint text.
                if (tableSourceNode is AstTableStaticSourceNode astTableStaticSourceNode && astTableStaticSourceNode.Rows.Count > 0 && !astTableStaticSourceNode.EmitMergePackage)
                {
                    objectCreationSqlScript.AppendLine(TableToPackageLowerer.GetStaticSourceInsertStatements(tableNode.SchemaQualifiedName, tableNode.HasIdentity, astTableStaticSourceNode));
                }
            }

            ddlEmit.ObjectCreation = objectCreationSqlScript.ToString();
            ddlEmit.ConstraintCreation = constraintCreationSqlScript.ToString();

            return ddlEmit;
        }
    }

    #endregion

    /// <summary>
    /// Holds one asset's script pieces. AssetType groups assets in the combined script, and
    /// AssetName seeds the per-asset file name. FirstOnlyObjectCreation is a preamble shared per
    /// type, ObjectCreation creates the object, and ConstraintCreation holds constraints and grants
    /// written after all objects. Any part left unset stays null.
    /// </summary>
    public class DdlEmit
    {
        public string AssetType { get; set; }
        public string AssetName { get; set; }
        public string FirstOnlyObjectCreation { get; set; }
        public string ObjectCreation { get; set; }
        public string ConstraintCreation { get; set; }

        public DdlEmit(string assetType, string assetName)
        {
            this.AssetType = assetType;
            this.AssetName = assetName;
        }
    }
}
