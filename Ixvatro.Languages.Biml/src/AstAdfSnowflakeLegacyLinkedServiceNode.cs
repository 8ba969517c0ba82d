/*
 * Models a legacy Snowflake linked-service node in the Data Factory part of the Biml tree. It adds
 * plain ConnectionString and Password text, each with an optional Key Vault secret child
 * (ConnectionStringKVS, PasswordKVS). ParseAttribute and ParseChild fill these properties from
 * XML. Their setters raise change notifications, which EmitXmlForAction and EmitXmlForProperty use
 * to write edits back into the mapped XML element. Copy, merge, duplicate, JSON, Biml-text and
 * structural-equality members each handle the four properties in the same fixed order after
 * calling the base class first.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Collections.Generic;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Service;
using Ixvatro.Flow.FlowFramework.Core;
using Ixvatro.Flow.FlowFramework.Transform;
using Ixvatro.Flow.FlowFramework.Extensions;
using Ixvatro.Flow.FlowFramework.Resolve;
using Ixvatro.Flow.FlowFramework.Build;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Clr;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.References;
using Ixvatro.Flow.FlowFramework.Build.Errors;
using Ixvatro.Flow.FlowFramework.Build.Results;
using Ixvatro.Flow.FlowFramework.Build.References;
using Ixvatro.Flow.FlowFramework.Build.Tasks;
using Ixvatro.Flow.FlowFramework.Exceptions;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.VisualStudioToolWindow;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Flow.FlowFramework.Algorithms;
namespace Ixvatro.Languages.Biml.DataFactory
{
/// <summary>
/// Strings become XML attributes and secret nodes become child elements, both in the base-class
/// element mapped by XmlMapping. The two secret children are the only nodes this level adds to
/// DefinedAstNodes.
/// </summary>
public class AstAdfSnowflakeLegacyLinkedServiceNode : AstAdfSnowflakeLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
{
/// <summary>
/// Runs the base constructor with the parent item first, then InitializeAstNode, which adds no
/// setup at this level.
/// </summary>
public AstAdfSnowflakeLegacyLinkedServiceNode(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
{
InitializeAstNode();
}
/// <summary>
/// Backing store for ConnectionString, which is read and written as the ConnectionString XML
/// attribute.
/// </summary>
private string _connectionString;

				/// <summary>
				/// Becomes true the first time a set changes the value, and never goes back to
				/// false. ConnectionString_EmitSingletonXml writes the attribute only when this is
				/// true. The counter beside it rises on every allowed set, even when the value does
				/// not change, so assigning "a" twice gives a count of 2 with the flag true.
				/// </summary>
				private bool _isConnectionStringExplicitlySet;
				private int _countSetConnectionString;
				[AstXNameBinding("ConnectionString", PropertyRole.Element, SchemaType.XsdSimpleType)]
				public string ConnectionString
				{
					get
					{
						return _connectionString;
					}
					set
					{
						// Writes are ignored on a read-only node unless the global override is on.
						// In that case neither the counter nor the flag moves.
						if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
						{
							++_countSetConnectionString;
							// With change infrastructure disabled, the value is stored and the
							// explicit-set flag is kept up to date, but no change event fires. XML
							// emission that depends on those events therefore does not happen.
							if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
							{
								if(_connectionString != value) _isConnectionStringExplicitlySet = true;

								_connectionString = value;
							}
							else if(_connectionString != value)
							{
								 // The old value is captured before it is replaced so that
								 // VulcanOnPropertyChanged receives both the old and the new
								 // value.
								 var orig = _connectionString;

								 _connectionString = value;
								 _isConnectionStringExplicitlySet = true;

								 VulcanOnPropertyChanged("ConnectionString", orig, _connectionString);
								 // The notification target is optional; when none is attached,
								 // only VulcanOnPropertyChanged is raised.
								 if(PropertyChangeNotificationTarget != null)
							     PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ConnectionString"));

							}
						}
					}
				}
			/// <summary>
			/// Backing store for the optional Key Vault secret child that ConnectionString pairs
			/// with. It is emitted as a child element rather than an attribute, and unlike the
			/// string properties it has no explicit-set flag or counter.
			/// </summary>
			private AstAdfKeyVaultSecretNode _connectionStringKVS;

				[AstXNameBinding("ConnectionStringKVS", PropertyRole.Element, SchemaType.AstXObjectDependency)]
				public AstAdfKeyVaultSecretNode ConnectionStringKVS
				{
					get
					{
						return _connectionStringKVS;
					}
					set
					{
						if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
						{
							// With change infrastructure disabled, the node is stored as-is: the
							// old node is not undefined, the new one is not defined, and its
							// XmlMapping property name is not set.
							if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
							{
								_connectionStringKVS = value;
							}
							else if(_connectionStringKVS != value)
							{
								// The outgoing node is undefined before the incoming node is
								// defined, so the symbol table never holds both as this property's
								// child at once.
								if(_connectionStringKVS != null)
								_connectionStringKVS.Undefine();

								var orig = _connectionStringKVS;

								_connectionStringKVS = value;
								if(_connectionStringKVS != null)
								_connectionStringKVS.DefineSymbol();

								// Tags the new child's mapping with this property's name, which
								// the XML emitters and merge code use to find its element.
								if(_connectionStringKVS != null)
								_connectionStringKVS.XmlMapping.PropertyName = "ConnectionStringKVS";

								VulcanOnPropertyChanged("ConnectionStringKVS", orig, _connectionStringKVS);
								 if(PropertyChangeNotificationTarget != null)
							     PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ConnectionStringKVS"));
							}
						}
					}
				}
			/// <summary>
			/// Backing store for Password. It follows the same rules as ConnectionString: an
			/// attribute named Password, an explicit-set flag that gates emission, and a set
			/// counter.
			/// </summary>
			private string _password;

				private bool _isPasswordExplicitlySet;
				private int _countSetPassword;
				[AstXNameBinding("Password", PropertyRole.Element, SchemaType.XsdSimpleType)]
				public string Password
				{
					get
					{
						return _password;
					}
					set
					{
						if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
						{
							// The counter rises on every allowed set, before the check for whether
							// the value changed.
							++_countSetPassword;
							if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
							{
								if(_password != value) _isPasswordExplicitlySet = true;

								_password = value;
							}
							else if(_password != value)
							{
								 var orig = _password;

								 _password = value;
								 _isPasswordExplicitlySet = true;

								 VulcanOnPropertyChanged("Password", orig, _password);
								 if(PropertyChangeNotificationTarget != null)
							     PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Password"));

							}
						}
					}
				}
			/// <summary>
			/// Backing store for the optional Key Vault secret child paired with Password. It uses
			/// the same define, undefine and notify steps as ConnectionStringKVS.
			/// </summary>
			private AstAdfKeyVaultSecretNode _passwordKVS;

				[AstXNameBinding("PasswordKVS", PropertyRole.Element, SchemaType.AstXObjectDependency)]
				public AstAdfKeyVaultSecretNode PasswordKVS
				{
					get
					{
						return _passwordKVS;
					}
					set
					{
						if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
						{
							if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
							{
								_passwordKVS = value;
							}
							else if(_passwordKVS != value)
							{
								if(_passwordKVS != null)
								_passwordKVS.Undefine();

								var orig = _passwordKVS;

								_passwordKVS = value;
								if(_passwordKVS != null)
								_passwordKVS.DefineSymbol();

								if(_passwordKVS != null)
								_passwordKVS.XmlMapping.PropertyName = "PasswordKVS";

								VulcanOnPropertyChanged("PasswordKVS", orig, _passwordKVS);
								 if(PropertyChangeNotificationTarget != null)
							     PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PasswordKVS"));
							}
						}
					}
				}
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Resolves the four names declared here by exact, case-sensitive comparison. Any other
			// name, including different casing, falls through to the base class.
			if(propertyName == "ConnectionString") return ConnectionString;
			else if(propertyName == "ConnectionStringKVS") return ConnectionStringKVS;
			else if(propertyName == "Password") return Password;
			else if(propertyName == "PasswordKVS") return PasswordKVS;


			return base.GetPropertyValue(propertyName);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Base properties are copied first. The secret nodes are not cloned: the same child
			// instances are assigned to this node, and then their ParentItem is moved here, so the
			// source no longer owns them as their parent. When the source is not this exact type,
			// only the base copy runs.
			base.CopyFrom(frameworkItem, unboundReferences);
			var src = frameworkItem as AstAdfSnowflakeLegacyLinkedServiceNode;

			if(src != null)
			{
			ConnectionString = src.ConnectionString;
			ConnectionStringKVS = src.ConnectionStringKVS;
			if(src.ConnectionStringKVS != null) src.ConnectionStringKVS.ParentItem = this;
			Password = src.Password;
			PasswordKVS = src.PasswordKVS;
			if(src.PasswordKVS != null) src.PasswordKVS.ParentItem = this;
			}


		}

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			var src = frameworkItem as AstAdfSnowflakeLegacyLinkedServiceNode;

			if(src != null)
			{
				// Before each string is taken from the source, any existing attribute for it in
				// this node's XML has its framework-item annotation replaced with this node. That
				// keeps the attribute linked to the merge target.
				var element = XmlMapping.GetXObject() as XElement;
				var nsName = XName.Get("ConnectionString");

				if(element != null)
				{
					var attribute = element.Attribute(nsName);
					if(attribute != null)
					{
						attribute.RemoveAnnotations(typeof(IFrameworkItem));
						attribute.AddAnnotation(this);
					}
				}
			ConnectionString = src.ConnectionString;
			 
			// There are three cases. A null source clears the child. A missing or differently
			// typed child is replaced by a fresh instance that is then merged. A child of the same
			// type is merged in place, so its identity and any references to it survive.
			if(src.ConnectionStringKVS == null) ConnectionStringKVS = null;
			else if(ConnectionStringKVS == null || ConnectionStringKVS.GetType() != src.ConnectionStringKVS.GetType())
			{
				// The new child is created with this node as parent and this node's Biml file and
				// change-tracking setting.
				ConnectionStringKVS = (AstAdfKeyVaultSecretNode) InstantiateForMerge(src.ConnectionStringKVS.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
				ConnectionStringKVS.MergeFrom(src.ConnectionStringKVS, unboundReferences, mergeBoundXObjects);
				// After merging, when the fresh child ends up with the source child's name, every
				// reference it holds is redirected to the source child. The loop walks a list
				// copied before any redirect runs.
				if(ConnectionStringKVS.Name == src.ConnectionStringKVS.Name)
				{
					foreach(var reference in new List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(ConnectionStringKVS.References))
					{
						reference.RedirectReference(src.ConnectionStringKVS);
					}
				}
			}
			else
			{
			// The existing instance is kept and merged in place, so no new node is defined and no
			// references are redirected.
			ConnectionStringKVS.MergeFrom(src.ConnectionStringKVS, unboundReferences, mergeBoundXObjects);
			}

				// The Password attribute is handled with the same annotation, assign and
				// child-merge steps as ConnectionString, reusing the element found above.
				nsName = XName.Get("Password");

				if(element != null)
				{
					var attribute = element.Attribute(nsName);
					if(attribute != null)
					{
						attribute.RemoveAnnotations(typeof(IFrameworkItem));
						attribute.AddAnnotation(this);
					}
				}
			Password = src.Password;
			 
			if(src.PasswordKVS == null) PasswordKVS = null;
			else if(PasswordKVS == null || PasswordKVS.GetType() != src.PasswordKVS.GetType())
			{
				PasswordKVS = (AstAdfKeyVaultSecretNode) InstantiateForMerge(src.PasswordKVS.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
				PasswordKVS.MergeFrom(src.PasswordKVS, unboundReferences, mergeBoundXObjects);
				if(PasswordKVS.Name == src.PasswordKVS.Name)
				{
					foreach(var reference in new List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(PasswordKVS.References))
					{
						reference.RedirectReference(src.PasswordKVS);
					}
				}
			}
			else
			{
			PasswordKVS.MergeFrom(src.PasswordKVS, unboundReferences, mergeBoundXObjects);
			}
			}


		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
			// Nothing is emitted until the node's XML mapping is complete, for example while
			// parsing is still building it. The base class always handles its own properties
			// first.
			if(XmlMapping.IsMappingComplete)
			{
              	base.EmitXmlForAction(action);
				                 // Only the property named by the action is rewritten. The four
				                 // checks are independent, and names declared elsewhere match none
				                 // of them.
				                 if(action.PropertyName == "ConnectionString") { ConnectionString_EmitSingletonXml(); }
                if(action.PropertyName == "ConnectionStringKVS") { ConnectionStringKVS_EmitSingletonXml(); }
                if(action.PropertyName == "Password") { Password_EmitSingletonXml(); }
                if(action.PropertyName == "PasswordKVS") { PasswordKVS_EmitSingletonXml(); }
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if(XmlMapping.IsMappingComplete)
			{
				base.EmitXmlForProperty(propertyName, index);
				                 // Same dispatch as EmitXmlForAction, keyed by a property name.
				                 // The index argument is passed only to the base class.
				                 if(propertyName == "ConnectionString") { ConnectionString_EmitSingletonXml(); }
                if(propertyName == "ConnectionStringKVS") { ConnectionStringKVS_EmitSingletonXml(); }
                if(propertyName == "Password") { Password_EmitSingletonXml(); }
                if(propertyName == "PasswordKVS") { PasswordKVS_EmitSingletonXml(); }
                            }
		}

		/// <summary>
		/// Syncs the ConnectionString attribute with the property. A null value removes the
		/// attribute. A non-null value is written only when it was explicitly set, so a value never
		/// changed through the setter leaves the attribute as it is.
		/// </summary>
		private void ConnectionString_EmitSingletonXml()
		{
			var element = XmlMapping.GetXObject() as XElement;
			if (element != null)
			{
				if (ConnectionString == null)
				{
					var attribute = element.Attribute(XName.Get("ConnectionString"));
					if (attribute != null)
					{
						attribute.Remove();
					}
				}
				else
				{
					var nsName = XName.Get("ConnectionString");
					if(_isConnectionStringExplicitlySet)
					{
						element.SetAttributeValue(nsName, ConnectionString == null ? string.Empty : ConnectionString.ToString());
					}
				}
			}
		}
		/// <summary>
		/// Syncs the ConnectionStringKVS child element with the property, matching by local name in
		/// the Biml schema namespace.
		/// </summary>
		private void ConnectionStringKVS_EmitSingletonXml()
		{
			var element = XmlMapping.GetXObject() as XElement;
			if (element != null)
			{
				if(ConnectionStringKVS == null)
				{
					var existingNode = element.Element(XName.Get("ConnectionStringKVS", "http://schemas.ixvatro.com/biml.xsd"));
					if(existingNode != null)
					{
						// Removes every consecutive text node directly before the element, usually
						// indentation whitespace, so that deleting the child leaves no blank line
						// behind.
						var previousNode = existingNode.PreviousNode as XText;
						while(previousNode != null)
						{
							var curNode = previousNode;
							previousNode = previousNode.PreviousNode as XText;
							curNode.Remove();
						}
						existingNode.Remove();
						
						// If only whitespace text is left in the parent, all its nodes are
						// cleared, so the parent element has no content left.
						if(!element.HasElements && string.IsNullOrWhiteSpace(element.Value))
						    element.RemoveNodes();
					}
				}
				else
				{
					var nsName = XName.Get("ConnectionStringKVS", "http://schemas.ixvatro.com/biml.xsd");
					// The secret node is re-parented here before its XML is taken, so the emitted
					// child belongs to this node.
					ConnectionStringKVS.ParentItem = this;
					var newChild = ConnectionStringKVS.XmlMapping.GetXObject();
					// The child's own mapped XML is reused under the schema-qualified property
					// name. A bare empty element is built only when the child has no XML yet.
					if (newChild != null)
						newChild = XmlEmitter.ChangeXObjectName(newChild, nsName);
					else
						newChild = new XElement(nsName);
                    var existingNode = element.Element(XName.Get("ConnectionStringKVS", "http://schemas.ixvatro.com/biml.xsd"));
                    if (existingNode != null)
                    {
                        // An existing element is replaced in place, keeping its position among the
                        // siblings.
                        existingNode.ReplaceWith(newChild);
                    }
                    else
                    {
                        // A new element is appended with whitespace matching the file's tab or
                        // space style: a single tab when the parent already has nodes, otherwise
                        // padding one level deeper, followed by padding back at the parent's
                        // level. If either padding cannot be worked out, the element is added with
                        // no whitespace.
                        var useTabbedIndentation = XmlEmitter.UsesTabSpacing(element);
                        var l = element.Nodes().Count() > 0
                            ? new XText("\t")
                            : XmlEmitter.GetLeftPadding(element, 1, true, useTabbedIndentation);
                        var r = XmlEmitter.GetLeftPadding(element, 0, true, useTabbedIndentation);
                        if(l != null && r != null)
                            element.Add(l, newChild, r);
                        else
                            element.Add(newChild);
                        // The mapping is tagged only on the append path. On the replace path the
                        // child's mapping is left as it was.
                        ConnectionStringKVS.XmlMapping.PropertyName = "ConnectionStringKVS";
                        ConnectionStringKVS.XmlMapping.XmlElementName = nsName.LocalName;
                    }
				}
			}
		}
		/// <summary>
		/// Password counterpart of ConnectionString_EmitSingletonXml, with the same null-removes
		/// and explicit-set-writes rules.
		/// </summary>
		private void Password_EmitSingletonXml()
		{
			var element = XmlMapping.GetXObject() as XElement;
			if (element != null)
			{
				if (Password == null)
				{
					var attribute = element.Attribute(XName.Get("Password"));
					if (attribute != null)
					{
						attribute.Remove();
					}
				}
				else
				{
					var nsName = XName.Get("Password");
					if(_isPasswordExplicitlySet)
					{
						element.SetAttributeValue(nsName, Password == null ? string.Empty : Password.ToString());
					}
				}
			}
		}
		/// <summary>
		/// PasswordKVS counterpart of ConnectionStringKVS_EmitSingletonXml, with the same
		/// whitespace trimming and padded append.
		/// </summary>
		private void PasswordKVS_EmitSingletonXml()
		{
			var element = XmlMapping.GetXObject() as XElement;
			if (element != null)
			{
				if(PasswordKVS == null)
				{
					var existingNode = element.Element(XName.Get("PasswordKVS", "http://schemas.ixvatro.com/biml.xsd"));
					if(existingNode != null)
					{
						var previousNode = existingNode.PreviousNode as XText;
						while(previousNode != null)
						{
							var curNode = previousNode;
							previousNode = previousNode.PreviousNode as XText;
							curNode.Remove();
						}
						existingNode.Remove();
						
						if(!element.HasElements && string.IsNullOrWhiteSpace(element.Value))
						    element.RemoveNodes();
					}
				}
				else
				{
					var nsName = XName.Get("PasswordKVS", "http://schemas.ixvatro.com/biml.xsd");
					PasswordKVS.ParentItem = this;
					var newChild = PasswordKVS.XmlMapping.GetXObject();
					if (newChild != null)
						newChild = XmlEmitter.ChangeXObjectName(newChild, nsName);
					else
						newChild = new XElement(nsName);
                    var existingNode = element.Element(XName.Get("PasswordKVS", "http://schemas.ixvatro.com/biml.xsd"));
                    if (existingNode != null)
                    {
                        existingNode.ReplaceWith(newChild);
                    }
                    else
                    {
                        var useTabbedIndentation = XmlEmitter.UsesTabSpacing(element);
                        var l = element.Nodes().Count() > 0
                            ? new XText("\t")
                            : XmlEmitter.GetLeftPadding(element, 1, true, useTabbedIndentation);
                        var r = XmlEmitter.GetLeftPadding(element, 0, true, useTabbedIndentation);
                        if(l != null && r != null)
                            element.Add(l, newChild, r);
                        else
                            element.Add(newChild);
                        PasswordKVS.XmlMapping.PropertyName = "PasswordKVS";
                        PasswordKVS.XmlMapping.XmlElementName = nsName.LocalName;
                    }
				}
			}
		}

			private void InitializeAstNode()
		{
		}
			
			/// <summary>
			/// Base nodes come first, then the connection-string secret, then the password secret.
			/// Null children are skipped, so the count grows by zero, one or two.
			/// </summary>
			public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var properties = new VulcanCollection<IFrameworkItem>();
            properties.AddRange(base.DefinedAstNodes());

            if (_connectionStringKVS != null)
                properties.Add( _connectionStringKVS);
            if (_passwordKVS != null)
                properties.Add( _passwordKVS);

            return properties;
        }
			
			/// <summary>
			/// Returns only this node's ScopeBoundary and does not include any base-class
			/// boundaries.
			/// </summary>
			public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()  
		{  
			return new List<IScopeBoundary>() { ScopeBoundary };
		}

      /// <summary>
      /// The single-argument and mapping-only overloads all end in the four-argument Duplicate,
      /// keeping the current parent when none is given.
      /// </summary>
      public override IFrameworkItem Duplicate()
      {
        return Duplicate(ParentItem);
      }

      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
      {
        return Duplicate(ParentItem, duplicateMapping);
      }

      public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
      {
        return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
      }

      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
      {

        // The symbol table fills duplicateMapping with a target for this node and its defined
        // descendants. The indexer lookups below rely on this node being among them.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

        // The mapped target is populated, and the same instance is returned, so the caller gets
        // the object recorded in the mapping.
        DuplicateInto(duplicateMapping[this], duplicateMapping);

        return duplicateMapping[this];
      }

      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
      {
        base.DuplicateInto(targetItem, duplicateMapping);

        // The target is checked after the base duplication has already run on it; a null or
        // unrelated type then throws.
        if (targetItem == null || !typeof(AstAdfSnowflakeLegacyLinkedServiceNode).IsAssignableFrom(targetItem.GetType()))
        {
          throw new ArgumentException("Provided target node is not of the correct type.");
        }

        var newTargetItem = (AstAdfSnowflakeLegacyLinkedServiceNode)targetItem;
newTargetItem.ConnectionString = ConnectionString;

			// A secret child present in the mapping is duplicated into its mapped copy. One absent
			// from the mapping is shared by reference, so the copy points at the original node.
			if(ConnectionStringKVS == null) newTargetItem.ConnectionStringKVS = null;
			else if (duplicateMapping.ContainsKey(ConnectionStringKVS))
			{
				 newTargetItem.ConnectionStringKVS = (AstAdfKeyVaultSecretNode)duplicateMapping[ConnectionStringKVS];
				ConnectionStringKVS.DuplicateInto(duplicateMapping[ConnectionStringKVS], duplicateMapping);
			}
			else
			{
				newTargetItem.ConnectionStringKVS = ConnectionStringKVS;
			}
newTargetItem.Password = Password;

			if(PasswordKVS == null) newTargetItem.PasswordKVS = null;
			else if (duplicateMapping.ContainsKey(PasswordKVS))
			{
				 newTargetItem.PasswordKVS = (AstAdfKeyVaultSecretNode)duplicateMapping[PasswordKVS];
				PasswordKVS.DuplicateInto(duplicateMapping[PasswordKVS], duplicateMapping);
			}
			else
			{
				newTargetItem.PasswordKVS = PasswordKVS;
			}

      }

			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
			// Builds an empty node of this type under the given parent. Only the XML property and
			// element names are carried over, and none of the four values.
			return new AstAdfSnowflakeLegacyLinkedServiceNode(parentItem)
			{
			XmlMapping = 
			{
				PropertyName = this.XmlMapping.PropertyName,
				XmlElementName =  this.XmlMapping.XmlElementName
			}

		};

		}

		/// <summary>
		/// Appends this node's properties as JSON members after the base members. The ref flag
		/// tracks whether a comma must come before the next member, and camelCaseNames picks names
		/// such as "password" over "Password".
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public override void GetJson(
				StringBuilder builder,
				Dictionary<string, string> overrideProperties,
				ref bool includeLeadingComma,
				bool includeGuid,
				bool includeScopedName,
				bool camelCaseNames,
				bool includeObjectType,
				bool includeDefaultValues,
				bool includeNullValues,
				bool includeEmptyCollections)
			{
				base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				// A non-null string is written JSON-escaped and in quotes. Null is written as the
				// literal null only when includeNullValues is set; otherwise the member is omitted
				// and the comma flag is left unchanged.
				if(ConnectionString != null || includeNullValues ){builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"connectionString" : @"ConnectionString", ConnectionString == null ? "null" : "\"" + ConnectionString.JsonEscape() + "\""); includeLeadingComma = true;} 
				if(ConnectionStringKVS == null)
				{
				if(includeNullValues) {builder.AppendFormat("{0}\"{1}\": null",includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"connectionStringKVS" : @"ConnectionStringKVS"); includeLeadingComma = true; }
				}
				else
				{
					// A secret child is written as a nested object. Its comma flag starts at false
					// so its first member has no leading comma, and this method's override
					// properties are not passed to it.
					builder.AppendFormat(@"{0}""{1}"": {{ ", includeLeadingComma ? @"," : string.Empty, camelCaseNames ? @"connectionStringKVS" : @"ConnectionStringKVS");
					var localIncludeLeadingComma = false;
					ConnectionStringKVS.GetJson(builder, null, ref localIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
					builder.AppendLine(" } ");
					includeLeadingComma = true;
				}
				if(Password != null || includeNullValues ){builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"password" : @"Password", Password == null ? "null" : "\"" + Password.JsonEscape() + "\""); includeLeadingComma = true;} 
				if(PasswordKVS == null)
				{
				// The null PasswordKVS member is the last one written, so returning here ends the
				// method just as falling through would.
				if(includeNullValues) {builder.AppendFormat("{0}\"{1}\": null",includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"passwordKVS" : @"PasswordKVS"); includeLeadingComma = true; return; }
				}
				else
				{
					builder.AppendFormat(@"{0}""{1}"": {{ ", includeLeadingComma ? @"," : string.Empty, camelCaseNames ? @"passwordKVS" : @"PasswordKVS");
					var localIncludeLeadingComma = false;
					PasswordKVS.GetJson(builder, null, ref localIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
					builder.AppendLine(" } ");
					includeLeadingComma = true;
				}
			}


		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// A path with no slash names one of this node's own properties. With a slash, the text
			// before the first slash picks a secret child and the rest is resolved by the secret
			// node type. For example, "PasswordKVS/X" splits into "PasswordKVS" and "X".
			int slashIndex = input.IndexOf("/", System.StringComparison.Ordinal);
			if (slashIndex < 0)
			{
				if(input == "ConnectionString")
					return typeof(AstAdfSnowflakeLegacyLinkedServiceNode).GetProperty("ConnectionString");
				else if(input == "ConnectionStringKVS")
					return typeof(AstAdfSnowflakeLegacyLinkedServiceNode).GetProperty("ConnectionStringKVS");
				else if(input == "Password")
					return typeof(AstAdfSnowflakeLegacyLinkedServiceNode).GetProperty("Password");
				else if(input == "PasswordKVS")
					return typeof(AstAdfSnowflakeLegacyLinkedServiceNode).GetProperty("PasswordKVS");
			}
			else
			{
				var start = input.Substring(0, slashIndex);
				var end = input.Substring(slashIndex + 1);

					if(start == "ConnectionStringKVS")
						return AstAdfKeyVaultSecretNode.GetReflectionInfoFromXmlParsePath(end);
					else if(start == "PasswordKVS")
						return AstAdfKeyVaultSecretNode.GetReflectionInfoFromXmlParsePath(end);
			}

			// Anything not matched above, including paths under other first segments, is resolved
			// by the base class.
			return AstAdfSnowflakeLinkedServiceBaseNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public new static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
  			// The only property shown that can hold this node is the data factory's
  			// LinkedServices.
  			return new List<System.Reflection.PropertyInfo>
  			{
  				typeof(AstAdfDataFactoryNode).GetProperty("LinkedServices"),
  			};
		}

					public override bool StructureEquals(object value)
		{
			// Any value that is not this exact node type, or is null, compares unequal.
			var astNode = value as AstAdfSnowflakeLegacyLinkedServiceNode;
			return astNode != null && StructureEquals(astNode);
		}

		private bool StructureEquals(AstAdfSnowflakeLegacyLinkedServiceNode value)
		{
			if (!base.StructureEquals(value))
				return false;
    		if(ConnectionString != value.ConnectionString)
    			return false;
    		// Identical references, including both null, count as equal. Otherwise this side must
    		// be non-null and structurally equal to the other. If this side is set and the other
    		// is null, the result depends on the child's own StructureEquals.
    		if((ConnectionStringKVS != value.ConnectionStringKVS) && (ConnectionStringKVS == null || !ConnectionStringKVS.StructureEquals(value.ConnectionStringKVS)))
    			return false;
    		if(Password != value.Password)
    			return false;
    		if((PasswordKVS != value.PasswordKVS) && (PasswordKVS == null || !PasswordKVS.StructureEquals(value.PasswordKVS)))
    			return false;

			return true;
		}

					/// <summary>
					/// The type name used in user-facing text, shared by the static property and
					/// the FriendlyTypeName override.
					/// </summary>
					public static string FriendlyTypeNameStatic { get { return "AdfSnowflakeLegacyLinkedService"; } }

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
		
		/// <summary>
		/// Collects base references first, then those gathered from each non-null secret child.
		/// </summary>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			if(ConnectionStringKVS != null) items.AddRange(ConnectionStringKVS.GetAllItemsReferencedByDefinedSuccessors());
			if(PasswordKVS != null) items.AddRange(PasswordKVS.GetAllItemsReferencedByDefinedSuccessors());

			return items;
		}
		
		/// <summary>
		/// Each recognised attribute is assigned through its setter, which marks it as explicitly
		/// set when the value changes. The attribute is then annotated with this node and with the
		/// property name, linking the XML back to the model. Unrecognised attributes go to the base
		/// parser.
		/// </summary>
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			if (attribute.Name == "ConnectionString")
			{
				ConnectionString = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("ConnectionString");
			}
			else if (attribute.Name == "Password")
			{
				Password = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Password");
			}

			else base.ParseAttribute(attribute, context);
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
            // Child names are matched in the default namespace from the language settings, not a
            // fixed one.
            if(child.Name == XName.Get("ConnectionStringKVS", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Each secret child is built with this node as parent and given the file, mapping
                // and change-tracking settings before it is parsed, so parsing can see them.
                var connectionStringKVSResult = new AstAdfKeyVaultSecretNode(this);
                connectionStringKVSResult.BimlFile = context.BimlFile;
                connectionStringKVSResult.XmlMapping.PropertyName = "ConnectionStringKVS";
                connectionStringKVSResult.XmlMapping.FlowFile = context.BimlFile;
                connectionStringKVSResult.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                var connectionStringKVSContext = context.CreateSubContext(child, connectionStringKVSResult);
                connectionStringKVSResult.ParseInto(connectionStringKVSContext);
                // The parsed node is assigned last, through the setter, which defines its symbol
                // and raises notifications unless the change infrastructure is disabled.
                ConnectionStringKVS = connectionStringKVSResult;
            }
            else if(child.Name == XName.Get("PasswordKVS", context.LanguageSettings.DefaultXmlNamespace))
            {
                var passwordKVSResult = new AstAdfKeyVaultSecretNode(this);
                passwordKVSResult.BimlFile = context.BimlFile;
                passwordKVSResult.XmlMapping.PropertyName = "PasswordKVS";
                passwordKVSResult.XmlMapping.FlowFile = context.BimlFile;
                passwordKVSResult.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                var passwordKVSContext = context.CreateSubContext(child, passwordKVSResult);
                passwordKVSResult.ParseInto(passwordKVSContext);
                PasswordKVS = passwordKVSResult;
            }

			else base.ParseChild(child, context);
		}
			/// <summary>
			/// Both string properties default to null, which is also what the JSON, Biml and XML
			/// writers treat as absent.
			/// </summary>
			public static string ConnectionStringDefaultValue
			{
				get
				{
					return null;
				}
			}
			public static string PasswordDefaultValue
			{
				get
				{
					return null;
				}
			}
		/// <summary>
		/// Answers for ConnectionString and Password only; every other name, including the two
		/// secret properties, is resolved by the base class.
		/// </summary>
		public static new object GetDefaultValue(string propertyName)
		{
					if (propertyName == "ConnectionString") return ConnectionStringDefaultValue;
			if (propertyName == "Password") return PasswordDefaultValue;

			return AstAdfSnowflakeLinkedServiceBaseNode.GetDefaultValue(propertyName);
		}

		/// <summary>
		/// This is a direct cast of the untyped result. Both defaults here are null, and unboxing
		/// null into a non-nullable value type throws, so T needs to be a reference or nullable
		/// type for these names.
		/// </summary>
		public static new T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the opening tag with its attributes, and the default namespace declaration
			// only when asked. The element is self-closing when there are no child nodes;
			// otherwise children go one indent level deeper, followed by a closing tag at this
			// node's level.
			var schemaName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");
				
				GetBimlChildFragment(builder, indentCount + 1);

				builder.AppendLine(indentCount, "</{0}>", schemaName);
			}
		}

		protected override void GetBimlAttributeFragment(
			Ixvatro.Utility.Common.CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// A null string writes no attribute at all. A non-null one is XML-escaped for use
			// inside double quotes.
			if(ConnectionString != null)
			{
				builder.Append(" ConnectionString=\"{0}\"", ConnectionString == null ? string.Empty : Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(ConnectionString.ToString()));
			}
			if(Password != null)
			{
				builder.Append(" Password=\"{0}\"", Password == null ? string.Empty : Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Password.ToString()));
			}
 		}

		protected override bool GetBimlChildFragment(
			Ixvatro.Utility.Common.CulturedStringBuilder builder,
            int indentCount)
		{
			// The result is true when the base or either secret child wrote anything. Secret
			// children are written without a namespace declaration, at the indent level passed in.
			var hasChildElements = base.GetBimlChildFragment(builder, indentCount);
			if (ConnectionStringKVS != null)
			{
				hasChildElements = true;
				ConnectionStringKVS.GetBimlFragment(builder, indentCount, false);
			}
			if (PasswordKVS != null)
			{
				hasChildElements = true;
				PasswordKVS.GetBimlFragment(builder, indentCount, false);
			}


			return hasChildElements;
		}

		/// <summary>
		/// This must agree with GetBimlChildFragment, because GetBimlFragment uses it to choose
		/// between a self-closing tag and an open/close pair.
		/// </summary>
		protected override bool HasAnyBimlChildNodes()
		{
			return ConnectionStringKVS != null ||
			PasswordKVS != null ||
			base.HasAnyBimlChildNodes(); 
		}
	}


}
