/*
 * Turns an SSIS data profiling task into an AstDataProfilingTaskNode by reading its object data.
 * Task-level settings come from a DataProfilingTaskData element, and the profile requests come
 * from an XML document stored as text inside its ProfileInput element. Each request element is
 * dispatched by its namespaced name to a builder for one request kind. That builder first applies
 * the shared name, connection and table settings and then reads its own fields. Column references
 * go through GetColumnName, which maps wildcards and missing columns to "*". Unrecognized request
 * kinds are dropped, and a task without DataProfilingTaskData yields null instead of a node.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Ixvatro.Biml.SsisEmitter.Model.Enums;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Managed;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Transformation;
    using Ixvatro.Flow.FlowFramework.Model;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// This class translates DataProfilingTask objects from the IR to the BTE framework.
    /// </summary>
    static internal class DataProfilingTranslator
    {
        /// <summary>
        /// Holds the namespace in the {uri} form, so ns + "Timeout" converts to a namespaced XName.
        /// Every element lookup inside the profile input document uses it, while the outer
        /// DataProfilingTaskData element and all attributes are read without a namespace.
        /// </summary>
        static string ns = "{http://schemas.microsoft.com/sqlserver/2008/DataDebugger/}";

        #region Methods

        /// <summary>
        /// Translates the data profiling task.
        /// </summary>
        /// <param name="executable">The data profiling task.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context object that contains the component reference.</param>
        /// <returns>A translated task node.</returns>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateDataProfilingTask(executable, parentItem, context);
        }

        /// <summary>
        /// Translates the data profiling task.
        /// </summary>
        /// <param name="executable">The data profiling task.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context object that contains the component reference.</param>
        /// <returns>A translated task node.</returns>
        public static AstDataProfilingTaskNode TranslateDataProfilingTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            var data = Utility.GetObjectDataElement(executable.ObjectData.Xml, out var nsResolver);

            // The lookup is by local name only; if the element is missing, the method returns null
            // without creating a node or running the shared executable translation.
            var element = data.Element("DataProfilingTaskData");

            if (element != null)
            {
                AstDataProfilingTaskNode node = new AstDataProfilingTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                // Copies the settings shared by all executables before the task-specific fields
                // are read.
                ExecutableTranslator.Translate(executable, node, context);

                // A missing OverwriteDestination attribute falls back to the default value
                // declared on the node type.
                node.OverwriteDestination = Utility.ConvertAttributeValueToBiml<bool>(element, "OverwriteDestination", AstDataProfilingTaskNode.OverwriteDestinationDefaultValue);
                // The destination is resolved from the DestinationType and Destination attributes
                // together through TaskResourceTranslator, with this node passed along.
                node.Destination = TaskResourceTranslator.GetTaskSourceResource(context, node, Utility.GetAttributeValue<string>(element, "DestinationType"), Utility.GetAttributeValue<string>(element, "Destination"));

                var profileInputElement = element.Element("ProfileInput");

                if (profileInputElement != null)
                {
                    // ProfileInput holds a whole XML document as text, so its Value is parsed a
                    // second time; a malformed document makes XDocument.Parse throw, and that is
                    // not caught here. DataProfileInput is looked up as a child of that document's
                    // root.
                    var profInput = XDocument.Parse(profileInputElement.Value).Root.Element(ns +  "DataProfileInput");

                    if (profInput != null)
                    {
                        // Timeout and the request list are read only when DataProfileInput exists;
                        // otherwise the node keeps its initial values for both.
                        node.Timeout = Utility.GetElementValue<int>(profInput, ns + "Timeout");

                        var requests = profInput.Element(ns + "Requests");

                        if (requests != null)
                        {
                            // Requests are added in document order; any child whose name the
                            // dispatcher does not recognize comes back null and is skipped.
                            foreach (XElement requestElement in requests.Elements())
                            {
                                AstDataProfileRequestNode request = ProcessDataProfilingRequest(context, node, requestElement);

                                if (request != null)
                                {
                                    node.ProfileRequests.Add(request);
                                }
                            }
                        }
                    }
                }

                
                return node;
            }

            return null;
        }

        /// <summary>
        /// Compares full namespaced names, so a request element outside ns, or one with an unlisted
        /// local name, returns null; InclusionProfileRequest is routed to the value inclusion
        /// builder.
        /// </summary>
        private static AstDataProfileRequestNode ProcessDataProfilingRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            if (element.Name == (ns + "ColumnNullRatioProfileRequest"))
            {
                return ProcessColumnNullRatioProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "ColumnStatisticsProfileRequest"))
            {
                return ProcessColumnStatisticsProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "ColumnLengthDistributionProfileRequest"))
            {
                return ProcessColumnLengthDistributionProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "ColumnValueDistributionProfileRequest"))
            {
                return ProcessColumnValueDistributionProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "ColumnPatternProfileRequest"))
            {
                return ProcessColumnPatternProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "CandidateKeyProfileRequest"))
            {
                return ProcessCandidateKeyProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "FunctionalDependencyProfileRequest"))
            {
                return ProcessFunctionalDependencyProfileRequest(context, parentItem, element);
            }
            else if (element.Name == (ns + "InclusionProfileRequest"))
            {
                return ProcessValueInclusionProfileRequest(context, parentItem, element);
            }

            return null;
        }

        /// <summary>
        /// Builds a candidate key request: base settings first, then the threshold setting, the key
        /// strength threshold and the violation limit, then the key columns.
        /// </summary>
        private static AstDataProfileRequestNode ProcessCandidateKeyProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstCandidateKeyProfileRequestNode profileRequest = new AstCandidateKeyProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.ThresholdSetting = Utility.GetElementValue<ProfileRequestThresholdSetting>(element, ns + "ThresholdSetting");
            profileRequest.KeyStrengthThreshold = Utility.GetElementValue<double>(element, ns + "KeyStrengthThreshold");
            profileRequest.MaxNumberOfViolations = Utility.GetElementValue<int>(element, ns + "MaxNumberOfViolations");

            // Only Column children in ns are read; a missing KeyColumns container leaves the list
            // empty.
            var columnContainer = element.Element(ns + "KeyColumns");

            if (columnContainer != null)
            {
                foreach (XElement columnElement in columnContainer.Elements(ns + "Column"))
                {
                    var columnName = GetColumnName(columnElement);
                    // A Column element without ColumnName still adds an empty entry, so the number
                    // and order of key columns match the source. As in the other column lists,
                    // wildcard flags are checked here.
                    profileRequest.KeyColumns.Add(columnName ?? string.Empty);
                }
            }

            return profileRequest;
        }

        /// <summary>
        /// Builds a length distribution request for one column, plus flags for ignoring leading and
        /// trailing spaces.
        /// </summary>
        private static AstDataProfileRequestNode ProcessColumnLengthDistributionProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstColumnLengthDistributionProfileRequestNode profileRequest = new AstColumnLengthDistributionProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.Column = GetColumnName(element.Element(ns + "Column"));
            // The source element names are singular (IgnoreLeadingSpace, IgnoreTrailingSpace)
            // while the node properties are plural, so the strings here must match the package
            // XML, not the property names.
            profileRequest.IgnoreLeadingSpaces = Utility.GetElementValue<bool>(element, ns + "IgnoreLeadingSpace");
            profileRequest.IgnoreTrailingSpaces = Utility.GetElementValue<bool>(element, ns + "IgnoreTrailingSpace");

            return profileRequest;
        }

        /// <summary>
        /// Builds a null ratio request, which needs only the base settings and one column.
        /// </summary>
        private static AstDataProfileRequestNode ProcessColumnNullRatioProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstColumnNullRatioProfileRequestNode profileRequest = new AstColumnNullRatioProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.Column = GetColumnName(element.Element(ns + "Column"));

            return profileRequest;
        }

        /// <summary>
        /// Resolves a column element to a name: a missing element or IsWildCard="true" both give
        /// "*", otherwise the ColumnName attribute is returned as read. For example &lt;Column
        /// IsWildCard="false" ColumnName="City"/&gt; yields "City", and a request with no Column
        /// element yields "*". The list builders guard the result with ?? string.Empty, while
        /// single-column properties receive the value unguarded.
        /// </summary>
        private static string GetColumnName(XElement element)
        {
            if (element != null)
            {
                // IsWildCard is checked first, so ColumnName is ignored on a wildcard element.
                var isWildCard = Utility.GetAttributeValue<bool>(element, "IsWildCard");

                return isWildCard ? "*" : Utility.GetAttributeValue<string>(element, "ColumnName");
            }
            else
            {
                return "*";
            }
        }

        /// <summary>
        /// Builds a pattern request: besides the column it copies the pattern limit, case
        /// sensitivity, Delimiters and Symbols as plain strings and the coverage percentage, and
        /// resolves a separate tag table connection and name.
        /// </summary>
        private static AstDataProfileRequestNode ProcessColumnPatternProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstColumnPatternProfileRequestNode profileRequest = new AstColumnPatternProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.Column = GetColumnName(element.Element(ns + "Column"));
            profileRequest.MaxNumberOfPatterns = Utility.GetElementValue<int>(element, ns + "MaxNumberOfPatterns");
            profileRequest.CaseSensitive = Utility.GetElementValue<bool>(element, ns + "CaseSensitive");
            profileRequest.Delimiters = Utility.GetElementValue<string>(element, ns + "Delimiters");
            profileRequest.Symbols = Utility.GetElementValue<string>(element, ns + "Symbols");
            profileRequest.PercentageDataCoverageDesired = Utility.GetElementValue<int>(element, ns + "PercentageDataCoverageDesired");

            // The tag connection is resolved from TagDataSourceId with the extra
            // "TagTableConnection" argument; the as cast turns any reference that is not an
            // ADO.NET connection node into null.
            profileRequest.TagTableConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetElementValue<string>(element, ns + "TagDataSourceId"), profileRequest, "TagTableConnection") as AstAdoNetConnectionNode;

            var tagTableElement = element.Element(ns + "TagTableName");

            if (tagTableElement != null)
            {
                // As with the base request table, the table reference itself is cleared and only
                // the schema and table names are kept as text ids.
                profileRequest.TagTable = null;
                profileRequest.TagTableSchemaId = Utility.GetAttributeValue<string>(tagTableElement, "Schema");
                profileRequest.TagTableTableId = Utility.GetAttributeValue<string>(tagTableElement, "Table");
            }

            return profileRequest;
        }

        /// <summary>
        /// Builds a column statistics request: base settings plus a single column.
        /// </summary>
        private static AstDataProfileRequestNode ProcessColumnStatisticsProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstColumnStatisticsProfileRequestNode profileRequest = new AstColumnStatisticsProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.Column = GetColumnName(element.Element(ns + "Column"));

            return profileRequest;
        }

        /// <summary>
        /// Builds a value distribution request: base settings, one column, the option read as its
        /// enum and the frequent value threshold as a double.
        /// </summary>
        private static AstDataProfileRequestNode ProcessColumnValueDistributionProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstColumnValueDistributionProfileRequestNode profileRequest = new AstColumnValueDistributionProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.Column = GetColumnName(element.Element(ns + "Column"));
            profileRequest.ValueDistributionOption = Utility.GetElementValue<ColumnValueDistributionProfileRequestValueDistributionOption>(element, ns + "Option");
            profileRequest.FrequentValueThreshold = Utility.GetElementValue<double>(element, ns + "FrequentValueThreshold");

            return profileRequest;
        }

        /// <summary>
        /// Builds a functional dependency request: one dependent column plus an ordered list of
        /// determinant columns, with the same threshold setting, strength and violation limit
        /// fields as the candidate key request.
        /// </summary>
        private static AstDataProfileRequestNode ProcessFunctionalDependencyProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstFunctionalDependencyProfileRequestNode profileRequest = new AstFunctionalDependencyProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.DependentColumn = GetColumnName(element.Element(ns + "DependentColumn"));
            profileRequest.ThresholdSetting = Utility.GetElementValue<ProfileRequestThresholdSetting>(element, ns + "ThresholdSetting");
            profileRequest.FDStrengthThreshold = Utility.GetElementValue<double>(element, ns + "FDStrengthThreshold");
            profileRequest.MaxNumberOfViolations = Utility.GetElementValue<int>(element, ns + "MaxNumberOfViolations");

            // A missing DeterminantColumns container leaves the list empty; each ns Column child
            // adds one entry, which is an empty string when it has no name.
            var columnContainer = element.Element(ns + "DeterminantColumns");

            if (columnContainer != null)
            {
                foreach (XElement columnElement in columnContainer.Elements(ns + "Column"))
                {
                    var columnName = GetColumnName(columnElement);
                    profileRequest.DeterminantColumns.Add(columnName ?? string.Empty);
                }
            }
            
            return profileRequest;
        }

        /// <summary>
        /// Builds an inclusion request that relates subset columns to superset columns, each side
        /// with its own table, and each relation with its own threshold setting and strength.
        /// </summary>
        private static AstDataProfileRequestNode ProcessValueInclusionProfileRequest(Context context, IFrameworkItem parentItem, XElement element)
        {
            AstValueInclusionProfileRequestNode profileRequest = new AstValueInclusionProfileRequestNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            // Runs first, so the Connection it sets from DataSourceID is always replaced at the
            // connection step below, and its TableId and SchemaId are replaced whenever a
            // SubsetTable element exists.
            ProcessBaseDataProfileRequest(context, element, profileRequest);

            profileRequest.MaxNumberOfViolations = Utility.GetElementValue<int>(element, ns + "MaxNumberOfViolations");

            profileRequest.InclusionThresholdSetting = Utility.GetElementValue<ProfileRequestThresholdSetting>(element, ns + "InclusionThresholdSetting");
            profileRequest.InclusionStrengthThreshold = Utility.GetElementValue<double>(element, ns + "InclusionStrengthThreshold");

            profileRequest.SupersetColumnsKeyThresholdSetting = Utility.GetElementValue<ProfileRequestThresholdSetting>(element, ns + "SupersetColumnsKeyThresholdSetting");
            profileRequest.SupersetColumnsKeyThreshold = Utility.GetElementValue<double>(element, ns + "SupersetColumnsKeyThreshold");

            profileRequest.MaxNumberOfViolations = Utility.GetElementValue<int>(element, ns + "MaxNumberOfViolations");

            // SubsetDataSourceID wins, and SupersetDataSourceID is used only when it is null or
            // empty; for example Subset "" with Superset "ds2" resolves to ds2.
            var subsetDataSourceId = Utility.GetElementValue<string>(element, ns + "SubsetDataSourceID");
            if (string.IsNullOrEmpty(subsetDataSourceId))
            {
                subsetDataSourceId = Utility.GetElementValue<string>(element, ns + "SupersetDataSourceID");
            }
            // This assignment replaces the connection from DataSourceID set by the base call,
            // whatever it resolves to, including null.
            profileRequest.Connection = context.ConnectionManagerTranslator.TranslateReference(context, subsetDataSourceId, profileRequest) as AstAdoNetConnectionNode;

            var subsetColumnsElement = element.Element(ns + "SubsetColumns");

            if (subsetColumnsElement != null)
            {
                // Subset and superset column lists are each filled in document order; the two
                // lists are not compared with each other here.
                foreach (XElement columnElement in subsetColumnsElement.Elements(ns + "Column"))
                {
                    var colName = GetColumnName(columnElement);
                    profileRequest.SubsetInclusionColumns.Add(colName ?? string.Empty);
                }
            }

            var supersetColumnsElement = element.Element(ns + "SupersetColumns");

            if (supersetColumnsElement != null)
            {
                foreach (XElement columnElement in supersetColumnsElement.Elements(ns + "Column"))
                {
                    var colName = GetColumnName(columnElement);
                    profileRequest.SupersetInclusionColumns.Add(colName ?? string.Empty);
                }
            }

            var supersetTableElement = element.Element(ns + "SupersetTable");

            if (supersetTableElement != null)
            {
                // The superset side is stored the same way as the base table: the reference is
                // cleared and the schema and table ids are kept as text.
                profileRequest.SupersetTableOrView = null;
                profileRequest.SupersetTableOrViewSchemaId = Utility.GetAttributeValue<string>(supersetTableElement, "Schema");
                profileRequest.SupersetTableOrViewTableId = Utility.GetAttributeValue<string>(supersetTableElement, "Table");
            }

            var subsetTableElement = element.Element(ns + "SubsetTable");

            if (subsetTableElement != null)
            {
                // These fill the same TableId and SchemaId that the base call took from Table, so
                // SubsetTable takes precedence when both exist; the Table reference stays as the
                // base call left it.
                profileRequest.TableId = Utility.GetAttributeValue<string>(subsetTableElement, "Table");
                profileRequest.SchemaId = Utility.GetAttributeValue<string>(subsetTableElement, "Schema");
            }
            
            return profileRequest;
        }

        /// <summary>
        /// Applies the fields every request kind shares: Name from the unqualified ID attribute,
        /// Connection from the DataSourceID element, and the table as schema and table ids. Each
        /// builder calls it before reading its own fields, so any later assignment in the builder
        /// wins.
        /// </summary>
        private static void ProcessBaseDataProfileRequest(Context context, XElement element, AstDataProfileRequestNode astDataProfileRequestNode)
        {
            astDataProfileRequestNode.Name = Utility.GetAttributeValue<string>(element, "ID");

            // A DataSourceID that does not resolve to an ADO.NET connection node leaves Connection
            // null because of the as cast.
            astDataProfileRequestNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetElementValue<string>(element, ns + "DataSourceID"), astDataProfileRequestNode) as AstAdoNetConnectionNode;

            var tableElement = element.Element(ns + "Table");

            if (tableElement != null)
            {
                // Table is cleared and the names are kept as SchemaId and TableId; without a Table
                // element all three keep their initial values.
                astDataProfileRequestNode.Table = null;
                astDataProfileRequestNode.SchemaId = Utility.GetAttributeValue<string>(tableElement, "Schema");
                astDataProfileRequestNode.TableId = Utility.GetAttributeValue<string>(tableElement, "Table");
            }
        }

        #endregion Methods
    }
}
