/*
 * Models a linked service's connectVia element as a node with two string attributes, type and
 * referenceName, which map to the Biml attributes of the same names. Each property setter respects
 * the node's read-only state, marks the property as explicitly set when its value changes, and
 * raises change notifications unless the global infrastructure switch disables them. The
 * explicit-set flags feed JSON output, so a value cleared to null can still be written.
 * Duplication first has the symbol table map source items to new husks, then DuplicateInto copies
 * the two values. The serialization, default-value and comparison helpers each handle Type and
 * ReferenceName and pass any other property name or path to AstNode.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using System.Xml.XPath;
using Ixvatro.Flow.FlowFramework.Base;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Runtime;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Messaging;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Collections;
using Ixvatro.Flow.FlowFramework.Model.Mirror;
using Ixvatro.Utility.Commandlets;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Compression;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Data;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Generics;
using Ixvatro.Utility.IO;
using Ixvatro.Utility.Mathematics;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.ProgressivePackages.Serialization;
using Ixvatro.Utility.Reflection;
using Ixvatro.Utility.Xml;
using System.Diagnostics.CodeAnalysis;

namespace Ixvatro.Biml.AdfEmitter.Model
{
//////////////////////////////////////////////////////////////////////////////
///============================================================================
///BEGIN CLASS LinkedServiceConnectVia
///============================================================================
//////////////////////////////////////////////////////////////////////////////
public partial class LinkedServiceConnectVia : AstNode
{
	///========================================================================
	///BEGIN LinkedServiceConnectVia Constructors
	///========================================================================
	#region Constructors
	
	public LinkedServiceConnectVia(IFrameworkItem parentItem) : base(parentItem) 	{
		InitializeAstNode() ;
		
		
		
		
		
		
		
	}
	#endregion
	///========================================================================
	///END LinkedServiceConnectVia Constructors
	///========================================================================
	
	
	///========================================================================
	///BEGIN LinkedServiceConnectVia Properties
	///========================================================================
	#region Properties
	
	///////////////////////////////////////
	/// BEGIN XProperty Type
	#region Type
	protected string Type_BackingField;
	/// <summary>
	/// Becomes true the first time Type changes through the setter and is never reset by this
	/// class; GetJson reads it directly to decide whether to write the property.
	/// </summary>
	private bool _isTypeExplicitlySet;
	private int _countSetType;
	/// <summary>
	/// The binding attribute ties this property to the "type" XML attribute, matching the name that
	/// GetReflectionInfoFromXmlParsePath resolves and GetBimlAttributeFragment writes.
	/// </summary>
	[AstXNameBinding("type", PropertyRole.Attribute)]
	public string Type
	{
		get
		{
			return Type_BackingField;
		}
		set
		{
			// When the node is read-only and the global override is off, the assignment is dropped
			// silently, with no exception and no counter change.
			if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetType++ ;
				// With change events disabled, the value is stored without raising anything, but
				// the explicit flag is still set when the value differs. Setting Type from null to
				// "A" marks it explicit; setting "A" again leaves everything as it is.
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(Type_BackingField != value)
					{
						IsTypeExplicitlySet = true ;
					}
					Type_BackingField = value;
				}
				else
				{
					// Nothing happens when the new value equals the current one, so repeated
					// assignments raise no events and leave the explicit flag unchanged. String
					// inequality here compares values, and null equals null.
					if (Type_BackingField != value)
					{
						// The old value is captured before overwriting so VulcanOnPropertyChanged
						// can report both the old and the new value.
						string oldPropertyValue = Type_BackingField;
						Type_BackingField = value;
						IsTypeExplicitlySet = true ;
	
						
						// The general change hook fires first; the optional notification target
						// gets a plain PropertyChangedEventArgs only when one is attached.
						VulcanOnPropertyChanged("Type", oldPropertyValue, Type_BackingField);
	
						if (null != PropertyChangeNotificationTarget)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
						}
					}
				}
			}
		}
	}
	#endregion
	/// END XProperty Type
	///////////////////////////////////////
	
	///////////////////////////////////////
	/// BEGIN ExplicitlySetFlag IsTypeExplicitlySet
	#region IsTypeExplicitlySet
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[AstUndoIneligibleProperty]
	public bool IsTypeExplicitlySet
	{
		get
		{
			return _isTypeExplicitlySet;
		}
		// Protected so that only this class and subclasses can mark the property as explicit.
		// Changing the flag raises its own change event through VulcanOnPropertyChanged, even when
		// the Type setter is running in the events-disabled branch.
		protected set
		{
			if (_isTypeExplicitlySet != value)
			{
				bool oldPropertyValue = _isTypeExplicitlySet;
				_isTypeExplicitlySet = value;
				
				
				VulcanOnPropertyChanged("IsTypeExplicitlySet", oldPropertyValue, _isTypeExplicitlySet);
	
			}
		}
	}
	#endregion
	/// END ExplicitlySetFlag IsTypeExplicitlySet
	///////////////////////////////////////
	///////////////////////////////////////
	/// BEGIN XProperty ReferenceName
	#region ReferenceName
	protected string ReferenceName_BackingField;
	/// <summary>
	/// Plays the same role for ReferenceName as _isTypeExplicitlySet plays for Type, and is read by
	/// GetJson.
	/// </summary>
	private bool _isReferenceNameExplicitlySet;
	private int _countSetReferenceName;
	[AstXNameBinding("referenceName", PropertyRole.Attribute)]
	public string ReferenceName
	{
		get
		{
			return ReferenceName_BackingField;
		}
		set
		{
			// Follows the same read-only, events-disabled and change-detection rules as the Type
			// setter. An assignment on a read-only node without the override is ignored.
			if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetReferenceName++ ;
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(ReferenceName_BackingField != value)
					{
						// Only a real change marks the value explicit, so assigning null to a
						// ReferenceName that is already null leaves the flag false.
						IsReferenceNameExplicitlySet = true ;
					}
					ReferenceName_BackingField = value;
				}
				else
				{
					if (ReferenceName_BackingField != value)
					{
						string oldPropertyValue = ReferenceName_BackingField;
						ReferenceName_BackingField = value;
						// Set after the backing field is updated, so handlers of the flag's change
						// event already see the new ReferenceName.
						IsReferenceNameExplicitlySet = true ;
	
						
						VulcanOnPropertyChanged("ReferenceName", oldPropertyValue, ReferenceName_BackingField);
	
						if (null != PropertyChangeNotificationTarget)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ReferenceName"));
						}
					}
				}
			}
		}
	}
	#endregion
	/// END XProperty ReferenceName
	///////////////////////////////////////
	
	///////////////////////////////////////
	/// BEGIN ExplicitlySetFlag IsReferenceNameExplicitlySet
	#region IsReferenceNameExplicitlySet
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[AstUndoIneligibleProperty]
	public bool IsReferenceNameExplicitlySet
	{
		get
		{
			return _isReferenceNameExplicitlySet;
		}
		protected set
		{
			if (_isReferenceNameExplicitlySet != value)
			{
				bool oldPropertyValue = _isReferenceNameExplicitlySet;
				_isReferenceNameExplicitlySet = value;
				
				
				VulcanOnPropertyChanged("IsReferenceNameExplicitlySet", oldPropertyValue, _isReferenceNameExplicitlySet);
	
			}
		}
	}
	#endregion
	/// END ExplicitlySetFlag IsReferenceNameExplicitlySet
	///////////////////////////////////////
	#endregion
	///========================================================================
	///END LinkedServiceConnectVia Properties
	///========================================================================
	
	///========================================================================
	///BEGIN LinkedServiceConnectVia Methods
	///========================================================================
	#region Methods
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override object GetPropertyValue(string propertyName)
	{
		// Name matching is exact and case-sensitive; "type" in lower case falls through to the
		// base lookup rather than returning Type.
		if (propertyName == "Type")
		{
			return Type;
		}
		else if (propertyName == "ReferenceName")
		{
			return ReferenceName;
		}
	
		return base.GetPropertyValue(propertyName);
	}
	
	///====================================================
	///BEGIN Copy and Merge Methods
	///====================================================
	#region Copy and Merge Methods
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
	{
		// Always throws, so copying this node has to go through the Duplicate methods.
		throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
	{
		// Always throws for the same reason, whatever the mergeBoundXObjects argument.
		throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
	}
	
	#endregion
	///====================================================
	///END Copy and Merge Methods
	///====================================================
	
	private void InitializeAstNode()
	{
	}
	
	public override string GetSchemaLocalName()
	{
		// The element is named "connectVia" only when this node sits under a property called
		// ConnectVia. Under any other property name, the name comes from the base implementation.
		if ((XmlMapping.PropertyName == "ConnectVia"))
		{
			return "connectVia";
		}
		return base.GetSchemaLocalName();
	}
	
	public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
	{
		// Returns a new one-element list holding this node's own ScopeBoundary on each call.
		return new List<IScopeBoundary>() { ScopeBoundary };
	}
	
	
	
	///========================================================================
	///BEGIN Duplication Methods
	///========================================================================
	#region Duplication Methods
	#region Standard Duplicate
	/// <summary>
	/// Deep copy the item such that for properties on the created item point to
	/// copies of their current frameworkItem rather than the current instances.
	/// </summary>
	/// <returns>A new item, with values duplicated for all properties.</returns>
	public override IFrameworkItem Duplicate()
	{
	    // Keeps the copy under the same parent as the source, then follows the same path as
	    // Duplicate(parentItem).
	    return Duplicate(this.ParentItem);
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
	{
	    return Duplicate(this.ParentItem, duplicateMapping);
	}
	
	/// <summary>
	/// Deep copy the item such that for properties on the created item point to
	/// copies of their current frameworkItem rather than the current instances.
	/// </summary>
	/// <param name="parentItem">the value to assign to the ParentItem property on the newly created item.</param>
	/// <returns>A new item, with values duplicated for all properties.</returns>
	public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
	{
		// A fresh mapping means no earlier duplicates are reused, so this call starts a separate
		// duplication pass.
		return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
	{
	    // Setup mappings between each item.  If we're going up the tree, the parent will not 
	    // be mapped yet (it comes after), but it gets mapped by the definition code below
		SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
	
	    // After the mapping call, duplicateMapping[this] must exist; if the symbol table did not
	    // add an entry for this node, the indexer throws KeyNotFoundException.
	    DuplicateInto (duplicateMapping[this], duplicateMapping);
	    
	    return duplicateMapping[this];
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
	{
		// Base state is copied before the type check, so a target of the wrong type may already be
		// partly written when the ArgumentException is thrown.
		base.DuplicateInto(targetItem, duplicateMapping);
	
		if (null == targetItem || !typeof(LinkedServiceConnectVia).IsAssignableFrom(targetItem.GetType()))
		{
		    throw new ArgumentException("Provided target node is not of the correct type.");
		}
	
		LinkedServiceConnectVia targetTypedNode = (LinkedServiceConnectVia)targetItem;
	
		// The values are copied through the public setters, so the target's read-only state
		// applies. The target's explicit flags become true only when a copied value differs from
		// what the target already holds; copying a null Type onto a fresh target leaves
		// IsTypeExplicitlySet false.
		targetTypedNode.Type = this.Type;
		targetTypedNode.ReferenceName = this.ReferenceName;
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
	{
		// Creates an empty node that carries only the XmlMapping names, so the husk later produces
		// the same element name from GetSchemaLocalName. Type and ReferenceName are left for
		// DuplicateInto to fill.
		LinkedServiceConnectVia duplicateNode = new LinkedServiceConnectVia(parentItem){ XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
	    
	    return duplicateNode;
	}
	#endregion
	#endregion
	///========================================================================
	///END Duplication Methods
	///========================================================================
	
	///========================================================================
	///BEGIN Serialization methods
	///========================================================================
	#region Serialization methods
	#region Json
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
	{
	    // The base writes its own members first and may change includeLeadingComma, which then
	    // decides whether the first property here starts with a comma.
	    base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
	    //Type
	
	    if((this.Type != null | includeNullValues || _isTypeExplicitlySet))
	    {
	        // Writes a property whose Type is non-null, whose Type is explicitly set, or when
	        // nulls are requested. For example, with Type "A", camelCaseNames true and
	        // includeLeadingComma false, the output is "type": "A" with no comma, and the flag
	        // then becomes true.
	        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "type" : "Type"), (this.Type == null) ? "null" : "\"" + this.Type.ToString().JsonEscape() + "\"");
	        includeLeadingComma = true;
	    }
	    //ReferenceName
	
	    if((this.ReferenceName != null | includeNullValues || _isReferenceNameExplicitlySet))
	    {
	        // A ReferenceName that was explicitly cleared from "x" to null is still written as
	        // "referenceName": null even when includeNullValues is false. A ReferenceName that was
	        // never set is skipped.
	        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "referenceName" : "ReferenceName"), (this.ReferenceName == null) ? "null" : "\"" + this.ReferenceName.ToString().JsonEscape() + "\"");
	        includeLeadingComma = true;
	    }
	}
	#endregion
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
	{
		// Only a bare name with no slash is checked locally. Multi-step paths such as "a/type"
		// always go to AstNode. A null input throws at IndexOf.
		if (input.IndexOf("/", StringComparison.Ordinal) < 0)
		{
			switch (input)
			{
				case "type" :
	                // Returns the PropertyInfo for the CLR property, so the XML name "type"
	                // resolves to Type.
	                return typeof(LinkedServiceConnectVia).GetProperty("Type");
				case "referenceName" :
	                return typeof(LinkedServiceConnectVia).GetProperty("ReferenceName");
			}
		}
	
		// Unknown bare names and every path that contains a slash are resolved by the base class.
		return AstNode.GetReflectionInfoFromXmlParsePath(input);
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
	public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
	{
		// Returns a new empty list on each call, so no parent property is listed for this type.
		return new List<PropertyInfo>() { };
	}
	#endregion
	///========================================================================
	///END Serialization methods
	///========================================================================
	
	///========================================================================
	///BEGIN Compare Methods
	///========================================================================
	#region Compare Methods
	public override bool StructureEquals(object value)
	{
		LinkedServiceConnectVia typedValue = value as LinkedServiceConnectVia;
		
		// Any object that is not a LinkedServiceConnectVia, including null, compares as unequal
		// without calling the typed overload.
		return typedValue != null && StructureEquals(typedValue);
	}
	
	private bool StructureEquals(LinkedServiceConnectVia value)
	{
		// Base structure is compared first; Type and ReferenceName are then compared by string
		// value, so two nulls count as equal.
		if (!base.StructureEquals(value)) return false;
		
		if (this.Type != value.Type)
		{
			return false;
		}
		if (this.ReferenceName != value.ReferenceName)
		{
			return false;
		}
		return true;
		
	}
	#endregion
	///========================================================================
	///END Compare Methods
	///========================================================================
	#endregion
	///========================================================================
	///END LinkedServiceConnectVia Methods
	///========================================================================
	
	///========================================================================
	///BEGIN Default Values
	///========================================================================
	#region Default Values
	public static string FriendlyTypeNameStatic => "LinkedServiceConnectVia";
	
	
	/// <summary>
	/// Hidden from property grids; it returns the same constant as FriendlyTypeNameStatic.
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
	/// Both defaults are null, which matches an unset backing field on a newly constructed node.
	/// </summary>
	public static string TypeDefaultValue => null;
	
	public static string ReferenceNameDefaultValue => null;
	
		
	/// <summary>
	/// Exact, case-sensitive name match; any other name is answered by AstNode.GetDefaultValue.
	/// </summary>
	public static new object GetDefaultValue (string propertyName)
	{
		if (propertyName == "Type")
		{
		    return TypeDefaultValue;
		}
		else if (propertyName == "ReferenceName")
		{
		    return ReferenceNameDefaultValue;
		}
	    return AstNode.GetDefaultValue(propertyName);
	}
	
	public new static T GetDefaultValue<T> (string propertyName)
	{
		// Both local defaults are null, so T must accept null; asking for
		// GetDefaultValue<int>("Type") would throw when unboxing.
		return (T)GetDefaultValue(propertyName);
	}
	#endregion
	///========================================================================
	///END Default Values
	///========================================================================
	
	///========================================================================
	///BEGIN Biml Serialization Methods
	///========================================================================
	#region Biml Serialization Methods
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
	{
	    // The element name is taken once and reused for the closing tag, so the opening and
	    // closing tags match.
	    string thisSchemaLocalName = GetSchemaLocalName();
	    
	    builder.Append(indentCount, "<{0}", thisSchemaLocalName);	
	    
	    // Attributes go on the opening tag before the optional namespace declaration and before
	    // the decision on whether the element closes itself.
	    GetBimlAttributeFragment(builder);
	    
	    if(includeDefaultNamespace)
	    {
	        builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
	    }
	
	    bool hasBimlChildren = HasAnyBimlChildNodes();
	
	    // With no child nodes, the element closes itself. For example, Type "A" under a ConnectVia
	    // property gives <connectVia type="A" />.
	    if (!hasBimlChildren)
	    {
	        builder.AppendLine(" />");
	        return;
	    }
	
	    builder.AppendLine(">");
	
	    // Children are written one indentation level deeper, and the closing tag uses the original
	    // level.
	    GetBimlChildFragment(builder, indentCount + 1);
	    
	    builder.AppendLine(indentCount, "</{0}>", thisSchemaLocalName);
	}
	
	protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
	{
	    // Base attributes come first, then type and referenceName in that order. A null value
	    // leaves its attribute out entirely, unlike JSON, where explicitly cleared values are
	    // still written.
	    base.GetBimlAttributeFragment(builder);
	    //Type
	
		if (this.Type != null)
		{
			// The value is escaped for use inside a double-quoted XML attribute.
			builder.Append(" type=\"{0}\"", this.Type == null ? string.Empty : this.Type.ToString().EscapeXmlAttribute());
		}
	    //ReferenceName
	
		if (this.ReferenceName != null)
		{
			// Follows the same rule as type: it is written only when non-null and its value is
			// escaped for the attribute.
			builder.Append(" referenceName=\"{0}\"", this.ReferenceName == null ? string.Empty : this.ReferenceName.ToString().EscapeXmlAttribute());
		}
	}
	#endregion
	///========================================================================
	///END Biml Serialization Methods
	///========================================================================
}
//////////////////////////////////////////////////////////////////////////////
///============================================================================
///END CLASS LinkedServiceConnectVia
///============================================================================
//////////////////////////////////////////////////////////////////////////////
}
