/*
 * Shared helpers for the SSIS-to-Biml importer. They read SSIS property values from property
 * providers, package ObjectData XML and plain XElements, turn them into typed Biml values and map
 * SSIS data types to .NET TypeCode and DbType. They also decode hex-escaped delimiter strings,
 * resolve variable and file-connection references against the Biml tree built so far, and register
 * dataflow input and output paths with the context's id manager. Nearly every reader passes its
 * raw text through ParsePropertyValue, and enum-to-enum conversions go through the source enum's
 * member name. Some readers catch every exception and return the supplied default, while the XML
 * readers let parse exceptions reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.DataType;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsisImporter
{
    /// <summary>
    /// Stateless apart from one public static field, so every method can be called in any order
    /// from any translator.
    /// </summary>
    internal static class Utility
    {
        /// <summary>
        /// A static mutable field, so one value is shared by all code in the app domain and stays
        /// set between imports until something resets it.
        /// </summary>
        public static bool ForceDisableIncrementalChangeTracking;

        /// <summary>
        /// Registers the input paths for single in transforms
        /// </summary>
        /// <param name="astSingleInTransformationNode"></param>
        /// <param name="component"></param>
        /// <param name="context"></param>
        public static void RegisterInputPaths(AstSingleInTransformationNode astSingleInTransformationNode,
            Component component, Context context)
        {
            // Builds a new input path node owned by the transform, replacing any existing one, and
            // then fills it from the component's first input only. The component must have at
            // least one input, or the index throws.
            astSingleInTransformationNode.InputPath = new AstDataflowInputPathNode(astSingleInTransformationNode);
            InputPathTranslator.TranslateDataflowInputPath(component.inputs[0], astSingleInTransformationNode.InputPath,
                context);
        }

        /// <summary>
        /// Registers ids for a single out transformation
        /// </summary>
        /// <param name="component"></param>
        /// <param name="context"></param>
        /// <param name="outputPath"></param>
        /// <returns></returns>
        public static Output RegisterOutputPaths(Component component, Context context, AstDataflowOutputPathNode outputPath)
        {
            //Register mappings so when DataflowTranslators are called, the correct IdRefs will be used
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], outputPath);
            // Maps outputs[0] to the given path node so later dataflow translation resolves
            // references to that output to this path. The component must have at least one output.
            return component.outputs[0];
        }

        /// <summary>
        /// Registers ids for a single out transformation with an error path
        /// </summary>
        /// <param name="component"></param>
        /// <param name="context"></param>
        /// <param name="outputPath"></param>
        /// <param name="errorPath"></param>
        /// <returns></returns>
        public static Output RegisterOutputPaths(Component component, Context context, AstDataflowOutputPathNode outputPath,
            AstDataflowOutputPathNode errorPath)
        {
            // The main output is the first non-error output and may be null if every output is an
            // error output. First() on the next line throws InvalidOperationException when there
            // is no error output, so this overload needs a component that has one.
            var mainOutput = component.outputs.FirstOrDefault(item => !item.IsErrorOut);
            var errorOutput = component.outputs.First(item => item.IsErrorOut);

            //Register mappings so when DataflowTranslators are called, the correct IdRefs will be used
            context.DataflowIdManager.RegisterOutputPath(context, mainOutput, outputPath);
            // Both registrations happen before returning, so callers can translate downstream
            // components as soon as this returns.
            context.DataflowIdManager.RegisterOutputPath(context, errorOutput, errorPath);
            return mainOutput;
        }

        /// <summary>
        /// Attempt to convert an SSIS property to a biml property of the given type.
        /// Returns the default value if the conversion could not be done
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyProvider"></param>
        /// <param name="propertyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetSsisPropertyValue<T>(this IPropertyProvider propertyProvider, string propertyName, T defaultValue)
        {
            // Any failure, including a missing provider collection or a value ParsePropertyValue
            // cannot convert, is swallowed and yields defaultValue. A missing property also yields
            // defaultValue, so callers cannot tell "absent" from "unparsable".
            try
            {
                // Matching is by exact, case-sensitive name, and only the first property with that
                // name is used.
                var property = propertyProvider.Properties.FirstOrDefault(property => property.Name == propertyName);

                if (property != null)
                {
                    return ParsePropertyValue(property.Value, defaultValue);
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Attempt to convert an SSIS property to a biml property of the given type.
        /// Returns the default value if the conversion could not be done
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pipelinePropertyProvider"></param>
        /// <param name="propertyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetSsisPropertyValue<T>(this PipelinePropertyProvider pipelinePropertyProvider, string propertyName, T defaultValue)
        {
            // Extension entry point that always reads the unescaped form of the value.
            return GetSsisPropertyValue(pipelinePropertyProvider, propertyName, defaultValue, true);
        }

        /// <summary>
        /// Reads from the pipeline provider's properties list. When unescape is true it parses
        /// UnescapedValue, otherwise the raw Xml form. A missing property, a property with a null
        /// Value, or any exception all return defaultValue.
        /// </summary>
        public static T GetSsisPropertyValue<T>(PipelinePropertyProvider pipelinePropertyProvider, string propertyName, T defaultValue, bool unescape)
        {
            try
            {
                var property = pipelinePropertyProvider.properties.FirstOrDefault(property => property.Name == propertyName);

                if (property?.Value != null)
                {
                    return ParsePropertyValue(unescape ? property.Value.UnescapedValue : property.Value.Xml, defaultValue);
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts from one enum type to another, accounting for offset of NotSet
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="propertyProvider"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyDefault"></param>
        /// <returns></returns>
        public static TTarget ConvertSsisPropertyToBiml<TTarget, TSource>(IPropertyProvider propertyProvider, string propertyName, TTarget propertyDefault)
        {
            // Builds a fallback value first, then tries to read the actual property. When
            // DefaultValues holds the name and both types are enums, the stored integer is turned
            // into a TSource member and mapped to TTarget by member name. When the name is absent,
            // propertyDefault is the fallback. When the name is present but the types are not
            // enums, the fallback stays default(TTarget).
            var bimlValue = default(TTarget);

            if (propertyProvider.DefaultValues.ContainsKey(propertyName))
            {
                if (typeof(TTarget).IsEnum && typeof(TSource).IsEnum)
                {
                    // An exception here is not caught, because this block sits outside the try
                    // below. A non-integer entry in DefaultValues therefore reaches the caller.
                    var property = int.Parse(propertyProvider.DefaultValues[propertyName], CultureInfo.InvariantCulture);
                    var ssisValue = Enum.ToObject(typeof(TSource), property);
                    // The mapping is by name, so TSource and TTarget must share member names for
                    // the values involved. A TSource value with no named member formats as digits,
                    // and Enum.Parse then takes the same number in TTarget.
                    bimlValue = (TTarget)Enum.Parse(typeof(TTarget), ssisValue.ToString());
                }
            }
            else
            {
                bimlValue = propertyDefault;
            }

            try
            {
                if (typeof(TTarget).IsEnum && typeof(TSource).IsEnum)
                {
                    // Turns the fallback back into its TSource integer, parsing the name
                    // case-insensitively, so a missing or unparsable property resolves to the same
                    // member as the fallback. If TTarget and TSource differ in names, this Parse
                    // throws and the method returns bimlValue unchanged.
                    var defaultValue = (int)Convert.ChangeType(Enum.Parse(typeof(TSource), bimlValue.ToString(), true), typeof(int), CultureInfo.InvariantCulture);

                    // Biml default value may already be stored in the propertyProvider
                    var property = GetSsisPropertyValue<int>(propertyProvider, propertyName, defaultValue);
                    var ssisValue = Enum.ToObject(typeof(TSource), property);
                    return (TTarget)Enum.Parse(typeof(TTarget), ssisValue.ToString());
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            // Reached for non-enum type pairs or after any exception in the enum path. For
            // non-enum types the property itself is never read.
            return bimlValue;
        }

        /// <summary>
        /// Converts from one enum type to another, accounting for offset of NotSet
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="propertyProvider"></param>
        /// <param name="propertyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static TTarget ConvertSsisPropertyToBiml<TTarget, TSource>(PipelinePropertyProvider propertyProvider, string propertyName, TTarget defaultValue)
        {
            // Unlike the IPropertyProvider overload, the value used for a missing property is
            // TSource's zero value, not defaultValue. defaultValue is returned only when the types
            // are not both enums or when the name mapping throws. For example, an absent property
            // maps TSource's 0 member (or the digits "0") to TTarget.
            try
            {
                if (typeof(TTarget).IsEnum && typeof(TSource).IsEnum)
                {
                    var defaultSsisValue = (int)Convert.ChangeType(default(TSource), typeof(int), CultureInfo.InvariantCulture);
                    var property = GetSsisPropertyValue(propertyProvider, propertyName, defaultSsisValue);
                    var ssisValue = Enum.ToObject(typeof(TSource), property);
                    return (TTarget)Enum.Parse(typeof(TTarget), ssisValue.ToString());
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Attempt to get the datatype of a dts property converted to a .NET type
        /// </summary>
        /// <param name="propertyProvider"></param>
        /// <param name="propertyName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static TypeCode GetSsisPropertyDataType(IPropertyProvider propertyProvider, string propertyName, TypeCode defaultValue)
        {
            // Only the property's declared data type is used, not its value. An absent property
            // returns defaultValue, but an unmapped data type throws from ConvertToTypeCode.
            var property = propertyProvider.Properties.FirstOrDefault(property => property.Name == propertyName);

            if (property != null)
            {
                return ConvertToTypeCode(property.DataType);
            }

            return defaultValue;
        }

        /// <summary>
        /// Uses reflection to look up a public instance property by exact name. It returns null
        /// when either the type or the property is missing.
        /// </summary>
        public static Type GetPropertyType(Type type, string propertyName)
        {
            if (type != null)
            {
                var property = type.GetProperty(propertyName);

                if (property != null)
                {
                    return property.PropertyType;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the description and applies it as an annotation if a non-empty description is present and SSIS Annotations are enabled
        /// </summary>
        /// <param name="context"></param>
        /// <param name="propertyProvider"></param>
        /// <param name="descriptionTarget"></param>
        public static void ApplyDescription(Context context, IPropertyProvider propertyProvider, AstNode descriptionTarget)
        {
            // The option check comes first, so with annotations disabled the provider is never
            // read.
            if (!context.SsisImportOptions.ImportSsisAnnotations)
            {
                return;
            }

            // The string reader returns string.Empty for a missing property, so IsNullOrEmpty
            // below covers both absent and blank descriptions.
            var description = GetSsisPropertyValue(propertyProvider, "Description", string.Empty);

            if (!string.IsNullOrEmpty(description))
            {
                descriptionTarget.Annotations.Add(new AstAnnotationNode(descriptionTarget)
                {
                    AnnotationType = AnnotationType.Description,
                    Text = description
                });
            }
        }

        /// <summary>
        /// Reads the description and applies it as an annotation if a non-empty description is present and SSIS Annotations are enabled
        /// </summary>
        /// <param name="context"></param>
        /// <param name="pipelinePropertyProvider"></param>
        /// <param name="descriptionTarget"></param>
        public static void ApplyDescription(Context context, PipelinePropertyProvider pipelinePropertyProvider, AstNode descriptionTarget)
        {
            // Adds at most one Description annotation per call. The Description property is
            // preferred, and the provider's own Description is used only when that property is
            // empty or missing.
            if (!context.SsisImportOptions.ImportSsisAnnotations)
            {
                return;
            }

            var description = GetSsisPropertyValue(pipelinePropertyProvider, "Description", string.Empty);

            if (!string.IsNullOrEmpty(description))
            {
                descriptionTarget.Annotations.Add(new AstAnnotationNode(descriptionTarget)
                {
                    AnnotationType = AnnotationType.Description,
                    Text = description
                });
            } else if (!string.IsNullOrEmpty(pipelinePropertyProvider.Description)) {
                //This is done, as by default the description is actually copied to the property provider, hence creating the duplicate description entries
                descriptionTarget.Annotations.Add(new AstAnnotationNode(descriptionTarget)
                {
                    AnnotationType = AnnotationType.Description,
                    Text = pipelinePropertyProvider.Description
                });
            }
        }

        /// <summary>
        /// Parses objectData with an XmlReader and builds the namespace manager on that reader's
        /// NameTable, so the prefix registered here resolves in later XPath queries against the
        /// returned element. Malformed XML throws from XElement.Load.
        /// </summary>
        private static XElement GetObjectDataElement(string objectData, string namespacePrefix, string namespaceName, out XmlNamespaceManager namespaceManager)
        {
            var reader = XmlReader.Create(new StringReader(objectData));
            var dataElement = XElement.Load(reader);
            var xmlNameTable = reader.NameTable;
            namespaceManager = new XmlNamespaceManager(xmlNameTable);
            namespaceManager.AddNamespace(namespacePrefix, namespaceName);


            return dataElement;
        }

        /// <summary>
        /// Parse the ObjectData into a XElement
        /// </summary>
        /// <param name="objectData"></param>
        /// <param name="namespaceManager"></param>
        /// <returns></returns>
        public static XElement GetObjectDataElement(this string objectData, out XmlNamespaceManager namespaceManager)
        {
            // Registers the DTS prefix used by the pre-2012 XPath lookups below. Callers must use
            // the namespaceManager returned here for those lookups.
            return GetObjectDataElement(objectData, "DTS", "www.microsoft.com/SqlServer/Dts", out namespaceManager);
        }

        /// <summary>
        /// The format depends on the import's SSIS version. For 2012 and later the property is a
        /// DTS-namespaced attribute on the element, and earlier formats store it as a child
        /// DTS:Property element whose DTS:Name attribute equals propertyName. A missing property
        /// gives default(T). A present but unparsable value throws, since nothing here catches.
        /// </summary>
        public static T GetObjectDataValue<T>(Context context, XElement objectDataElement,
            XmlNamespaceManager namespaceManager, string propertyName)
        {
            if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
            {
                var propertyElement = objectDataElement.Attribute(
                    XName.Get(propertyName, "www.microsoft.com/SqlServer/Dts"));
                return propertyElement != null ? ParsePropertyValue(propertyElement.Value, default(T)) : default(T);
            }
            else
            {
                // The name is inserted into the XPath literal between single quotes. The prefix
                // resolves only through the supplied namespaceManager.
                var xpath = "child::DTS:Property[@DTS:Name='" + propertyName + "']";
                var propertyElement = objectDataElement.XPathSelectElement(xpath, namespaceManager);

                return propertyElement != null ? ParsePropertyValue(propertyElement.Value, default(T)) : default(T);
            }
        }

        /// <summary>
        /// Same lookup as the overload above, but a missing property returns the caller's
        /// defaultValue, and that value also decides ParsePropertyValue's bool handling.
        /// </summary>
        public static T GetObjectDataValue<T>(Context context, XElement objectDataElement,
            XmlNamespaceManager namespaceManager, string propertyName, T defaultValue)
        {
            if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
            {
                var propertyElement = objectDataElement.Attribute(
                    XName.Get(propertyName, "www.microsoft.com/SqlServer/Dts"));
                return propertyElement != null ? ParsePropertyValue(propertyElement.Value, defaultValue) : defaultValue;
            }
            else
            {
                var xpath = "child::DTS:Property[@DTS:Name='" + propertyName + "']";
                var propertyElement = objectDataElement.XPathSelectElement(xpath, namespaceManager);

                return propertyElement != null ? ParsePropertyValue(propertyElement.Value, defaultValue) : defaultValue;
            }
        }

        /// <summary>
        /// Same two-format lookup as GetObjectDataValue, but the version is passed in explicitly
        /// instead of being read from a Context.
        /// </summary>
        public static T ConvertObjectDataToBiml<T>(SsisVersion ssisVersion, XElement objectDataElement, XmlNamespaceManager namespaceManager, string propertyName, T defaultValue)
        {
            return (ssisVersion >= SsisVersion.Ssis2012)
                ? ConvertObjectDataToBiml2012(objectDataElement, namespaceManager, propertyName, defaultValue)
                : ConvertObjectDataToBiml2008(objectDataElement, namespaceManager, propertyName, defaultValue);
        }

        /// <summary>
        /// overrideDefault affects only the 2012-and-later path. For older versions it is ignored,
        /// and a missing property returns defaultValue.
        /// </summary>
        public static T ConvertObjectDataToBiml<T>(SsisVersion ssisVersion, XElement objectDataElement, XmlNamespaceManager namespaceManager, string propertyName, T defaultValue, T overrideDefault)
        {
            return (ssisVersion >= SsisVersion.Ssis2012)
                ? ConvertObjectDataToBiml2012(objectDataElement, namespaceManager, propertyName, defaultValue, overrideDefault)
                : ConvertObjectDataToBiml2008(objectDataElement, namespaceManager, propertyName, defaultValue);
        }

        /// <summary>
        /// Pre-2012 format: finds the first child DTS:Property element with a matching DTS:Name.
        /// Parse failures propagate to the caller.
        /// </summary>
        public static T ConvertObjectDataToBiml2008<T>(XElement objectDataElement,
            XmlNamespaceManager namespaceManager, string propertyName, T defaultValue)
        {
            var xpath = "child::DTS:Property[@DTS:Name='" + propertyName + "']";
            var propertyElement = objectDataElement.XPathSelectElement(xpath, namespaceManager);

            if (propertyElement == null)
            {
                return defaultValue;
            }

            return ParsePropertyValue(propertyElement.Value, defaultValue);
        }

        /// <summary>
        /// 2012-and-later format: the property is a DTS-namespaced attribute on the ObjectData
        /// element itself. It needs no namespace manager, even though one is accepted.
        /// </summary>
        public static T ConvertObjectDataToBiml2012<T>(XElement objectDataElement,
            XmlNamespaceManager namespaceManager, string propertyName, T defaultValue)
        {
            var propertyElement = objectDataElement.Attribute(
                XName.Get(propertyName, "www.microsoft.com/SqlServer/Dts"));

            if (propertyElement == null)
            {
                return defaultValue;
            }

            return ParsePropertyValue(propertyElement.Value, defaultValue);
        }

        /// <summary>
        /// defaultValue is not read at all. overrideDefault is returned for a missing attribute and
        /// also drives ParsePropertyValue's bool handling.
        /// </summary>
        public static T ConvertObjectDataToBiml2012<T>(XElement objectDataElement,
            XmlNamespaceManager namespaceManager, string propertyName, T defaultValue, T overrideDefault)
        {
            var propertyElement = objectDataElement.Attribute(
                XName.Get(propertyName, "www.microsoft.com/SqlServer/Dts"));

            if (propertyElement == null)
            {
                return overrideDefault;
            }

            return ParsePropertyValue(propertyElement.Value, overrideDefault);
        }

        /// <summary>
        /// Converts a <see cref="SsisVariableDataType"/> to a .NET <see cref="TypeCode"/>
        /// </summary>
        /// <param name="ssisVariableDataType"></param>
        /// <returns></returns>
        public static TypeCode ConvertToTypeCode(this SsisVariableDataType ssisVariableDataType)
        {
            // Every mapping is one-to-one except DBTimeStamp, which becomes TypeCode.Object, and
            // Empty, which becomes DBNull. Any value not listed throws
            // ArgumentOutOfRangeException.
            switch (ssisVariableDataType)
            {
                case SsisVariableDataType.Empty:
                    return TypeCode.DBNull;
                case SsisVariableDataType.Boolean:
                    return TypeCode.Boolean;
                case SsisVariableDataType.DateTime:
                    return TypeCode.DateTime;
                case SsisVariableDataType.DBTimeStamp:
                    return TypeCode.Object;
                case SsisVariableDataType.Decimal:
                    return TypeCode.Decimal;
                case SsisVariableDataType.Double:
                    return TypeCode.Double;
                case SsisVariableDataType.Int16:
                    return TypeCode.Int16;
                case SsisVariableDataType.Int32:
                    return TypeCode.Int32;
                case SsisVariableDataType.Int64:
                    return TypeCode.Int64;
                case SsisVariableDataType.SByte:
                    return TypeCode.SByte;
                case SsisVariableDataType.Single:
                    return TypeCode.Single;
                case SsisVariableDataType.String:
                    return TypeCode.String;
                case SsisVariableDataType.UInt32:
                    return TypeCode.UInt32;
                case SsisVariableDataType.UInt64:
                    return TypeCode.UInt64;
                case SsisVariableDataType.Byte:
                    return TypeCode.Byte;
                case SsisVariableDataType.Char:
                    return TypeCode.Char;
                case SsisVariableDataType.Object:
                    return TypeCode.Object;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ssisVariableDataType));
            }
        }

        /// <summary>
        /// Converts a <see cref="SsisDataType"/> to a .NET <see cref="TypeCode"/>
        /// </summary>
        /// <param name="ssisDataType"></param>
        /// <returns></returns>
        public static TypeCode ConvertToTypeCode(SsisDataType ssisDataType)
        {
            // NotSet, Empty and Variant are handled here before the DbType step. Every other type
            // goes through ConvertToDbType and then DataTypeConversion.ToTypeCode, so an unmapped
            // type throws from ConvertToDbType.
            if (ssisDataType == SsisDataType.NotSet || ssisDataType == SsisDataType.Empty)
            {
                return TypeCode.DBNull;
            }

            if (ssisDataType == SsisDataType.Variant)
            {
                return TypeCode.Object;
            }

            return DataTypeConversion.ToTypeCode(ConvertToDbType(ssisDataType));
        }

        /// <summary>
        /// Converts a <see cref="SsisDataType"/> to a .NET <see cref="DbType"/> that makes sense to use with Biml
        /// </summary>
        /// <param name="ssisDataType"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static DbType ConvertToDbType(SsisDataType ssisDataType, ref int length)
        {
            // A length of 0 is treated as "no fixed length". Binary types then become VarNumeric
            // with length left at 0. AnsiString and String keep their type and set length to -1.
            // DT_NTEXT, which the plain overload maps to Object, becomes String with length -1.
            // For example, DT_WSTR with length 0 returns String and sets length to -1. DT_IMAGE
            // with length 0 returns VarNumeric. Any non-zero length is returned unchanged along
            // with the plain mapping, so DT_NTEXT with length 50 stays Object.
            var dbType = ConvertToDbType(ssisDataType);

            if (dbType == DbType.Binary && length == 0)
            {
                return DbType.VarNumeric;
            }

            if (length == 0)
            {
                if (dbType == DbType.AnsiString || dbType == DbType.String)
                {
                    length = -1;
                    return dbType;
                }
            }

            // DT_NTEXT reaches this point because its plain mapping is Object, which the string
            // check above does not match.
            if (length == 0 && ssisDataType == SsisDataType.DT_NTEXT)
            {
                length = -1;

                return DbType.String;
            }

            if (length == 0 && ssisDataType == SsisDataType.DT_TEXT)
            {
                length = -1;

                return DbType.AnsiString;
            }

            return dbType;
        }

        /// <summary>
        /// Converts a <see cref="SsisDataType"/> to a .NET <see cref="DbType"/>
        /// </summary>
        /// <param name="ssisDataType"></param>
        /// <returns></returns>
        public static DbType ConvertToDbType(SsisDataType ssisDataType)
        {
            // DT_NTEXT maps to Object here, and only the length-aware overload turns it into a
            // string type.
            switch (ssisDataType)
            {
                case SsisDataType.DT_TEXT:
                    return DbType.AnsiString;
                case SsisDataType.DT_STR:
                    return DbType.AnsiString;
                case SsisDataType.DT_IMAGE:
                    return DbType.Binary;
                case SsisDataType.DT_BYTES:
                    return DbType.Binary;
                case SsisDataType.DT_UI1:
                    return DbType.Byte;
                case SsisDataType.DT_BOOL:
                    return DbType.Boolean;
                case SsisDataType.DT_CY:
                    return DbType.Currency;
                case SsisDataType.DT_DBDATE:
                    return DbType.Date;
                case SsisDataType.DT_DBTIMESTAMP:
                    return DbType.DateTime;
                case SsisDataType.DT_DECIMAL:
                case SsisDataType.DT_NUMERIC:
                    return DbType.Decimal;
                case SsisDataType.DT_R8:
                    return DbType.Double;
                case SsisDataType.DT_GUID:
                    return DbType.Guid;
                case SsisDataType.DT_I2:
                    return DbType.Int16;
                case SsisDataType.DT_I4:
                    return DbType.Int32;
                case SsisDataType.DT_I8:
                    return DbType.Int64;
                case SsisDataType.DT_I1:
                    return DbType.SByte;
                case SsisDataType.DT_R4:
                    return DbType.Single;
                case SsisDataType.DT_WSTR:
                    return DbType.String;
                case SsisDataType.DT_NTEXT:
                    return DbType.Object;
                case SsisDataType.DT_DBTIME2:
                    return DbType.Time;
                case SsisDataType.DT_DBTIME:
                    return DbType.Time;
                case SsisDataType.DT_UI2:
                    return DbType.UInt16;
                case SsisDataType.DT_UI4:
                    return DbType.UInt32;
                case SsisDataType.DT_UI8:
                    return DbType.UInt64;
                case SsisDataType.DT_DBTIMESTAMP2:
                    return DbType.DateTime2;
                case SsisDataType.DT_DBTIMESTAMPOFFSET:
                    return DbType.DateTimeOffset;
                case SsisDataType.DT_DATE:
                    return DbType.Date;
                case SsisDataType.NotSet:
                    return DbType.Object;
                default:
                    // Raw integer values outside the named SsisDataType members are checked here,
                    // and only these two are accepted. Any other value throws
                    // ArgumentOutOfRangeException.
                    switch ((int) ssisDataType)
                    {
                        case 200:
                            return DbType.AnsiString;
                        case 139:
                            return DbType.VarNumeric;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(ssisDataType));
                    }
            }
        }

        /// <summary>
        /// Central text-to-T conversion. Enums are parsed case-insensitively by name or number,
        /// Guids through the Guid constructor, and everything else through Convert.ChangeType with
        /// the invariant culture. Any failure throws, and callers decide whether to catch it.
        /// </summary>
        internal static T ParsePropertyValue<T>(string propertyValue, T defaultValue)
        {
            // The type check looks at defaultValue rather than T, so a boxed or null default
            // decides this branch.
            if (defaultValue is bool)
            {
                if (int.TryParse(propertyValue, out var intValue))
                {
                    // Integer text is turned into a bool string because Convert.ChangeType does
                    // not accept "1" or "0" for bool. Any non-zero integer counts as true, so "-1"
                    // becomes "true".
                    propertyValue = intValue == 0 ? "false" : "true";
                }
            }
            if (typeof(T).IsEnum)
            {
                return (T)Enum.Parse(typeof(T), propertyValue, true);
            }
            else if (typeof(T) == typeof(Guid))
            {
                return (T)(object)new Guid(propertyValue);
            }
            else
            {
                return (T)Convert.ChangeType(propertyValue, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Appends, without clearing the list, each ComparisonFlags member whose bits overlap
        /// comparisonFlags. A member with value 0 is never added. A member covering several bits is
        /// added if any one of them is set. For example, if members with values 1 and 2 exist, an
        /// input of 3 adds both.
        /// </summary>
        public static void ExpandComparisonFlags(int comparisonFlags, IList<ComparisonFlags> comparisonFlagsList)
        {
            var flagList = comparisonFlagsList;

            foreach (ComparisonFlags value in Enum.GetValues(typeof(ComparisonFlags)))
            {
                if ((comparisonFlags & (int)value) > 0)
                {
                    flagList.Add(value);
                }
            }
        }

        /// <summary>
        /// Replaces each "_xHEX_" run, matched case-insensitively on the "x", with the character of
        /// that code and leaves all other text as it is. A null input returns null.
        /// </summary>
        public static string DecodeHexToSpecialCharacters(string encodedString)
        {
            if (encodedString == null)
            {
                return null;
            }

            /*
             * ConcatCharacters
             * _x002C_:   ","  U+002C	 (\u2C)
             * _x0009_ :   "\t" U+0009	 (\u09)
             * _x000d_:   "\r" U+000d	 (\ud)
             * _x007c_:   "|"  U+007c	 (\u7c)
             * _x001f_:  Unit Separator (\u1f)
             */

            string returnString = string.Empty;
            int index = encodedString.IndexOf("_x", StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                // The code runs up to the next underscore after the "x". A missing closing
                // underscore stops decoding, and the rest of the string is appended unchanged.
                int underscoreIndex = encodedString.IndexOf("_", index + 1, StringComparison.OrdinalIgnoreCase);
                if (underscoreIndex < 0)
                {
                    break;
                }

                int value;
                // Empty or non-hex text between the markers, as in "_x_" or "_xZZ_", fails
                // TryParse, so that run stays verbatim and the search resumes two characters
                // later.
                if (int.TryParse(
                    encodedString.Substring(index + 2, underscoreIndex - index - 2),
                        NumberStyles.HexNumber,
                        CultureInfo.InvariantCulture,
                        out value))

                {
                    // Decoded text accumulates in returnString and encodedString is cut after the
                    // closing underscore, so each search restarts at index 0 of the remaining
                    // text. For example, "a_x002C_b" gives returnString "a," with "b" remaining,
                    // and the final result is "a,b".
                    returnString = returnString + encodedString.Substring(0, index);
                    returnString = returnString + ((char)value).ToString();

                    encodedString = encodedString.Substring(underscoreIndex + 1);

                    index = encodedString.IndexOf("_x", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    index = encodedString.IndexOf("_x", index + 2, StringComparison.OrdinalIgnoreCase);
                }
            }

            return returnString + encodedString;
        }

        /// <summary>
        /// Converts the flat file column delimiter into a usable value. Issue of Flat file Column delimiter is stored as an int/hexcode, we need to convert it to a string
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static string ConvertHexStringToDelimiter(string hexString)
        {
            if (hexString.IsNullOrWhiteSpace() || hexString == "<none>")
            {
                return string.Empty;
            }

            string result = string.Empty;

            if (hexString.Length < 2)  //There must be at least one _ after the x
            {
                return hexString;
            }

            // Each group is assumed to start with two prefix characters, "_x", which are skipped
            // by position without checking them.
            int nextIndex = hexString.IndexOf('_', 2);

            if (nextIndex < 0)
            {
                return hexString;
            }

            string lastHexCode = hexString;
            int charCode;

            while (nextIndex > 0)
            {
                // A group whose hex fails to parse adds nothing, but parsing continues with the
                // next group.
                if (int.TryParse(
                    lastHexCode.Substring(2, nextIndex - 2),
                    NumberStyles.HexNumber,
                    CultureInfo.InvariantCulture,
                    out charCode))
                {
                    result = result + ((char)charCode).ToString();
                }

                // After the closing underscore, a remainder of two or fewer characters ends the
                // loop. For example, "_x000D__x000A_" decodes 13, then 10, then leaves "", so
                // result is "\r\n".
                lastHexCode = lastHexCode.Substring(nextIndex + 1);

                if (lastHexCode.Length <= 2)
                {
                    nextIndex = -1;
                }
                else
                {
                    nextIndex = lastHexCode.IndexOf('_', 2);
                }
            }

            // If the decoded text has control characters other than tab, LF and CR, or an '&' or
            // '<', the original encoded string is returned instead. The unit separator is 31, so
            // it passes this check.
            if (result.Any(i => ((i < 31 && i != '\t' && i != '\n' && i != '\r') || i == '&' || i == '<')))
            {
                return hexString;
            }

            // Whole-string matches get a bare name, so "_x002C_" returns "Comma" and "\r\n"
            // returns "CRLF".
            switch (result)
            {
                case "\t":
                    return "Tab";
                case "\n":
                    return "LF";
                case "\r":
                    return "CR";
                case "\r\n":
                    return "CRLF";
                case ",":
                    return "Comma";
                case ";":
                    return "Semicolon";
                case "|":
                    return "VerticalBar";
                case "\u001f":
                    return "UnitSeparator";
            }

            // CRLF is replaced before CR and LF on their own, so a CRLF pair becomes one {CRLF}
            // token rather than {CR}{LF}. Colon has no whole-string case above, so even ":" alone
            // comes out as "{Colon}".
            result = result.Replace("\r\n", "{CRLF}");
            result = result.Replace("\r", "{CR}");
            result = result.Replace("\n", "{LF}");
            result = result.Replace(";", "{Semicolon}");
            result = result.Replace(":", "{Colon}");
            result = result.Replace(",", "{Comma}");
            result = result.Replace("\t", "{Tab}");
            result = result.Replace("|", "{VerticalBar}");
            result = result.Replace("\u001f", "{UnitSeparator}");

            return result;
        }

        /// <summary>
        /// Both friendly-name helpers create a fresh EnumFriendlyValueConverter for the type on
        /// each call and delegate the actual mapping to it.
        /// </summary>
        public static TTarget ConvertFromFriendlyName<TTarget>(string sourceValue)
        {
            var valueConverter = new EnumFriendlyValueConverter<TTarget>();

            return (TTarget) valueConverter.ConvertFromString(sourceValue);
        }

        public static string ConvertToFriendlyName<TSource>(TSource sourceValue)
        {
            var valueConverter = new EnumFriendlyValueConverter<TSource>();

            return valueConverter.ConvertToString(sourceValue);
        }

        ///Extension methods for performing conversions on an XElement, a string representing the attribute to be
        ///converted and an optional override to the default value

        public static T GetAttributeValue<T>(this XElement element, string attributeName)
        {
            // The string name becomes an XName with no namespace, so namespaced attributes are not
            // found through this overload.
            return element.GetAttributeValue<T>(XName.Get(attributeName));
        }

        public static T GetAttributeValue<T>(this XElement element, XName attributeName)
        {
            // A missing attribute yields default(T). That default also drives ParsePropertyValue,
            // so for bool the integer-text handling still applies.
            return element.GetAttributeValue(attributeName, default(T));
        }

        /// <summary>
        /// A missing attribute returns defaultValue. A present but unparsable attribute throws from
        /// ParsePropertyValue, because nothing here catches.
        /// </summary>
        public static T GetAttributeValue<T>(this XElement element, XName attributeName, T defaultValue)
        {
            var attribute = element.Attribute(attributeName);

            if (attribute == null)
            {
                return defaultValue;
            }

            return ParsePropertyValue(attribute.Value, defaultValue);
        }

        /// <summary>
        /// Element readers mirror the attribute readers, using the first direct child with the
        /// given name.
        /// </summary>
        public static T GetElementValue<T>(this XElement element, string elementName)
        {
            return element.GetElementValue<T>(XName.Get(elementName));
        }

        public static T GetElementValue<T>(this XElement element, XName elementName)
        {
            return element.GetElementValue(elementName, default(T));
        }

        public static T GetElementValue<T>(this XElement element, XName elementName, T defaultValue)
        {
            var subElement = element.Element(elementName);

            if (subElement == null)
            {
                return defaultValue;
            }

            // XElement.Value joins the text of all descendant nodes, so an element with nested
            // children is parsed as their combined text.
            return ParsePropertyValue(subElement.Value, defaultValue);
        }

        /// <summary>
        /// Same behavior as GetAttributeValue with a default. Unparsable values throw.
        /// </summary>
        public static T ConvertAttributeValueToBiml<T>(this XElement element, XName attributeName, T defaultValue)
        {
            return element.GetAttributeValue(attributeName, defaultValue);
        }

        public static T ConvertAttributeValueToBiml<T>(this XElement element, string attributeName, T defaultValue)
        {
            // The implicit string-to-XName conversion gives a name with no namespace.
            return element.GetAttributeValue((XName) attributeName, defaultValue);
        }

        /// <summary>
        /// Same pattern as the pipeline ConvertSsisPropertyToBiml. A missing attribute maps
        /// TSource's zero value to TTarget by name. defaultValue is returned only for non-enum type
        /// pairs or when parsing or the name mapping throws.
        /// </summary>
        public static TTarget ConvertAttributeValueToBiml<TTarget, TSource>(this XElement element, XName attributeName, TTarget defaultValue)
        {
            try
            {
                if (typeof(TTarget).IsEnum && typeof(TSource).IsEnum)
                {
                    var defaultSsisValue = (int)Convert.ChangeType(default(TSource), typeof(int), CultureInfo.InvariantCulture);
                    var property = element.GetAttributeValue(attributeName, defaultSsisValue);
                    var ssisValue = Enum.ToObject(typeof(TSource), property);
                    return (TTarget)Enum.Parse(typeof(TTarget), ssisValue.ToString());
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns null when variableName is null or targetNode has no enclosing task. Otherwise it
        /// searches in this order: the id mapping if the name is a GUID; the task's visible
        /// variables, package parameters and project parameters by qualified name; visible
        /// variables and package parameters by simple name; the parameters of every imported
        /// project that contains the enclosing package, by qualified name and then simple name; and
        /// finally visible project parameters by simple name.
        /// </summary>
        public static AstVariableBaseNode LookupVariable(Context context, IFrameworkItem targetNode, string variableName)
        {
            if (variableName != null)
            {
                var task = targetNode.FirstThisOrParent<AstTaskNode>();

                if (task != null)
                {
                    Guid id = Guid.Empty;
                    try
                    {
                        // A name that is not a GUID throws here, which leaves id as Guid.Empty,
                        // and that value is then looked up in the mapping like any other id.
                        id = new Guid(variableName);
                    }
                    // ReSharper disable once EmptyGeneralCatchClause
                    catch (Exception)
                    {
                    }

                    if (context.IdToVariableBaseMapping.ContainsKey(id))
                    {
                        return context.IdToVariableBaseMapping[id];
                    }

                    var variable = task.VisibleVariables.FirstOrDefault(item => item.QualifiedName == variableName);

                    if (variable != null)
                    {
                        return variable;
                    }

                    var packageParameter =
                        task.VisiblePackageParameters.FirstOrDefault(item => item.QualifiedName == variableName);

                    if (packageParameter != null)
                    {
                        return packageParameter;
                    }

                    var projectParameter =
                        task.VisibleProjectParameters.FirstOrDefault(item => item.QualifiedName == variableName);

                    if (projectParameter != null)
                    {
                        return projectParameter;
                    }

                    variable = task.VisibleVariables.FirstOrDefault(item => item.Name == variableName);

                    if (variable != null)
                    {
                        return variable;
                    }

                    packageParameter = task.VisiblePackageParameters.FirstOrDefault(item => item.Name == variableName);

                    if (packageParameter != null)
                    {
                        return packageParameter;
                    }

                    var package = targetNode.FirstThisOrParent<AstPackageNode>();

                    if (package != null)
                    {
                        // Gathers parameters from every import-result project that lists this
                        // package, so several projects can contribute and the first match across
                        // them wins.
                        var projectParameters = context.SsisImportResults.PackageProjects.Where(i =>
                                i.Packages.Any(j => j.Package == package))
                            .SelectMany(i => i.Parameters).ToList();
                        var projectParameterByQualifiedName =
                            projectParameters.FirstOrDefault(i => i.QualifiedName == variableName);

                        if (projectParameterByQualifiedName != null)
                        {
                            return projectParameterByQualifiedName;
                        }

                        var projectParameterByName = projectParameters.FirstOrDefault(i => i.Name == variableName);

                        if (projectParameterByName != null)
                        {
                            return projectParameterByName;
                        }
                    }

                    // Reached even when no package encloses the node. It returns null if nothing
                    // matches.
                    return task.VisibleProjectParameters.FirstOrDefault(item => item.Name == variableName);
                }
            }

            return null;
        }

        /// <summary>
        /// Looks for a file connection whose FilePath exactly matches filePath, first among the
        /// root node's existing connections and then among connections already imported. Only if
        /// both miss does it ask the connection translator to create a reference. A result that is
        /// not a file connection becomes null through the "as" cast.
        /// </summary>
        public static AstFileConnectionNode LookupFileConnection(Context context, string filePath, Type targetType, string targetPropertyName)
        {
            AstFileConnectionNode fileConnection = context.SsisImportOptions.AstRootNode.Connections
                .OfType<AstFileConnectionNode>().FirstOrDefault(item => item.FilePath == filePath);

            if (fileConnection == null)
            {
                fileConnection =
                    context.SsisImportResults.Connections.OfType<AstFileConnectionNode>().FirstOrDefault(item => item.FilePath == filePath);
            }

            if (fileConnection == null)
            {
                fileConnection = context.ConnectionManagerTranslator.TranslateReference(context, filePath,
                    targetType, targetPropertyName) as AstFileConnectionNode;
            }

            return fileConnection;
        }

        /// <summary>
        /// Removes exactly one pair of surrounding double quotes. For example, "\"abc\"" becomes
        /// "abc" and "\"\"" becomes "". A lone "\"" stays as it is because of the length check, and
        /// text quoted on only one side is also left unchanged.
        /// </summary>
        public static string TrimQuotes(string value)
        {
            if (value.StartsWith("\"", StringComparison.OrdinalIgnoreCase) &&
                value.EndsWith("\"", StringComparison.OrdinalIgnoreCase) && value.Length > 1)
            {
                return value.Substring(1, value.Length - 2);
            }

            return value;
        }
    }
}
