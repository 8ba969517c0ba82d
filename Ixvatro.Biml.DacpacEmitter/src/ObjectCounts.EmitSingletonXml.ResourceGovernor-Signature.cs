/*
 * Writes property values of an ObjectCounts node into the XML element that its XmlMapping returns,
 * one child element per property, in the DAC serialization namespace. Each method handles one
 * property with the same steps. It fetches the mapped element and does nothing unless the matching
 * _is…ExplicitlySet flag is true. It then finds or appends the child and overwrites the child's
 * text with the value formatted in the invariant culture. New children are wrapped in whitespace
 * text nodes built through XmlEmitter, so the output follows the indentation of the surrounding
 * XML. The methods share only the mapped element and do not call one another. When several of them
 * add children to the same element, the order of the calls fixes the order of those children.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Utility;

using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Table;
namespace Ixvatro.Biml.DacpacEmitter.Model
{
	public partial class ObjectCounts : AstNode
	{
		/// <summary>
		/// Emits the ResourceGovernor value. Every method in this file repeats these steps, so they
		/// are traced in detail here and only their differences are noted later.
		/// </summary>
		private void ResourceGovernor_EmitSingletonXml()
		{
			// The mapped object is typed as XObject. When it is null or not an element (a document
			// or an attribute, for example), the as-cast yields null and the method writes
			// nothing.
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				// Only a child in the package namespace matches. An element with the same local
				// name in another namespace is ignored, and a second element would be added beside
				// it.
				XName name = XName.Get("ResourceGovernor", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				// A value that was never explicitly set is not written. An existing
				// ResourceGovernor element is then left untouched rather than removed or reset, so
				// whatever text it already holds stays.
				if (this._isResourceGovernorExplicitlySet)
				{
					// Element returns only the first matching child. If the parent already holds
					// two such elements, only the first is updated and the second keeps its old
					// text.
					XElement child = xobj.Element(name);
					// Only a missing element is created and appended as the parent's last child.
					// An existing one keeps its position and its surrounding whitespace, and only
					// its content changes below.
					if (child == null)
					{
						child = new XElement(name);
						// The same UsesTabSpacing result is passed to both GetLeftPadding calls,
						// so the text before the child and the text after it are built the same
						// way.
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						// If the parent already has any node at all (text, comment or element),
						// the new child is preceded by a single tab; an empty parent instead gets
						// padding from GetLeftPadding with an offset argument of 1. Example: two
						// methods adding to an empty parent produce left1, child1, right1, then a
						// tab, child2, right2, so the second tab follows right1, the text written
						// after the first child.
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						// The text after the child uses an offset argument of 0 and becomes the
						// parent's last node, which is why a later insertion lands after it and
						// gets only a tab in front.
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						// When either padding is null, the child is appended with no whitespace on
						// either side, never with padding on one side only.
						if (leftIndent != null && rightIndent != null)
						{
							// Passing the three nodes in one Add call keeps them adjacent and in
							// this order.
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					// Setting Value replaces all of the child's content, nested elements included,
					// with a single text node. The invariant culture keeps that text independent
					// of the current thread's culture settings.
					child.Value = this.ResourceGovernor.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ResourcePool through the same find-or-append steps, gated by
		/// _isResourcePoolExplicitlySet.
		/// </summary>
		private void ResourcePool_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ResourcePool", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isResourcePoolExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ResourcePool.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Role. When _isRoleExplicitlySet is false, the call does nothing, even if a Role
		/// element is already present in the mapped XML.
		/// </summary>
		private void Role_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Role", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isRoleExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Role.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits RoleMembership. A second call after the property changes finds the element it
		/// created earlier and only rewrites its text, so no duplicate element or extra padding is
		/// added.
		/// </summary>
		private void RoleMembership_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("RoleMembership", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isRoleMembershipExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.RoleMembership.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Route. Child order follows call order: if a Role child was already appended to the
		/// same parent, Route is placed after it.
		/// </summary>
		private void Route_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Route", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isRouteExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Route.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Rule, fetching the target element afresh from XmlMapping on each call rather than
		/// keeping it between calls.
		/// </summary>
		private void Rule_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Rule", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isRuleExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Rule.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ScalarFunction. The lookup key combines the local name with the namespace URI, and
		/// XName.Get returns the same atomized name on every call, so comparison is by identity.
		/// </summary>
		private void ScalarFunction_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ScalarFunction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isScalarFunctionExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ScalarFunction.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Schema. Nothing is returned and no flag is cleared after writing, so each further
		/// call rewrites the value again.
		/// </summary>
		private void Schema_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Schema", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isSchemaExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Schema.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Script. If the mapped element is empty, the padding before the new child comes
		/// from GetLeftPadding rather than from a literal tab.
		/// </summary>
		private void Script_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Script", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isScriptExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Script.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ScriptFunctionImplementation. The element name is used exactly as written, and
		/// matching is case-sensitive.
		/// </summary>
		private void ScriptFunctionImplementation_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ScriptFunctionImplementation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isScriptFunctionImplementationExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ScriptFunctionImplementation.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits SearchProperty. SearchProperty and SearchPropertyList are distinct names, so each
		/// gets its own element and neither lookup finds the other.
		/// </summary>
		private void SearchProperty_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("SearchProperty", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isSearchPropertyExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.SearchProperty.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits SearchPropertyList under its own flag, regardless of whether SearchProperty was
		/// set.
		/// </summary>
		private void SearchPropertyList_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("SearchPropertyList", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isSearchPropertyListExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.SearchPropertyList.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Sequence. The text comes straight from the property's ToString with the invariant
		/// culture and is not checked or range-limited here.
		/// </summary>
		private void Sequence_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Sequence", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isSequenceExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Sequence.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ServerAudit, appending it only when no ServerAudit element in the DAC namespace
		/// exists yet.
		/// </summary>
		private void ServerAudit_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ServerAudit", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServerAuditExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ServerAudit.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ServerAuditSpecification. A parent that holds only whitespace text already counts
		/// as non-empty, so a new child there gets just the single-tab prefix.
		/// </summary>
		private void ServerAuditSpecification_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ServerAuditSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServerAuditSpecificationExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ServerAuditSpecification.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ServerDdlTrigger. When padding is unavailable, the child is appended directly
		/// after whatever node currently ends the parent.
		/// </summary>
		private void ServerDdlTrigger_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ServerDdlTrigger", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServerDdlTriggerExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ServerDdlTrigger.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ServerEventNotification. The child is created empty and gets its text only in the
		/// final assignment, after it has been attached.
		/// </summary>
		private void ServerEventNotification_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ServerEventNotification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServerEventNotificationExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ServerEventNotification.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits the ServerOption value under the element name given below.
		/// </summary>
		private void ServerOption_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				// The element is named ServerOptions, with a trailing s, while the property and
				// flag are ServerOption; readers of the output must look for the plural name.
				XName name = XName.Get("ServerOptions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServerOptionExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ServerOption.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits ServerRoleMembership. This is a separate element from RoleMembership, and matching
		/// on the exact name keeps the two apart.
		/// </summary>
		private void ServerRoleMembership_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("ServerRoleMembership", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServerRoleMembershipExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.ServerRoleMembership.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Service, replacing the content of an existing Service child rather than adding a
		/// second one.
		/// </summary>
		private void Service_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Service", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isServiceExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					child.Value = this.Service.ToString(CultureInfo.InvariantCulture);
				}
			}
			
		}
		/// <summary>
		/// Emits Signature, the last method in this group; its steps match those traced in
		/// ResourceGovernor_EmitSingletonXml.
		/// </summary>
		private void Signature_EmitSingletonXml()
		{
			XElement xobj = XmlMapping.GetXObject() as XElement;
			if (xobj != null)
			{
				XName name = XName.Get("Signature", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (this._isSignatureExplicitlySet)
				{
					XElement child = xobj.Element(name);
					if (child == null)
					{
						child = new XElement(name);
						bool flag = XmlEmitter.UsesTabSpacing(xobj);
						XText leftIndent = (xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, flag);
						XText rightIndent = XmlEmitter.GetLeftPadding(xobj, 0, true, flag);
						if (leftIndent != null && rightIndent != null)
						{
							xobj.Add(new object[]
							{
								leftIndent,
								child,
								rightIndent
							});
						}
						else
						{
							xobj.Add(child);
						}
					}
					// As in the other methods, this assignment runs for both a newly created child
					// and an existing one, so the text always reflects the current property value.
					child.Value = this.Signature.ToString(CultureInfo.InvariantCulture);
				}
			}
		}
	}
}
