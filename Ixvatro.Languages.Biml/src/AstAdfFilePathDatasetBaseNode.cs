/*
 * Models a dataset node that adds two optional string attributes, a folder path and a file name,
 * to the format and compression settings it inherits. Values arrive through ParseAttribute,
 * CopyFrom, MergeFrom or DuplicateInto, and all of them go through the property setters, so the
 * read-only check, the explicitly-set flags and change notification always apply. Those flags
 * later decide, in the EmitSingletonXml helpers, whether a non-null value is written back into the
 * mapped XElement. The same two values are also written out as JSON in GetJson and as markup text
 * in GetBimlFragment. Each override handles its own two properties and delegates to the base class
 * for everything else.
 */
namespace Ixvatro.Languages.Biml.DataFactory
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using Newtonsoft.Json;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Engine.Parsing;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml.CSharpCode;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Language;
    using Ixvatro.Utility.Linq;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Security;
    using Ixvatro.Utility.Xml;
    
    
    public class AstAdfFilePathDatasetBaseNode : AstAdfFormatCompressionDatasetBaseNode
    {
        
        private string _folderPath;
        
        /// <summary>
        /// Becomes true the first time an assignment actually changes FolderPath and is never
        /// cleared. While it stays false, FolderPath_EmitSingletonXml leaves a non-null value out
        /// of the XML.
        /// </summary>
        private bool _isFolderPathExplicitlySet;
        
        /// <summary>
        /// Counts every FolderPath assignment that passes the read-only check, including ones that
        /// assign the value already held.
        /// </summary>
        private int _countSetFolderPath;
        
        private string _file;
        
        /// <summary>
        /// Same rule as _isFolderPathExplicitlySet: it flips to true on the first changing
        /// assignment of File and never goes back.
        /// </summary>
        private bool _isFileExplicitlySet;
        
        /// <summary>
        /// Counts File assignments that pass the read-only check, whether or not they change the
        /// value.
        /// </summary>
        private int _countSetFile;
        
        public AstAdfFilePathDatasetBaseNode(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// This is an automatically generated Language property. Consult object model documentation for information about this property.
        /// </summary>
        [AstXNameBinding("FolderPath", PropertyRole.Attribute, SchemaType.None, false)]
        public string FolderPath
        {
      get
      {
         return this._folderPath;
      }
      set
      {
         // On a read-only node the assignment is silently dropped, with no exception and no count.
         // The global override flag lets framework code write anyway.
         if ((((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))))
         {
             this._countSetFolderPath = (_countSetFolderPath + 1);
             // With the change infrastructure globally disabled, the value is always stored but no
             // events fire. The explicit flag is still set only when the new value differs, so
             // assigning null over null leaves it false.
             if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
             {
                if ((this._folderPath != value))
                 {
                     this._isFolderPathExplicitlySet = true;
                }
                this._folderPath = value;
             }
             else
             {
                // Normal path: an equal value does nothing. A different value is stored and
                // flagged before VulcanOnPropertyChanged runs, so handlers already see the new
                // value and the old one is passed alongside it.
                if ((this._folderPath != value))
                 {
                      object oldValue = this._folderPath;
                      this._folderPath = value;
                      this._isFolderPathExplicitlySet = true;
                      this.VulcanOnPropertyChanged("FolderPath", oldValue, this._folderPath);
                      // The singleton notification goes to the optional target only after the
                      // general change event has been raised.
                      if ((this.PropertyChangeNotificationTarget != null))
                      {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FolderPath"));
                       }
                }
             }
         }
      }
        }

        /// <summary>
        /// This is an automatically generated Language property. Consult object model documentation for information about this property.
        /// </summary>
        [AstXNameBinding("File", PropertyRole.Attribute, SchemaType.None, false)]
        public string File
        {
      get
      {
         return this._file;
      }
      set
      {
         // File follows exactly the same read-only, counting, flagging and notification rules as
         // the FolderPath setter above.
         if ((((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))))
         {
             this._countSetFile = (_countSetFile + 1);
             if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
             {
                if ((this._file != value))
                 {
                     this._isFileExplicitlySet = true;
                }
                this._file = value;
             }
             else
             {
                if ((this._file != value))
                 {
                      object oldValue = this._file;
                      this._file = value;
                      this._isFileExplicitlySet = true;
                      this.VulcanOnPropertyChanged("File", oldValue, this._file);
                      if ((this.PropertyChangeNotificationTarget != null))
                      {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("File"));
                       }
                }
             }
         }
      }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are matched exactly and case-sensitively. Any other name, including
            // "folderPath", falls through to the base lookup.
            if ((propertyName == "FolderPath"))
            {
                return this.FolderPath;
            }
            if ((propertyName == "File"))
            {
                return this.File;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // The base copy runs first. If frameworkItem is not this type, only the inherited part
            // is copied and both strings are left untouched.
            base.CopyFrom(frameworkItem, unboundReferences);
            AstAdfFilePathDatasetBaseNode typedItem = (frameworkItem as AstAdfFilePathDatasetBaseNode);
            if ((typedItem != null))
            {
                // Copying goes through the setters, so a read-only target ignores it, and a value
                // equal to the current one does not mark the property explicitly set.
                this.FolderPath = typedItem.FolderPath;
                this.File = typedItem.File;
            }
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            // Unlike CopyFrom, merging also takes over ownership of any existing attributes in
            // this node's mapped XML element.
            AstAdfFilePathDatasetBaseNode typedItem = (frameworkItem as AstAdfFilePathDatasetBaseNode);
            if ((typedItem != null))
            {
                // xElement can be null when the node has no mapped element. Then the annotation
                // steps are skipped, but the values are still merged.
                XElement xElement = (this.XmlMapping.GetXObject() as XElement);
                XName xName;
                if ((xElement != null))
                {
                    xName = XName.Get("FolderPath");
                    XAttribute xAttribute = xElement.Attribute(xName);
                    if ((xAttribute != null))
                    {
                        // The old IFrameworkItem annotation is removed and this node is added, so
                        // the attribute points back to the merged node. This happens before the
                        // setter runs, so the attribute is already re-owned when change
                        // notification fires.
                        xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xAttribute.AddAnnotation(this);
                    }
                }
                this.FolderPath = typedItem.FolderPath;
                xName = XName.Get("File");
                if ((xElement != null))
                {
                    XAttribute xAttribute = xElement.Attribute(xName);
                    if ((xAttribute != null))
                    {
                        xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xAttribute.AddAnnotation(this);
                    }
                }
                // File is merged after FolderPath. Its attribute is re-annotated in the same way,
                // reusing the element fetched above.
                this.File = typedItem.File;
            }
        }

        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Nothing is emitted, not even by the base, until the XML mapping is complete.
            // Afterwards the base handles its own properties first, and this class handles only
            // the two names it owns.
            if (this.XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);
                if ((action.PropertyName == "FolderPath"))
                {
                    this.FolderPath_EmitSingletonXml();
                }
                if ((action.PropertyName == "File"))
                {
                    this.File_EmitSingletonXml();
                }
            }
        }
        
        /// <summary>
        /// Emit Xml for Biml-bound properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Same gate and order as EmitXmlForAction. The index argument only matters to the base
            // class, because both properties here are single values.
            if (this.XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForProperty(propertyName, index);
                if ((propertyName == "FolderPath"))
                {
                    this.FolderPath_EmitSingletonXml();
                }
                if ((propertyName == "File"))
                {
                    this.File_EmitSingletonXml();
                }
            }
        }
        
        private void FolderPath_EmitSingletonXml()
        {
            // Keeps the FolderPath attribute in step with the property. Null removes the
            // attribute, and a non-null value is written only after an explicit, changing
            // assignment.
            XElement xElement = (this.XmlMapping.GetXObject() as XElement);
            if ((xElement != null))
            {
                // Example: setting FolderPath from "in" to null removes FolderPath="in" from the
                // element. A null value with no attribute present changes nothing.
                if ((this.FolderPath == null))
                {
                    XAttribute xAttribute = xElement.Attribute(System.Xml.Linq.XName.Get("FolderPath"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                }
                else
                {
                    System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("FolderPath");
                    // A non-null value that was never explicitly set leaves the element exactly as
                    // it is.
                    if (this._isFolderPathExplicitlySet)
                    {
                        xElement.SetAttributeValue(xName, ((this.FolderPath == null) 
                                        ? String.Empty
                                        : this.FolderPath.ToString()));
                    }
                }
            }
        }
        
        private void File_EmitSingletonXml()
        {
            // Same rules as FolderPath_EmitSingletonXml, applied to the File attribute and
            // _isFileExplicitlySet.
            XElement xElement = (this.XmlMapping.GetXObject() as XElement);
            if ((xElement != null))
            {
                if ((this.File == null))
                {
                    XAttribute xAttribute = xElement.Attribute(System.Xml.Linq.XName.Get("File"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                }
                else
                {
                    System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("File");
                    if (this._isFileExplicitlySet)
                    {
                        xElement.SetAttributeValue(xName, ((this.File == null) 
                                        ? String.Empty
                                        : this.File.ToString()));
                    }
                }
            }
        }

        private void InitializeAstNode()
        {
        }
        
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new one-item list on every call, holding this node's own ScopeBoundary.
            return new List<IScopeBoundary>() {this.ScopeBoundary};
        }
        
        /// <summary>
        /// This is an automatically generated method to duplicate Framework items.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            // All four Duplicate overloads end in the two-argument form. Leaving out the parent
            // reuses this node's ParentItem, and leaving out the mapping starts with an empty
            // dictionary.
            return this.Duplicate(this.ParentItem);
        }
        
        /// <summary>
        /// This is an automatically generated method to duplicate Framework items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// This is an automatically generated method to duplicate Framework items.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// This is an automatically generated method to duplicate Framework items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol-table call must add an entry for this node to duplicateMapping. Otherwise
            // the dictionary indexer on the next line throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The mapped target may have been created by this call or supplied beforehand. In both
            // cases DuplicateInto fills in its properties.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// This is an automatically generated method to duplicate Framework items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base properties are copied before the type check, so a target of the wrong type can
            // already be partly filled when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(AstAdfFilePathDatasetBaseNode).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            AstAdfFilePathDatasetBaseNode typedTarget = ((AstAdfFilePathDatasetBaseNode)(targetItem));
            // Values are copied through the target's setters, so its read-only state, explicit
            // flags and change events all apply.
            typedTarget.FolderPath = this.FolderPath;
            typedTarget.File = this.File;
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node of this exact type under the given parent, copying only the
            // XML mapping names. FolderPath and File stay null.
            return new AstAdfFilePathDatasetBaseNode(parentItem) {XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A property is written only when it is non-null or when nulls are requested. Example:
            // with FolderPath null, includeNullValues true and includeLeadingComma false, the text
            // "FolderPath": null is appended with no comma. The flag then turns true, so File is
            // written with a leading comma.
            if (((this.FolderPath != null) 
                        || includeNullValues))
            {
                // The name is camel-cased on request ("folderPath"). Non-null values pass through
                // JsonEscape and are wrapped in double quotes.
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma == true) 
                                ? ","
                                : string.Empty), ((camelCaseNames == true) 
                                ? "folderPath"
                                : "FolderPath"), ((this.FolderPath == null) 
                                ? "null"
                                : string.Concat("\"", JsonExtensions.JsonEscape(this.FolderPath.ToString()), "\"")));
                // The comma flag is passed by reference, so later writers (here, File and any
                // derived class) know that a field has already been written.
                includeLeadingComma = true;
            }
            if (((this.File != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma == true) 
                                ? ","
                                : string.Empty), ((camelCaseNames == true) 
                                ? "file"
                                : "File"), ((this.File == null) 
                                ? "null"
                                : string.Concat("\"", JsonExtensions.JsonEscape(this.File.ToString()), "\"")));
                includeLeadingComma = true;
            }
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A path that contains "/" is never matched here and always goes to the base lookup.
            // Only the bare names "FolderPath" and "File" resolve to this type's properties, and
            // input must not be null because IndexOf is called on it.
            if ((input.IndexOf("/", StringComparison.Ordinal) < 0))
            {
                if ((input == "FolderPath"))
                {
                    return typeof(AstAdfFilePathDatasetBaseNode).GetProperty("FolderPath");
                }
                if ((input == "File"))
                {
                    return typeof(AstAdfFilePathDatasetBaseNode).GetProperty("File");
                }
            }
            return AstAdfFormatCompressionDatasetBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
    // Returns a new, empty list, so this type reports no parent properties.
    return new List<PropertyInfo> {   };
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called directly.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            AstAdfFilePathDatasetBaseNode typedValue = (value as AstAdfFilePathDatasetBaseNode);
            // Anything that is not this type, including null, is never structurally equal.
            return ((typedValue != null) 
                        && this.StructureEquals(typedValue));
        }
        
        private bool StructureEquals(AstAdfFilePathDatasetBaseNode value)
        {
            // Inherited structure is compared first. The two strings are then compared by value,
            // case-sensitively, and null equals only null.
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.FolderPath != value.FolderPath))
            {
                return false;
            }
            if ((this.File != value.File))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// This is an automatically generated property. Consult object model documentation for or Biml more information about this property.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
      get
      {
         // The friendly name is a fixed string that does not depend on the runtime type.
         return "AdfFilePathDatasetBase";
      }
        }
        
        /// <summary>
        /// This is an automatically generated property. Consult object model documentation for or Biml more information about this property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
      get
      {
         return FriendlyTypeNameStatic;
      }
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // Both attribute names are compared in no namespace. After assignment, the attribute
            // is annotated with this node and with the property name, which ties the XML attribute
            // back to the property. Any other attribute goes to the base parser.
            if ((attribute.Name == "File"))
            {
                this.File = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("File");
            }
            else if ((attribute.Name == "FolderPath"))
            {
                this.FolderPath = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("FolderPath");
            }
            else
            {
                base.ParseAttribute(attribute, context);
            }
        }
        
        /// <summary>
        /// This is an automatically generated property. Consult object model documentation for or Biml more information about this property.
        /// </summary>
        public static string FolderPathDefaultValue
        {
      get
      {
         // Both defaults are null, which matches the emit and serialization paths that treat null
         // as "absent".
         return null;
      }
        }
        
        /// <summary>
        /// This is an automatically generated property. Consult object model documentation for or Biml more information about this property.
        /// </summary>
        public static string FileDefaultValue
        {
      get
      {
         return null;
      }
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            // Both names resolve to null here. Unknown names are passed to the base type's static
            // lookup.
            if ((propertyName == "FolderPath"))
            {
                return AstAdfFilePathDatasetBaseNode.FolderPathDefaultValue;
            }
            if ((propertyName == "File"))
            {
                return AstAdfFilePathDatasetBaseNode.FileDefaultValue;
            }
            return AstAdfFormatCompressionDatasetBaseNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// This method supports the internal mechanics of Biml and is not intended to be called from your code.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast uses the object lookup above. For a non-nullable value type T, a null
            // default such as FolderPath's throws a NullReferenceException when unboxed.
            return ((T)(AstAdfFilePathDatasetBaseNode.GetDefaultValue(propertyName)));
        }
        
        /// <summary>
        /// Gets Biml description of the element.
        /// </summary>
        /// <param name="builder">String builder</param>
        /// <param name="indentCount">How far to indent the element output</param>
        /// <param name="includeDefaultNamespace">Choose if the Biml namespace should be included</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Example: with no child nodes, this writes the opening tag, any attributes and a
            // self-closing " />" on one line. With children, it writes ">", the child fragments
            // one indent deeper, and a closing tag at the original indent.
            string bimlElementName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", bimlElementName);
            
            // Attributes are appended before the optional namespace declaration, so the namespace
            // appears last inside the opening tag.
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                this.GetBimlChildFragment(builder, (indentCount + 1));
                builder.AppendLine(indentCount, "</{0}>", bimlElementName);
            }
        }
        
        /// <summary>
        /// Gets the Biml description for AstAdfFilePathDatasetBaseNode attributes.
        /// </summary>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Null properties are left out entirely. Non-null values are escaped for attribute
            // context and written after the base attributes, FolderPath before File.
            if ((this.FolderPath != null))
            {
                builder.Append(" FolderPath=\"{0}\"", UnencodedXml.EscapeXmlAttribute(((this.FolderPath == null) 
                                        ? String.Empty
                                        : this.FolderPath.ToString())));
            }
            if ((this.File != null))
            {
                builder.Append(" File=\"{0}\"", UnencodedXml.EscapeXmlAttribute(((this.File == null) 
                                        ? String.Empty
                                        : this.File.ToString())));
            }
        }
    }
}
