/*
 * Defines an abstract dataset AST node that holds two optional single children: a format node,
 * which is one of five subtypes chosen by XML element name, and a compression node. ParseChild
 * builds a child from a matching XML element and assigns it through the property setter. The
 * setter tags the child's XmlMapping with its property name and raises change notifications. The
 * EmitXml methods then keep the parent XElement in step with the new value. Copy, merge,
 * duplicate, JSON, Biml fragment and structural equality each call the base type first and then
 * handle Format before Compression, so that order also fixes where they appear in the output.
 */
namespace Ixvatro.Languages.Biml.DataFactory
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Text;
	using System.Xml;
	using System.Xml.Linq;
	using Ixvatro.Flow.FlowFramework.Annotation;
	using Ixvatro.Flow.FlowFramework.Definition;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility.Collections;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Tuples;

    /// <summary>
    /// Abstract, so every Duplicate overload below throws, and each concrete derived type has to
    /// supply its own duplication while reusing DuplicateInto for the two children.
    /// </summary>
    public abstract class AstAdfFormatCompressionDatasetBaseNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Holds at most one format node. Its runtime subtype, not a separate field, decides which
        /// of the five format element names is emitted for it.
        /// </summary>
        private AstAdfFormatBaseNode _format;
        private AstAdfFileCompressionNode _compression;

        /// <summary>
        /// Runs the base constructor with the parent item and then the empty InitializeAstNode
        /// hook. Both children start out null.
        /// </summary>
        public AstAdfFormatCompressionDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }
        
/// <summary>
/// The five bindings all map to the single Format property. SubtypeOverride ties each element name
/// to one node type, so for example a JsonFormat element yields an AstAdfJsonFormatNode.
/// </summary>
[AstXNameBinding("AvroFormat", PropertyRole.Backing, SchemaType.Local|SchemaType.Xml, false,SubtypeOverride=typeof(AstAdfAvroFormatNode))]
[AstXNameBinding("JsonFormat", PropertyRole.Backing, SchemaType.Local|SchemaType.Xml, false,SubtypeOverride=typeof(AstAdfJsonFormatNode))]
[AstXNameBinding("OrcFormat", PropertyRole.Backing, SchemaType.Local|SchemaType.Xml, false,SubtypeOverride=typeof(AstAdfOrcFormatNode))]
[AstXNameBinding("TextFormat", PropertyRole.Backing, SchemaType.Local|SchemaType.Xml, false,SubtypeOverride=typeof(AstAdfTextFormatNode))]
[AstXNameBinding("ParquetFormat", PropertyRole.Backing, SchemaType.Local|SchemaType.Xml, false,SubtypeOverride=typeof(AstAdfParquetFormatNode))]

public AstAdfFormatBaseNode Format
        {
            get
            {       
                return _format;
            }
            set
            {
                // Writes are dropped without any error when the node is read-only, unless the
                // global override flag is set. When change infrastructure is disabled, only the
                // field is stored: no mapping tag and no notifications.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)                                                                          
                    {
                        _format = value;
                    }     
                    else if (!ReferenceEquals(_format, value))
                    {
                        var oldValue = _format;                
                    	
                        _format = value; 
                        
                        if (_format != null)
                        {
                            // Stamping the property name lets the child's XML mapping be linked
                            // back to Format. A null value skips this and still notifies.
                            _format.XmlMapping.PropertyName = "Format";     
                        }                                   
                        
                        // The old value is captured before the overwrite so listeners receive both
                        // the previous and the new node.
                        VulcanOnPropertyChanged("Format", oldValue, _format); 
                        
                        // The notification target is optional, and a null target only skips the
                        // singleton notification.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Format"));
                        }   
                    }      
                }                                         
            }                                                         
        }              
/// <summary>
/// Compression has one element name and no subtype override, so its binding is simpler than the
/// format bindings.
/// </summary>
[AstXNameBinding("Compression", PropertyRole.Backing, SchemaType.Local|SchemaType.Xml, false)]

public AstAdfFileCompressionNode Compression
        {
            get
            {       
                return _compression;
            }
            set
            {
                // Follows the same rules as the Format setter: it ignores writes when read-only,
                // stores only when infrastructure is disabled, and skips notification when the
                // same reference is assigned.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)                                                                          
                    {
                        _compression = value;
                    }     
                    else if (!ReferenceEquals(_compression, value))
                    {
                        var oldValue = _compression;                
                    	
                        _compression = value; 
                        
                        if (_compression != null)
                        {
                            // Tags the compression child's mapping so it is recognized as the
                            // Compression property.
                            _compression.XmlMapping.PropertyName = "Compression";     
                        }                                   
                        
                        VulcanOnPropertyChanged("Compression", oldValue, _compression); 
                        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Compression"));
                        }   
                    }      
                }                                         
            }                                                         
        }              
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if ((propertyName == "Format"))
            {
                return Format;
            }
            if ((propertyName == "Compression"))
            {
                return Compression;
            }
            return base.GetPropertyValue(propertyName);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Base state is copied first. The as-cast yields null for other node types, and in
            // that case only the base copy happens.
            base.CopyFrom(frameworkItem, unboundReferences);
            AstAdfFormatCompressionDatasetBaseNode typedFrameworkItem = (frameworkItem as AstAdfFormatCompressionDatasetBaseNode);
            if ((typedFrameworkItem != null))
            {
                // Takes over the source's child instances rather than copies and reparents them to
                // this node. ParentItem is changed even if the setter ignored the write because
                // the node is read-only.
                Format = typedFrameworkItem.Format;
                if ((typedFrameworkItem.Format != null))
                {
                    typedFrameworkItem.Format.ParentItem = this;
                } 
                Compression = typedFrameworkItem.Compression;
                if ((typedFrameworkItem.Compression != null))
                {
                    typedFrameworkItem.Compression.ParentItem = this;
                } 
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merges base state first. Each child then has three cases: a null source clears the
            // property, a missing or differently typed local child is replaced by a fresh
            // instance, and a matching type is merged in place.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            AstAdfFormatCompressionDatasetBaseNode typedFrameworkItem = (frameworkItem as AstAdfFormatCompressionDatasetBaseNode);
            if ((typedFrameworkItem != null))
            {
                if ((typedFrameworkItem.Format == null))
                {
                    Format = null;
                }
                else if (((Format == null) 
                            || (Format.GetType() != typedFrameworkItem.Format.GetType())))
                {
                    Format = ((AstAdfFormatBaseNode)(AstNode.InstantiateForMerge(typedFrameworkItem.Format.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking)));
                    Format.MergeFrom(typedFrameworkItem.Format, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // When the types match, the node is merged in place, so its identity and
                    // anything already bound to it are kept.
                    Format.MergeFrom(typedFrameworkItem.Format, unboundReferences, mergeBoundXObjects);
                } 
                // Compression uses the same null, replace or merge-in-place logic as Format.
                if ((typedFrameworkItem.Compression == null))
                {
                    Compression = null;
                }
                else if (((Compression == null) 
                            || (Compression.GetType() != typedFrameworkItem.Compression.GetType())))
                {
                    Compression = ((AstAdfFileCompressionNode)(AstNode.InstantiateForMerge(typedFrameworkItem.Compression.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking)));
                    Compression.MergeFrom(typedFrameworkItem.Compression, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Compression.MergeFrom(typedFrameworkItem.Compression, unboundReferences, mergeBoundXObjects);
                } 
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
			// Nothing is emitted until the XML mapping is complete. The base type handles its own
			// properties, and each singleton emitter runs only when the action names its property.
			if (XmlMapping.IsMappingComplete)
			{
            	base.EmitXmlForAction(action);
                if ((action.PropertyName == "Format"))
                {
                    Format_EmitSingletonXml( );
                }
                if ((action.PropertyName == "Compression"))
                {
                    Compression_EmitSingletonXml( );
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
			if (XmlMapping.IsMappingComplete)
			{
            	base.EmitXmlForProperty(propertyName, index);
            	if ((propertyName == "Format"))
            	{
                	Format_EmitSingletonXml( );
            	}
            	if ((propertyName == "Compression"))
            	{
                	Compression_EmitSingletonXml( );
            	}
            }
        }
                
        /// <summary>
        /// Syncs the format child into the parent XElement. If the node's mapped XObject is not an
        /// element, nothing happens. A null Format removes any existing format element. Otherwise
        /// the child is renamed to match its subtype and either replaces the existing format
        /// element or is appended with indentation.
        /// </summary>
        private void Format_EmitSingletonXml()
        {
			XElement parent = XmlMapping.GetXObject() as XElement;
			if (parent != null)
			{
				if (Format == null)
				{
					// Each of the five names is checked separately, and parent.Element returns
					// only the first match, so at most one element per name is removed in each
					// call.
					XElement element = parent.Element(XName.Get("AvroFormat", "http://schemas.ixvatro.com/biml.xsd"));
					if (element != null)
					{
						// Remove any text nodes preceding the element we are removing. Repeat until there are no more preceding nodes.
						var textNode = element.PreviousNode as XText;
						// Walks backwards over consecutive text siblings directly before the
						// element, which is the whitespace indentation, and stops at the first
						// node that is not text.
						while (textNode != null)
						{
							var previousTextNode = textNode.PreviousNode as XText;
							textNode.Remove();
							textNode = previousTextNode;
						}
						
						element.Remove();
						
						// Once no child elements remain and only whitespace is left, RemoveNodes
						// clears it so the parent has no child nodes.
						if (!parent.HasElements && string.IsNullOrWhiteSpace(parent.Value))
						{
							parent.RemoveNodes();
						}
					}
					element = parent.Element(XName.Get("JsonFormat", "http://schemas.ixvatro.com/biml.xsd"));
					if (element != null)
					{
						// Remove any text nodes preceding the element we are removing. Repeat until there are no more preceding nodes.
						var textNode = element.PreviousNode as XText;
						while (textNode != null)
						{
							var previousTextNode = textNode.PreviousNode as XText;
							textNode.Remove();
							textNode = previousTextNode;
						}
						
						element.Remove();
						
						if (!parent.HasElements && string.IsNullOrWhiteSpace(parent.Value))
						{
							parent.RemoveNodes();
						}
					}
					element = parent.Element(XName.Get("OrcFormat", "http://schemas.ixvatro.com/biml.xsd"));
					if (element != null)
					{
						// Remove any text nodes preceding the element we are removing. Repeat until there are no more preceding nodes.
						var textNode = element.PreviousNode as XText;
						while (textNode != null)
						{
							var previousTextNode = textNode.PreviousNode as XText;
							textNode.Remove();
							textNode = previousTextNode;
						}
						
						element.Remove();
						
						if (!parent.HasElements && string.IsNullOrWhiteSpace(parent.Value))
						{
							parent.RemoveNodes();
						}
					}
					element = parent.Element(XName.Get("TextFormat", "http://schemas.ixvatro.com/biml.xsd"));
					if (element != null)
					{
						// Remove any text nodes preceding the element we are removing. Repeat until there are no more preceding nodes.
						var textNode = element.PreviousNode as XText;
						while (textNode != null)
						{
							var previousTextNode = textNode.PreviousNode as XText;
							textNode.Remove();
							textNode = previousTextNode;
						}
						
						element.Remove();
						
						if (!parent.HasElements && string.IsNullOrWhiteSpace(parent.Value))
						{
							parent.RemoveNodes();
						}
					}
					element = parent.Element(XName.Get("ParquetFormat", "http://schemas.ixvatro.com/biml.xsd"));
					if (element != null)
					{
						// Remove any text nodes preceding the element we are removing. Repeat until there are no more preceding nodes.
						var textNode = element.PreviousNode as XText;
						while (textNode != null)
						{
							var previousTextNode = textNode.PreviousNode as XText;
							textNode.Remove();
							textNode = previousTextNode;
						}
						
						element.Remove();
						
						if (!parent.HasElements && string.IsNullOrWhiteSpace(parent.Value))
						{
							parent.RemoveNodes();
						}
					}
				}
				else
				{
                	XName Format_xName = null;
                	// The element name is picked from the runtime type of Format, checked in the
                	// order Avro, Json, Parquet, Text, Orc.
                	if(Format is AstAdfAvroFormatNode)
                	{
						Format_xName = XName.Get("AvroFormat", "http://schemas.ixvatro.com/biml.xsd");
					}
					else if(Format is AstAdfJsonFormatNode)
					{
						Format_xName = XName.Get("JsonFormat", "http://schemas.ixvatro.com/biml.xsd");
					}
					else if(Format is AstAdfParquetFormatNode)
					{
						Format_xName = XName.Get("ParquetFormat", "http://schemas.ixvatro.com/biml.xsd");
					}
					else if(Format is AstAdfTextFormatNode)
					{
						Format_xName = XName.Get("TextFormat", "http://schemas.ixvatro.com/biml.xsd");
					}
					else if(Format is AstAdfOrcFormatNode)
					{
						Format_xName = XName.Get("OrcFormat", "http://schemas.ixvatro.com/biml.xsd");
					}
					// Reparents the child before reading its mapping, so the child is attached to
					// this node when the XML is placed.
					Format.ParentItem = this;
					XObject Format_xObject = Format.XmlMapping.GetXObject();
					if (Format_xObject != null)
					{
						// Reuses the child's existing XObject under the chosen name instead of
						// building a new element. A new empty element is created only when the
						// child has no XObject yet.
						Format_xObject = XmlEmitter.ChangeXObjectName(Format_xObject, Format_xName);
					}
					else
					{
						Format_xObject = new XElement(Format_xName);
					}
					// Searches for any of the five format names, because the element already in
					// the document may be for a different subtype than the new value. Example:
					// switching from Json to Parquet finds the JsonFormat element, and it is
					// replaced at the same position.
					XElement existingFormat_xObject = parent.Element(XName.Get("AvroFormat", "http://schemas.ixvatro.com/biml.xsd"));
					if (existingFormat_xObject == null)
					{
						existingFormat_xObject = parent.Element(XName.Get("JsonFormat", "http://schemas.ixvatro.com/biml.xsd"));
					}
					if (existingFormat_xObject == null)
					{
						existingFormat_xObject = parent.Element(XName.Get("ParquetFormat", "http://schemas.ixvatro.com/biml.xsd"));
					}
					if (existingFormat_xObject == null)
					{
						existingFormat_xObject = parent.Element(XName.Get("TextFormat", "http://schemas.ixvatro.com/biml.xsd"));
					}
					if (existingFormat_xObject == null)
					{
						existingFormat_xObject = parent.Element(XName.Get("OrcFormat", "http://schemas.ixvatro.com/biml.xsd"));
					}
					if (existingFormat_xObject != null)
					{
						existingFormat_xObject.ReplaceWith(Format_xObject);
						// Returning here means the mapping updates at the end of the method run
						// only when the element is appended, not when it replaces an existing one.
						return;
					}
					else
					{
						var tabSpacing = XmlEmitter.UsesTabSpacing(parent);
						
						// If the parent already has nodes, a single tab is placed before the new
						// element. Otherwise left padding one level deeper is computed. The
						// padding after it, at level 0, re-indents the parent's closing tag. If
						// either padding is null, the element is added bare.
						XText paddingBefore = (parent.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, tabSpacing));
						XText paddingAfter = XmlEmitter.GetLeftPadding(parent, 0, true, tabSpacing);
						
						if (paddingBefore != null && paddingAfter != null)
						{
							parent.Add(paddingBefore, Format_xObject, paddingAfter);
						}
						else
						{
							parent.Add(Format_xObject);
						}
					}
					// Records which property and element name the child now occupies in the XML.
					Format.XmlMapping.PropertyName = "Format";
					Format.XmlMapping.XmlElementName = Format_xName.LocalName;
				}
			}
		}
        /// <summary>
        /// Same algorithm as the format emitter, but with one fixed element name. Removal,
        /// replace-in-place and padded append all look only for a Compression element.
        /// </summary>
        private void Compression_EmitSingletonXml()
        {
			XElement parent = XmlMapping.GetXObject() as XElement;
			if (parent != null)
			{
				if (Compression == null)
				{
					XElement element = parent.Element(XName.Get("Compression", "http://schemas.ixvatro.com/biml.xsd"));
					if (element != null)
					{
						// Remove any text nodes preceding the element we are removing. Repeat until there are no more preceding nodes.
						var textNode = element.PreviousNode as XText;
						while (textNode != null)
						{
							var previousTextNode = textNode.PreviousNode as XText;
							textNode.Remove();
							textNode = previousTextNode;
						}
						
						element.Remove();
						
						if (!parent.HasElements && string.IsNullOrWhiteSpace(parent.Value))
						{
							parent.RemoveNodes();
						}
					}
				}
				else
				{
                	XName Compression_xName = XName.Get("Compression", "http://schemas.ixvatro.com/biml.xsd");
					Compression.ParentItem = this;
					XObject Compression_xObject = Compression.XmlMapping.GetXObject();
					if (Compression_xObject != null)
					{
						Compression_xObject = XmlEmitter.ChangeXObjectName(Compression_xObject, Compression_xName);
					}
					else
					{
						Compression_xObject = new XElement(Compression_xName);
					}
					// Only one name can hold compression, so an existing element is replaced
					// directly and keeps its position.
					XElement existingCompression_xObject = parent.Element(XName.Get("Compression", "http://schemas.ixvatro.com/biml.xsd"));
					if (existingCompression_xObject != null)
					{
						existingCompression_xObject.ReplaceWith(Compression_xObject);
						return;
					}
					else
					{
						var tabSpacing = XmlEmitter.UsesTabSpacing(parent);
						
						// Uses the same indentation rule as the format append: a tab when siblings
						// exist, otherwise computed padding at one level deeper plus closing
						// padding at level 0.
						XText paddingBefore = (parent.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parent, 1, true, tabSpacing));
						XText paddingAfter = XmlEmitter.GetLeftPadding(parent, 0, true, tabSpacing);
						
						if (paddingBefore != null && paddingAfter != null)
						{
							parent.Add(paddingBefore, Compression_xObject, paddingAfter);
						}
						else
						{
							parent.Add(Compression_xObject);
						}
					}
					Compression.XmlMapping.PropertyName = "Compression";
					Compression.XmlMapping.XmlElementName = Compression_xName.LocalName;
				}
			}
		}

        /// <summary>
        /// Empty initialization hook called by the constructor.
        /// </summary>
        private void InitializeAstNode()
        {
        }
        /// <summary>
        /// Builds a new collection on each call: base nodes first, then the format child and the
        /// compression child, skipping nulls.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            if ((_format != null))
            {
                nodes.Add(_format);
            }
            if ((_compression != null))
            {
                nodes.Add(_compression);
            }
            return nodes;
        }
        /// <summary>
        /// Returns only this node's own scope boundary and does not combine it with base
        /// boundaries.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>{ScopeBoundary};
        }
        /// <summary>
        /// All duplication entry points except DuplicateInto throw here, so a concrete subtype that
        /// omits its override fails at runtime when duplicated.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
	    [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base type copies first and the target type is checked afterwards. A null target
            // or an unrelated type raises ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof (AstAdfFormatCompressionDatasetBaseNode).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            AstAdfFormatCompressionDatasetBaseNode typedTargetItem = (AstAdfFormatCompressionDatasetBaseNode)targetItem;
            // Each child has three outcomes: null stays null, a child with an entry in the mapping
            // is pointed at that duplicate and recursively filled, and an unmapped child is shared
            // by reference with the original.
            if ((Format == null))
            {
                typedTargetItem.Format = null;
            }
            else if (duplicateMapping.ContainsKey(Format))
            {
                typedTargetItem.Format = ((AstAdfFormatBaseNode)(duplicateMapping[Format]));
                Format.DuplicateInto(duplicateMapping[Format], duplicateMapping);
            }
            else
            {
                typedTargetItem.Format = Format;
            }
            if ((Compression == null))
            {
                typedTargetItem.Compression = null;
            }
            else if (duplicateMapping.ContainsKey(Compression))
            {
                typedTargetItem.Compression = ((AstAdfFileCompressionNode)(duplicateMapping[Compression]));
                Compression.DuplicateInto(duplicateMapping[Compression], duplicateMapping);
            }
            else
            {
                typedTargetItem.Compression = Compression;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Base properties are written first. includeLeadingComma is passed by ref so it tracks
            // whether any property has been written yet across base and derived types.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            if (Format == null)
            {
                // A null child is written as an explicit null only when includeNullValues is set.
                // Otherwise the key is omitted and the comma flag stays unchanged.
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "format" : "Format");
                    
                    includeLeadingComma = true;
                }
            }
            else
            {
                // Example: with camelCaseNames true and the flag already true, this writes
                // ,"format": { and then the child's properties, followed by } and a line break.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "format" : "Format");
                
                // The nested object gets its own comma flag starting false, so the child's first
                // key inside the braces has no leading comma.
                var Format_includeLeadingComma = false;
                
                Format.GetJson(builder, ref Format_includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                
                builder.AppendLine(" } ");
                
                // Set after writing so the next key, Compression, gets a leading comma.
                includeLeadingComma = true;
            }
            if (Compression == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "compression" : "Compression");
                    
                    includeLeadingComma = true;
                }
            }
            else
            {
                // Same pattern as Format: open brace, a fresh comma flag for the child's own keys,
                // close brace, then the shared flag is set.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "compression" : "Compression");
                
                var Compression_includeLeadingComma = false;
                
                Compression.GetJson(builder, ref Compression_includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                
                builder.AppendLine(" } ");
                
                includeLeadingComma = true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
        	int forwardSlash = input.IndexOf('/');
        	if (forwardSlash < 0)
        	{
			if(input == "AvroFormat")
			{
                return typeof(AstAdfFormatCompressionDatasetBaseNode).GetProperty("Format");
			}
			if(input == "JsonFormat")
			{
                return typeof(AstAdfFormatCompressionDatasetBaseNode).GetProperty("Format");
			}
			if(input == "OrcFormat")
			{
                return typeof(AstAdfFormatCompressionDatasetBaseNode).GetProperty("Format");
			}
			if(input == "TextFormat")
			{
                return typeof(AstAdfFormatCompressionDatasetBaseNode).GetProperty("Format");
			}
			if(input == "ParquetFormat")
			{
                return typeof(AstAdfFormatCompressionDatasetBaseNode).GetProperty("Format");
			}
			if(input == "Compression")
			{
                return typeof(AstAdfFormatCompressionDatasetBaseNode).GetProperty("Compression");
			}
        	}
        	else
        	{
        		// Example: JsonFormat/X splits into JsonFormat and X, and X is resolved by
        		// AstAdfJsonFormatNode's own path lookup.
        		string parentAstName = input.Substring(0, forwardSlash);
        		string childPath = input.Substring(forwardSlash + 1);
			if(parentAstName == "AvroFormat")
			{
                return AstAdfAvroFormatNode.GetReflectionInfoFromXmlParsePath(childPath);
			}
			if(parentAstName == "JsonFormat")
			{
                return AstAdfJsonFormatNode.GetReflectionInfoFromXmlParsePath(childPath);
			}
			if(parentAstName == "OrcFormat")
			{
                return AstAdfOrcFormatNode.GetReflectionInfoFromXmlParsePath(childPath);
			}
			if(parentAstName == "TextFormat")
			{
                return AstAdfTextFormatNode.GetReflectionInfoFromXmlParsePath(childPath);
			}
			if(parentAstName == "ParquetFormat")
			{
                return AstAdfParquetFormatNode.GetReflectionInfoFromXmlParsePath(childPath);
			}
			if(parentAstName == "Compression")
			{
                return AstAdfFileCompressionNode.GetReflectionInfoFromXmlParsePath(childPath);
			}
        	}
        	// Any name not matched above falls through to the base dataset type with the full,
        	// unsplit input.
        	return AstAdfDatasetBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>();
        }
        /// <summary>
        /// Objects of any other type compare unequal. Same-typed nodes go to the private overload.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var astNode = value as AstAdfFormatCompressionDatasetBaseNode;
            return (astNode != null) && StructureEquals(astNode);
        }

        /// <summary>
        /// Base structure must match first. For each child, the same reference, including both
        /// null, passes. Otherwise a null local child fails, and a non-null one compares
        /// structurally against the other node's child, which may be null.
        /// </summary>
        private bool StructureEquals(AstAdfFormatCompressionDatasetBaseNode value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if ((Format != value.Format))
            {
                if (((Format == null) 
                            || !Format.StructureEquals(value.Format)))
                {
                    return false;
                }
            }
            if ((Compression != value.Compression))
            {
                if (((Compression == null) 
                            || !Compression.StructureEquals(value.Compression)))
                {
                    return false;
                }
            }
            return true;
        }
        
		/// <summary>
		/// Fixed display name for the type, returned unchanged by the instance FriendlyTypeName
		/// override.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "AdfFormatCompressionDatasetBase";
			}
		}

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}

        /// <summary>
        /// Collects references from the base type and then from each non-null child in turn. A new
        /// list is built on each call.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if ((Format != null))
            {
                items.AddRange(Format.GetAllItemsReferencedByDefinedSuccessors());
            }
            if ((Compression != null))
            {
                items.AddRange(Compression.GetAllItemsReferencedByDefinedSuccessors());
            }
            return items;
        }

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Child names are matched against the context's default XML namespace, while the
			// emitters above build names from a fixed namespace string.
			if(child.Name == XName.Get("Compression", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Each branch builds the child with this node as its parent, copies the file and
				// change-tracking setting, records its mapping names, and parses it in a
				// subcontext. Only after that is it assigned through the setter.
				AstAdfFileCompressionNode firstContext = new AstAdfFileCompressionNode(this);
				firstContext.BimlFile = context.BimlFile;
				firstContext.XmlMapping.PropertyName = "Compression";
				firstContext.XmlMapping.FlowFile = context.BimlFile;
				firstContext.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				ParserContext subContext = context.CreateSubContext(child, firstContext);
				firstContext.ParseInto(subContext);
				// Returning stops the base type from also handling this element.
				Compression = firstContext;
				return;
			}
			if(child.Name == XName.Get("AvroFormat", context.LanguageSettings.DefaultXmlNamespace))
			{
				AstAdfAvroFormatNode firstContext = new AstAdfAvroFormatNode(this);
				firstContext.BimlFile = context.BimlFile;
				firstContext.XmlMapping.XmlElementName = "AvroFormat";
				firstContext.XmlMapping.PropertyName = "Format";
				firstContext.XmlMapping.FlowFile = context.BimlFile;
				firstContext.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				ParserContext subContext = context.CreateSubContext(child, firstContext);
				firstContext.ParseInto(subContext);
				// Every format branch assigns the same property, so if several format elements
				// appear, the last one parsed replaces the earlier ones.
				Format = firstContext;
				return;
			}
			if(child.Name == XName.Get("JsonFormat", context.LanguageSettings.DefaultXmlNamespace))
			{
				AstAdfJsonFormatNode firstContext = new AstAdfJsonFormatNode(this);
				firstContext.BimlFile = context.BimlFile;
				firstContext.XmlMapping.XmlElementName = "JsonFormat";
				firstContext.XmlMapping.PropertyName = "Format";
				firstContext.XmlMapping.FlowFile = context.BimlFile;
				firstContext.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				ParserContext subContext = context.CreateSubContext(child, firstContext);
				firstContext.ParseInto(subContext);
				Format = firstContext;
				return;
			}
			if(child.Name == XName.Get("OrcFormat", context.LanguageSettings.DefaultXmlNamespace))
			{
				AstAdfOrcFormatNode firstContext = new AstAdfOrcFormatNode(this);
				firstContext.BimlFile = context.BimlFile;
				firstContext.XmlMapping.XmlElementName = "OrcFormat";
				firstContext.XmlMapping.PropertyName = "Format";
				firstContext.XmlMapping.FlowFile = context.BimlFile;
				firstContext.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				ParserContext subContext = context.CreateSubContext(child, firstContext);
				firstContext.ParseInto(subContext);
				Format = firstContext;
				return;
			}
			if(child.Name == XName.Get("TextFormat", context.LanguageSettings.DefaultXmlNamespace))
			{
				AstAdfTextFormatNode firstContext = new AstAdfTextFormatNode(this);
				firstContext.BimlFile = context.BimlFile;
				firstContext.XmlMapping.XmlElementName = "TextFormat";
				firstContext.XmlMapping.PropertyName = "Format";
				firstContext.XmlMapping.FlowFile = context.BimlFile;
				firstContext.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				ParserContext subContext = context.CreateSubContext(child, firstContext);
				firstContext.ParseInto(subContext);
				Format = firstContext;
				return;
			}
			if(child.Name == XName.Get("ParquetFormat", context.LanguageSettings.DefaultXmlNamespace))
			{
				AstAdfParquetFormatNode firstContext = new AstAdfParquetFormatNode(this);
				firstContext.BimlFile = context.BimlFile;
				firstContext.XmlMapping.XmlElementName = "ParquetFormat";
				firstContext.XmlMapping.PropertyName = "Format";
				firstContext.XmlMapping.FlowFile = context.BimlFile;
				firstContext.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				ParserContext subContext = context.CreateSubContext(child, firstContext);
				firstContext.ParseInto(subContext);
				Format = firstContext;
				return;
			}
  			// Elements not recognized here are handed to the base dataset parser.
  			base.ParseChild(child, context);
		}

        /// <summary>
        /// No defaults are defined for Format or Compression, so lookup is passed to the base type
        /// by name.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            return AstAdfDatasetBaseNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // Casts whatever the base default lookup returns to the requested type.
            return (T) GetDefaultValue(propertyName);
        }
		
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string tagName = GetSchemaLocalName();
        	
            builder.Append(indentCount, "<{0}", tagName);
            
            GetBimlAttributeFragment(builder);
            
            if (includeDefaultNamespace)
            {
				builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
            }
            
            // HasAnyBimlChildNodes has to agree with GetBimlChildFragment, or the output would be
            // either an empty open and close pair or a self-closed tag that drops its children.
            if (!HasAnyBimlChildNodes())
            {
	            builder.AppendLine(" />");
	            
	            return;
            }
            
            builder.AppendLine(">");           
            
            GetBimlChildFragment(builder, indentCount + 1);
            
            builder.AppendLine(indentCount, "</{0}>", tagName);
        }
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
        	// Children come after the base type's children, Format before Compression. The return
        	// value reports whether anything was written at any level.
        	bool retVal = base.GetBimlChildFragment(builder, indentCount);
            
            if (Format != null)
            {
            	retVal = true;
                // Children are written without the default namespace, so only the outermost
                // fragment carries the xmlns attribute.
                Format.GetBimlFragment(builder, indentCount, false);
            }
            if (Compression != null)
            {
            	retVal = true;
                Compression.GetBimlFragment(builder, indentCount, false);
            }

            return retVal;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Checks this type's two children before asking the base type, short-circuiting as
            // soon as one is present.
            return Format != null || Compression != null || base.HasAnyBimlChildNodes();
        }    
    }
}
