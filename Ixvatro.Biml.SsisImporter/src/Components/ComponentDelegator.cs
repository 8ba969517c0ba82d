/*
 * Routes one data-flow component to a dedicated translator by matching its type-name property
 * against known prefixes, ignoring case. The checks run top to bottom and the first match wins, so
 * a prefix that also began a later name would shadow that later branch. A second group of names is
 * tested only while the licensed-feature flag is on; when it is off, those names reach the same
 * fallback as unknown ones. Every path returns whatever node the chosen translator builds, passing
 * the component, parent item and context through unchanged.
 */
using System;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.Components.Sources;
using Ixvatro.Biml.SsisImporter.Translator.Components.Transforms;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.LicenseKeys;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
    /// <summary>
    /// Picks the translator for a data-flow component by the prefix of its "UserComponentTypeName"
    /// property. Components not matched here fall through to the custom component translator.
    /// </summary>
    static class ComponentDelegator
    {
        /// <summary>
        /// The attributes attach three identifier strings to this method, but the body never reads
        /// them and routes by the type-name property alone.
        /// </summary>
        [ComponentTranslatorMapping("{BF01D463-7089-41EE-8F05-0A6DC17CE633}")]//Cdc Source
        [ComponentTranslatorMapping("{2E42D45B-F83C-400F-8D77-61DDE6A7DF29}")]//Cdc Splitter
        [ComponentTranslatorMapping("{874F7595-FB5F-40FF-96AF-FBFF8250E3EF}")]//Script
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            // A component without this property (a native component of an unknown class) matches
            // none of the names below and goes to the custom component translator.
            string componentTypeName = Utility.GetSsisPropertyValue(component, "UserComponentTypeName", defaultValue : string.Empty);

            // Each component is matched by both its short type name and its assembly-qualified
            // name. StartsWith lets version and culture suffixes vary, and OrdinalIgnoreCase
            // ignores casing differences between package files.
            if (componentTypeName.StartsWith("Microsoft.DataReaderSourceAdapter", StringComparison.OrdinalIgnoreCase) 
            || componentTypeName.StartsWith("Microsoft.SqlServer.Dts.Pipeline.DataReaderSourceAdapter, Microsoft.SqlServer.ADONETSrc", StringComparison.OrdinalIgnoreCase))
            {
                // Example: "Microsoft.DataReaderSourceAdapter, Version=…" matches the first
                // prefix, so the suffix after the comma plays no part in the choice.
                return AdoNetSourceTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Microsoft.ADONETDestination", StringComparison.OrdinalIgnoreCase) 
            || componentTypeName.StartsWith("Microsoft.SqlServer.Dts.Pipeline.ADONETDestination", StringComparison.OrdinalIgnoreCase))
            {
                // The second prefix has no assembly suffix, so any assembly name after
                // "ADONETDestination" still lands here.
                return AdoNetDestinationTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Attunity.CdcSourceComponent", StringComparison.OrdinalIgnoreCase) 
            || (componentTypeName.StartsWith("Attunity.SqlServer.CDCSrc.CdcSourceComponent", StringComparison.OrdinalIgnoreCase)))
            {
                // The source and splitter prefixes differ after "Cdc", so neither check can
                // capture the other's names.
                return CdcSourceTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Attunity.CdcSplitterComponent", StringComparison.OrdinalIgnoreCase) 
            || (componentTypeName.StartsWith("Attunity.SqlServer.CDCSplit.CdcSplitterComponent", StringComparison.OrdinalIgnoreCase)))
            {
                return CdcSplitterTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Microsoft.DataCorrectionComponent", StringComparison.OrdinalIgnoreCase) 
            || (componentTypeName.StartsWith("Microsoft.Ssdqs.Component.DataCorrection.Logic.DataCorrectionComponent", StringComparison.OrdinalIgnoreCase)))
            {
                // Only the short name and the full class path are tested, and both go to the same
                // cleansing translator.
                return DqsCleansingTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Microsoft.DataReaderDestinationAdapter", StringComparison.OrdinalIgnoreCase) 
            || componentTypeName.StartsWith("Microsoft.SqlServer.Dts.Pipeline.DataReaderDestinationAdapter", StringComparison.OrdinalIgnoreCase))
            {
                // Reader source and reader destination adapters share a stem but differ in their
                // last word, so neither branch shadows the other.
                return DataReaderDestinationTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Microsoft.ScriptComponentHost", StringComparison.OrdinalIgnoreCase) 
            || componentTypeName.StartsWith("Microsoft.SqlServer.Dts.Pipeline.ScriptComponentHost", StringComparison.OrdinalIgnoreCase))
            {
                // A script component's name reaches this branch only because none of the earlier
                // prefixes begin it.
                return ScriptTransformationTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("Microsoft.XmlSourceAdapter", StringComparison.OrdinalIgnoreCase) 
            || componentTypeName.StartsWith("Microsoft.SqlServer.Dts.Pipeline.XmlSourceAdapter", StringComparison.OrdinalIgnoreCase))
            {
                return XmlSourceTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("ExtFileSource", StringComparison.OrdinalIgnoreCase))
            {
                // Only a single short prefix is tested here, with no assembly-qualified form.
                return FlexibleFileSourceTranslator.Translate(component, parentItem, context);
            }
            else if (componentTypeName.StartsWith("ExtFileDest", StringComparison.OrdinalIgnoreCase))
            {
                // "ExtFileDest" does not begin with "ExtFileSource", so destinations never fall
                // into the branch above.
                return FlexibleFileDestinationTranslator.Translate(component, parentItem, context);
            }
            //Third party licensed component start
            else if (LicensedFeatureManager.GetInstance().EnableThirdPartySsisTasksAndComponents)
            {
                // The flag is read through GetInstance on every call, and a name unmatched inside
                // this block drops out of it to the custom fallback.
                if (componentTypeName.StartsWith("AdlsSource", StringComparison.OrdinalIgnoreCase))
                {
                    // The source and destination prefixes differ in their last word, so
                    // "AdlsDest…" never matches this branch.
                    return AzureDataLakeStoreSourceTranslator.Translate(component, parentItem, context);
                }
                else if (componentTypeName.StartsWith("AdlsDest", StringComparison.OrdinalIgnoreCase))
                {
                    // Reached only when the name does not start with "AdlsSource".
                    return AzureDataLakeStoreDestinationTranslator.Translate(component, parentItem, context);
                }
                else if (componentTypeName.StartsWith("AzBlobSrc", StringComparison.OrdinalIgnoreCase))
                {
                    // "AzBlobSrc" and "AzBlobDest" share only "AzBlob", so each name selects
                    // exactly one of these two branches.
                    return AzureBlobSourceTranslator.Translate(component, parentItem, context);
                }
                else if (componentTypeName.StartsWith("AzBlobDest", StringComparison.OrdinalIgnoreCase))
                {
                    // Like every branch in this block, this one is skipped entirely when the flag
                    // is off.
                    return AzureBlobDestinationTranslator.Translate(component, parentItem, context);
                }
                else if (componentTypeName.StartsWith("HdfsSource", StringComparison.OrdinalIgnoreCase))
                {
                    // HDFS names follow the same Source/Dest suffix pattern as the two pairs
                    // above.
                    return HdfsFileSourceTranslator.Translate(component, parentItem, context);
                }
                else if (componentTypeName.StartsWith("HdfsDest", StringComparison.OrdinalIgnoreCase))
                {
                    // An HDFS name matching neither prefix falls through to the custom translator.
                    return HdfsFileDestinationTranslator.Translate(component, parentItem, context);
                }
                else if (componentTypeName.StartsWith("Microsoft.SQLPDWDestinationAdapter", StringComparison.OrdinalIgnoreCase) 
                || componentTypeName.StartsWith("Microsoft.SqlServer.Dts.Pipeline.SQLPDWDestinationAdapter", StringComparison.OrdinalIgnoreCase))
                {
                    // This destination is tested only inside the licensed block, so with the flag
                    // off it is handled as a custom component.
                    return SqlServerPdwDestinationTranslator.Translate(component, parentItem, context);
                }
                //Theobald SAP
                //XtractSource
                else if (componentTypeName.StartsWith("XtractIS.XtractSourceTable", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the table-source prefix is recognized here, so any other name from the
                    // same product goes to the custom translator.
                    return TheobaldXtractSapSourceTranslator.Translate(component, parentItem, context);
                }
            }

            // This is the shared fallback for unknown type names, for licensed names when the
            // licence flag is off, and for unmatched names inside the licensed branch.
            return CustomComponentTranslator.Translate(component, parentItem, context);
        }
    }
}
