/*
 * Builds the nested property trees that translators turn into data factory JSON: plain and
 * value-type settings, expression objects, secure strings, key vault secret references, parameter
 * maps and lists, and values parsed from JSON arrays. String values usually end in the AddSimple
 * overload that takes an override type. That overload drops optional values that are unset or at
 * their default, wraps expressions, escapes a leading bracket in template mode and stores a typed
 * RawData. Dependency IDs for vault stores and runtime references are recorded on the enclosing
 * pipeline, dataset, dataflow, linked service, trigger or generic resource in every mode. Secure
 * strings and key vault secrets are registered with context.DataFactoryManager only when
 * context.EmitArmTemplate is set. Lenient string parsers, enum-name mapping, JSON escaping and a
 * time-based hex string round out the helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Runtime.CompilerServices;
using FlowForge = Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Collections;
using Ixvatro.Languages.Biml;
using Newtonsoft.Json;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators
{
    /// <summary>
    /// The helpers only append to the collections they are given or change what the Context refers
    /// to. Template-mode registration with context.DataFactoryManager is gated on
    /// context.EmitArmTemplate, while dependency IDs are stored on the enclosing items whatever the
    /// mode.
    /// </summary>
    public static class TranslatorExtensions
    {
        /// <summary>
        /// The compiler supplies bimlPropertyName from the caller's member name, so calling this
        /// from a property getter looks up the type override for that property.
        /// </summary>
        internal static void AddSimple(this TypeProperties parent, Context context, string name, string value, string defaultValue, bool isRequired, Type bimlType, [CallerMemberName] string bimlPropertyName = null)
        {
            AddSimple(parent.Properties, context, name, value, defaultValue, isRequired, bimlType, bimlPropertyName);
        }

        /// <summary>
        /// Takes the override type directly, with no lookup. Callers that already hold the type use
        /// this form, and passing typeof(string) leaves RawData unset.
        /// </summary>
        internal static void AddSimple(this TypeProperties parent, Context context, string name, string value, string defaultValue, bool isRequired, Type overridePropertyType)
        {
            AddSimple(parent.Properties, context, name, value, defaultValue, isRequired, overridePropertyType);
        }

        /// <summary>
        /// Value-type form for a TypeProperties parent. isRequired defaults to false, so a value
        /// equal to its default is dropped.
        /// </summary>
        internal static void AddSimple<T>(this TypeProperties parent, Context context, string name, T value, T defaultValue, bool isRequired = false) where T : struct, IConvertible
        {
            AddSimple<T>(parent.Properties, context, name, value, defaultValue, isRequired);
        }

        /// <summary>
        /// The override type is looked up by model type and property name and controls how RawData
        /// is typed in the overload below.
        /// </summary>
        internal static void AddSimple(this VulcanCollection<TypePropertyBase> parent, Context context, string name, string value, string defaultValue, bool isRequired, Type bimlType, [CallerMemberName] string bimlPropertyName = null)
        {
            // Whatever type comes back decides RawData in the next call: null or typeof(string)
            // leaves it unset, while bool, int or an enum gives a typed value.
            Type overridePropertyType = PropertyTypeOverrideMapper.GetPropertyTypeOverride(bimlType, bimlPropertyName);
            AddSimple(parent, context, name, value, defaultValue, isRequired, overridePropertyType);
        }

        /// <summary>
        /// Core writer for string settings, where every other string AddSimple overload ends. The
        /// steps run in a fixed order: skip optional unset values, then either build an expression
        /// object or escape a leading bracket and attach RawData, then append to parent.
        /// </summary>
        internal static void AddSimple(this VulcanCollection<TypePropertyBase> parent, Context context, string name, string value, string defaultValue, bool isRequired, Type overridePropertyType)
        {
            // Optional values are dropped when they carry nothing or equal their default, so the
            // output only lists settings that differ from the defaults. Required values are always
            // written, even when null or empty.
            if (!isRequired)
            {
                // With no default, both null and an empty string count as unset. Example: value ""
                // with defaultValue null is skipped, but value "" with defaultValue "x" is
                // written.
                if ((defaultValue == null) && (string.IsNullOrEmpty(value)))
                {
                    return;
                }
                else
                {
                    // This is reached when a default exists or the value is non-empty. String
                    // equality is ordinal, so with defaultValue "false" the value "False" is still
                    // written. With defaultValue null, any non-empty value differs from it and is
                    // written.
                    if (value == defaultValue)
                    {
                        return;
                    }
                }
            }

            // Expression values are wrapped as an object with type "Expression" and a value,
            // rather than written as a plain string. This path never applies the typed conversion
            // below.
            if (HasExpression(value))
            {
                // The wrapper carries the setting's name and its two children have fixed names.
                // Example: "@pipeline().RunId" becomes a nested property named name, holding type
                // "Expression" and value "@pipeline().RunId" unchanged, with no bracket escaping.
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = name
                };

                TypeProperty typeProp;
                TypeProperty valueProp;

                typeProp = new TypeProperty(prop);
                typeProp.Name = @"type";
                typeProp.Value = @"Expression";
                prop.Properties.Add(typeProp);

                valueProp = new TypeProperty(prop);
                valueProp.Name = @"value";
                valueProp.Value = value;
                prop.Properties.Add(valueProp);

                // Only the finished wrapper is appended, after both children are in place.
                parent.Add(prop);
            }
            else
            {
                // In template mode a value starting with "[" would be read as a template
                // expression; doubling the bracket to "[[" escapes it so it is emitted literally.
                // Values starting with the listed template functions are left alone because they
                // are meant to be evaluated by the template engine.
                if (context.EmitArmTemplate &&
                    value != null &&
                    value.StartsWith(@"[") &&
                    !value.StartsWith(@"[parameters(") &&
                    !value.StartsWith(@"[concat(") &&
                    !value.StartsWith(@"[resourceId(") &&
                    !value.StartsWith(@"[resourceGroup(") &&
                    !value.StartsWith(@"[reference(") &&
                    !value.StartsWith(@"[toLower(") &&
                    !value.StartsWith(@"[subscription("))
                {
                    // Example: "[abc]" becomes "[[abc]", while "[concat('a','b')]" is kept. The
                    // prefix tests are case-sensitive, so "[Concat(" is escaped as well.
                    value = @"[" + value;
                }

                // The property is built after the escape, so Value carries the escaped text and
                // the RawData parsing below reads that same text.
                TypeProperty prop = new TypeProperty(parent.ParentItem as FlowForge.IFrameworkItem);
                prop.Name = name;
                prop.Value = value;

                // RawData holds the typed form of the value for the property types that have an
                // override. Unparsable text becomes false or 0 through the lenient parsers, and an
                // unknown enum name falls back to the original string.
                if (overridePropertyType != null &&
                    overridePropertyType != typeof(string))
                {
                    // Only bool, int and enum overrides produce RawData. Any other override type,
                    // such as long, leaves it unset, as string does.
                    if(overridePropertyType == typeof(bool))
                    {
                        // bool.TryParse ignores case and surrounding whitespace, so " TRUE " gives
                        // true, while "yes" or null gives false.
                        prop.RawData = value.ToBoolean();
                    }
                    else if (overridePropertyType == typeof(int))
                    {
                        // Example: "42" gives 42. "4.2", "12abc" or a number beyond the Int32
                        // range gives 0.
                        prop.RawData = value.ToInt32();
                    }
                    else if(overridePropertyType.IsEnum)
                    {
                        // The enum name must match in case. A failed name leaves RawData holding
                        // the original string, and a null value leaves it null.
                        prop.RawData = value.ToEnum(overridePropertyType);
                    }
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// The other forms the translators call: trailing arguments left out, and other names for
        /// the three last slots above (the required flag, the node type, its property name). Any
        /// of the flags makes the value required; the first type and name given are used.
        /// </summary>
        internal static void AddSimple(this TypeProperties parent, Context context, string name = null, string value = null, string defaultValue = null, bool isRequired = false, Type bimlType = null, string bimlPropertyName = null, bool required = false, bool notNull = false, bool isLiteral = false, bool isStringLiteral = false, bool hardCodedValue = false, bool forceSimpleValue = false, bool isExpression = false, Type propertyOf = null, Type customType = null, Type containingType = null, Type securityContextType = null, Type containingNodeType = null, string propertyName = null, string nameOfProperty = null, string containingProperty = null, string text = null)
        {
            ((IList<TypePropertyBase>)parent.Properties).AddSimple(context, name, value, defaultValue, isRequired, bimlType, bimlPropertyName, required, notNull, isLiteral, isStringLiteral, hardCodedValue, forceSimpleValue, isExpression, propertyOf, customType, containingType, securityContextType, containingNodeType, propertyName, nameOfProperty, containingProperty, text);
        }

        internal static void AddSimple(this IList<TypePropertyBase> parent, Context context, string name = null, string value = null, string defaultValue = null, bool isRequired = false, Type bimlType = null, string bimlPropertyName = null, bool required = false, bool notNull = false, bool isLiteral = false, bool isStringLiteral = false, bool hardCodedValue = false, bool forceSimpleValue = false, bool isExpression = false, Type propertyOf = null, Type customType = null, Type containingType = null, Type securityContextType = null, Type containingNodeType = null, string propertyName = null, string nameOfProperty = null, string containingProperty = null, string text = null)
        {
            // The list must really be a VulcanCollection at run time; any other IList makes this
            // cast throw.
            var collection = (VulcanCollection<TypePropertyBase>)parent;
            // Example: isLiteral true with isRequired false gives isRequired true, so an empty
            // value is still written. None of the flags can turn the requirement off.
            isRequired |= required || notNull || isLiteral || isStringLiteral || hardCodedValue || forceSimpleValue || isExpression;
            // Example: with bimlType null and customType typeof(X), X is used. If propertyOf is
            // also set, it wins because it comes earlier in the chain.
            bimlType = bimlType ?? propertyOf ?? customType ?? containingType ?? securityContextType ?? containingNodeType;
            bimlPropertyName = bimlPropertyName ?? propertyName ?? nameOfProperty ?? containingProperty;
            // A type without a property name is the override type itself, as in the six-argument form.
            if (bimlPropertyName == null)
            {
                // Here bimlType is passed as the override type itself, not looked up, so null or
                // typeof(string) yields no RawData. text only stands in when value is null; an
                // empty value "" is kept over text.
                AddSimple(collection, context, name, value ?? text, defaultValue, isRequired, bimlType);
            }
            else
            {
                // With a property name present, the override type is looked up from the (type,
                // name) pair before the core writer runs.
                AddSimple(collection, context, name, value ?? text, defaultValue, isRequired, bimlType, bimlPropertyName);
            }
        }

        // The same forms where the flag, named isLiteral or forceSimpleValue, is followed by positional arguments.
        internal static void AddSimple(this ICollection<TypePropertyBase> parent, Context context, string name, string value, string defaultValue, bool isLiteral, Type bimlType = null, string propertyName = null)
        {
            ((IList<TypePropertyBase>)parent).AddSimple(context, name, value, defaultValue, isLiteral, bimlType, propertyName);
        }

        /// <summary>
        /// The flag lands in the isRequired slot of the IList form above, and parent must be a
        /// VulcanCollection at run time for the casts to succeed.
        /// </summary>
        internal static void AddSimple(this IEnumerable<TypePropertyBase> parent, Context context, string name, string value, string defaultValue, bool forceSimpleValue, Type bimlType = null, string propertyName = null)
        {
            ((IList<TypePropertyBase>)parent).AddSimple(context, name, value, defaultValue, forceSimpleValue, bimlType, propertyName);
        }

        /// <summary>
        /// Value-type overload. An optional value is skipped only when it equals its default. Value
        /// holds the ToString form and RawData holds the typed value.
        /// </summary>
        internal static void AddSimple<T>(this VulcanCollection<TypePropertyBase> parent, Context context, string name, T value, T defaultValue, bool isRequired = false) where T : struct, IConvertible
        {
            if (!isRequired)
            {
                // Equals compares the boxed values. For int with default 0, the value 0 is dropped
                // and 1 is written.
                if (value.Equals(defaultValue))
                {
                    return;
                }
            }

            TypeProperty prop = new TypeProperty(parent.ParentItem as FlowForge.IFrameworkItem);
            prop.Name = name;
            // ToString uses the current culture, so a double 1.5 can appear as "1,5" where the
            // decimal separator is a comma. RawData keeps the number itself.
            prop.Value = value.ToString();
            prop.RawData = value;

            parent.Add(prop);
        }

        /// <summary>A value-type value given without a default is always written.</summary>
        internal static void AddSimple<T>(this VulcanCollection<TypePropertyBase> parent, Context context, string name, T value) where T : struct, IConvertible
        {
            // The value doubles as its own default, but isRequired true means the comparison is
            // never reached.
            AddSimple<T>(parent, context, name, value, value, true);
        }

        /// <summary>
        /// Treats a string as an expression when it starts with "@" followed by a character other
        /// than "@", or when it holds an "@{" not preceded by "@". A leading "@@" and "@@{" are
        /// read as literal text.
        /// </summary>
        private static bool HasExpression(string value)
        {
            if (value == null)
            {
                return false;
            }

            // Examples: "@pipeline()" is true here. "@@x" and a lone "@" fail this test and fall
            // through to the scan below.
            if (value.Length > 1 && value[0] == '@' && value[1] != '@')
            {
                return true;
            }

            // The loop checks every "@{" in the value, so one escaped occurrence does not hide a
            // later unescaped one.
            for (int index = value.IndexOf("@{"); index > -1; index = value.IndexOf("@{", index + 1))
            {
                // index == 0 guards the read of value[index-1], although an "@{" at index 0 is
                // already caught above. Trace for "a@@{b}@{c}": the "@{" at index 2 follows "@"
                // and is skipped, and the one at index 6 follows "}" and returns true.
                if (index == 0 ||
                    value[index-1] != '@')
                {
                    return true;
                }
            }

            // Null, "@@{x}" and plain text such as "abc" all end here and are written as literals.
            return false;
        }

        /// <summary>
        /// Writes the value as a SecureString object. In template mode the same name and value are
        /// also registered as a template parameter, with the value as its default.
        /// </summary>
        internal static void AddSecureString(this VulcanCollection<TypePropertyBase> parent, Context context, string name, string value, bool isRequired = false)
        {
            // Optional secure strings are dropped only when null or empty; unlike AddSimple, there
            // is no default to compare with.
            if (!isRequired)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
            }

            // The children are plain TypeProperty objects, so the value skips expression wrapping,
            // bracket escaping and RawData.
            NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
            {
                Name = name
            };

            prop.Properties.Add(new TypeProperty(prop)
            {
                Name = @"type",
                Value = @"SecureString"
            });
            prop.Properties.Add(new TypeProperty(prop)
            {
                Name = @"value",
                Value = value
            });

            parent.Add(prop);

            // The parameter is registered even when a required value is null or empty.
            AddArmTemplateParameter(context, parent.ParentItem as FlowForge.IFrameworkItem, name, value);
        }

        /// <summary>
        /// Same as the collection form, for a TypeProperties parent.
        /// </summary>
        internal static void AddSecureString(this TypeProperties parent, Context context, string name, string value, bool isRequired = false)
        {
            AddSecureString(parent.Properties, context, name, value, isRequired);
        }

        /// <summary>
        /// Produces an object keyed by parameter name, each holding value and type. Nothing is
        /// added when the list is null or empty.
        /// </summary>
        internal static void AddStoredProcedureParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfStoredProcedureParameterNode> parameterNodes)
        {
            // A null or empty list adds nothing, so no empty object appears in the output.
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                // Shape: propertyName holds one child per parameter, named node.Name, and each
                // child holds value and, unless empty, type.
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfStoredProcedureParameterNode node in parameterNodes)
                {
                    NestedTypeProperty paramProp = new NestedTypeProperty(prop)
                    {
                        Name = node.Name
                    };

                    // value is required, so a null RenderedValue still produces an entry. type is
                    // optional with a null default, so an empty DataType text is dropped.
                    AddSimple(paramProp.Properties, context, @"value", node.RenderedValue, null, true, typeof(AstAdfStoredProcedureParameterNode), nameof(AstAdfStoredProcedureParameterNode.RenderedValue));
                    AddSimple(paramProp.Properties, context, @"type", node.DataType.ToString(), null, false, typeof(AstAdfStoredProcedureParameterNode), nameof(AstAdfStoredProcedureParameterNode.DataType));

                    prop.Properties.Add(paramProp);
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Unlike the stored procedure form, script parameters are emitted as a list of objects,
        /// each carrying its own name.
        /// </summary>
        internal static void AddScriptParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfScriptParameterNode> parameterNodes)
        {
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                // A list rather than a nested object, so the entries carry no names of their own.
                TypePropertyList prop = new TypePropertyList(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfScriptParameterNode node in parameterNodes)
                {
                    // Each entry is unnamed, and the parameter's name is written as an ordinary
                    // child called name.
                    NestedTypeProperty paramProp = new NestedTypeProperty(prop);

                    // name and value are required. type and direction are optional with a null
                    // default and are dropped only when empty.
                    AddSimple(paramProp.Properties, context, @"name", node.Name, null, true, typeof(AstAdfScriptParameterNode), nameof(AstAdfScriptParameterNode.Name));
                    AddSimple(paramProp.Properties, context, @"type", node.DataType.ToString(), null, false, typeof(AstAdfScriptParameterNode), nameof(AstAdfScriptParameterNode.DataType));

                    AddSimple(paramProp.Properties, context, @"value", node.RenderedValue, null, true, typeof(AstAdfScriptParameterNode), nameof(AstAdfScriptParameterNode.RenderedValue));
                    AddSimple(paramProp.Properties, context, @"direction", node.Direction.ToString(), null, false, typeof(AstAdfScriptParameterNode), nameof(AstAdfScriptParameterNode.Direction));

                    // Size is only written for output or input-output parameters whose type is
                    // String or Char.
                    if (node.Direction == AdfScriptParameterDirection.InputOutput.ToString() ||
                        node.Direction == AdfScriptParameterDirection.Output.ToString())
                    {
                        // DataType and Direction hold enum names as text, so they are compared
                        // with the members' ToString forms, ordinally and with case. Example:
                        // Direction "Output" with DataType "String" gets a size child, while
                        // Direction "Input" never does.
                        if (node.DataType == AdfCopyActivityMappingDataType.String.ToString() || node.DataType == AdfCopyActivityMappingDataType.Char.ToString())
                        {
                            // size is optional with a null default, so it is dropped only when its
                            // text is empty.
                            AddSimple(paramProp.Properties, context, @"size", node.Size.ToString(), null, false, typeof(AstAdfScriptParameterNode), nameof(AstAdfScriptParameterNode.Size));
                        }
                    }

                    prop.Properties.Add(paramProp);
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// The parameter type is written in lower case.
        /// </summary>
        internal static void AddTridentNotebookBaseParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfTridentNotebookBaseParameterNode> parameterNodes)
        {
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfTridentNotebookBaseParameterNode node in parameterNodes)
                {
                    NestedTypeProperty paramProp = new NestedTypeProperty(prop)
                    {
                        Name = node.Name
                    };

                    // Unlike the stored procedure form, value is optional here, so a parameter
                    // with a null or empty value keeps only its type.
                    AddSimple(paramProp.Properties, context, @"value", node.Value, null, false, typeof(AstAdfTridentNotebookBaseParameterNode), nameof(AstAdfTridentNotebookBaseParameterNode.Value));
                    // typeof(string) without a property name goes straight to the override-type
                    // form, so nothing is looked up and RawData stays unset. Example: the text
                    // "Float" is written as "float".
                    AddSimple(paramProp.Properties, context, @"type", node.DataType.ToString().ToLowerInvariant(), null, false, typeof(string));

                    prop.Properties.Add(paramProp);
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Each parameter becomes a direct name-value entry under the property. The value is
        /// required, so null values are still written.
        /// </summary>
        internal static void AddUSqlParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfUSqlParameterNode> parameterNodes)
        {
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfUSqlParameterNode node in parameterNodes)
                {
                    // The value goes through the core writer, so text such as "@{x}" becomes an
                    // Expression object instead of a plain string.
                    AddSimple(prop.Properties, context, node.Name, node.Value, null, true, typeof(AstAdfUSqlParameterNode), nameof(AstAdfUSqlParameterNode.Value));
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Same shape as the USql form: one required name-value child per node under propertyName,
        /// and nothing when the list is null or empty.
        /// </summary>
        internal static void AddMachineLearningBatchGlobalParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfMachineLearningBatchGlobalParametersKeyValueNode> parameterNodes)
        {
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfMachineLearningBatchGlobalParametersKeyValueNode node in parameterNodes)
                {
                    AddSimple(prop.Properties, context, node.Name, node.Value, null, true, typeof(AstAdfMachineLearningBatchGlobalParametersKeyValueNode), nameof(AstAdfMachineLearningBatchGlobalParametersKeyValueNode.Value));
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Maps an enum name held as text to the name written in mappings: Unspecified becomes an
        /// empty string, ByteArray becomes "Byte[]", and any other name, such as "Int32", passes
        /// through unchanged. Matching is case-sensitive, so "bytearray" is not mapped.
        /// </summary>
        internal static string DataTypeEnumToString(this string dataType)
        {
            switch(dataType)
            {
                case nameof(AdfCopyActivityMappingDataType.Unspecified):
                    return string.Empty;
                case nameof(AdfCopyActivityMappingDataType.ByteArray):
                    return @"Byte[]";
                default:
                    return dataType;
            }
        }

        /// <summary>
        /// When a raw data type is given it takes precedence, and the raw length, precision and
        /// scale are passed through with blanks turned into null. Otherwise all three are null and
        /// the enum name is mapped, with Unspecified becoming an empty string and ByteArray
        /// becoming "Byte[]".
        /// </summary>
        internal static string AdfCopyActivityMappingDataTypeEnumToString(this string dataType, string rawDataType, string rawLength, string rawPrecision, string rawScale, out string length, out string precision, out string scale)
        {
            // A whitespace-only rawDataType counts as absent. Example: rawDataType "varchar",
            // rawLength "50", rawPrecision null and rawScale " " return "varchar" with length
            // "50", precision null and scale null.
            if(!string.IsNullOrWhiteSpace(rawDataType))
            {
                length = (string.IsNullOrWhiteSpace(rawLength) ? null : rawLength);
                precision = (string.IsNullOrWhiteSpace(rawPrecision) ? null : rawPrecision);
                scale = (string.IsNullOrWhiteSpace(rawScale) ? null : rawScale);

                return rawDataType;
            }
            else
            {
                // out parameters must be assigned on every path. This branch therefore discards
                // any rawLength, rawPrecision or rawScale given without a rawDataType.
                length = null;
                precision = null;
                scale = null;

                // This is the same mapping as DataTypeEnumToString, kept separately, so a change
                // to one is not reflected in the other.
                switch (dataType)
                {
                    case nameof(AdfCopyActivityMappingDataType.Unspecified):
                        return string.Empty;
                    case nameof(AdfCopyActivityMappingDataType.ByteArray):
                        return @"Byte[]";
                    default:
                        return dataType;
                }
            }
        }

        /// <summary>
        /// A null parameter list is not allowed here, because Count is read without a null check.
        /// </summary>
        internal static void AddPipelineParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfPipelineParameterValueNode> parameterNodes)
        {
            if (parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfPipelineParameterValueNode node in parameterNodes)
                {
                    // Required, so every parameter appears even when its value is null, and the
                    // property override looked up for Value decides RawData.
                    AddSimple(prop.Properties, context, node.Name, node.Value, null, true, typeof(AstAdfPipelineParameterValueNode), nameof(AstAdfPipelineParameterValueNode.Value));
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Adds the parameters directly onto the given dataset reference instead of creating a
        /// separate "parameters" object.
        /// </summary>
        internal static void AddDatasetParametersPropertyToCopyActivity(this NestedTypeProperty parent, Context context, VulcanCollection<AstAdfCopyActivityParameterNode> parameterNodes)
        {
            // A null reference, or a null or empty list, adds nothing. Otherwise each parameter
            // becomes a required child on the reference itself, next to whatever it already holds.
            if (parent != null && parameterNodes != null && parameterNodes.Count > 0)
            {
                foreach (AstAdfCopyActivityParameterNode node in parameterNodes)
                {
                    AddSimple(parent.Properties, context, node.Name, node.Value, null, true, typeof(AstAdfCopyActivityParameterNode), nameof(AstAdfCopyActivityParameterNode.Value));
                }
            }
        }

        internal static void AddDatasetParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, VulcanCollection<AstAdfDatasetReferenceParameterNode> parameterNodes)
        {
            if (parameterNodes != null && parameterNodes.Count > 0)
            {
                // The object is always named "parameters" here, unlike the forms that take
                // propertyName.
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = "parameters"
                };

                foreach (AstAdfDatasetReferenceParameterNode node in parameterNodes)
                {
                    // With string.Empty as default and isRequired true, every parameter is
                    // written, including empty ones.
                    AddSimple(prop.Properties, context, node.Name, node.Value, string.Empty, true, typeof(AstAdfDatasetReferenceParameterNode), nameof(AstAdfDatasetReferenceParameterNode.Value));
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Same as the overload above, for dataset parameter nodes. The compiler picks between the
        /// two by the element type of parameterNodes.
        /// </summary>
        internal static void AddDatasetParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, VulcanCollection<AstAdfDatasetParameterNode> parameterNodes)
        {
            if (parameterNodes != null && parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = "parameters"
                };

                foreach (AstAdfDatasetParameterNode node in parameterNodes)
                {
                    AddSimple(prop.Properties, context, node.Name, node.Value, string.Empty, true, typeof(AstAdfDatasetParameterNode), nameof(AstAdfDatasetParameterNode.Value));
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Same shape as the pipeline parameter writer, but a null list is tolerated and adds
        /// nothing.
        /// </summary>
        internal static void AddExecutePipelineParametersProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfExecutePipelineParameterNode> parameterNodes)
        {
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfExecutePipelineParameterNode node in parameterNodes)
                {
                    AddSimple(prop.Properties, context, node.Name, node.Value, null, true, typeof(AstAdfExecutePipelineParameterNode), nameof(AstAdfExecutePipelineParameterNode.Value));
                }

                parent.Add(prop);
            }
        }

        internal static void AddWebServiceProperty(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, VulcanCollection<AstAdfMachineLearningWebServiceConfigurationNode> parameterNodes)
        {
            if (parameterNodes != null &&
                parameterNodes.Count > 0)
            {
                NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
                {
                    Name = propertyName
                };

                foreach (AstAdfMachineLearningWebServiceConfigurationNode node in parameterNodes)
                {
                    // Each configuration becomes a child named node.Name, holding a
                    // LinkedServiceName reference and then, when not at its default, FilePath.
                    NestedTypeProperty serviceProp = new NestedTypeProperty(prop)
                    {
                        Name = node.Name
                    };
                    NestedTypeProperty serviceLinkedServiceProp = new NestedTypeProperty(serviceProp)
                    {
                        Name = @"LinkedServiceName"
                    };

                    // node.LinkedService must be non-null because its Name is read directly.
                    AddSimple(serviceLinkedServiceProp.Properties, context, @"referenceName", node.LinkedService.Name, null, true, typeof(AstAdfAzureStorageLinkedServiceBaseNode), nameof(AstAdfAzureStorageLinkedServiceBaseNode.Name));
                    // The literal is required, so it is always written, and with typeof(string)
                    // and no property name it gets no RawData.
                    AddSimple(serviceLinkedServiceProp.Properties, context, @"type", @"LinkedServiceReference", null, true, typeof(string));

                    serviceProp.Properties.Add(serviceLinkedServiceProp);

                    // FilePath is dropped when it is empty and the default is null, or when it
                    // equals FilePathDefaultValue.
                    AddSimple(serviceProp.Properties, context, @"FilePath", node.FilePath, AstAdfMachineLearningWebServiceConfigurationNode.FilePathDefaultValue, false, typeof(AstAdfMachineLearningWebServiceConfigurationNode), nameof(AstAdfMachineLearningWebServiceConfigurationNode.FilePath));

                    prop.Properties.Add(serviceProp);
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// The reference objects property is added only when referenceObjects is non-null. It is
        /// then added even if both lists are empty.
        /// </summary>
        internal static void AddCustomActivityReferenceObjects(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, AstAdfCustomActivityReferenceObjectsNode referenceObjects)
        {
            // Built up front, but appended only inside the null check below.
            NestedTypeProperty prop = new NestedTypeProperty(parent.ParentItem as FlowForge.IFrameworkItem)
            {
                Name = propertyName
            };

            if(referenceObjects != null)
            {
                // Null or empty sub-lists are left out, so the property may hold one list, both
                // lists or neither.
                if(referenceObjects.LinkedServices != null &&
                    referenceObjects.LinkedServices.Count > 0)
                {
                    TypePropertyList linkedServicesProp = new TypePropertyList(prop)
                    {
                        Name = @"linkedServices"
                    };

                    foreach (AstAdfLinkedServiceReferenceNode node in referenceObjects.LinkedServices)
                    {
                        // The entries are unnamed and hold type and then referenceName, both
                        // required.
                        NestedTypeProperty referenceProp = new NestedTypeProperty(linkedServicesProp);

                        AddSimple(referenceProp.Properties, context, @"type", @"LinkedServiceReference", null, true, typeof(string));
                        AddSimple(referenceProp.Properties, context, @"referenceName", node.LinkedService.Name, null, true, typeof(AstAdfLinkedServiceBaseNode), nameof(AstAdfLinkedServiceBaseNode.Name));

                        linkedServicesProp.Properties.Add(referenceProp);
                    }

                    prop.Properties.Add(linkedServicesProp);
                }

                if(referenceObjects.Datasets != null &&
                    referenceObjects.Datasets.Count > 0)
                {
                    // This list is created with the outer parent item as its parent, not the
                    // reference objects property that it is added to.
                    TypePropertyList datasetsProp = new TypePropertyList(parent.ParentItem as FlowForge.IFrameworkItem)
                    {
                        Name = @"datasets"
                    };

                    // node.Dataset must be non-null because its Name is read directly.
                    foreach (AstAdfDatasetReferenceNode node in referenceObjects.Datasets)
                    {
                        NestedTypeProperty referenceProp = new NestedTypeProperty(datasetsProp);

                        AddSimple(referenceProp.Properties, context, @"type", @"DatasetReference", null, true, typeof(string));
                        AddSimple(referenceProp.Properties, context, @"referenceName", node.Dataset.Name, null, true, typeof(AstAdfDatasetBaseNode), nameof(AstAdfDatasetBaseNode.Name));

                        datasetsProp.Properties.Add(referenceProp);
                    }

                    prop.Properties.Add(datasetsProp);
                }

                parent.Add(prop);
            }
        }

        /// <summary>
        /// Writes logStorageSettings only when a settings node is given, and
        /// settingsNode.LinkedService must then be non-null.
        /// </summary>
        internal static void AddLogStorageSettings(this TypeProperties parent, Context context, AstAdfLogStorageSettingsNode settingsNode)
        {
            if (settingsNode != null)
            {
                // Created with the TypeProperties parent itself as parent item, where the
                // collection forms use ParentItem.
                NestedTypeProperty prop = new NestedTypeProperty(parent)
                {
                    Name = @"logStorageSettings"
                };

                // path is dropped when empty under a null default or when it equals the base
                // node's PathDefaultValue. The override type is still looked up on
                // AstAdfLogStorageSettingsNode.
                AddSimple(prop.Properties, context, @"path", settingsNode.Path, AstAdfLogSettingsBaseNode.PathDefaultValue, false, typeof(AstAdfLogStorageSettingsNode), nameof(AstAdfLogStorageSettingsNode.Path));

                NestedTypeProperty linkedServiceProp = new NestedTypeProperty(prop)
                {
                    Name = @"linkedServiceName"
                };

                AddSimple(linkedServiceProp.Properties, context, @"type", @"LinkedServiceReference", null, true, typeof(string));
                AddSimple(linkedServiceProp.Properties, context, @"referenceName", settingsNode.LinkedService.Name, null, true, typeof(AstAdfAzureStorageLinkedServiceBaseNode), nameof(AstAdfAzureStorageLinkedServiceBaseNode.Name));

                prop.Properties.Add(linkedServiceProp);

                parent.Properties.Add(prop);
            }
        }

        /// <summary>
        /// Each header is written either as a vault secret reference or as a SecureString. Headers
        /// with neither a vault secret nor a value are left out, and the property is still added
        /// even if every header was skipped.
        /// </summary>
        internal static void AddAuthHeaders(this TypeProperties parent, Context context, string jsonPropertyName, VulcanCollection<AstAdfLinkedServiceAuthHeaderNode> authHeaders)
        {
            // Null or empty lists return before any object is built.
            if (authHeaders == null || authHeaders.Count == 0)
            {
                return;
            }

            NestedTypeProperty authHeadersProperty = new NestedTypeProperty(parent)
            {
                Name = jsonPropertyName
            };
            
            foreach (AstAdfLinkedServiceAuthHeaderNode authHeader in authHeaders)
            {
                // A vault reference wins over a plain Value when both are set, and Value is then
                // ignored.
                if (authHeader.ValueKVS != null)
                {
                    // The header object is named after the header, and the vault fields are
                    // written inside it.
                    NestedTypeProperty headerProperty = new NestedTypeProperty(authHeadersProperty);
                    headerProperty.Name = authHeader.Name;
                    
                    // KVS NestedTypeProperty 
                    headerProperty.Properties.Add(new TypeProperty(headerProperty)
                    {
                        Name = @"type",
                        Value = @"AzureKeyVaultSecret"
                    });

                    AddSimple(headerProperty.Properties, context, @"secretName", authHeader.ValueKVS.Name, null, true, typeof(AstAdfKeyVaultSecretNode), nameof(AstAdfKeyVaultSecretNode.Name));
                    // secretVersion is left out when it equals SecretVersionDefaultValue, or when
                    // it is empty and that default is null.
                    AddSimple(headerProperty.Properties, context, @"secretVersion", authHeader.ValueKVS.SecretVersion, AstAdfKeyVaultSecretNode.SecretVersionDefaultValue, false, typeof(AstAdfKeyVaultSecretNode), nameof(AstAdfKeyVaultSecretNode.SecretVersion));

                    NestedTypeProperty storeProperty = new NestedTypeProperty(headerProperty)
                    {
                        Name = @"store"
                    };

                    // ValueKVS.Store must be non-null, because its Name is used here and again for
                    // the dependency ID.
                    AddSimple(storeProperty.Properties, context, @"referenceName", authHeader.ValueKVS.Store.Name, null, true, typeof(AstAdfAzureKeyVaultLinkedServiceNode), nameof(AstAdfAzureKeyVaultLinkedServiceNode.Name));
                    AddSimple(storeProperty.Properties, context, @"type", @"LinkedServiceReference", null, true, typeof(string));

                    headerProperty.Properties.Add(storeProperty);

                    authHeadersProperty.Properties.Add(headerProperty);
                    // The template must deploy the vault linked service before the item that
                    // refers to it, so its resource ID is recorded as a dependency. The ID is
                    // built from the store name.
                    AddArmTemplateDependency(parent, @"[resourceId('" + LinkedService.ArmTemplateResourceType + @"', parameters('factoryName'), '" + authHeader.ValueKVS.Store.Name + @"')]");
                    // For a store named kv1, the ID recorded above ends in
                    // "parameters('factoryName'), 'kv1')]". That dependency is kept in every mode,
                    // while this registration happens only in template mode.
                    AddArmTemplateKeyVaultSecret(context, authHeader.ValueKVS);
                }
                else
                {
                    if (!string.IsNullOrEmpty(authHeader.Value))
                    {
                        // The value is known to be non-empty here, so isRequired true never writes
                        // an empty secure string. In template mode the header name is also
                        // registered as a template parameter.
                        AddSecureString(authHeadersProperty.Properties, context, authHeader.Name, authHeader.Value, true);
                    }
                }
            }

            // Appended after the loop, so the headers keep their list order inside it.
            parent.Properties.Add(authHeadersProperty);
        }

        /// <summary>
        /// A required secret must not be null, because its Name and Store are read without a check.
        /// </summary>
        internal static void AddKeyVaultSecret(this TypeProperties parent, Context context, string name, AstAdfKeyVaultSecretNode secretNode, bool isRequired = false)
        {
            // An optional secret is dropped only when it is null; there is no default to compare
            // with.
            if (!isRequired)
            {
                if (secretNode == null)
                {
                    return;
                }
            }

            // Field order is type, secretName, secretVersion when not at its default, then store.
            NestedTypeProperty propProperty = new NestedTypeProperty(parent);
            propProperty.Name = name;
                    
            // KVS NestedTypeProperty 
            AddSimple(propProperty.Properties, context, @"type", @"AzureKeyVaultSecret", null, true, typeof(string));
            AddSimple(propProperty.Properties, context, @"secretName", secretNode.Name, null, true, typeof(AstAdfKeyVaultSecretNode), nameof(AstAdfKeyVaultSecretNode.Name));
            AddSimple(propProperty.Properties, context, @"secretVersion", secretNode.SecretVersion, AstAdfKeyVaultSecretNode.SecretVersionDefaultValue, false, typeof(AstAdfKeyVaultSecretNode), nameof(AstAdfKeyVaultSecretNode.SecretVersion));

            NestedTypeProperty storeProperty = new NestedTypeProperty(propProperty)
            {
                Name = @"store"
            };

            AddSimple(storeProperty.Properties, context, @"referenceName", secretNode.Store.Name, null, true, typeof(AstAdfAzureKeyVaultLinkedServiceNode), nameof(AstAdfAzureKeyVaultLinkedServiceNode.Name));
            AddSimple(storeProperty.Properties, context, @"type", @"LinkedServiceReference", null, true, typeof(string));

            propProperty.Properties.Add(storeProperty);

            parent.Properties.Add(propProperty);
            // As with auth headers, the vault store's resource ID becomes a template dependency
            // and the secret is registered for the template.
            AddArmTemplateDependency(parent, @"[resourceId('" + LinkedService.ArmTemplateResourceType + @"', parameters('factoryName'), '" + secretNode.Store.Name + @"')]");
            AddArmTemplateKeyVaultSecret(context, secretNode);
        }

        internal static void AddWebAuthentication(this TypeProperties parent, Context context, AstAdfWebActivityAuthenticationNode authenticationNode)
        {
            // A null node adds nothing.
            if (authenticationNode != null)
            {
                NestedTypeProperty authenticationProperty = new NestedTypeProperty(parent)
                {
                    Name = @"authentication"
                };

                // Only the Basic and ClientCertificate types get fields. Any other type produces
                // an empty authentication object.
                if (authenticationNode.Type == AdfWebActivityAuthenticationType.Basic.ToString())
                {
                    AddSimple(authenticationProperty.Properties, context, @"type", @"Basic", null, true, typeof(string));
                    AddSimple(authenticationProperty.Properties, context, @"username", authenticationNode.Username, null, true, typeof(AstAdfWebActivityAuthenticationNode), nameof(AstAdfWebActivityAuthenticationNode.Username));
                    // Username and password are required, so null values still produce entries.
                    AddSimple(authenticationProperty.Properties, context, @"password", authenticationNode.Password, null, true, typeof(AstAdfWebActivityAuthenticationNode), nameof(AstAdfWebActivityAuthenticationNode.Password));
                }
                else if (authenticationNode.Type == AdfWebActivityAuthenticationType.ClientCertificate.ToString())
                {
                    AddSimple(authenticationProperty.Properties, context, @"type", @"ClientCertificate", null, true, typeof(string));
                    // For ClientCertificate, pfx takes the place of username and the password
                    // follows it.
                    AddSimple(authenticationProperty.Properties, context, @"pfx", authenticationNode.Pfx, null, true, typeof(AstAdfWebActivityAuthenticationNode), nameof(AstAdfWebActivityAuthenticationNode.Pfx));
                    AddSimple(authenticationProperty.Properties, context, @"password", authenticationNode.Password, null, true, typeof(AstAdfWebActivityAuthenticationNode), nameof(AstAdfWebActivityAuthenticationNode.Password));
                }

                parent.Properties.Add(authenticationProperty);
            }
        }

        /// <summary>
        /// Returns the settings without attaching them, so the caller decides where they go. Each
        /// bound is dropped when it equals its default.
        /// </summary>
        internal static NestedTypeProperty GetPartitionSettingsBaseNode(this VulcanCollection<TypePropertyBase> sourceProperty, Context context, AstAdfPartitionSettingsBaseNode settingsNode)
        {
            // settingsNode must be non-null because its three fields are read directly.
            NestedTypeProperty nestedPartitionSettingsProperty = new NestedTypeProperty(sourceProperty as FlowForge.IFrameworkItem)
            {
                Name = @"partitionSettings",
            };

            // Each field goes through the core writer, so an expression bound such as "@{x}"
            // becomes an Expression object, and the override looked up for each field decides its
            // RawData.
            AddSimple(nestedPartitionSettingsProperty.Properties, context, @"partitionColumnName", settingsNode.Column, AstAdfPartitionSettingsBaseNode.ColumnDefaultValue, false, typeof(AstAdfPartitionSettingsBaseNode), nameof(AstAdfPartitionSettingsBaseNode.Column));
            AddSimple(nestedPartitionSettingsProperty.Properties, context, @"partitionUpperBound", settingsNode.UpperBound, AstAdfPartitionSettingsBaseNode.UpperBoundDefaultValue, false, typeof(AstAdfPartitionSettingsBaseNode), nameof(AstAdfPartitionSettingsBaseNode.UpperBound));
            AddSimple(nestedPartitionSettingsProperty.Properties, context, @"partitionLowerBound", settingsNode.LowerBound, AstAdfPartitionSettingsBaseNode.LowerBoundDefaultValue, false, typeof(AstAdfPartitionSettingsBaseNode), nameof(AstAdfPartitionSettingsBaseNode.LowerBound));
            
            // Returned unattached, so if the caller never adds it, nothing from it reaches the
            // output.
            return nestedPartitionSettingsProperty;
        }

        /// <summary>
        /// Parses a JSON array into a list of typed items, and nested arrays become nested unnamed
        /// lists. Elements of other types, such as objects or nulls, are skipped.
        /// </summary>
        internal static void AddArrayObject(this VulcanCollection<TypePropertyBase> parent, Context context, string propertyName, string arrayString)
        {
            // Null, empty or whitespace input adds nothing.
            if (!string.IsNullOrWhiteSpace(arrayString))
            {
                try
                {
                    // A blank propertyName gives an unnamed list, which the recursive call below
                    // uses for nested arrays.
                    TypePropertyList prop = string.IsNullOrWhiteSpace(propertyName) ? new TypePropertyList(parent.ParentItem as FlowForge.IFrameworkItem) : new TypePropertyList(parent.ParentItem as FlowForge.IFrameworkItem)
                    {
                        Name = propertyName
                    };

                    // Any parse or conversion failure is swallowed, so invalid JSON adds nothing
                    // and does not stop the rest of the translation.
                    object[] array = JsonConvert.DeserializeObject<object[]>(arrayString);
                    // The input "null" deserializes to a null array, and the loop then throws.
                    // Non-array JSON such as "{}" throws during deserialization. In both cases the
                    // catch leaves parent unchanged.
                    foreach (object value in array)
                    {
                        // The nested array is turned back into JSON text and parsed by a recursive
                        // call, which adds an unnamed list inside prop. A failure in that call is
                        // caught there, so the outer array carries on.
                        if(value is Newtonsoft.Json.Linq.JArray)
                        {
                            AddArrayObject(prop.Properties, context, null, value.ToString());
                        }
                        else
                        {
                            // JSON null gives a null type, which matches no branch. With default
                            // settings Newtonsoft yields long for integers and double for other
                            // numbers, so the long and double branches take most numeric elements.
                            Type t = value?.GetType();
                            if (t == typeof(byte))
                            {
                                byte val = Convert.ToByte(value);
                                // isRequired is true, so an element equal to the default, such as
                                // 0 or false, is still written.
                                AddSimple<byte>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(short) || t == typeof(ushort))
                            {
                                Int16 val = Convert.ToInt16(value);
                                AddSimple<short>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(int) || t == typeof(uint))
                            {
                                int val = Convert.ToInt32(value);
                                AddSimple<int>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(long) || t == typeof(ulong))
                            {
                                Int64 val = Convert.ToInt64(value);
                                AddSimple<long>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(float))
                            {
                                float val = Convert.ToSingle(value);
                                AddSimple<float>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(double))
                            {
                                double val = Convert.ToDouble(value);
                                AddSimple<double>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(Decimal))
                            {
                                decimal val = Convert.ToDecimal(value);
                                AddSimple<decimal>(prop.Properties, context, null, val, 0, true);
                            }
                            else if (t == typeof(string))
                            {
                                string val = Convert.ToString(value);
                                // Strings go through the string AddSimple, so expression text is
                                // wrapped and, in template mode, a leading "[" is escaped.
                                AddSimple(prop.Properties, context, null, val, String.Empty, true, typeof(string));
                            }
                            else if(t == typeof(bool))
                            {
                                bool val = Convert.ToBoolean(value);
                                AddSimple<bool>(prop.Properties, context, null, val, false, true);
                            }
                        }
                    }

                    // Appended only after every element succeeds; an exception partway through
                    // discards the partial list.
                    parent.Add(prop);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the node is neither an external runtime nor a runtime
        /// reference, including when it is null.
        /// </summary>
        internal static string GetIntegrationRuntimeName(this AstAdfConnectViaIntegrationRuntimeBaseNode connectViaIntegrationRuntimeBaseNode)
        {
            string integrationRuntime = string.Empty;
            AstAdfExternalIntegrationRuntimeNode externalIntegrationRuntimeNode = connectViaIntegrationRuntimeBaseNode as AstAdfExternalIntegrationRuntimeNode;
            if (externalIntegrationRuntimeNode != null)
            {
                // External nodes carry the runtime name as text.
                integrationRuntime = externalIntegrationRuntimeNode.IntegrationRuntime;
            }

            AstAdfIntegrationRuntimeReferenceNode integrationRuntimeReferenceNode = connectViaIntegrationRuntimeBaseNode as AstAdfIntegrationRuntimeReferenceNode;
            if (integrationRuntimeReferenceNode != null)
            {
                // Reference nodes point at a runtime object whose Name is read, and that object
                // must be non-null.
                integrationRuntime = integrationRuntimeReferenceNode.IntegrationRuntime.Name;
            }

            return integrationRuntime;
        }

        /// <summary>
        /// Only a runtime reference produces a dependency, using the referenced runtime's
        /// ArmTemplateId. External runtimes and null nodes add nothing, and the dependency is
        /// recorded whatever the mode.
        /// </summary>
        internal static void AddIntegrationRuntimeDependency(this LinkedService linkedService, AstAdfConnectViaIntegrationRuntimeBaseNode connectViaIntegrationRuntimeBaseNode)
        {
            AstAdfIntegrationRuntimeReferenceNode integrationRuntimeReferenceNode = connectViaIntegrationRuntimeBaseNode as AstAdfIntegrationRuntimeReferenceNode;
            if (integrationRuntimeReferenceNode != null)
            {
                AddArmTemplateDependency(linkedService, integrationRuntimeReferenceNode.IntegrationRuntime.ArmTemplateId);
            }
        }

        /// <summary>The same, called on the dependency id.</summary>
        internal static void AddArmTemplateDependency(this string dependencyId, FlowForge.IFrameworkItem parentItem)
        {
            // The arguments are just swapped, so the lookup runs from parentItem.
            parentItem.AddArmTemplateDependency(dependencyId);
        }

        /// <summary>
        /// The dependency goes to the nearest enclosing template resource, searched in order:
        /// pipeline, dataset, dataflow, linked service, trigger, then generic resource. Duplicate
        /// IDs are ignored, and nothing is recorded if none of these is found.
        /// </summary>
        internal static void AddArmTemplateDependency(this FlowForge.IFrameworkItem parentItem, string dependencyId)
        {
            // Each kind is tried in turn, and the first lookup that finds an item takes the ID.
            // Kind order therefore outranks nesting: a pipeline found here wins even if a dataset
            // would also be found.
            Pipeline pipeline = parentItem.FirstThisOrParent<Pipeline>();
            if (pipeline != null)
            {
                // The Contains check before Add keeps each ID once per item.
                if (!pipeline.ArmTemplateDependencies.Contains(dependencyId))
                {
                    pipeline.ArmTemplateDependencies.Add(dependencyId);
                }
            }
            else
            {
                Dataset dataset = parentItem.FirstThisOrParent<Dataset>();
                if (dataset != null)
                {
                    if (!dataset.ArmTemplateDependencies.Contains(dependencyId))
                    {
                        dataset.ArmTemplateDependencies.Add(dependencyId);
                    }
                }
                else
                {
                    Model.Dataflow dataflow = parentItem.FirstThisOrParent<Model.Dataflow>();
                    if (dataflow != null)
                    {
                        if (!dataflow.ArmTemplateDependencies.Contains(dependencyId))
                        {
                            dataflow.ArmTemplateDependencies.Add(dependencyId);
                        }
                    }
                    else
                    {
                        LinkedService linkedService = parentItem.FirstThisOrParent<LinkedService>();
                        if (linkedService != null)
                        {
                            if (!linkedService.ArmTemplateDependencies.Contains(dependencyId))
                            {
                                linkedService.ArmTemplateDependencies.Add(dependencyId);
                            }
                        }
                        else
                        {
                            Trigger trigger = parentItem.FirstThisOrParent<Trigger>();
                            if (trigger != null)
                            {
                                if (!trigger.ArmTemplateDependencies.Contains(dependencyId))
                                {
                                    trigger.ArmTemplateDependencies.Add(dependencyId);
                                }
                            }
                            else
                            {
                                // If no generic resource is found either, the ID is dropped
                                // without error.
                                GenericArmResource genericArmResource = parentItem.FirstThisOrParent<GenericArmResource>();
                                if (genericArmResource != null)
                                {
                                    if (!genericArmResource.ArmTemplateDependencies.Contains(dependencyId))
                                    {
                                        genericArmResource.ArmTemplateDependencies.Add(dependencyId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Not an extension method, so it takes the target object as an ordinary argument. Both
        /// fields are optional and are dropped when empty or equal to their defaults.
        /// </summary>
        internal static void AddFileNamePrefixFormatSinkBaseProperties(Context context, NestedTypeProperty formatProperties, AstAdfFileNamePrefixFormatSinkBaseNode sinkFormatNode)
        {
            AddSimple(formatProperties.Properties, context, @"fileNamePrefix", sinkFormatNode.FileNamePrefix, AstAdfFileNamePrefixFormatSinkBaseNode.FileNamePrefixDefaultValue, false, typeof(AstAdfFileNamePrefixFormatSinkBaseNode), nameof(AstAdfFileNamePrefixFormatSinkBaseNode.FileNamePrefix));
            // The default is turned into text so it can be compared with MaxRowsPerFile as a
            // string; for example, a default of 100 would be compared as "100".
            AddSimple(formatProperties.Properties, context, @"maxRowsPerFile", sinkFormatNode.MaxRowsPerFile, AstAdfFileNamePrefixFormatSinkBaseNode.MaxRowsPerFileDefaultValue.ToString(), false, typeof(AstAdfFileNamePrefixFormatSinkBaseNode), nameof(AstAdfFileNamePrefixFormatSinkBaseNode.MaxRowsPerFile));
        }

        /// <summary>
        /// Does nothing outside template mode; otherwise the secret node is handed to
        /// DataFactoryManager.
        /// </summary>
        internal static void AddArmTemplateKeyVaultSecret(Context context, AstAdfKeyVaultSecretNode astAdfKeyVaultSecretNode)
        {
            if (context.EmitArmTemplate)
            {
                context.DataFactoryManager.RegisterKeyVaultSecret(astAdfKeyVaultSecretNode);
            }
        }

        /// <summary>
        /// Does nothing outside template mode. When called from AddSecureString, defaultValue is
        /// the secure string's own value.
        /// </summary>
        internal static void AddArmTemplateParameter(Context context, FlowForge.IFrameworkItem parentItem, string name, string defaultValue)
        {
            if(context.EmitArmTemplate)
            {
                context.DataFactoryManager.ArmTemplateManager.RegisterParameter(parentItem, name, defaultValue);
            }
        }

        /// <summary>
        /// Only backslashes and double quotes are escaped. The backslashes are replaced first so
        /// the backslashes added for quotes are not doubled.
        /// </summary>
        internal static string JsonEscape(this string value)
        {
            // Example: C:\dir "x" becomes C:\\dir \"x\". A null value throws, because Replace is
            // called on it.
            return value
                .Replace(@"\", @"\\")
                .Replace(@"""", @"\""");
        }

        /// <summary>
        /// Returns the ticks elapsed since a fixed base date, in hex, using local time. Two calls
        /// within the same tick give the same string.
        /// </summary>
        internal static string GetUniqueString()
        {
            // Ticks are 100-nanosecond units, so one second after the base gives 10,000,000 ticks,
            // written as "989680".
            long charTicks = (new DateTime(2018, 1, 1)).Ticks;
            long converted = DateTime.Now.Ticks - charTicks;
            return converted.ToString("x");
        }

        /// <summary>
        /// These parsers never throw. Unparsable or null input returns the type's default: false,
        /// 0, a zero TimeSpan or DateTime.MinValue. Parsing uses the current culture.
        /// </summary>
        internal static bool ToBoolean(this string value)
        {
            try
            {
                // Accepts "true" or "false" in any case with surrounding whitespace; "1" and "0"
                // are not accepted and give false.
                if(bool.TryParse(value, out bool res))
                {
                    return res;
                }
            }
            catch(Exception)
            {
            }

            return false;
        }

        internal static int ToInt32(this string value)
        {
            try
            {
                // int.TryParse allows only a sign and surrounding whitespace, so "1,000" gives 0,
                // as does any number outside the Int32 range.
                if(int.TryParse(value, out int res))
                {
                    return res;
                }
            }
            catch (Exception)
            {
            }

            return 0;
        }

        internal static long ToInt64(this string value)
        {
            try
            {
                // Same rules as ToInt32 with the Int64 range, and overflow gives 0.
                if (long.TryParse(value, out long res))
                {
                    return res;
                }
            }
            catch (Exception)
            {
            }

            return 0L;
        }

        internal static double ToDouble(this string value)
        {
            try
            {
                // Exponents and thousands separators are accepted, so "1e3" gives 1000. Where the
                // decimal separator is a comma, "1,5" gives 1.5.
                if (double.TryParse(value, out double res))
                {
                    return res;
                }
            }
            catch (Exception)
            {
            }

            return 0;
        }

        internal static TimeSpan ToTimeSpan(this string value)
        {
            try
            {
                // "01:30:00" gives 90 minutes, and a lone integer such as "2" is read as 2 days.
                if (TimeSpan.TryParse(value, out TimeSpan res))
                {
                    return res;
                }
            }
            catch (Exception)
            {
            }

            return new TimeSpan();
        }

        internal static DateTime ToDateTime(this string value)
        {
            try
            {
                // Text without an offset gives a DateTime whose Kind is Unspecified.
                if (DateTime.TryParse(value, out DateTime res))
                {
                    return res;
                }
            }
            catch (Exception)
            {
            }

            return new DateTime();
        }

        /// <summary>
        /// Unknown names give the enum's zero value. Numeric strings are accepted by Enum.TryParse
        /// even if they match no defined member.
        /// </summary>
        internal static T ToEnum<T>(this string value) where T : struct, Enum
        {
            try
            {
                // Parsing is case-sensitive, so a name in the wrong case falls back to new T(),
                // which is 0 even if no member has that value.
                if (Enum.TryParse<T>(value, out T res))
                {
                    return res;
                }
            }
            catch (Exception)
            {
            }

            return new T();
        }

        /// <summary>
        /// On failure the original string is returned, so callers may receive a string instead of
        /// an enum.
        /// </summary>
        internal static object ToEnum(this string value, Type enumType)
        {
            try
            {
                // Throws on a null or unknown name, or when enumType is not an enum, and each of
                // these falls back to value. The name's case must match exactly.
                return Enum.Parse(enumType, value);
            }
            catch(Exception)
            {

            }
            
            return value;
        }
    }
}
