/*
 * Resolves a component class id, in any of the string forms a translator method declares, to a
 * delegate of type TDelegateType for one named instance. The constructor stores the instance name
 * and then calls InitializeTypeToTranslatorMethodDispatcher. That method reflects over the
 * executing assembly, binds each public method whose ComponentTranslatorMappingAttribute carries
 * that instance name and a class id, and collects the results into MethodMappingDictionary. When
 * two methods claim the same id, IsMappedTranslator checks the ComponentIdMapping table to choose
 * between them. That table is already filled when the scan runs, because field initializers run
 * before the constructor body. ThirdPartyTranslators and the two task tables are built alongside
 * it on every dispatcher.
 */
using System;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.Components.Sources;
using Ixvatro.Biml.SsisImporter.Translator.Components.Transforms;
using System.Collections.Generic;
using System.Reflection;

namespace Ixvatro.Biml.SsisImporter.Translator.PlugIns
{
    /// <summary>
    /// Builds its per-instance map when constructed. TDelegateType has no constraint, but it must
    /// be a delegate type whose signature matches every attributed method for the chosen instance.
    /// Otherwise construction throws at the first matching method.
    /// </summary>
    internal class ComponentClassIdToTranslatorMethodDispatcher<TDelegateType>
    {
        /// <summary>
        /// Each component appears under several keys: three braced GUID strings and up to three
        /// dotted names, some with a numeric suffix. Any of these forms found in a package resolves
        /// to the same translator. Keys use the default comparer, which is ordinal and
        /// case-sensitive, so a lookup must match the braces, letter case and suffix exactly. For
        /// example, "Microsoft.Sort" hits but "microsoft.sort" misses. A duplicate key here makes
        /// Add throw while the dispatcher is being constructed. This is an instance field, so each
        /// dispatcher holds its own copy.
        /// </summary>
        public Dictionary<string, ComponentTranslatorMethod> ComponentIdMapping = new Dictionary<string, ComponentTranslatorMethod>
        {
            {"{B551FCA8-23BD-4719-896F-D8F352A5283C}", ExcelSourceTranslator.Translate},
            {"{A4B1E1C8-17F3-46C8-AAD0-34F0C6FE42DE}", ExcelSourceTranslator.Translate},
            {"{8C084929-27D1-479F-9641-ABB7CDADF1AC}", ExcelSourceTranslator.Translate},
            {"Microsoft.ExcelSource", ExcelSourceTranslator.Translate},
            {"DTSAdapter.ExcelSource", ExcelSourceTranslator.Translate},
            {"DTSAdapter.ExcelSource.3", ExcelSourceTranslator.Translate},
            {"{90C7770B-DE7C-435E-880E-E718C92C0573}", FlatFileSourceTranslator.Translate},
            {"{5ACD952A-F16A-41D8-A681-713640837664}", FlatFileSourceTranslator.Translate},
            {"{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}", FlatFileSourceTranslator.Translate},
            {"Microsoft.FlatFileSource", FlatFileSourceTranslator.Translate},
            {"DTSAdapter.FlatFileSource", FlatFileSourceTranslator.Translate},
            {"DTSAdapter.FlatFileSource.3", FlatFileSourceTranslator.Translate},
            {"{A77F5655-A006-443A-9B7E-90B6BD55CB84}", OdbcSourceTranslator.Translate},
            {"Attunity.SSISODBCSrc", OdbcSourceTranslator.Translate},
            {"{2C0A8BE5-1EDC-4353-A0EF-B778599C65A0}", OleDbSourceTranslator.Translate},
            {"{BCEFE59B-6819-47F7-A125-63753B33ABB7}", OleDbSourceTranslator.Translate},
            {"{165A526D-D5DE-47FF-96A6-F8274C19826B}", OleDbSourceTranslator.Translate},
            {"Microsoft.OLEDBSource", OleDbSourceTranslator.Translate},
            {"DTSAdapter.OLEDBSource", OleDbSourceTranslator.Translate},
            {"DTSAdapter.OLEDBSource.3", OleDbSourceTranslator.Translate},
            {"{CB67CD40-126C-4280-912D-2A625DFAFB66}", OracleSourceTranslator.Translate},
            {"Attunity.SSISOraSrc", OracleSourceTranslator.Translate},
            {"{E2568105-9550-4F71-A638-B7FE42E66930}", RawFileSourceTranslator.Translate},
            {"{51DC0B24-7421-45C3-B4AB-9481A683D91D}", RawFileSourceTranslator.Translate},
            {"{480C7D5A-CE63-405C-B338-3C7F26560EE3}", RawFileSourceTranslator.Translate},
            {"Microsoft.RawSource", RawFileSourceTranslator.Translate},
            {"DTSAdapter.RawSource", RawFileSourceTranslator.Translate},
            {"DTSAdapter.RawSource.3", RawFileSourceTranslator.Translate},
            {"{874F7595-FB5F-40FF-96AF-FBFF8250E3EF}", XmlSourceTranslator.Translate},            
            {"Microsoft.XmlSourceAdapter", XmlSourceTranslator.Translate},
            {"DTSAdapter.XmlSourceAdapter", XmlSourceTranslator.Translate},
            {"{253F1050-C529-4413-84D7-4726B9CF8560}", DataMiningModelTranslator.Translate},
            {"{0183D6BA-8792-4602-A6AB-6DF19E7F9979}", DataMiningModelTranslator.Translate},
            {"{3D9FFAE9-B89B-43D9-80C8-B97D2740C746}", DataMiningModelTranslator.Translate},
            {"Microsoft.PXPipelineProcessDM", DataMiningModelTranslator.Translate},
            {"DTSAdapter.PXPipelineProcessDM", DataMiningModelTranslator.Translate},
            {"MSMDPP.PXPipelineProcessDM.3", DataMiningModelTranslator.Translate},
            {"{21012F54-4A9A-4629-B674-A5C63D417AEF}", DimensionProcessingTranslator.Translate},
            {"{7D1B6DD6-C1A9-416E-9E7F-31400E3F7249}", DimensionProcessingTranslator.Translate},
            {"{2C2F0891-3AAA-4865-A676-D7476FE4CE90}", DimensionProcessingTranslator.Translate},
            {"Microsoft.PXPipelineProcessDimension", DimensionProcessingTranslator.Translate},
            {"DTSAdapter.PXPipelineProcessDimension", DimensionProcessingTranslator.Translate},
            {"MSMDPP.PXPipelineProcessDimension.3", DimensionProcessingTranslator.Translate},
            {"{4963CAED-CB38-4146-96F0-5910342FF3B9}", ExcelDestinationTranslator.Translate},
            {"{C9269E28-EBDE-4DED-91EB-0BF42842F9F4}", ExcelDestinationTranslator.Translate},
            {"{1F5D5712-2FBA-4CB9-A95A-86C1F336E1DA}", ExcelDestinationTranslator.Translate},
            {"Microsoft.ExcelDestination", ExcelDestinationTranslator.Translate},
            {"DTSAdapter.ExcelDestination", ExcelDestinationTranslator.Translate},
            {"DTSAdapter.ExcelDestination.3", ExcelDestinationTranslator.Translate},
            {"{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}", FlatFileDestinationTranslator.Translate},
            {"{D658C424-8CF0-441C-B3C4-955E183B7FBA}", FlatFileDestinationTranslator.Translate},
            {"{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}", FlatFileDestinationTranslator.Translate},
            {"Microsoft.FlatFileDestination", FlatFileDestinationTranslator.Translate},
            {"DTSAdapter.FlatFileDestination", FlatFileDestinationTranslator.Translate},
            {"DTSAdapter.FlatFileDestination.3", FlatFileDestinationTranslator.Translate},
            {"{074B8736-CD73-40A5-822E-888215AF57DA}", OdbcDestinationTranslator.Translate},
            {"Attunity.SSISODBCDst", OdbcDestinationTranslator.Translate},
            {"{E2568105-9550-4F71-A638-B7FE42E66922}", OleDbDestinationTranslator.Translate},
            {"{5A0B62E8-D91D-49F5-94A5-7BE58DE508F0}", OleDbDestinationTranslator.Translate},
            {"{4ADA7EAA-136C-4215-8098-D7A7C27FC0D1}", OleDbDestinationTranslator.Translate},
            {"Microsoft.OLEDBDestination", OleDbDestinationTranslator.Translate},
            {"DTSAdapter.OLEDBDestination", OleDbDestinationTranslator.Translate},
            {"DTSAdapter.OLEDBDestination.3", OleDbDestinationTranslator.Translate},
            {"{96F6C478-E5BE-45A4-B39A-055F9787CCD4}", OracleDestinationTranslator.Translate},
            {"Attunity.SSISOraDs", OracleDestinationTranslator.Translate},
            {"{B00E0E9A-7622-40A4-A7FE-D1095803614B}", PartitionProcessingTranslator.Translate},
            {"{DCDA2491-C4A4-4C84-9253-119AEF1A4CD7}", PartitionProcessingTranslator.Translate},
            {"{DA510FB7-E3A8-4D96-9F59-55E15E67FE3D}", PartitionProcessingTranslator.Translate},
            {"Microsoft.PXPipelineProcessPartition", PartitionProcessingTranslator.Translate},
            {"DTSAdapter.PXPipelineProcessPartition", PartitionProcessingTranslator.Translate},
            {"MSMDPP.PXPipelineProcessPartition.3", PartitionProcessingTranslator.Translate},
            {"{E2568105-9550-4F71-A638-B7FE42E66933}", RawFileDestinationTranslator.Translate},
            {"{485E7329-8754-42B4-AA5B-29C5DA09CAD5}", RawFileDestinationTranslator.Translate},
            {"{04762BB6-892F-4EE6-AD46-9CEB0A7EC7A2}", RawFileDestinationTranslator.Translate},
            {"Microsoft.RawDestination", RawFileDestinationTranslator.Translate},
            {"DTSAdapter.RawDestination", RawFileDestinationTranslator.Translate},
            {"DTSAdapter.RawDestination.3", RawFileDestinationTranslator.Translate},
            {"{FFF3C376-C5BF-45BC-A3A3-C8C9DEDD2CF5}", RecordsetDestinationTranslator.Translate},
            {"{167AF7E9-BA81-425F-B73D-E30C2DCC0F09}", RecordsetDestinationTranslator.Translate},
            {"{C457FD7E-CE98-4C4B-AEFE-F3AE0044F181}", RecordsetDestinationTranslator.Translate},
            {"Microsoft.RecordsetDestination", RecordsetDestinationTranslator.Translate},
            {"DTSAdapter.RecordsetDestination", RecordsetDestinationTranslator.Translate},
            {"DTSAdapter.RecordsetDestination.3", RecordsetDestinationTranslator.Translate},
            {"{5244B484-7C76-4026-9A01-00928EA81550}", SqlServerDestinationTranslator.Translate},
            {"{E4B61516-847B-4BDF-9CC6-1968A2D43E73}", SqlServerDestinationTranslator.Translate},
            {"{F452EAF3-5EF0-43F1-8067-09DDF0BC6316}", SqlServerDestinationTranslator.Translate},
            {"Microsoft.SQLServerDestination", SqlServerDestinationTranslator.Translate},
            {"DTSAdapter.SQLServerDestination", SqlServerDestinationTranslator.Translate},
            {"DTSAdapter.SQLServerDestination.3", SqlServerDestinationTranslator.Translate},
            {"{F40CF2A6-384A-4C57-B99C-ADAF31E51EBC}", AggregateTranslator.Translate},
            {"{9ABE8DF3-0052-42DB-8B18-2089E1D1D1B7}", AggregateTranslator.Translate},
            {"{5B201335-B360-485C-BB93-75C34E09B3D3}", AggregateTranslator.Translate},
            {"Microsoft.Aggregate", AggregateTranslator.Translate},
            {"DTSAdapter.Aggregate", AggregateTranslator.Translate},
            {"DTSTransform.Aggregate.3", AggregateTranslator.Translate},
            {"{18C6AD8E-96E0-4C94-885B-B5FD43A8A101}", AuditTranslator.Translate},
            {"{32711D35-7D9D-44E5-B57E-A17D33D5C38C}", AuditTranslator.Translate},
            {"{4FCE8297-9C65-40A9-9D60-00C5CC6BC283}", AuditTranslator.Translate},
            {"Microsoft.Lineage", AuditTranslator.Translate},
            {"DTSAdapter.Lineage", AuditTranslator.Translate},
            {"DTSTransform.Lineage.3", AuditTranslator.Translate},
            {"{F06C606C-5980-460C-B2AF-B0ECA031B7A4}", BalancedDataDistributorTranslator.Translate},
            {"{487806FB-4C3B-4DCD-B91D-62CAAE06D460}", BalancedDataDistributorTranslator.Translate},
            {"Microsoft.BDD", BalancedDataDistributorTranslator.Translate},
            {"DTSAdapter.BDD", BalancedDataDistributorTranslator.Translate},
            {"{A236DD44-4409-433E-A1CE-283DA18F4E0F}", CacheTranslator.Translate},
            {"{BF818E79-2C1C-410D-ADEA-B2D1A04FED01}", CacheTranslator.Translate},
            {"Microsoft.Cache", CacheTranslator.Translate},
            {"DTSAdapter.Cache", CacheTranslator.Translate},
            {"DTSTransform.Cache.2", CacheTranslator.Translate},
            {"Attunity.CdcSplitterComponent", CdcSplitterTranslator.Translate},
            {"{2D9FDEDD-085F-4294-ABBA-818E2CCD0733}", CharacterMapTranslator.Translate},
            {"{DEC33219-BA68-4FEB-AC98-9C1B1E577A8D}", CharacterMapTranslator.Translate},
            {"{C86C867A-7D40-486A-8734-F0B6943A9DD4}", CharacterMapTranslator.Translate},
            {"Microsoft.CharacterMap", CharacterMapTranslator.Translate},
            {"DTSAdapter.CharacterMap", CharacterMapTranslator.Translate},
            {"DTSTransform.CharacterMap.3", CharacterMapTranslator.Translate},
            {"{53A228EE-EBFA-48D6-A1AC-5269E5824A2C}", ConditionalSplitTranslator.Translate},
            {"{3AE878C6-0D6C-4F48-8128-40E00E9C1B7D}", ConditionalSplitTranslator.Translate},
            {"{7F88F654-4E20-4D14-84F4-AF9C925D3087}", ConditionalSplitTranslator.Translate},
            {"Microsoft.ConditionalSplit", ConditionalSplitTranslator.Translate},
            {"DTSAdapter.ConditionalSplit", ConditionalSplitTranslator.Translate},
            {"DTSTransform.ConditionalSplit.3", ConditionalSplitTranslator.Translate},
            {"{9A9C066E-59CB-4332-B899-8783F6049B08}", CopyColumnTranslator.Translate},
            {"{98F16A65-E02F-4B0F-87D4-C217EA074619}", CopyColumnTranslator.Translate},
            {"{D231ABC4-4754-481B-8F7A-CD4BD8D09832}", CopyColumnTranslator.Translate},
            {"Microsoft.CopyMap", CopyColumnTranslator.Translate},
            {"DTSAdapter.CopyMap", CopyColumnTranslator.Translate},
            {"DTSTransform.CopyMap.3", CopyColumnTranslator.Translate},
            {"{C3BF62C8-7C5C-4F85-83C3-E0B6F6BE267C}", DataConversionTranslator.Translate},
            {"{BD06A22E-BC69-4AF7-A69B-C44C2EF684BB}", DataConversionTranslator.Translate},
            {"{62B1106C-7DB8-4EC8-ADD6-4C664DFFC54A}", DataConversionTranslator.Translate},
            {"Microsoft.DataConvert", DataConversionTranslator.Translate},
            {"DTSAdapter.DataConvert", DataConversionTranslator.Translate},
            {"DTSTransform.DataConvert.3", DataConversionTranslator.Translate},
            {"{4B0A1464-866E-49FD-A80C-A29BF3B5CDCF}", DataMiningQueryTranslator.Translate},
            {"{9C58B013-AF30-455F-B809-50F425AFBCAC}", DataMiningQueryTranslator.Translate},
            {"{CBDFF0CC-3758-4424-A431-3C2E103069AA}", DataMiningQueryTranslator.Translate},
            {"Microsoft.PXPipelineDMQuery", DataMiningQueryTranslator.Translate},
            {"DTSAdapter.PXPipelineDMQuery", DataMiningQueryTranslator.Translate},
            {"MSMDPP.PXPipelineDMQuery.3", DataMiningQueryTranslator.Translate},
            {"{9CF90BF0-5BCC-4C63-B91D-1F322DC12C26}", DerivedColumnTranslator.Translate},
            {"{2932025B-AB99-40F6-B5B8-783A73F80E24}", DerivedColumnTranslator.Translate},
            {"{49928E82-9C4E-49F0-AABE-3812B82707EC}", DerivedColumnTranslator.Translate},
            {"Microsoft.DerivedColumn", DerivedColumnTranslator.Translate},
            {"DTSAdapter.DerivedColumn", DerivedColumnTranslator.Translate},
            {"DTSTransform.DerivedColumn.3", DerivedColumnTranslator.Translate},
            {"{DE059577-B5F1-4883-A22B-CB0A40E16D7B}", ExportColumnTranslator.Translate},
            {"{86151302-DCDB-49FB-92FE-772EC02712B6}", ExportColumnTranslator.Translate},
            {"{A9823821-0085-4483-952F-36277F63FFC5}", ExportColumnTranslator.Translate},
            {"Microsoft.Extractor", ExportColumnTranslator.Translate},
            {"DTSAdapter.Extractor", ExportColumnTranslator.Translate},
            {"TxFileExtractor.Extractor.3", ExportColumnTranslator.Translate},
            {"{30575856-AD5B-483D-92C5-5A36D11F0F75}", FuzzyGroupingTranslator.Translate},
            {"{0A1BDBA0-9C6E-4AD7-97B1-E0E79E462629}", FuzzyGroupingTranslator.Translate},
            {"{836E0D0B-0358-45B4-B888-4ADCE9356D4E}", FuzzyGroupingTranslator.Translate},
            {"Microsoft.FuzzyGrouping", FuzzyGroupingTranslator.Translate},
            {"DTSAdapter.FuzzyGrouping", FuzzyGroupingTranslator.Translate},
            {"DTSTransform.GroupDups.3", FuzzyGroupingTranslator.Translate},
            {"{9F4EB4D4-AD71-496D-B70B-31ECE1139884}", FuzzyLookupTranslator.Translate},
            {"{5056651F-F227-4978-94DF-53CDF9E8CCB6}", FuzzyLookupTranslator.Translate},
            {"{E4A5F949-EC93-45AB-8B36-B52936257EC2}", FuzzyLookupTranslator.Translate},
            {"Microsoft.FuzzyLookup", FuzzyLookupTranslator.Translate},
            {"DTSAdapter.FuzzyLookup", FuzzyLookupTranslator.Translate},
            {"DTSTransform.BestMatch.3", FuzzyLookupTranslator.Translate},
            {"{B0779BAF-39EA-44A1-B7EA-C2FAF97E0AB8}", ImportColumnTranslator.Translate},
            {"{C8AEEE54-67A0-41A8-821D-D1C8BED62C68}", ImportColumnTranslator.Translate},
            {"{9053CAE0-140B-48E4-AEEC-4E6A26E9E436}", ImportColumnTranslator.Translate},
            {"Microsoft.Inserter", ImportColumnTranslator.Translate},
            {"DTSAdapter.Inserter", ImportColumnTranslator.Translate},
            {"TxFileInserter.Inserter.2", ImportColumnTranslator.Translate},
            {"{0FB4AABB-C027-4440-809A-1198049BF117}", LookupTranslator.Translate},
            {"{27648839-180F-45E6-838D-AFF53DF682D2}", LookupTranslator.Translate},
            {"{671046B0-AA63-4C9F-90E4-C06E0B710CE3}", LookupTranslator.Translate},
            {"Microsoft.Lookup", LookupTranslator.Translate},
            {"DTSAdapter.Lookup", LookupTranslator.Translate},
            {"DTSTransform.Lookup.3", LookupTranslator.Translate},
            {"{0D598A60-0A32-4B1B-A72C-5030B64E3A20}", MergeJoinTranslator.Translate},
            {"{A18A4D58-7C7A-4448-8B98-AE2CEFE81B4C}", MergeJoinTranslator.Translate},
            {"{14D43A4F-D7BD-489D-829E-6DE35750CFE4}", MergeJoinTranslator.Translate},
            {"Microsoft.MergeJoin", MergeJoinTranslator.Translate},
            {"DTSAdapter.MergeJoin", MergeJoinTranslator.Translate},
            {"DTSTransform.MergeJoin.3", MergeJoinTranslator.Translate},
            {"{08AE886A-4124-499C-B332-16E3299D225A}", MergeTranslator.Translate},
            {"{D3FC84FA-748F-40B4-A967-F1574F917BE5}", MergeTranslator.Translate},
            {"{36E0E750-2510-4776-AA6E-17EAE84FD63E}", MergeTranslator.Translate},
            {"Microsoft.Merge", MergeTranslator.Translate},
            {"DTSAdapter.Merge", MergeTranslator.Translate},
            {"DTSTransform.Merge.3", MergeTranslator.Translate},
            {"{F1CEE4CE-066D-4FBE-9DC4-4C697A617264}", MulticastTranslator.Translate},
            {"{1ACA4459-ACE0-496F-814A-8611F9C27E23}", MulticastTranslator.Translate},
            {"{EC139FBC-694E-490B-8EA7-35690FB0F445}", MulticastTranslator.Translate},
            {"Microsoft.Multicast", MulticastTranslator.Translate},
            {"DTSAdapter.Multicast", MulticastTranslator.Translate},
            {"DTSTransform.Multicast.3", MulticastTranslator.Translate},
            {"{C60ACAD1-9BE8-46B3-87DA-70E59EADEA46}", OleDbCommandTranslator.Translate},
            {"{8E61C8F6-C91D-43B6-97EB-3423C06571CC}", OleDbCommandTranslator.Translate},
            {"{93FFEC66-CBC8-4C7F-9C6A-CB1C17A7567D}", OleDbCommandTranslator.Translate},
            {"Microsoft.OLEDBCommand", OleDbCommandTranslator.Translate},
            {"DTSAdapter.OLEDBCommand", OleDbCommandTranslator.Translate},
            {"DTSTransform.OLEDBCommand.3", OleDbCommandTranslator.Translate},
            {"{481EA6F5-D9F0-4AF4-AA73-466D0390826B}", PercentageSamplingTranslator.Translate},
            {"{CEFEB125-5BB5-4F91-A349-94B8961C641B}", PercentageSamplingTranslator.Translate},
            {"{05322586-D434-4593-8BE4-8CFC766D9C8B}", PercentageSamplingTranslator.Translate},
            {"Microsoft.PctSampling", PercentageSamplingTranslator.Translate},
            {"DTSAdapter.PctSampling", PercentageSamplingTranslator.Translate},
            {"DTSTransform.PctSampling.3", PercentageSamplingTranslator.Translate},
            {"{49EB1DDB-8127-47C6-8B28-B97F7685DD59}", PivotTranslator.Translate},
            {"{DD5A6456-8430-422B-9F50-7EF5A1B63CA8}", PivotTranslator.Translate},
            {"{AEB2AFAE-2201-48B1-B290-42BB8C9149DD}", PivotTranslator.Translate},
            {"Microsoft.Pivot", PivotTranslator.Translate},
            {"DTSAdapter.Pivot", PivotTranslator.Translate},
            {"DTSTransform.Pivot.3", PivotTranslator.Translate},
            {"{DE50D3C7-41AF-4804-9247-CF1DEB147971}", RowCountTranslator.Translate},
            {"{150E6007-7C6A-4CC3-8FF3-FC73783A972E}", RowCountTranslator.Translate},
            {"{E2697D8C-70DA-42B2-8208-A19CE3A9FE41}", RowCountTranslator.Translate},
            {"Microsoft.RowCount", RowCountTranslator.Translate},
            {"DTSAdapter.RowCount", RowCountTranslator.Translate},
            {"DTSTransform.RowCount.3", RowCountTranslator.Translate},
            {"{19FBD9D1-7707-49F8-8EB2-BD7C6DA183C2}", RowSamplingTranslator.Translate},
            {"{A44C46A3-0A3F-454B-B3BD-0BC23D4BCE94}", RowSamplingTranslator.Translate},
            {"{284A868A-7C3D-498C-ABBF-028CEF6AB288}", RowSamplingTranslator.Translate},
            {"Microsoft.RowSampling", RowSamplingTranslator.Translate},
            {"DTSAdapter.RowSampling", RowSamplingTranslator.Translate},
            {"DTSTransform.RowSampling.3", RowSamplingTranslator.Translate},
            {"Microsoft.ScriptComponentHost", ScriptTransformationTranslator.Translate},
            {"DTSAdapter.ScriptComponentHost", ScriptTransformationTranslator.Translate},
            {"Microsoft.Microsoft.ScriptComponentHost", ScriptTransformationTranslator.Translate},
            {"{7C0CACA3-B152-40B1-8379-E37AE8E1DD5A}", SlowlyChangingDimensionTranslator.Translate},
            {"{70909A92-ECE9-486D-B17E-30EDE908849E}", SlowlyChangingDimensionTranslator.Translate},
            {"{25BBB0C5-369B-4303-B3DF-D0DC741DEE58}", SlowlyChangingDimensionTranslator.Translate},
            {"Microsoft.SCD", SlowlyChangingDimensionTranslator.Translate},
            {"DTSAdapter.SCD", SlowlyChangingDimensionTranslator.Translate},
            {"DTSTransform.SCD.3", SlowlyChangingDimensionTranslator.Translate},
            {"{F1CEE4CE-066D-4FBE-9DC4-CD97202F3450}", SortTranslator.Translate},
            {"{07127A7C-164B-422A-AD1F-24BE39B4DB38}", SortTranslator.Translate},
            {"{5B1A3FF5-D366-4D75-AD1F-F19A36FCBEDB}", SortTranslator.Translate},
            {"Microsoft.Sort", SortTranslator.Translate},
            {"DTSAdapter.Sort", SortTranslator.Translate},
            {"DTSTransform.Sort.3", SortTranslator.Translate},
            {"{23BE9BA6-240C-4525-8E7D-4E5AE16010A6}", TermExtractionTranslator.Translate},
            {"{119D450D-E2A3-4DB0-A7BC-ACDE2536673E}", TermExtractionTranslator.Translate},
            {"{056F53D1-8081-4D07-8134-1D4DAC244BB2}", TermExtractionTranslator.Translate},
            {"Microsoft.TermExtraction", TermExtractionTranslator.Translate},
            {"DTSAdapter.TermExtraction", TermExtractionTranslator.Translate},
            {"DTSTransform.TermExtraction.3", TermExtractionTranslator.Translate},
            {"{926AEDF2-887B-4935-A02C-3F33DC797D2E}", TermLookupTranslator.Translate},
            {"{4CC3A325-9885-48B4-B451-147C2D523646}", TermLookupTranslator.Translate},
            {"{ACCC729A-823D-49A7-B16D-F1999AEB1D4C}", TermLookupTranslator.Translate},
            {"Microsoft.TermLookup", TermLookupTranslator.Translate},
            {"DTSAdapter.TermLookup", TermLookupTranslator.Translate},
            {"DTSTransform.TermLookup.3", TermLookupTranslator.Translate},
            {"{C5E47A29-265C-4F93-82CA-D8462EE23278}", UnionAllTranslator.Translate},
            {"{4D9F9B7C-84D9-4335-ADB0-2542A7E35422}", UnionAllTranslator.Translate},
            {"{B594E9A8-4351-4939-891C-CFE1AB93E925}", UnionAllTranslator.Translate},
            {"Microsoft.UnionAll", UnionAllTranslator.Translate},
            {"DTSAdapter.UnionAll", UnionAllTranslator.Translate},
            {"DTSTransform.UnionAll.3", UnionAllTranslator.Translate},
            {"{CDEA2A77-9235-47FC-9D9E-B32EC6F8ACE9}", UnpivotTranslator.Translate},
            {"{8F25687E-2ACA-4EF3-88A3-53099FDAAF43}", UnpivotTranslator.Translate},
            {"{B8B094A9-8809-4E06-8874-5C55606A9FDF}", UnpivotTranslator.Translate},
            {"Microsoft.UnPivot", UnpivotTranslator.Translate},
            {"DTSAdapter.UnPivot", UnpivotTranslator.Translate},
            {"DTSTransform.UnPivot.3", UnpivotTranslator.Translate},
        };

        /// <summary>
        /// This list has no keys, so it cannot be looked up by class id. Its order is the order
        /// written here. The Oracle source and destination translators also appear in
        /// ComponentIdMapping, so the same routine can be reached both ways.
        /// </summary>
        public List<ComponentTranslatorMethod> ThirdPartyTranslators = new List<ComponentTranslatorMethod>
        {
            AzureBlobSourceTranslator.Translate,
            AzureBlobDestinationTranslator.Translate,
            AzureDataLakeStoreSourceTranslator.Translate,
            AzureDataLakeStoreDestinationTranslator.Translate,
            HdfsFileSourceTranslator.Translate,
            HdfsFileDestinationTranslator.Translate,
            ODataSourceTranslator.Translate,
            OracleSourceTranslator.Translate,
            OracleDestinationTranslator.Translate,
            SqlServerPdwDestinationTranslator.Translate,
            TheobaldXtractSapSourceTranslator.Translate,
        };

        /// <summary>
        /// The setter is private and assigned only in the constructor, so this reference stays
        /// fixed for the dispatcher's lifetime. Because the dictionary itself is exposed, callers
        /// can still add or remove entries.
        /// </summary>
        public IDictionary<string, TDelegateType> MethodMappingDictionary { get; private set; }
        /// <summary>
        /// Fixed at construction and never null, because the constructor replaces a null argument
        /// with the empty string. It is the only filter on which attributes count: the scan
        /// compares it with each attribute's InstanceName, so two dispatchers built with different
        /// names over the same delegate type can hold entirely different maps. A dispatcher built
        /// with a non-empty name ignores every attribute left on the default instance, and the
        /// default dispatcher ignores every named one.
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Selects the translators registered under the empty instance name.
        /// </summary>
        public ComponentClassIdToTranslatorMethodDispatcher()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// The order of the two assignments matters, because
        /// InitializeTypeToTranslatorMethodDispatcher reads InstanceName to filter attributes.
        /// Swapping them would filter on a null name instead of the one passed in. The field
        /// initializers for ComponentIdMapping, ThirdPartyTranslators and the task tables have
        /// already run before this body, also when it is entered through the parameterless
        /// constructor, so the tie-break lookup in IsMappedTranslator sees the full table. An
        /// exception from reflection or delegate creation leaves here, so no dispatcher is
        /// produced.
        /// </summary>
        public ComponentClassIdToTranslatorMethodDispatcher(string instanceName)
        {
            // Null is normalised to the empty string, so the parameterless constructor and a null
            // argument select the same set of attributed methods.
            InstanceName = instanceName ?? string.Empty;

            // The map is built once, here. It is not refreshed later, so methods for this instance
            // must be attributed at compile time.
            MethodMappingDictionary = InitializeTypeToTranslatorMethodDispatcher();
        }

        /// <summary>
        /// Builds and returns a new dictionary instead of filling MethodMappingDictionary in place,
        /// so the property is assigned only after the whole scan has finished. Every type, public
        /// method and attribute is visited in turn. An entry is written only when the attribute's
        /// instance name matches, its class id is non-empty and the method binds to TDelegateType.
        /// One method carrying attributes for three ids yields three entries, each holding its own
        /// delegate to that method. Ids are stored exactly as the attributes spell them, so
        /// "Microsoft.Sort" and "DTSAdapter.Sort" become separate keys that can point at the same
        /// method.
        /// </summary>
        private Dictionary<string, TDelegateType> InitializeTypeToTranslatorMethodDispatcher()
        {
            // Created with the default string comparer, so keys are ordinal and case-sensitive,
            // and a caller's lookup must use the exact spelling an attribute declared. Writes go
            // through the indexer rather than Add, so a repeated class id is either overwritten or
            // ignored and never throws.
            Dictionary<string, TDelegateType> typeTranslatorMethodDictionary = new Dictionary<string, TDelegateType>();

            // Only the assembly containing this class is scanned, so attributed methods in other
            // loaded assemblies are not picked up. If any type in it fails to load, GetTypes
            // throws and the constructor fails with it.
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();

            // GetTypes also returns non-public and nested types, so their public methods are
            // scanned too; only each method's own visibility filters it out. When two methods
            // clash on a class id and neither is the one ComponentIdMapping names, the entry that
            // survives comes from whichever type this loop reaches first.
            foreach (Type t in types)
            {
                // GetMethods returns only public methods, both static and instance, including
                // inherited ones. A non-public translator method is never registered, whatever
                // attributes it has.
                MethodInfo[] mis = t.GetMethods();

                // BindingFlags.FlattenHierarchy is not used here, so public static methods
                // inherited from a base type are not returned. A static translator is therefore
                // found only while scanning the type that declares it. Public instance methods
                // inherited from System.Object are returned for every type, but they carry no
                // mapping attribute, so they add no entries.
                foreach (MethodInfo mi in mis)
                {
                    // The inherit flag is true, so an attribute declared on an overridden base
                    // method also counts. One method can carry several attributes, one per class
                    // id or instance.
                    object[] attrs = mi.GetCustomAttributes(typeof(ComponentTranslatorMappingAttribute), true);

                    // The foreach casts each element to ComponentTranslatorMappingAttribute.
                    // GetCustomAttributes was asked for exactly that type, so every returned
                    // object is that attribute or a subclass of it, and the cast holds. A method
                    // with no such attribute gives an empty array, and the loop body never runs.
                    foreach (ComponentTranslatorMappingAttribute ctma in attrs)
                    {
                        // String equality here is ordinal and case-sensitive. InstanceName is
                        // never null, so an attribute whose InstanceName is null never matches,
                        // not even for the default instance.
                        if (ctma.InstanceName == InstanceName)
                        {
                            // Attributes with a null or empty class id are skipped, so they never
                            // produce a dictionary entry and never need to bind.
                            if (!string.IsNullOrEmpty(ctma.ComponentClassId))
                            {
                                // A method whose signature does not fit the delegate type (a task
                                // translator mapped by its task id) is skipped, so it cannot stop
                                // the dispatcher from being built.
                                object o = Delegate.CreateDelegate(typeof(TDelegateType), mi, false);
                                // Because throwOnBindFailure was passed as false, a null result
                                // means the method's parameters or return type could not be bound
                                // to TDelegateType. Otherwise o is already a delegate of
                                // TDelegateType, so the cast in the assignment below succeeds.
                                if (o == null)
                                {
                                    // Moves on to the same method's next attribute, not to the
                                    // next method. Any further attribute on this method will fail
                                    // to bind in the same way, because binding depends only on the
                                    // method and the delegate type, never on the attribute.
                                    continue;
                                }

                                // Where several methods claim a class id, the one ComponentIdMapping
                                // names for it wins, whatever order GetTypes and GetMethods return
                                // them in; otherwise the first registration stays.
                                if (!typeTranslatorMethodDictionary.ContainsKey(ctma.ComponentClassId) || IsMappedTranslator(ctma.ComponentClassId, mi))
                                    typeTranslatorMethodDictionary[ctma.ComponentClassId] = (TDelegateType)o;
                            }
                        }
                    }
                }
            }

            // When no attribute matched this instance name, the result is empty rather than null,
            // so the property is always set and a caller's lookup simply misses. For example, an
            // instance name that no attribute uses gives a dispatcher with zero mapped entries,
            // while ComponentIdMapping on that same dispatcher stays fully populated.
            return typeTranslatorMethodDictionary;
        }

        /// <summary>
        /// Tells whether methodInfo is the translator that ComponentIdMapping lists for
        /// componentClassId, which lets that method overwrite an earlier registration of the same
        /// id. Take "Microsoft.Sort" as an example. If another method claiming that id is
        /// registered first and SortTranslator.Translate comes later, the test is true and
        /// SortTranslator.Translate replaces it. If SortTranslator.Translate comes first, a later
        /// claimant fails both tests and the entry stays. For an id the table does not list, the
        /// result is false, so the first registration is kept.
        /// </summary>
        private bool IsMappedTranslator(string componentClassId, MethodInfo methodInfo)
        {
            // Receives the delegate the table stores for the id. It is read only after TryGetValue
            // has returned true.
            ComponentTranslatorMethod mapped;
            // The && short-circuits, so an unlisted id returns false without reading mapped.
            // Delegate.Method gives the MethodInfo that the table's method group was bound to, and
            // this compares it with the scanned method. The key lookup is case-sensitive, so an
            // attribute id that differs from the table only in letter case is treated as unlisted,
            // and no overwrite happens.
            return ComponentIdMapping.TryGetValue(componentClassId, out mapped) && mapped.Method == methodInfo;
        }

        /// <summary>
        /// Keyed by Guid rather than by string, so a lookup matches regardless of the letter case
        /// or brace format the GUID was parsed from.
        /// </summary>
        private Dictionary<Guid, ComponentTranslatorMethod> _taskGuidMapping = new Dictionary<Guid, ComponentTranslatorMethod>
        {
            {new Guid("{C3BF9DC1-4715-4694-936F-D3CFDA9E42C5}"), AdoNetSourceTranslator.Translate},
        };

        /// <summary>
        /// Keyed by string with the default comparer, so unlike _taskGuidMapping, a lookup here
        /// must match the stored text exactly, ordinal and case-sensitive. Its single entry leads
        /// to the same AdoNetSourceTranslator.Translate routine as the Guid-keyed table, so each of
        /// the two tables sends its one key to that one translator.
        /// </summary>
        private Dictionary<string, ComponentTranslatorMethod> _taskTypeMapping = new Dictionary<string, ComponentTranslatorMethod>
        {
            {"", AdoNetSourceTranslator.Translate},
        };
    }
}
