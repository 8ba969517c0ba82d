/*
 * Turns an SSIS ForEach Loop container into the matching Biml loop node, choosing the node type
 * from the enumerator's CreationName. Each recognised enumerator kind creates its node and runs
 * the shared executable and container translation on it. It then reads that kind's settings from
 * the enumerator's object-data XML. After any branch produces a node, the container's variable
 * mappings and the enumerator's property expressions are added to it. GetSmoAttributeValue cuts
 * quoted values out of an SMO enumeration URN for the SMO branch.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Biml.SsisEmitter.Model.Connection;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Connections;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility;
using Ixvatro.Utility.DataLocation;
using Ixvatro.Utility.DataType;

namespace Ixvatro.Biml.SsisImporter.Translator.Containers
{
    /// <summary>
    /// Holds no fields of its own; translation state comes in through the Context argument and the
    /// node being built.
    /// </summary>
    static class ForEachLoopTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // The untyped entry point hands straight to TranslateForLoopTask, so both return the
            // same node, or null when no ForEach node can be built.
            return TranslateForLoopTask(executable, parentItem, context);
        }
        
        /// <summary>
        /// Returns null when the executable is not an IContainer, has no ForEachEnumerator, or its
        /// enumerator kind or required settings element is not recognised.
        /// </summary>
        public static AstForEachLoopNode TranslateForLoopTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            IContainer container = executable as IContainer;

            if (container != null)
            {
                // The enumerator is a separate executable. Its object data and expressions
                // describe what the loop iterates over, while the container supplies the body and
                // the variable mappings.
                Executable forEachEnumeratorExecutable = container.ForEachEnumerator;

                if (forEachEnumeratorExecutable != null)
                {
                    // Stays null when the enumerator kind is unrecognised or its settings element
                    // is missing, and then no node is returned. Every branch that returns a node
                    // must assign it.
                    AstForEachLoopNode astForEachLoopNode = null;

                    XmlNamespaceManager namespaceManager;
                    // taskHostElement is the root of the enumerator's settings XML. Every branch
                    // below looks for its own element there, either as a direct child or through
                    // an XPath descendant search.
                    XElement taskHostElement = Utility.GetObjectDataElement(forEachEnumeratorExecutable.ObjectData.Xml, out namespaceManager);
                    // CreationName selects the branch. Each comparison is a case-insensitive
                    // prefix match, so any text after the matched prefix is ignored. Most kinds
                    // accept two spellings of the name.
                    string creationName = Utility.GetSsisPropertyValue(forEachEnumeratorExecutable, "CreationName", (string)null);

                    if (creationName.StartsWith("DTS.ForEachItemEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachItemEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        // The item, file, ADLS, HDFS, BlobFs and Blob branches create the node
                        // without first checking for a settings element. The ADO, schema rowset,
                        // variable, node-list and SMO branches create it only once their element
                        // or attribute is found.
                        astForEachLoopNode = new AstForEachItemLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        // The cast cannot fail because the node was just constructed. The
                        // base-typed variable feeds the shared mapping and expression steps after
                        // the branches, and the typed alias is used for the kind-specific
                        // properties.
                        AstForEachItemLoopNode astForEachItemLoopNode = astForEachLoopNode as AstForEachItemLoopNode;

                        // In every branch the node is filled first by the shared executable
                        // translation, then by the container translation, and only then by the
                        // enumerator's own settings.
                        ExecutableTranslator.Translate(executable, astForEachItemLoopNode, context);
                        ContainerTranslator.ToBimlModel((container as IContainer), astForEachItemLoopNode, context);

                        // Each FEIEItem element becomes one row. The leading // makes the search
                        // cover descendants of the whole document containing taskHostElement, not
                        // only its subtree.
                        foreach (XElement itemElement in taskHostElement.XPathSelectElements("//FEIEItem"))
                        {
                            var newRowNode = new AstForEachItemLoopRowNode(astForEachItemLoopNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                            // Each FEIEItemValue child becomes one column of the row in document
                            // order, so column positions follow the XML.
                            foreach (XElement itemValueElement in itemElement.Elements("FEIEItemValue"))
                            {
                                var newColumnNode = new AstForEachItemLoopColumnNode(newRowNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                                // A missing Type attribute yields -1 cast to SsisDataType, which
                                // then goes through the same conversion as any other code.
                                SsisDataType ssisDataType = (SsisDataType) itemValueElement.GetAttributeValue("Type", -1);
                                newColumnNode.DataType = Utility.ConvertToTypeCode(ssisDataType);
                                // A DT_BSTR value that converts to TypeCode.Object is stored as
                                // String instead. For example, a DT_BSTR item holding "abc" ends
                                // with DataType String and Value "abc".
                                if (newColumnNode.DataType == TypeCode.Object && ssisDataType == SsisDataType.DT_BSTR)
                                {
                                    newColumnNode.DataType = TypeCode.String;
                                }
                                // Value keeps the raw attribute text; it is not converted to
                                // DataType here.
                                newColumnNode.Value = itemValueElement.GetAttributeValue("Value");

                                newRowNode.Columns.Add(newColumnNode);
                            }

                            astForEachItemLoopNode.Rows.Add(newRowNode);
                        }
                    }
                    else if (creationName.StartsWith("DTS.ForEachFileEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachFileEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        astForEachLoopNode = new AstForEachFileLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        AstForEachFileLoopNode astForEachFileLoopNode = astForEachLoopNode as AstForEachFileLoopNode;

                        ExecutableTranslator.Translate(executable, astForEachFileLoopNode, context);
                        ContainerTranslator.ToBimlModel((container as IContainer), astForEachFileLoopNode, context);

                        // Each child of ForEachFileEnumeratorProperties may set any of the four
                        // properties. Every read passes the property's current value as the
                        // default, so an attribute missing from a child keeps the earlier value.
                        // When several children carry the same attribute, the last one wins.
                        foreach (XElement folderElement in taskHostElement.XPathSelectElement("//ForEachFileEnumeratorProperties").Elements())
                        {
                            astForEachFileLoopNode.Folder = folderElement.GetAttributeValue("Folder", astForEachFileLoopNode.Folder);
                            astForEachFileLoopNode.FileSpecification = folderElement.GetAttributeValue("FileSpec", astForEachFileLoopNode.FileSpecification);
                            // FileNameRetrievalType and Recurse are read into the node's typed
                            // properties by the generic attribute reader, keeping the current
                            // value when absent.
                            astForEachFileLoopNode.RetrieveFileNameFormat = folderElement.GetAttributeValue("FileNameRetrievalType", astForEachFileLoopNode.RetrieveFileNameFormat);
                            astForEachFileLoopNode.ProcessSubfolders = folderElement.GetAttributeValue("Recurse", astForEachFileLoopNode.ProcessSubfolders);
                        }
                    }
                    else if (creationName.StartsWith("Microsoft.SqlServer.Dts.Runtime.Enumerators.ADO.ForEachADOEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachADOEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        // Without an FEEADO child element no node is created and the method
                        // returns null.
                        XElement forEachAdoElement = taskHostElement.Element("FEEADO");

                        if (forEachAdoElement != null)
                        {
                            astForEachLoopNode = new AstForEachAdoLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                            AstForEachAdoLoopNode astForEachAdoLoopNode = astForEachLoopNode as AstForEachAdoLoopNode;

                            ExecutableTranslator.Translate(executable, astForEachAdoLoopNode, context);
                            ContainerTranslator.ToBimlModel((container as IContainer), astForEachAdoLoopNode, context);

                            // VarName is resolved to a variable node using the loop node as the
                            // lookup scope.
                            astForEachAdoLoopNode.SourceVariable = Utility.LookupVariable(context, astForEachAdoLoopNode, forEachAdoElement.GetAttributeValue("VarName"));
                            // EnumType is parsed into ForEachAdoLoopEnumerationMode by the generic
                            // reader.
                            astForEachAdoLoopNode.EnumerationMode = forEachAdoElement.GetAttributeValue<ForEachAdoLoopEnumerationMode>("EnumType");
                        }
                    }
                    else if (creationName.StartsWith("Microsoft.SqlServer.Dts.Runtime.Enumerators.ADO.ForEachSchemaRowsetEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachSchemaRowsetEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        // Without an FEESchemaRowset child element no node is created and the
                        // method returns null.
                        XElement schemaRowsetElement = taskHostElement.Element("FEESchemaRowset");

                        if (schemaRowsetElement != null)
                        {
                            astForEachLoopNode = new AstForEachAdoNetSchemaLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                            AstForEachAdoNetSchemaLoopNode astForEachAdoNetSchemaLoopNode = astForEachLoopNode as AstForEachAdoNetSchemaLoopNode;

                            ExecutableTranslator.Translate(executable, astForEachAdoNetSchemaLoopNode, context);
                            ContainerTranslator.ToBimlModel((container as IContainer), astForEachAdoNetSchemaLoopNode, context);

                            // The Connection attribute is resolved through the context's
                            // connection translator. The as cast leaves Connection null when the
                            // resolved node is not an ADO.NET connection node.
                            astForEachAdoNetSchemaLoopNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, schemaRowsetElement.GetAttributeValue("Connection"), astForEachAdoNetSchemaLoopNode) as AstAdoNetConnectionNode;
                            astForEachAdoNetSchemaLoopNode.Schema = schemaRowsetElement.GetAttributeValue("Schema");

                            // Restrictions keep the order of the Restriction elements. Each value
                            // carries a two-character prefix, matched case-insensitively: "t:" for
                            // literal text and "v:" for a variable name. A value with neither
                            // prefix, or a missing Value attribute, adds no restriction.
                            foreach (XElement restrictionElement in schemaRowsetElement.Elements("Restriction"))
                            {
                                string value = restrictionElement.GetAttributeValue("Value");

                                if (value != null)
                                {
                                    if (value.StartsWith("t:", StringComparison.OrdinalIgnoreCase))
                                    {
                                        var restrictionTextNode = new AstForEachAdoNetSchemaLoopRestrictionTextNode(astForEachAdoNetSchemaLoopNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                                        // Substring(2) drops the prefix, so "t:dbo" gives the text
                                        // restriction "dbo".
                                        restrictionTextNode.Value = value.Substring(2);

                                        astForEachAdoNetSchemaLoopNode.Restrictions.Add(restrictionTextNode);
                                    }
                                    else if (value.StartsWith("v:", StringComparison.OrdinalIgnoreCase))
                                    {
                                        var restrictionTextNode = new AstForEachAdoNetSchemaLoopRestrictionVariableNode(astForEachAdoNetSchemaLoopNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                                        // Here the restriction node, not the loop node, is the
                                        // lookup scope. "v:MyVar" looks up "MyVar".
                                        restrictionTextNode.Variable = Utility.LookupVariable(context, restrictionTextNode, value.Substring(2));

                                        astForEachAdoNetSchemaLoopNode.Restrictions.Add(restrictionTextNode);
                                    }
                                }
                            }
                        }
                    }
                    else if (creationName.StartsWith("Microsoft.SqlServer.Dts.Runtime.Enumerators.FromVar.ForEachFromVarEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachFromVarEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        // A missing FEEFVE element or VariableName attribute means no node is
                        // created and null is returned.
                        XElement fromVariableElement = taskHostElement.Element("FEEFVE");

                        if (fromVariableElement != null)
                        {
                            // The name of the id attribute of the variable being enumerated.
                            XAttribute varNameXAtt = fromVariableElement.Attribute("VariableName");

                            // Populate the id attribute field IFF there is a variable being enumerated.
                            if (varNameXAtt != null)
                            {
                                string varName = varNameXAtt.Value;

                                astForEachLoopNode = new AstForEachFromVariableLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                                AstForEachFromVariableLoopNode astForEachFromVariableLoopNode = astForEachLoopNode as AstForEachFromVariableLoopNode;

                                ExecutableTranslator.Translate(executable, astForEachFromVariableLoopNode, context);
                                ContainerTranslator.ToBimlModel((container as IContainer), astForEachFromVariableLoopNode, context);

                                // The enumerated variable is resolved with the loop node as scope,
                                // after the shared translation has run on that node.
                                astForEachFromVariableLoopNode.Variable = Utility.LookupVariable(context, astForEachFromVariableLoopNode, varName);
                            }
                        }
                    }
                    else if (creationName.StartsWith("Microsoft.SqlServer.Dts.Runtime.Enumerators.NodeList.ForEachNodeListEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachNodeListEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        // Without an FEENODELIST child element no node is created and the method
                        // returns null.
                        XElement nodeListElement = taskHostElement.Element("FEENODELIST");

                        if (nodeListElement != null)
                        {
                            astForEachLoopNode = new AstForEachNodeListLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                            AstForEachNodeListLoopNode astForEachNodeListLoopNode = astForEachLoopNode as AstForEachNodeListLoopNode;

                            ExecutableTranslator.Translate(executable, astForEachNodeListLoopNode, context);
                            ContainerTranslator.ToBimlModel((container as IContainer), astForEachNodeListLoopNode, context);

                            // Both enumeration settings pass the node type's declared default
                            // values as the fallback to the attribute converter.
                            astForEachNodeListLoopNode.EnumerationType = nodeListElement.ConvertAttributeValueToBiml<ForEachNodeListLoopEnumerationType>("EnumerationType", AstForEachNodeListLoopNode.EnumerationTypeDefaultValue);
                            astForEachNodeListLoopNode.InnerElementType = nodeListElement.ConvertAttributeValueToBiml<ForEachNodeListLoopInnerElementType>("InnerElementType", AstForEachNodeListLoopNode.InnerElementTypeDefaultValue);

                            string sourceType = nodeListElement.GetAttributeValue("SourceType");
                            string sourceDocument = nodeListElement.GetAttributeValue("SourceDocument");

                            // The source, the outer XPath and the inner XPath each come from the
                            // same helper. Each is built from a pair of attributes: a type
                            // attribute and the attribute holding the value.
                            astForEachNodeListLoopNode.Source = TaskResourceTranslator.GetTaskSourceResource(context, astForEachNodeListLoopNode, sourceType, sourceDocument);

                            string outerXPathSourceType = nodeListElement.GetAttributeValue("OuterXPathSourceType");
                            string outerXPathString = nodeListElement.GetAttributeValue("OuterXPathString");

                            AstTaskResourceNode outerTaskResourceNode = TaskResourceTranslator.GetTaskSourceResource(context, astForEachNodeListLoopNode, outerXPathSourceType, outerXPathString);

                            // Translate the OuterXPathSource node. However, don't set it IFF it's in body mode the body 
                            // equals the empty string.

                            // Cast the node to try to get the body. If the cast fails, then the node is not in body mode.
                            AstDirectResourceNode outerDirectResourceNode = outerTaskResourceNode as AstDirectResourceNode;

                            // If the node is not in body mode or the body is null or not empty, then store it as the Outer XPath 
                            // Source. The node will be serialized to BIML, and its type will tell one whether it is in empty body 
                            // mode or not. Note XmlSource nodes will have null bodies. A null body is deserialized as an AstBodyMode.Empty.
                            if (outerDirectResourceNode == null || !string.IsNullOrEmpty(outerDirectResourceNode.Body))
                            {
                                astForEachNodeListLoopNode.OuterXPathSource = outerTaskResourceNode;
                            }

                            string innerXPathSourceType = nodeListElement.GetAttributeValue("InnerXPathSourceType");
                            string innerXPathString = nodeListElement.GetAttributeValue("InnerXPathString");

                            AstTaskResourceNode innerTaskResourceNode = TaskResourceTranslator.GetTaskSourceResource(context, astForEachNodeListLoopNode, innerXPathSourceType, innerXPathString);

                            // Translate the InnerXPathSource node. However, don't set it IFF it's in body mode and the body 
                            // equals the empty string.

                            // Cast the node to try to get the body. If the cast fails, then the node is not in body mode.
                            AstDirectResourceNode innerDirectResourceNode = innerTaskResourceNode as AstDirectResourceNode;

                            // If the node is not in body mode or the body is null or not empty, then store it as the Inner XPath 
                            // Source. The node will be serialized to BIML, and its type will tell one whether it is in empty body 
                            // mode or not. Note XmlSource nodes will have null bodies. A null body is deserialized as an AstBodyMode.Empty.
                            if (innerDirectResourceNode == null || !string.IsNullOrEmpty(innerDirectResourceNode.Body))
                            {
                                astForEachNodeListLoopNode.InnerXPathSource = innerTaskResourceNode;
                            }
                        }
                    }
                    else if (creationName.StartsWith("Microsoft.SqlServer.Dts.Runtime.Enumerators.SMO.ForEachSMOEnumerator", StringComparison.OrdinalIgnoreCase)
                        || creationName.StartsWith("Microsoft.ForEachSMOEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        // Without an FEESMO element, or without its EnumURN attribute, no node is
                        // created.
                        XElement forEachSmoElement = taskHostElement.Element("FEESMO");

                        if (forEachSmoElement != null)
                        {
                            XAttribute enumUrnXAtt = forEachSmoElement.Attribute("EnumURN");

                            if (enumUrnXAtt != null)
                            {
                                string enumUrn = enumUrnXAtt.Value;

                                astForEachLoopNode = new AstForEachSmoLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                                AstForEachSmoLoopNode astForEachSmoLoopNode = astForEachLoopNode as AstForEachSmoLoopNode;

                                ExecutableTranslator.Translate(executable, astForEachSmoLoopNode, context);
                                ContainerTranslator.ToBimlModel((container as IContainer), astForEachSmoLoopNode, context);

                                // Every SMO setting is cut out of the one EnumURN string by its
                                // label. A label that is not found, or has no closing quote,
                                // leaves that property null. A null connection name is passed on
                                // to the connection translator as it is.
                                astForEachSmoLoopNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, GetSmoAttributeValue("RuntimeServer[@Connection='", enumUrn), astForEachSmoLoopNode) as AstSqlServerManagementConnectionNode;
                                astForEachSmoLoopNode.Server = GetSmoAttributeValue("Server[@Name='", enumUrn);
                                astForEachSmoLoopNode.Database = GetSmoAttributeValue("Database[@Name='", enumUrn);
                                // This label has no element name in front of it, so it matches the
                                // first @Schema=' anywhere in the URN.
                                astForEachSmoLoopNode.Schema = GetSmoAttributeValue("@Schema='", enumUrn);
                                astForEachSmoLoopNode.Table = GetSmoAttributeValue("Table[@Name='", enumUrn);
                                // EnumerateObject and EnumerateType come from the SMOEnumObj and
                                // SMOEnumType name labels in the same way.
                                astForEachSmoLoopNode.EnumerateObject = GetSmoAttributeValue("SMOEnumObj[@Name='", enumUrn);
                                astForEachSmoLoopNode.EnumerateType = GetSmoAttributeValue("SMOEnumType[@Name='", enumUrn);
                            }
                        }
                    }
                    else if (creationName.StartsWith("ForEachAdlsFileEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        astForEachLoopNode = new AstForEachAdlsLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        AstForEachAdlsLoopNode astForEachAdlsLoopNode = astForEachLoopNode as AstForEachAdlsLoopNode;

                        ExecutableTranslator.Translate(executable, astForEachAdlsLoopNode, context);
                        ContainerTranslator.ToBimlModel((container as IContainer), astForEachAdlsLoopNode, context);

                        // The settings element is found by a descendant search over the whole
                        // document.
                        XElement forEachAdlsFileEnumeratorElement = taskHostElement.XPathSelectElement("//AdlsFileEnumerator");

                        // Each attribute read passes the node's current value as the default, so
                        // an attribute that is absent keeps the node's initial value.
                        astForEachAdlsLoopNode.FolderPath = forEachAdlsFileEnumeratorElement.GetAttributeValue("AzureDataLakeDirectory", astForEachAdlsLoopNode.FolderPath);
                        astForEachAdlsLoopNode.SearchRecursively = forEachAdlsFileEnumeratorElement.GetAttributeValue("SearchRecursively", astForEachAdlsLoopNode.SearchRecursively);
                        astForEachAdlsLoopNode.FileNamePattern = forEachAdlsFileEnumeratorElement.GetAttributeValue("FileNamePattern", astForEachAdlsLoopNode.FileNamePattern);
                        // The as cast leaves Connection null when the referenced connection is not
                        // an Azure Data Lake Store connection node.
                        astForEachAdlsLoopNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, forEachAdlsFileEnumeratorElement.GetAttributeValue("Connection"), astForEachAdlsLoopNode) as AstAzureDataLakeStoreConnectionNode;
                    }
                    else if (creationName.StartsWith("ForEachHdfsEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        astForEachLoopNode = new AstForEachHdfsLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        AstForEachHdfsLoopNode astForEachHdfsLoopNode = astForEachLoopNode as AstForEachHdfsLoopNode;

                        ExecutableTranslator.Translate(executable, astForEachHdfsLoopNode, context);
                        ContainerTranslator.ToBimlModel((container as IContainer), astForEachHdfsLoopNode, context);

                        XElement forEachHdfsFileEnumeratorElement = taskHostElement.XPathSelectElement("//FEEHdfsEnumerator");

                        astForEachHdfsLoopNode.FolderPath = forEachHdfsFileEnumeratorElement.GetAttributeValue("DirectoryPath", astForEachHdfsLoopNode.FolderPath);
                        astForEachHdfsLoopNode.SearchRecursively = forEachHdfsFileEnumeratorElement.GetAttributeValue("IsRecursive", astForEachHdfsLoopNode.SearchRecursively);
                        astForEachHdfsLoopNode.FileNamePattern = forEachHdfsFileEnumeratorElement.GetAttributeValue("FileNameFilter", astForEachHdfsLoopNode.FileNamePattern);
                        // RetrieveFileName defaults to "NameOnly". Only "FullyQualified", compared
                        // case-insensitively, sets UseFullyQualifiedFileName to true; any other
                        // value, including a missing attribute, gives false.
                        var hdfsFileNameOption = forEachHdfsFileEnumeratorElement.GetAttributeValue("RetrieveFileName", "NameOnly");
                        astForEachHdfsLoopNode.UseFullyQualifiedFileName = string.Equals(hdfsFileNameOption, "FullyQualified", StringComparison.OrdinalIgnoreCase);
                        // The as cast leaves Connection null when the referenced connection is not
                        // a Hadoop connection node.
                        astForEachHdfsLoopNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, forEachHdfsFileEnumeratorElement.GetAttributeValue("Connection"), astForEachHdfsLoopNode) as AstHadoopConnectionNode;
                    }
                    else if (creationName.StartsWith("ForEachBlobFsFileEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        astForEachLoopNode = new AstForEachAdlsGen2LoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        // The BlobFs enumerator maps to the ADLS Gen2 loop node type.
                        AstForEachAdlsGen2LoopNode astForEachBlobFsLoopNode = astForEachLoopNode as AstForEachAdlsGen2LoopNode;

                        ExecutableTranslator.Translate(executable, astForEachBlobFsLoopNode, context);
                        ContainerTranslator.ToBimlModel((container as IContainer), astForEachBlobFsLoopNode, context);

                        XElement forEachBlobFsFileEnumeratorElement = taskHostElement.XPathSelectElement("//ForEachBlobFsFileEnumerator");

                        astForEachBlobFsLoopNode.FolderPath = forEachBlobFsFileEnumeratorElement.GetAttributeValue("FolderPath", astForEachBlobFsLoopNode.FolderPath);
                        astForEachBlobFsLoopNode.SearchRecursively = forEachBlobFsFileEnumeratorElement.GetAttributeValue("SearchRecursively", astForEachBlobFsLoopNode.SearchRecursively);
                        // The BlobFs and Blob branches both cast the reference to
                        // AstAzureStorageConnectionNode, so another connection kind leaves
                        // Connection null.
                        astForEachBlobFsLoopNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, forEachBlobFsFileEnumeratorElement.GetAttributeValue("Connection"), astForEachBlobFsLoopNode) as AstAzureStorageConnectionNode;
                    }

                    else if (creationName.StartsWith("ForEachBlobEnumerator", StringComparison.OrdinalIgnoreCase))
                    {
                        astForEachLoopNode = new AstForEachAzureBlobLoopNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        AstForEachAzureBlobLoopNode astForEachAzureBlobLoopNode = astForEachLoopNode as AstForEachAzureBlobLoopNode;

                        ExecutableTranslator.Translate(executable, astForEachAzureBlobLoopNode, context);
                        ContainerTranslator.ToBimlModel((container as IContainer), astForEachAzureBlobLoopNode, context);

                        // The Blob enumerator's settings sit under FEECloudEnumerator, found by a
                        // descendant search.
                        XElement forEachAzureBlobEnumeratorElement = taskHostElement.XPathSelectElement("//FEECloudEnumerator");

                        astForEachAzureBlobLoopNode.Container = forEachAzureBlobEnumeratorElement.GetAttributeValue("Container", astForEachAzureBlobLoopNode.Container);
                        astForEachAzureBlobLoopNode.BlobPath = forEachAzureBlobEnumeratorElement.GetAttributeValue("BlobPath", astForEachAzureBlobLoopNode.BlobPath);
                        astForEachAzureBlobLoopNode.SearchRecursively = forEachAzureBlobEnumeratorElement.GetAttributeValue("SearchRecursively", astForEachAzureBlobLoopNode.SearchRecursively);
                        astForEachAzureBlobLoopNode.FileNamePattern = forEachAzureBlobEnumeratorElement.GetAttributeValue("FileNameFilter", astForEachAzureBlobLoopNode.FileNamePattern);
                        // The time range bounds are parsed as DateTime by the generic reader,
                        // keeping the node's current values when absent.
                        astForEachAzureBlobLoopNode.TimeRangeFrom = forEachAzureBlobEnumeratorElement.GetAttributeValue<DateTime>("TimeRangeFrom", astForEachAzureBlobLoopNode.TimeRangeFrom);
                        astForEachAzureBlobLoopNode.TimeRangeTo = forEachAzureBlobEnumeratorElement.GetAttributeValue<DateTime>("TimeRangeTo", astForEachAzureBlobLoopNode.TimeRangeTo);
                        astForEachAzureBlobLoopNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, forEachAzureBlobEnumeratorElement.GetAttributeValue("Connection"), astForEachAzureBlobLoopNode) as AstAzureStorageConnectionNode;
                    }

                    // Reached when CreationName matched no branch, or the matched branch found no
                    // usable settings. Mappings and expressions are not read in that case.
                    if (astForEachLoopNode == null)
                    {
                        return null;
                    }

                    // Variable mappings are present in all ForEach Loop types
                    foreach (ForEachVariableMapping fevm in container.ForEachVariableMappings)
                    {
                        AstVariableParameterMappingNode mn = new AstVariableParameterMappingNode(astForEachLoopNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                        // ValueIndex becomes the mapping's Name as text; a missing value gives an
                        // empty string.
                        mn.Name = Utility.GetSsisPropertyValue(fevm, "ValueIndex", string.Empty);
                        // A missing VariableName reaches LookupVariable as null.
                        mn.Variable = Utility.LookupVariable(context, astForEachLoopNode, Utility.GetSsisPropertyValue(fevm, "VariableName", (string)null));
                        astForEachLoopNode.VariableMappings.Add(mn);
                    }

                    // Expressions come from the enumerator executable rather than the container.
                    // Each is translated against the loop node's ExpressionProperties, in the
                    // enumerator's order.
                    foreach (PropertyExpression propExp in forEachEnumeratorExecutable.Expressions)
                    {
                        astForEachLoopNode.Expressions.Add(PropertyExpressionTranslator.Translate(astForEachLoopNode, propExp, astForEachLoopNode.ExpressionProperties));
                    }

                    return astForEachLoopNode;
                }
            }

            // Reached when the executable is not an IContainer or has no ForEachEnumerator.
            return null;
        }

        private static string GetSmoAttributeValue(string label, string connectionString)
        {
            int index = connectionString.IndexOf(label, StringComparison.OrdinalIgnoreCase);

            if (index > -1)
            {
                // The search for the closing quote starts after the label, because the label
                // itself ends with a quote that would otherwise be found first.
                int endIndex = connectionString.IndexOf("'", index + label.Length, StringComparison.OrdinalIgnoreCase);

                if (endIndex > -1)
                {
                    // The length is the closing quote's index minus the start of the value. In the
                    // example, 38 - 19 - 16 = 3 characters, giving "Db1".
                    return connectionString.Substring(index + label.Length, endIndex - index - label.Length);
                }
            }

            return null;
        }
    }
}
