/*
 * Builds an in-memory tabular model from a Biml tabular model AST. The model-level Translate
 * creates the Model and translates each referenced table with its columns, hierarchies, measures
 * and partitions. It then adds calculation groups, explicit relationships, roles, data sources,
 * perspectives and cultures, in that order. Table translation shares two pieces of state with the
 * model step: it fills a connections list that later becomes the data sources, and it appends
 * inferred or column-level relationships straight into model.Relationships. Enum values are
 * written out as strings whose first letter is lowercased by ToCamelCase. Role members can have
 * their SIDs resolved through a domain lookup.
 */
using Ixvatro.Biml.SsasTabularEmitter.Model;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Tabular;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using ModeType = Ixvatro.Biml.SsasTabularEmitter.Model.ModeType;

namespace Ixvatro.Biml.SsasTabularEmitter.Translators
{
    /// <summary>
    /// Holds no instance state. Every member is static, and the only shared data is the
    /// read-only-in-practice mapping list below.
    /// </summary>
    internal class TableTranslator
    {
        /// <summary>
        /// Each entry pairs a source DbType with a provider type and a tabular data type. Lookups
        /// take the first entry whose DbType matches, and each DbType appears once. For example, an
        /// Int32 source column maps to provider type Integer and tabular type Int64, which is
        /// written as "int64". A DbType with no entry makes the lookup return null, and callers
        /// then skip both the provider type and the data type.
        /// </summary>
        private static List<DataTypeMapping> DataTypeMappings = new List<DataTypeMapping>
                                                                    {
                                                                        new DataTypeMapping (DbType.AnsiString, TabularSourceProviderType.Char, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.Binary, TabularSourceProviderType.UnsignedTinyInt, TabularDataType.Binary),
                                                                        new DataTypeMapping (DbType.Byte, TabularSourceProviderType.UnsignedTinyInt, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.Boolean, TabularSourceProviderType.Boolean, TabularDataType.Boolean),
                                                                        new DataTypeMapping (DbType.Currency, TabularSourceProviderType.Currency, TabularDataType.Decimal),
                                                                        new DataTypeMapping (DbType.Date, TabularSourceProviderType.DBDate, TabularDataType.DateTime),
                                                                        new DataTypeMapping (DbType.DateTime, TabularSourceProviderType.DBTimeStamp, TabularDataType.DateTime),
                                                                        new DataTypeMapping (DbType.Decimal, TabularSourceProviderType.Numeric, TabularDataType.Double),
                                                                        new DataTypeMapping (DbType.Double, TabularSourceProviderType.Single, TabularDataType.Double),
                                                                        new DataTypeMapping (DbType.Guid, TabularSourceProviderType.Guid, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.Int16, TabularSourceProviderType.SmallInt, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.Int32, TabularSourceProviderType.Integer, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.Int64, TabularSourceProviderType.BigInt, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.Object, TabularSourceProviderType.Variant, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.SByte, TabularSourceProviderType.SmallInt, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.Single, TabularSourceProviderType.Single, TabularDataType.Double),
                                                                        new DataTypeMapping (DbType.String, TabularSourceProviderType.WChar, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.Time, TabularSourceProviderType.OneFortyFive, TabularDataType.DateTime),
                                                                        new DataTypeMapping (DbType.UInt16, TabularSourceProviderType.SmallInt, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.UInt32, TabularSourceProviderType.Integer, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.UInt64, TabularSourceProviderType.BigInt, TabularDataType.Int64),
                                                                        new DataTypeMapping (DbType.VarNumeric, TabularSourceProviderType.Numeric, TabularDataType.Double),
                                                                        new DataTypeMapping (DbType.AnsiStringFixedLength, TabularSourceProviderType.Char, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.StringFixedLength, TabularSourceProviderType.WChar, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.Xml, TabularSourceProviderType.OneFortyOne, TabularDataType.String),
                                                                        new DataTypeMapping (DbType.DateTime2, TabularSourceProviderType.DBTimeStamp, TabularDataType.DateTime),
                                                                        new DataTypeMapping (DbType.DateTimeOffset, TabularSourceProviderType.OneFortySix, TabularDataType.DateTime),
                                                                    };

        /// <summary>
        /// Turns one sourced relationship into a Model.Relationship and appends it to
        /// model.Relationships. It is called both from the model-level relationship loop and from
        /// the per-column loop in table translation. It adds nothing if the relationship, its
        /// target column or the source column is null, or if either column's parent is not an
        /// AstTabularMetadataNode.
        /// </summary>
        private static void EmitRelationship(AstTabularModelNode astTabularModel, Model.Model model, AstTabularColumnBaseNode sourceColumn, AstTabularSourcedRelationshipNode relationship)
        {
            if (relationship != null && relationship.TargetColumn != null && sourceColumn != null)
            {
                var astFromTabularTable = sourceColumn.ParentItem as AstTabularMetadataNode;
                var astToTabularTable = relationship.TargetColumn.ParentItem as AstTabularMetadataNode;

                if (astFromTabularTable != null && astToTabularTable != null)
                {
                    Model.Relationship item = new Model.Relationship(model);

                    // A fresh GUID in "D" form (hyphenated, 32 hex digits) is used as the name, so
                    // every call produces a different name.
                    item.Name = Guid.NewGuid().ToString("D");
                    // Table names go through GetRenderedName for this model, so they match the
                    // names the tables receive in Translate. Column names are used as they are.
                    item.FromTable = astFromTabularTable.GetRenderedName(astTabularModel);
                    item.FromColumn = sourceColumn.Name;
                    item.ToTable = astToTabularTable.GetRenderedName(astTabularModel);
                    item.ToColumn = relationship.TargetColumn.Name;
                    item.IsActive = relationship.IsActive;

                    // Cross-filtering is set only for the Both direction; otherwise it is left
                    // unset. Security filtering becomes "bothDirections" only when both Both and
                    // RowLevelSecurity hold. RowLevelSecurity with a single direction sets
                    // nothing.
                    if (relationship.FilterDirection == TabularRelationshipFilterDirection.Both)
                    {
                        item.CrossFilteringBehavior = "bothDirections";
                        if (relationship.RowLevelSecurity)
                        {
                            item.SecurityFilteringBehavior = "bothDirections";
                        }
                    }
                    // Only the side that differs is written. OneToOne sets FromCardinality "one",
                    // ManyToMany sets ToCardinality "many", and any other cardinality leaves both
                    // sides unset.
                    if (relationship.Cardinality == TabularRelationshipCardinality.OneToOne)
                    {
                        item.FromCardinality = "one";
                    }
                    if(relationship.Cardinality == TabularRelationshipCardinality.ManyToMany)
                    {
                        item.ToCardinality = "many";
                    }

                    model.Relationships.Add(item);
                }
            }
        }

        /// <summary>
        /// Entry point for one tabular model. rootNode supplies the principals when roles are
        /// inferred, and validationReporter collects warnings from role, perspective and culture
        /// translation. The project parameter is not read here.
        /// </summary>
        public static Model.Model Translate(AstTabularModelNode astTabularModel, AstRootNode rootNode, AstTabularProjectNode project, TabularCompatibilityLevel tabularCompatibilityLevel, ValidationReporter validationReporter)
        {
            var model = new Model.Model(null);
            // A null, empty or whitespace OutputLabel falls back to the model's Name.
            model.Name = String.IsNullOrWhiteSpace(astTabularModel.OutputLabel) ? astTabularModel.Name : astTabularModel.OutputLabel;

            // Implicit measures are discouraged only above compatibility level 1400 (Sql2017).
            if (tabularCompatibilityLevel > TabularCompatibilityLevel.Sql2017)
            {
                model.DiscourageImplicitMeasures = true;
            }

            // Each table whose underlying relational table has a connection adds one entry here,
            // so the list can hold the same connection several times until it is deduplicated
            // below.
            List<AstDbConnectionNode> connections = new List<AstDbConnectionNode>();

            foreach (AstTabularMetadataReferenceNode astTableReference in astTabularModel.Tables)
            {
                // Besides returning the table, this call may append relationships to
                // model.Relationships. Those inferred and column-level relationships therefore
                // come before the model-level relationships added later.
                Model.Table table = Translate(astTabularModel, model, astTableReference, connections);
                model.Tables.Add(table);
            }

            // Runs only after every referenced table has been added to model.Tables.
            CalculationGroupTranslator.Translate(astTabularModel, model, astTabularModel.CalculationGroups);

            foreach (var astRelationship in astTabularModel.Relationships)
            {
                EmitRelationship(astTabularModel, model, astRelationship.SourceColumn, astRelationship);
            }

            // With InferRoles set, a principal becomes a role if any of its table permissions
            // targets a table this model references, or any of its model permissions targets this
            // model. Other principals are ignored. Without InferRoles, only the model's role
            // references that have a non-null Principal are used.
            if (astTabularModel.InferRoles)
            {
                foreach (var principal in rootNode.Principals.Where(z =>
                                                                        {
                                                                            return z.Permissions.OfType<AstTabularTablePermissionNode>().Any(x => astTabularModel.Tables.Select(y => y.TabularTable).Contains(x.TabularTable)) ||
                                                                                   z.Permissions.OfType<AstTabularModelPermissionNode>().Any(x => astTabularModel == x.TabularModel);
                                                                        }))
                {
                    // Roles are added in the order the principals appear in rootNode.Principals.
                    model.Roles.Add(Translate(principal, model, astTabularModel, validationReporter));
                }
            }
            else
            {
                foreach (var principalReference in astTabularModel.Roles)
                {
                    if (principalReference.Principal != null)
                    {
                        model.Roles.Add(Translate(principalReference.Principal, model, astTabularModel, validationReporter));
                    }
                }
            }

            // Deduplicates with default equality on the connection nodes. For example, three
            // tables on connections A, A and B give [A, A, B], which becomes [A, B] and yields two
            // data sources.
            connections = connections.Distinct().ToList();

            foreach (var connection in connections)
            {
                DataSource astDataSource = new DataSource(model);
                astDataSource.Name = connection.Name;
                astDataSource.ConnectionString = connection.ConnectionString;

                // Impersonation settings are written only when the connection carries analysis
                // metadata; otherwise they stay unset.
                if (connection.AnalysisMetadata != null)
                {
                    astDataSource.ImpersonationMode = ToCamelCase(connection.AnalysisMetadata.ImpersonationMode.ToString());
                    astDataSource.Account = connection.AnalysisMetadata.AccountToImpersonate;
                }

                model.DataSources.Add(astDataSource);
            }

            // Perspectives and cultures are translated last, after all tables, relationships and
            // roles are already in the model.
            foreach (var perspective in astTabularModel.Perspectives)
            {
                model.Perspectives.Add(PerspectiveTranslator.Translate(perspective, model, validationReporter));
            }

            foreach (var culture in astTabularModel.Translations)
            {
                model.Cultures.Add(CultureTranslator.Translate(culture, model, validationReporter));
            }

            return model;
        }

        /// <summary>
        /// Creates a relationship from a relational reference column, if the column is one. A
        /// single-column table reference targets the first column of the foreign table's preferred
        /// key. A multiple-column table reference targets its explicit ForeignColumn. Any other
        /// column type adds nothing. FromTable uses the rendered name, while ToTable uses the
        /// foreign table's Name as it is.
        /// </summary>
        private static void InferRelationshipsFromColumn(AstTabularModelNode astTabularModel, AstTableColumnBaseNode sourceColumn, Model.Model model, AstTabularMetadataNode table)
        {
            if (sourceColumn is AstTableColumnTableReferenceNode col)
            {
                // The relationship object is built before the null checks. If any check fails, it
                // is simply never added to the model.
                var item = new Model.Relationship(model);

                item.Name = Guid.NewGuid().ToString("D");
                var foreignTable = col.ForeignTable;
                // Only the first key column is used, so composite keys yield a single-column
                // relationship.
                var foreignColumn = col.ForeignTable?.PreferredKey?.Columns.FirstOrDefault()?.Column;

                // Every link in the chain must be present: foreign table, this table, and a
                // preferred key with at least one column. Otherwise no relationship is added.
                if (foreignTable != null && table != null && foreignColumn != null)
                {
                    item.FromTable = table.GetRenderedName(astTabularModel);
                    item.FromColumn = col.Name;
                    item.ToTable = foreignTable.Name;
                    item.ToColumn = foreignColumn.Name;
                    model.Relationships.Add(item);
                }
            }
            else if (sourceColumn is AstMultipleColumnTableReferenceNode multiCol)
            {
                var foreignColumn = multiCol.ForeignColumn;
                var foreignTable = multiCol.ForeignTable;

                // This branch checks only the foreign column and foreign table, then calls
                // GetRenderedName on table directly.
                if (foreignColumn != null && foreignTable != null)
                {
                    Model.Relationship item = new Model.Relationship(model);

                    item.Name = Guid.NewGuid().ToString("D");
                    item.FromTable = table.GetRenderedName(astTabularModel);
                    item.FromColumn = multiCol.Name;
                    item.ToTable = foreignTable.Name;
                    item.ToColumn = foreignColumn.Name;
                    model.Relationships.Add(item);
                }
            }
        }

        private static string GetMemberTypeFromPrincipalType(PrincipalType type)
        {
            switch (type)
            {
                case PrincipalType.User:
                    return "user";
                case PrincipalType.Group:
                    return "group";
                default:
                    return "auto";
            }
        }

        /// <summary>
        /// Replaces every listed punctuation character with an underscore, doing one Replace pass
        /// per character. For example, "Sales.EU (Read)" becomes "Sales_EU _Read_"; spaces and
        /// letters are kept. Because several characters collapse to the same underscore, "A.B" and
        /// "A,B" both become "A_B". A null name would throw on the first Replace.
        /// </summary>
        private static string ScrubRoleName(string roleName)
        {
            var invalidCharactersInName = new[] { '.', ',', ';', '\'', '`', ':'
                                                  , '/', '\\', '*', '|'
                                                  , '?', '"', '&', '%'
                                                  , '$', '!', '+', '='
                                                  , '(', ')', '[', ']'
                                                  , '{', '}', '<', '>' };
            foreach (var invalidChar in invalidCharactersInName)
            {
                roleName = roleName.Replace(invalidChar, '_');
            }
            return roleName;
        }

        /// <summary>
        /// Builds one role from a principal. It sets a scrubbed name, documentation annotations as
        /// the description, one member per principal member (or the principal itself when there are
        /// none), table permissions limited to this model's tables, and a model permission level.
        /// </summary>
        private static Model.Role Translate(AstPrincipalNode principal, Model.Model model, AstTabularModelNode astTabularModel, ValidationReporter validationReporter)
        {
            Model.Role role = new Model.Role(model);

            role.Name = ScrubRoleName(principal.Name);
            role.Description = principal.CombineAnnotations(AnnotationType.Documentation);

            if (principal.Members.Any())
            {
                foreach (var member in principal.Members)
                {
                    Model.Member roleMember = new Model.Member(role);
                    // The member is added to the role first and filled in afterwards. The list
                    // holds the same object, so the later assignments still show up in the role.
                    role.Members.Add(roleMember);
                    roleMember.MemberName = member.Name;
                    //Parse Current Domain and username from member Name
                    var nameSplit = member.Name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    // SIDs are resolved in a fixed order. An explicit MemberId wins. Otherwise a
                    // name that splits on '/' into exactly two non-empty parts triggers a domain
                    // lookup. Otherwise no MemberId is set. For example, "DOMAIN/user" gives
                    // ["DOMAIN", "user"], "a//b" also gives two parts because empty entries are
                    // dropped, and "a/b/c" gives three parts and is skipped.
                    if(!string.IsNullOrEmpty(member.MemberId))
                    {
                        //If an Sid is already provided then use it
                        roleMember.MemberId = member.MemberId;
                    }
                    else if (nameSplit.Count() == 2)
                    {
                        //If there is a domain name then go to AD to get the member's Sid
                        try
                        {
                            // The running user's principal context is reused only when its
                            // ConnectedServer equals the domain part; otherwise a new domain
                            // context is opened. Any exception in this block, including one from
                            // UserPrincipal.Current, is caught and reported as a warning. The
                            // member then keeps its full name and no MemberId.
                            PrincipalContext context = UserPrincipal.Current.Context;
                            if (context == null || (context.ConnectedServer != nameSplit[0]))
                            {
                                context = new PrincipalContext(ContextType.Domain, nameSplit[0]);
                            }

                            // Only the User and Group types are looked up. For other types, the
                            // context is still created but no lookup is done.
                            if (member.Type == PrincipalType.User)
                            {
                                var id = UserPrincipal.FindByIdentity(context, nameSplit[1]);
                                // When the account is found, the member gets its SID string and
                                // its name is shortened to the bare account part, "user" in the
                                // example above. A null result leaves the full name, no MemberId
                                // and no warning.
                                if (id != null)
                                {
                                    roleMember.MemberId = id.Sid.ToString();
                                    roleMember.MemberName = nameSplit[1];
                                }
                            }
                            else if (member.Type == PrincipalType.Group)
                            {
                                var id = GroupPrincipal.FindByIdentity(context, nameSplit[1]);
                                if (id != null)
                                {
                                    roleMember.MemberId = id.Sid.ToString();
                                    roleMember.MemberName = nameSplit[1];
                                }
                            }
                        }
                        catch (Exception)
                        {
                            validationReporter.Report("SsasTabularPhase", Severity.Warning, $"Error while retrieving Sid for member {member.Name} in Principal {principal.Name}");
                        }
                    }
                    // This check runs for every member, whichever SID branch ran. An AzureUPN
                    // member with an explicit MemberId therefore ends up with both a MemberId and
                    // an IdentityProvider.
                    if(member.Type == PrincipalType.AzureUPN)
                    {
                        roleMember.IdentityProvider = member.Type.ToString();
                    }
                }
            }
            else
            {
                // A principal with no members becomes a single member named after the principal
                // itself. No SID lookup is attempted for it.
                Model.Member roleMember = new Model.Member(role);
                role.Members.Add(roleMember);
                roleMember.MemberName = principal.Name;
                if(principal.PrincipalType == PrincipalType.AzureUPN)
                {
                    roleMember.IdentityProvider = ToCamelCase(principal.PrincipalType.ToString());
                }
            }

            // Permissions on tables this model does not reference are dropped. Each kept
            // permission is named by the table node's Name, not its rendered name. Two permissions
            // on the same table produce two entries.
            foreach (var permission in principal.Permissions.OfType<AstTabularTablePermissionNode>())
            {
                if (astTabularModel.Tables.Select(x => x.TabularTable).Contains(permission.TabularTable))
                {
                    Model.TablePermission tablePermission = new Model.TablePermission(role);
                    tablePermission.FilterExpression = permission.FilterExpression;
                    tablePermission.Name = permission.TabularTable.Name;

                    role.TablePermissions.Add(tablePermission);
                }
            }

            // Each matching permission overwrites ModelPermission, so when several target this
            // model, the last one wins. With none, the value stays unset.
            foreach (var permission in principal.Permissions.OfType<AstTabularModelPermissionNode>())
            {
                if (permission.TabularModel == astTabularModel)
                {
                    role.ModelPermission = ToCamelCase(permission.PermissionLevel.ToString());
                }
            }

            return role;
        }

        private static Table GetFromTable(Model.Model model, AstTableColumnTableReferenceNode column)
        {
            var table = column.FirstParent<AstTableNode>();
            var fromMatches = table.AnalysisMetadata.OfType<AstTabularMetadataNode>().ToList();
            if (fromMatches.Count == 1)
            {
                return model.Tables.FirstOrDefault(i => i.Name == fromMatches[0].Name);
            }
            return null;
        }

        private static Table GetToTable(Model.Model model, AstTableColumnTableReferenceNode column)
        {
            string name = column.Name;          
            if(name.EndsWith("key", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 3);
            }
            return model.Tables.FirstOrDefault(i => i.Name == name);
        }



        /// <summary>
        /// Translates one table reference and appends its data connection to the shared connections
        /// list. It can also add relationships directly to model.Relationships. Columns come from
        /// the relational source when AutoCreateColumns is set, and from the tabular column list
        /// otherwise.
        /// </summary>
        public static Model.Table Translate(AstTabularModelNode astTabularModel, Model.Model model, AstTabularMetadataReferenceNode astTableReference, List<AstDbConnectionNode> connections)
        {
            var astTable = astTableReference.TabularTable;
            Model.Table table = new Model.Table(model);
            // A null DataCategory leaves the table's category unset.
            if (astTable.DataCategory != null) 
                table.DataCategory = astTable.DataCategory.ToString();
            table.Description = astTable.Description;
            table.IsHidden = astTable.IsHidden;
            table.Name = astTable.GetRenderedName(astTabularModel, astTableReference.OutputLabel);

            // The underlying relational table is the first AstTableNode ancestor. It can be null,
            // and each step below that uses it checks for null, except the AutoCreateColumns loop.
            var astUnderlyingTable = astTable.FirstParent<AstTableNode>();
            var connection = astUnderlyingTable?.Connection;
            if (astUnderlyingTable != null && astUnderlyingTable.Connection != null)
            {
                connections.Add(astUnderlyingTable.Connection);
            }
            

            // The auto partition is named after the table and selects every column of the
            // relational table. For example, schema "dbo" and table "Sales" give "SELECT
            // [dbo].[Sales].* FROM [dbo].[Sales]". Explicit partitions are appended later, so a
            // table can have both kinds.
            if (astTable.AutoCreateSinglePartition && astUnderlyingTable != null)
            {
                var partition = new Model.Partition(table);
                partition.Name = table.Name;
                table.Partitions.Add(partition);

                partition.Source = new Model.PartitionSource(partition);
                // Without a connection, the partition source has a query but no data source name.
                if (connection != null)
                {
                    partition.Source.DataSource = connection.Name;
                }

                partition.Source.Query = string.Format("SELECT [{0}].[{1}].* FROM [{0}].[{1}]", astUnderlyingTable.SchemaName, astUnderlyingTable.Name);
            }

            // Precondition: astTable must sit under an AstTableNode when AutoCreateColumns is set,
            // because its Columns are read without a null check. The tabular column list, and any
            // relationships declared on it, are not used in this branch.
            if (astTable.AutoCreateColumns)
            {
                foreach (AstTableColumnBaseNode column in astUnderlyingTable.Columns)
                {
                    var modelColumn = new Model.Column(table);
                    modelColumn.Name = column.Name;
                    // A DbType with no entry in the mapping list leaves the column without a data
                    // type and provider type.
                    var mapping = DataTypeMappings.FirstOrDefault(x => x.DbType == column.DataType);
                    if (mapping != null)
                    {
                        // For example, an Int32 source column gets DataType "int64" and the
                        // provider type name from the Integer mapping. Each auto-created column is
                        // also passed on for relationship inference.
                        modelColumn.DataType = ToCamelCase(mapping.TabularDataType.ToString());
                        modelColumn.SourceProviderType = mapping.SourceProviderTypeName;
                    }
                    modelColumn.State = ToCamelCase(ObjectState.ready.ToString());
                    modelColumn.SourceColumn = column.Name;

                    table.Columns.Add(modelColumn);
                    InferRelationshipsFromColumn(astTabularModel, column, model, astTable);
                }
            }
            else
            {
                foreach (var astColumn in astTable.Columns)
                {
                    Column column = Translate(table, astTable, astColumn);
                    table.Columns.Add(column);

                    // A tabular column with relationship inference turned on infers a relationship
                    // from its source column, and its own declared relationships are not emitted.
                    // Calculated columns, and tabular columns with inference set to None, emit
                    // their declared relationships instead.
                    if (astColumn is AstTabularColumnNode tabularColumnNode && 
                        tabularColumnNode.InferRelationships != InferRelationshipMode.None)
                    {
                        InferRelationshipsFromColumn(astTabularModel, tabularColumnNode.SourceColumn, model, astTable);
                    }
                    else
                    {
                        foreach (AstTabularSourcedRelationshipNode sourcedRelationship in astColumn.Relationships)
                        {
                            // The source column passed in is the nearest AstTabularColumnNode
                            // ancestor of the relationship node. If that yields null,
                            // EmitRelationship adds nothing.
                            EmitRelationship(astTabularModel, model, sourcedRelationship.FirstParent<AstTabularColumnNode>(), sourcedRelationship);
                        }
                    }
                }
            }

            // Hierarchies, measures and partitions are translated in AST order and appended to the
            // matching lists.
            foreach (var hierarchy in astTable.Hierarchies)
            {
                Model.Hierarchy translated = Translate(table, hierarchy);
                table.Hierarchies.Add(translated);
            }

            // Adding in measures
            foreach (var measure in astTable.Measures)
            {
                Model.Measure translated = Translate(table, measure);
                table.Measures.Add(translated);
            }

            foreach (var partition in astTable.Partitions)
            {
                Model.Partition translated = Translate(astTable, table, partition);
                table.Partitions.Add(translated);
            }

            return table;
        }

        /// <summary>
        /// Fills the properties shared by every column kind. Enum properties are lowercased by
        /// ToCamelCase. A DataCategory of "Uncategorized" in any letter case becomes null.
        /// IsDefaultImage and IsDefaultLabel are true only when this exact node is the table's
        /// default column, compared by reference. SortByColumn becomes the column's name, or null.
        /// </summary>
        private static Model.Column TranslateBase(Model.Table table, AstTabularMetadataNode astTable, AstTabularColumnBaseNode astColumn)
        {
            return new Model.Column(table)
                       {
                           Name = astColumn.Name,
                           Description = astColumn.Description,
                           Alignment = ToCamelCase(astColumn.Alignment.ToString()),
                           DataCategory = string.Equals(astColumn.DataCategory, "Uncategorized", StringComparison.OrdinalIgnoreCase) ? null : astColumn.DataCategory?.ToString(),
                           DataType = ToCamelCase(astColumn.DataType.ToString()),
                           DisplayFolder = astColumn.DisplayFolder,
                           DisplayOrdinal = astColumn.DisplayOrdinal,
                           ErrorMessage = astColumn.ErrorMessage,
                           FormatString = astColumn.FormatString,
                           IsAvailableInMDX = astColumn.IsAvailableInMDX,
                           IsDefaultImage = Object.ReferenceEquals(astTable.DefaultImageColumn, astColumn),
                           IsDefaultLabel = Object.ReferenceEquals(astTable.DefaultLabelColumn, astColumn),
                           IsHidden = astColumn.IsHidden,
                           IsKey = astColumn.IsKey,
                           IsNullable = astColumn.IsNullable,
                           IsUnique = astColumn.IsUnique,
                           KeepUniqueRows = astColumn.KeepUniqueRows,
                           SortByColumn = astColumn.SortByColumn == null ? null : astColumn.SortByColumn.Name,
                           SummarizeBy = ToCamelCase(astColumn.SummarizeBy.ToString()),
                           TableDetailPosition = astColumn.TableDetailPosition,
                           RefreshedTime = astColumn.RefreshedTime,
                           State = ToCamelCase(ObjectState.ready.ToString()),
                       };
        }

        /// <summary>
        /// Dispatches on the runtime column type, trying the tabular, calculated and
        /// calculated-table column kinds in that order. Any other type throws
        /// InvalidOperationException.
        /// </summary>
        private static Model.Column Translate(Model.Table table, AstTabularMetadataNode astTable, AstTabularColumnBaseNode astColumnBase)
        {
            var astColumnTabular = astColumnBase as AstTabularColumnNode;
            if (astColumnTabular != null)
            {
                return Translate(table, astTable, astColumnTabular);
            }

            var astColumnCalculated = astColumnBase as AstTabularCalculatedColumnNode;
            if (astColumnCalculated != null)
            {
                return Translate(table, astTable, astColumnCalculated);
            }

            var astColumnCalculatedTable = astColumnBase as AstTabularCalculatedTableColumnNode;
            if (astColumnCalculatedTable != null)
            {
                return Translate(table, astTable, astColumnCalculatedTable);
            }

            throw new InvalidOperationException("Unknown type of Table Base Column");
        }

        /// <summary>
        /// A sourced column takes its provider type and, unless its declared type is Table, its
        /// data type from the source column's DbType mapping. For example, a column declared Double
        /// over an Int32 source column gets "int64". Without a source column, or without a mapping,
        /// the declared data type stays and no provider type is set.
        /// </summary>
        private static Model.Column Translate(Model.Table table, AstTabularMetadataNode astTable, AstTabularColumnNode astColumn)
        {
            var output = TranslateBase(table, astTable, astColumn);

            if (astColumn.SourceColumn != null)
            {
                output.SourceColumn = astColumn.SourceColumn.Name;
                var dataTypeMapping = DataTypeMappings.FirstOrDefault(x => x.DbType == astColumn.SourceColumn.DataType);
                if (dataTypeMapping != null)
                {
                    output.SourceProviderType = dataTypeMapping.SourceProviderTypeName;

                    if (astColumn.DataType != TabularDataType.Table) 
                        output.DataType = ToCamelCase(dataTypeMapping.TabularDataType.ToString());
                }
            }
            else
            {
                output.SourceColumn = null;
            }

            return output;
        }

        /// <summary>
        /// Calculated columns keep the base data type and carry their formula as the expression.
        /// </summary>
        private static Model.Column Translate(Model.Table table, AstTabularMetadataNode astTable, AstTabularCalculatedColumnNode astColumn)
        {
            var output = TranslateBase(table, astTable, astColumn);

            output.Expression = astColumn.Formula;
            output.Type = "calculated";

            return output;
        }

        /// <summary>
        /// SourceColumn is written as "Table[Column]", using the name of the source column's
        /// nearest tabular metadata ancestor, or "UNKNOWN" if there is none. For example, a source
        /// column "Year" on table "Date" gives "Date[Year]". Without a source column, SourceColumn
        /// is null and a Table data type is kept.
        /// </summary>
        private static Model.Column Translate(Model.Table table, AstTabularMetadataNode astTable, AstTabularCalculatedTableColumnNode astColumn)
        {
            var output = TranslateBase(table, astTable, astColumn);

            output.Type = "calculatedTableColumn";

            if (astColumn.SourceTabularColumn != null)
            {
                var lookupParentObjectName = astColumn.SourceTabularColumn.FirstParent<AstTabularMetadataNode>()?.Name ?? "UNKNOWN"; 
                output.SourceColumn = lookupParentObjectName + "[" + astColumn.SourceTabularColumn.Name + "]";

                // Table-typed calculated-table columns take the source column's data type.
                if (astColumn.DataType == TabularDataType.Table)
                    output.DataType = ToCamelCase(astColumn.SourceTabularColumn.DataType.ToString());
            }
            else
            {
                output.SourceColumn = null;
            }

            return output;
        }

        /// <summary>
        /// Level ordinals come from the AST only when at least one level has a non-zero Ordinal;
        /// otherwise levels are numbered by position. For example, ordinals 0,0,0 become 0,1,2,
        /// while 0,2,1 are kept as 0,2,1. Duplicates such as 1,1 are kept unchanged.
        /// </summary>
        private static Model.Hierarchy Translate(Model.Table table, AstTabularHierarchyNode astHierarchy)
        {
            Model.Hierarchy output = new Model.Hierarchy(table);
            output.Name = astHierarchy.Name;
            output.Description = astHierarchy.Description;
            output.DisplayFolder = astHierarchy.DisplayFolder;
            output.IsHidden = astHierarchy.IsHidden;
            output.RefreshedTime = astHierarchy.RefreshedTime;

            bool somethingSpecified = astHierarchy.Levels.Any(x => x.Ordinal != 0);
            int levelOrdinal = 0;

            foreach (AstTabularLevelNode level in astHierarchy.Levels)
            {
                Model.Level translated = Translate(output, level, somethingSpecified ? level.Ordinal : levelOrdinal);
                output.Levels.Add(translated);

                levelOrdinal++;
            }

            output.State = ToCamelCase(ObjectState.ready.ToString());

            return output;
        }

        /// <summary>
        /// Column is taken from astLevel.Column.Name, so a level must reference a column.
        /// </summary>
        private static Model.Level Translate(Model.Hierarchy hierarchy, AstTabularLevelNode astLevel, int ordinalValue)
        {
            return new Model.Level(hierarchy)
                       {
                           Name = astLevel.Name, 
                           Description = astLevel.Description, 
                           Column = astLevel.Column.Name, 
                           Ordinal = ordinalValue
                       };
        }

        /// <summary>
        /// Built in two steps: the KPI constructor takes the finished measure as its parent, so the
        /// measure must exist first.
        /// </summary>
        private static Model.Measure Translate(Model.Table table, AstTabularMeasureNode astMeasure)
        {
            var measure = new Model.Measure(table)
                              {
                                  Name = astMeasure.Name,
                                  Description = astMeasure.Description,
                                  DisplayFolder = astMeasure.DisplayFolder,
                                  DataType = ToCamelCase(astMeasure.DataType.ToString()),
                                  ErrorMessage = astMeasure.ErrorMessage,
                                  Expression = astMeasure.Expression,
                                  FormatString = astMeasure.FormatString,
                                  IsHidden = astMeasure.IsHidden,
                                  State = ToCamelCase(ObjectState.ready.ToString()),
                              };

            measure.Kpi = Translate(measure, astMeasure.Kpi);

            return measure;
        }

        private static string GetFormatString()
        {
            return null;
        }

        /// <summary>
        /// A measure without a KPI gets null. Both the status and trend graphics are converted to
        /// strings by the same TabularKpiStatusGraphic converter.
        /// </summary>
        private static Model.KPI Translate(Model.Measure measure, AstTabularKpiNode astKpi)
        {
            if (astKpi == null)
            {
                return null;
            }

            var statusGraphicConverter = new EnumFriendlyValueConverter<TabularKpiStatusGraphic>();

            return new Model.KPI(measure)
                       {
                           Description = astKpi.Description,
                           StatusDescription = astKpi.StatusDescription,
                           StatusExpression = astKpi.StatusExpression,
                           StatusGraphic = statusGraphicConverter.ConvertToString(astKpi.StatusGraphic),
                           TargetDescription = astKpi.TargetDescription,
                           TargetExpression = astKpi.TargetExpression,
                           TargetFormatString = astKpi.TargetFormatString,
                           TrendDescription = astKpi.TrendDescription,
                           TrendExpression = astKpi.TrendExpression,
                           TrendGraphic = statusGraphicConverter.ConvertToString(astKpi.TrendGraphic)
                       };
        }

        /// <summary>
        /// A non-blank SourceQuery takes precedence over a non-blank Formula. A query partition
        /// gets the partition connection's name (null if there is none) and a DataView. A formula
        /// partition becomes a calculated source with the formula as its expression. When both are
        /// blank, the source has neither a query nor an expression. Mode and State are set in every
        /// case.
        /// </summary>
        private static Model.Partition Translate(AstTabularMetadataNode astTable, Model.Table table, AstTabularPartitionNode astPartition)
        {
            Model.Partition partition = new Model.Partition(table);
            partition.Name = astPartition.Name;
            partition.Description = astPartition.Description;
            partition.ErrorMessage = astPartition.ErrorMessage;
            partition.RefreshedTime = astPartition.RefreshedTime;
            partition.Source = new Model.PartitionSource(partition);
            if (!String.IsNullOrWhiteSpace(astPartition.SourceQuery))
            {
                partition.Source.Query = astPartition.SourceQuery;
                partition.Source.DataSource = astPartition.GetConnection()?.Name;
                partition.DataView = ToCamelCase(astPartition.DataView.ToString());

            }
            else if (!String.IsNullOrWhiteSpace(astPartition.Formula))
            {
                partition.Source.Expression = astPartition.Formula;
                partition.Source.Type = "calculated";
            }
            partition.Mode = ToCamelCase(ModeType.@default.ToString());
            partition.State = ToCamelCase(ObjectState.ready.ToString());

            return partition;
        }

        /// <summary>
        /// Lowercases only the first character, using the invariant culture, and leaves the rest as
        /// it is. For example, "Int64" becomes "int64" and "ReadRefresh" becomes "readRefresh". An
        /// empty string throws IndexOutOfRangeException and null throws NullReferenceException, so
        /// callers pass enum names, which are never empty.
        /// </summary>
        private static string ToCamelCase(string value)
        {
            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }
    }

}
