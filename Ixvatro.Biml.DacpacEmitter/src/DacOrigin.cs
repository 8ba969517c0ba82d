/*
 * Models a node that owns up to five optional child nodes (package properties, operation, server,
 * export statistics and checksums) and keeps them in step with the XML element the node is bound
 * to. ParseChild builds the children from markup in the parser's default namespace and assigns
 * them through the property setters. Each setter checks the static VulcanNotifyPropertyChanged
 * flags and this node's read-only state, then raises change notifications. EmitXmlForAction and
 * EmitXmlForProperty turn one property's value into an edit of this node's XElement. CopyFrom,
 * MergeFrom and DuplicateInto move or copy children between nodes, and GetJson, GetBimlFragment
 * and StructureEquals walk the five children in the same fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using System.Text;
using System.Linq;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class DacOrigin : AstNode
    {
        /// <summary>
        /// Backing fields for the five children, and any of them may be null. DefinedAstNodes reads
        /// these fields directly, while every other member goes through the properties.
        /// </summary>
        private DacOriginPackageProperties _packageProperties;
        private DacOriginOperation _operation;
        private DacOriginServer _server;
        private DacOriginExportStatistics _exportStatistics;
        private DacOriginChecksums _checksums;

        /// <summary>
        /// Creates a node under parentItem with all five children null. A freshly built node
        /// therefore gets a Validate error until PackageProperties is set.
        /// </summary>
        public DacOrigin(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// Binds this property to the child element named PackageProperties as a single owned
        /// child. ParseChild and the emit method use the same element name.
        /// </summary>
        [AstXNameBinding("PackageProperties", PropertyRole.OwnedSingleton, SchemaType.Standard)]
        public DacOriginPackageProperties PackageProperties
        {
            get
            {
                return _packageProperties;
            }

            set
            {
                // When the node is read-only and the static override flag is off, the assignment
                // does nothing and raises no exception, so the caller gets no sign that the value
                // was not stored.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // With the global change-event switch on, the value is stored as it is. The
                    // child's XmlMapping.PropertyName is not stamped and no notification of any
                    // kind is raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _packageProperties = value;
                        return;
                    }

                    // Assigning a value equal to the current one changes nothing and raises no
                    // events.
                    if (_packageProperties != value)
                    {
                        var oldValue = _packageProperties;
                        _packageProperties = value;

                        if (_packageProperties != null)
                        {
                            // Stamps the incoming child with the name of the slot it now fills. A
                            // null value skips this, and the replaced child's mapping is left
                            // untouched.
                            _packageProperties.XmlMapping.PropertyName = "PackageProperties";
                        }

                        // Raises the change with both the old and new values. It then also tells
                        // the notification target, when one is attached, that a singleton property
                        // changed.
                        VulcanOnPropertyChanged("PackageProperties", oldValue, _packageProperties);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PackageProperties"));
                        }
                    }
                }
            }
        }
        [AstXNameBinding("Operation", PropertyRole.OwnedSingleton, SchemaType.Standard)]
        public DacOriginOperation Operation
        {
            get
            {
                return _operation;
            }

            set
            {
                // Follows the same sequence as the PackageProperties setter: the read-only guard,
                // the raw store when events are disabled, the equality check, the stamp with the
                // name Operation, and then both notifications.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _operation = value;
                        return;
                    }

                    if (_operation != value)
                    {
                        var oldValue = _operation;
                        _operation = value;

                        if (_operation != null)
                        {
                            _operation.XmlMapping.PropertyName = "Operation";
                        }

                        VulcanOnPropertyChanged("Operation", oldValue, _operation);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Operation"));
                        }
                    }
                }
            }
        }
        [AstXNameBinding("Server", PropertyRole.OwnedSingleton, SchemaType.Standard)]
        public DacOriginServer Server
        {
            get
            {
                return _server;
            }

            set
            {
                // Follows the same guard and notification sequence as the other setters. The child
                // is stamped with the name Server.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _server = value;
                        return;
                    }

                    if (_server != value)
                    {
                        var oldValue = _server;
                        _server = value;

                        if (_server != null)
                        {
                            _server.XmlMapping.PropertyName = "Server";
                        }

                        VulcanOnPropertyChanged("Server", oldValue, _server);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Server"));
                        }
                    }
                }
            }
        }
        [AstXNameBinding("ExportStatistics", PropertyRole.OwnedSingleton, SchemaType.Standard)]
        public DacOriginExportStatistics ExportStatistics
        {
            get
            {
                return _exportStatistics;
            }

            set
            {
                // Follows the same guard and notification sequence as the other setters. The child
                // is stamped with the name ExportStatistics.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _exportStatistics = value;
                        return;
                    }

                    if (_exportStatistics != value)
                    {
                        var oldValue = _exportStatistics;
                        _exportStatistics = value;

                        if (_exportStatistics != null)
                        {
                            _exportStatistics.XmlMapping.PropertyName = "ExportStatistics";
                        }

                        VulcanOnPropertyChanged("ExportStatistics", oldValue, _exportStatistics);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ExportStatistics"));
                        }
                    }
                }
            }
        }
        [AstXNameBinding("Checksums", PropertyRole.OwnedSingleton, SchemaType.Standard)]
        public DacOriginChecksums Checksums
        {
            get
            {
                return _checksums;
            }

            set
            {
                // Follows the same guard and notification sequence as the other setters. The child
                // is stamped with the name Checksums.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _checksums = value;
                        return;
                    }

                    if (_checksums != value)
                    {
                        var oldValue = _checksums;
                        _checksums = value;

                        if (_checksums != null)
                        {
                            _checksums.XmlMapping.PropertyName = "Checksums";
                        }

                        VulcanOnPropertyChanged("Checksums", oldValue, _checksums);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Checksums"));
                        }
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Looks up a value by an exact, case-sensitive name. A camel-case name such as
            // packageProperties does not match here and goes to the base class.
            switch (propertyName)
            {
                case "PackageProperties":
                    return PackageProperties;
                case "Operation":
                    return Operation;
                case "Server":
                    return Server;
                case "ExportStatistics":
                    return ExportStatistics;
                case "Checksums":
                    return Checksums;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Base state is copied first, and the five children follow.
            base.CopyFrom(frameworkItem, unboundReferences);

            var source = frameworkItem as DacOrigin;
            if (source != null)
            {
                // The source's child instances are taken over by reference, not rebuilt, so
                // afterwards both nodes point at the same child objects. The following statement
                // reparents each shared child to this node, so it reports this node as its parent
                // even when reached through the source.
                PackageProperties = source.PackageProperties;

                if(source.PackageProperties != null)
                {
                    source.PackageProperties.ParentItem = this;
                }

                Operation = source.Operation;

                if(source.Operation != null)
                {
                    source.Operation.ParentItem = this;
                }

                Server = source.Server;

                if(source.Server != null)
                {
                    source.Server.ParentItem = this;
                }

                ExportStatistics = source.ExportStatistics;

                if(source.ExportStatistics != null)
                {
                    source.ExportStatistics.ParentItem = this;
                }

                Checksums = source.Checksums;

                if(source.Checksums != null)
                {
                    source.Checksums.ParentItem = this;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // For each child there are three outcomes. A null on the source side clears the child
            // here. A missing child, or one of a different runtime type, is replaced by a new
            // instance of the source's exact type and then merged. A child of the same type is
            // merged in place and keeps its identity. Example: if this Server is a DacOriginServer
            // and the source's is a subclass of it, a new subclass instance replaces it.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            DacOrigin source = frameworkItem as DacOrigin;
            if (source != null)
            {
                if ( source.PackageProperties == null )
                {
                    PackageProperties = null;
                }
                else if( ( PackageProperties == null ) || ( PackageProperties.GetType() != source.PackageProperties.GetType() ) )
                {
                    // InstantiateForMerge creates the instance under this node with the same
                    // BimlFile and tracking flag. The cast holds because the instance has the
                    // source child's runtime type.
                    PackageProperties = (DacOriginPackageProperties)AstNode.InstantiateForMerge(source.PackageProperties.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
                    PackageProperties.MergeFrom(source.PackageProperties, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    PackageProperties.MergeFrom(source.PackageProperties, unboundReferences, mergeBoundXObjects);
                }
                if ( source.Operation == null )
                {
                    Operation = null;
                }
                else if( ( Operation == null ) || ( Operation.GetType() != source.Operation.GetType() ) )
                {
                    // The new instance is assigned through the setter before it is merged. The
                    // stamp and notifications therefore fire for an empty child, and MergeFrom
                    // fills it afterwards.
                    Operation = (DacOriginOperation)AstNode.InstantiateForMerge(source.Operation.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
                    Operation.MergeFrom(source.Operation, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Operation.MergeFrom(source.Operation, unboundReferences, mergeBoundXObjects);
                }
                if ( source.Server == null )
                {
                    Server = null;
                }
                else if( ( Server == null ) || ( Server.GetType() != source.Server.GetType() ) )
                {
                    Server = (DacOriginServer)AstNode.InstantiateForMerge(source.Server.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
                    Server.MergeFrom(source.Server, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Server.MergeFrom(source.Server, unboundReferences, mergeBoundXObjects);
                }
                if ( source.ExportStatistics == null )
                {
                    ExportStatistics = null;
                }
                else if( ( ExportStatistics == null ) || ( ExportStatistics.GetType() != source.ExportStatistics.GetType() ) )
                {
                    ExportStatistics = (DacOriginExportStatistics)AstNode.InstantiateForMerge(source.ExportStatistics.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
                    ExportStatistics.MergeFrom(source.ExportStatistics, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    ExportStatistics.MergeFrom(source.ExportStatistics, unboundReferences, mergeBoundXObjects);
                }
                if ( source.Checksums == null )
                {
                    Checksums = null;
                }
                else if( ( Checksums == null ) || ( Checksums.GetType() != source.Checksums.GetType() ) )
                {
                    Checksums = (DacOriginChecksums)AstNode.InstantiateForMerge(source.Checksums.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
                    Checksums.MergeFrom(source.Checksums, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Checksums.MergeFrom(source.Checksums, unboundReferences, mergeBoundXObjects);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // The base class handles its own properties first. At most one of the checks below can
            // match, since the five names differ, and the matching one rewrites that child's
            // element in this node's XML.
            base.EmitXmlForAction(action);

            if(action.PropertyName == "PackageProperties")
            {
                PackageProperties_EmitSingletonXml();
            }

            if(action.PropertyName == "Operation")
            {
                Operation_EmitSingletonXml();
            }

            if(action.PropertyName == "Server")
            {
                Server_EmitSingletonXml();
            }

            if(action.PropertyName == "ExportStatistics")
            {
                ExportStatistics_EmitSingletonXml();
            }

            if(action.PropertyName == "Checksums")
            {
                Checksums_EmitSingletonXml();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Uses the same dispatch as EmitXmlForAction, keyed by a bare property name instead of
            // an action.
            base.EmitXmlForProperty(propertyName, index);

            if(propertyName == "PackageProperties")
            {
                PackageProperties_EmitSingletonXml();
            }

            if(propertyName == "Operation")
            {
                Operation_EmitSingletonXml();
            }

            if(propertyName == "Server")
            {
                Server_EmitSingletonXml();
            }

            if(propertyName == "ExportStatistics")
            {
                ExportStatistics_EmitSingletonXml();
            }

            if(propertyName == "Checksums")
            {
                Checksums_EmitSingletonXml();
            }
        }
        /// <summary>
        /// Brings this node's XML element in line with PackageProperties. The child element is
        /// removed when the value is null, and otherwise it is replaced or appended. Nothing
        /// happens when this node's mapping resolves to null or to an XObject that is not an
        /// element.
        /// </summary>
        private void PackageProperties_EmitSingletonXml()
        {
            XElement xobj = XmlMapping.GetXObject() as XElement;
            if (xobj != null)
            {
                if (PackageProperties == null)
                {
                    // Always looks up the element in the fixed package namespace, not in the
                    // language default namespace that the parser uses.
                    XElement node = xobj.Element(XName.Get("PackageProperties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (node != null)
                    {
                        {
                            // Walks backwards over the run of text nodes directly before the
                            // child, such as its indentation and line break, and removes each one
                            // so no blank gap is left. The previous sibling is read before Remove,
                            // because a removed node no longer has a PreviousNode.
                            XText txt = node.PreviousNode as XText;
                            while (txt != null)
                            {
                                XText prevTxt = txt.PreviousNode as XText;
                                txt.Remove();
                                txt = prevTxt;
                            }
                        }

                        node.Remove();

                        // If the removed child was the last element and only whitespace text
                        // remains, the remaining nodes are cleared so the parent holds nothing.
                        if (!xobj.HasElements && xobj.Value.IsNullOrWhiteSpace())
                        {
                            xobj.RemoveNodes();
                        }
                    }
                }
                else
                {
                    XName xName = XName.Get("PackageProperties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    // The child is reparented here because the property setter does not set
                    // ParentItem.
                    PackageProperties.ParentItem = this;
                    XObject updatedXmlNode = null;
                    // A child that is already bound to markup, meaning its mapping has an XPath,
                    // keeps its existing XML under the expected qualified name through
                    // XmlEmitter.ChangeXObjectName. An unbound child gets a fresh empty element.
                    if (PackageProperties.XmlMapping.XPath != null)
                    {
                        updatedXmlNode = XmlEmitter.ChangeXObjectName(PackageProperties.XmlMapping.GetXObject(), xName);
                    }
                    else
                    {
                        updatedXmlNode = new XElement(xName);
                    }
                    XElement existingNode = xobj.Element(XName.Get("PackageProperties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (existingNode != null)
                    {
                        // Replacing in place keeps the element's position among its siblings. The
                        // child's XmlMapping is rebuilt here as in the append branch below.
                        existingNode.ReplaceWith(updatedXmlNode);
                        PackageProperties.XmlMapping = new XmlMapping(updatedXmlNode, "PackageProperties", BimlFile);
                    }
                    else
                    {
                        // Append path: the parent's tab or space style is detected so the new
                        // element matches the surrounding indentation.
                        bool usesTabs = XmlEmitter.UsesTabSpacing(xobj);
                        // If the parent already has content, a single tab goes before the new
                        // element. Otherwise XmlEmitter is asked for padding at level 1. The
                        // padding placed after the element, asked for at level 0, sits just before
                        // the parent's closing tag.
                        XText padding = ((xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, usesTabs));
                        XText xNodePadding = XmlEmitter.GetLeftPadding(xobj, 0, true, usesTabs);
                        // If either padding piece is missing, the element is added bare instead of
                        // with whitespace on one side only.
                        if ((padding != null) && (xNodePadding != null))
                        {
                            xobj.Add(padding, updatedXmlNode, xNodePadding);
                        }
                        else
                        {
                            xobj.Add(updatedXmlNode);
                        }

                        // Rebinds the child's mapping to the node now in the tree, so later
                        // lookups through the child find the element that actually sits in this
                        // node's XML.
                        PackageProperties.XmlMapping = new XmlMapping(updatedXmlNode, "PackageProperties", BimlFile);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same steps as PackageProperties_EmitSingletonXml for the Operation child, with
        /// the same fixed namespace.
        /// </summary>
        private void Operation_EmitSingletonXml()
        {
            XElement xobj = XmlMapping.GetXObject() as XElement;
            if (xobj != null)
            {
                if (Operation == null)
                {
                    // Element returns only the first matching element, so if the XML holds two
                    // Operation elements, only the first is removed here or replaced below.
                    XElement node = xobj.Element(XName.Get("Operation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (node != null)
                    {
                        {
                            XText txt = node.PreviousNode as XText;
                            while (txt != null)
                            {
                                XText prevTxt = txt.PreviousNode as XText;
                                txt.Remove();
                                txt = prevTxt;
                            }
                        }

                        node.Remove();

                        if (!xobj.HasElements && xobj.Value.IsNullOrWhiteSpace())
                        {
                            xobj.RemoveNodes();
                        }
                    }
                }
                else
                {
                    XName xName = XName.Get("Operation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    Operation.ParentItem = this;
                    XObject updatedXmlNode = null;
                    if (Operation.XmlMapping.XPath != null)
                    {
                        updatedXmlNode = XmlEmitter.ChangeXObjectName(Operation.XmlMapping.GetXObject(), xName);
                    }
                    else
                    {
                        updatedXmlNode = new XElement(xName);
                    }
                    XElement existingNode = xobj.Element(XName.Get("Operation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (existingNode != null)
                    {
                        existingNode.ReplaceWith(updatedXmlNode);
                        Operation.XmlMapping = new XmlMapping(updatedXmlNode, "Operation", BimlFile);
                    }
                    else
                    {
                        bool usesTabs = XmlEmitter.UsesTabSpacing(xobj);
                        XText padding = ((xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, usesTabs));
                        XText xNodePadding = XmlEmitter.GetLeftPadding(xobj, 0, true, usesTabs);
                        if ((padding != null) && (xNodePadding != null))
                        {
                            xobj.Add(padding, updatedXmlNode, xNodePadding);
                        }
                        else
                        {
                            xobj.Add(updatedXmlNode);
                        }

                        Operation.XmlMapping = new XmlMapping(updatedXmlNode, "Operation", BimlFile);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same remove, replace or append steps for the Server child. In the null branch,
        /// if Server was the parent's only element, the parent is left with no nodes.
        /// </summary>
        private void Server_EmitSingletonXml()
        {
            XElement xobj = XmlMapping.GetXObject() as XElement;
            if (xobj != null)
            {
                if (Server == null)
                {
                    XElement node = xobj.Element(XName.Get("Server", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (node != null)
                    {
                        {
                            XText txt = node.PreviousNode as XText;
                            while (txt != null)
                            {
                                XText prevTxt = txt.PreviousNode as XText;
                                txt.Remove();
                                txt = prevTxt;
                            }
                        }

                        node.Remove();

                        if (!xobj.HasElements && xobj.Value.IsNullOrWhiteSpace())
                        {
                            xobj.RemoveNodes();
                        }
                    }
                }
                else
                {
                    XName xName = XName.Get("Server", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    Server.ParentItem = this;
                    XObject updatedXmlNode = null;
                    // A Server child created in code has no XPath and gets a brand-new empty
                    // element. One parsed from markup keeps its own element.
                    if (Server.XmlMapping.XPath != null)
                    {
                        updatedXmlNode = XmlEmitter.ChangeXObjectName(Server.XmlMapping.GetXObject(), xName);
                    }
                    else
                    {
                        updatedXmlNode = new XElement(xName);
                    }
                    XElement existingNode = xobj.Element(XName.Get("Server", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (existingNode != null)
                    {
                        existingNode.ReplaceWith(updatedXmlNode);
                        Server.XmlMapping = new XmlMapping(updatedXmlNode, "Server", BimlFile);
                    }
                    else
                    {
                        bool usesTabs = XmlEmitter.UsesTabSpacing(xobj);
                        XText padding = ((xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, usesTabs));
                        XText xNodePadding = XmlEmitter.GetLeftPadding(xobj, 0, true, usesTabs);
                        if ((padding != null) && (xNodePadding != null))
                        {
                            xobj.Add(padding, updatedXmlNode, xNodePadding);
                        }
                        else
                        {
                            xobj.Add(updatedXmlNode);
                        }

                        Server.XmlMapping = new XmlMapping(updatedXmlNode, "Server", BimlFile);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same remove, replace or append steps for the ExportStatistics child.
        /// </summary>
        private void ExportStatistics_EmitSingletonXml()
        {
            XElement xobj = XmlMapping.GetXObject() as XElement;
            if (xobj != null)
            {
                if (ExportStatistics == null)
                {
                    XElement node = xobj.Element(XName.Get("ExportStatistics", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (node != null)
                    {
                        {
                            XText txt = node.PreviousNode as XText;
                            while (txt != null)
                            {
                                XText prevTxt = txt.PreviousNode as XText;
                                txt.Remove();
                                txt = prevTxt;
                            }
                        }

                        node.Remove();

                        if (!xobj.HasElements && xobj.Value.IsNullOrWhiteSpace())
                        {
                            xobj.RemoveNodes();
                        }
                    }
                }
                else
                {
                    XName xName = XName.Get("ExportStatistics", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    ExportStatistics.ParentItem = this;
                    XObject updatedXmlNode = null;
                    if (ExportStatistics.XmlMapping.XPath != null)
                    {
                        updatedXmlNode = XmlEmitter.ChangeXObjectName(ExportStatistics.XmlMapping.GetXObject(), xName);
                    }
                    else
                    {
                        updatedXmlNode = new XElement(xName);
                    }
                    XElement existingNode = xobj.Element(XName.Get("ExportStatistics", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (existingNode != null)
                    {
                        existingNode.ReplaceWith(updatedXmlNode);
                        ExportStatistics.XmlMapping = new XmlMapping(updatedXmlNode, "ExportStatistics", BimlFile);
                    }
                    else
                    {
                        bool usesTabs = XmlEmitter.UsesTabSpacing(xobj);
                        // A parent with existing nodes gets a single tab before the new element,
                        // not computed padding, whatever its nesting depth.
                        XText padding = ((xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, usesTabs));
                        XText xNodePadding = XmlEmitter.GetLeftPadding(xobj, 0, true, usesTabs);
                        if ((padding != null) && (xNodePadding != null))
                        {
                            xobj.Add(padding, updatedXmlNode, xNodePadding);
                        }
                        else
                        {
                            xobj.Add(updatedXmlNode);
                        }

                        ExportStatistics.XmlMapping = new XmlMapping(updatedXmlNode, "ExportStatistics", BimlFile);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same remove, replace or append steps for the Checksums child.
        /// </summary>
        private void Checksums_EmitSingletonXml()
        {
            XElement xobj = XmlMapping.GetXObject() as XElement;
            if (xobj != null)
            {
                if (Checksums == null)
                {
                    XElement node = xobj.Element(XName.Get("Checksums", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (node != null)
                    {
                        {
                            XText txt = node.PreviousNode as XText;
                            while (txt != null)
                            {
                                XText prevTxt = txt.PreviousNode as XText;
                                txt.Remove();
                                txt = prevTxt;
                            }
                        }

                        node.Remove();

                        if (!xobj.HasElements && xobj.Value.IsNullOrWhiteSpace())
                        {
                            xobj.RemoveNodes();
                        }
                    }
                }
                else
                {
                    XName xName = XName.Get("Checksums", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    Checksums.ParentItem = this;
                    XObject updatedXmlNode = null;
                    if (Checksums.XmlMapping.XPath != null)
                    {
                        updatedXmlNode = XmlEmitter.ChangeXObjectName(Checksums.XmlMapping.GetXObject(), xName);
                    }
                    else
                    {
                        updatedXmlNode = new XElement(xName);
                    }
                    XElement existingNode = xobj.Element(XName.Get("Checksums", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (existingNode != null)
                    {
                        existingNode.ReplaceWith(updatedXmlNode);
                        // In the replace path, the child's mapping is rebuilt to point at the
                        // element that replaced the old one.
                        Checksums.XmlMapping = new XmlMapping(updatedXmlNode, "Checksums", BimlFile);
                    }
                    else
                    {
                        bool usesTabs = XmlEmitter.UsesTabSpacing(xobj);
                        XText padding = ((xobj.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xobj, 1, true, usesTabs));
                        XText xNodePadding = XmlEmitter.GetLeftPadding(xobj, 0, true, usesTabs);
                        if ((padding != null) && (xNodePadding != null))
                        {
                            xobj.Add(padding, updatedXmlNode, xNodePadding);
                        }
                        else
                        {
                            xobj.Add(updatedXmlNode);
                        }

                        Checksums.XmlMapping = new XmlMapping(updatedXmlNode, "Checksums", BimlFile);
                    }
                }
            }
        }
        /// <summary>
        /// Has an empty body, so the constructor adds nothing after the base constructor runs.
        /// </summary>
        private void InitializeAstNode()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            // Of the five children, only PackageProperties is checked here. Example: a node with
            // only Server set gets one error naming PackageProperties and this node's ItemLabel,
            // with the code PropertyNotOptional.
            base.Validate(validationReporter);
            if (PackageProperties == null)
            {
                validationReporter.Report(this, "PackageProperties", default(string), Severity.Error, ValidationCode.PropertyNotOptional, "Required property 'PackageProperties' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'PackageProperties'.");
            }
        }

        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Lists the base class's defined nodes first, then each non-null child in declaration
            // order. A node with only Server and Checksums set adds Server and then Checksums.
            VulcanCollection<IFrameworkItem> usedAstNodes = new VulcanCollection<IFrameworkItem>();
            usedAstNodes.AddRange(base.DefinedAstNodes());

            if (_packageProperties != null)
            {
                usedAstNodes.Add(_packageProperties);
            }

            if (_operation != null)
            {
                usedAstNodes.Add(_operation);
            }

            if (_server != null)
            {
                usedAstNodes.Add(_server);
            }

            if (_exportStatistics != null)
            {
                usedAstNodes.Add(_exportStatistics);
            }

            if (_checksums != null)
            {
                usedAstNodes.Add(_checksums);
            }


            return usedAstNodes;
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new one-item list on each call, holding this node's own ScopeBoundary.
            return new List<IScopeBoundary>{ ScopeBoundary };
        }

        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts with an empty mapping, so nothing is treated as already duplicated.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills duplicateMapping with source-to-copy entries. It must leave an entry for this
            // node, because the next two lines index it directly and a missing key throws
            // KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // Accepts DacOrigin or any subclass, while null or another type throws
            // ArgumentException. By this point base.DuplicateInto has already run on targetItem.
            if (targetItem == null || !typeof(DacOrigin).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            DacOrigin myTarget = (DacOrigin)targetItem;

            // Each child has three outcomes. Null is copied as null. A child with an entry in
            // duplicateMapping is replaced by its mapped copy, which is then filled recursively. A
            // child with no entry is shared by reference between source and copy, and the copy's
            // setter stamps PropertyName on that shared child.
            if (PackageProperties == null)
            {
                myTarget.PackageProperties = null;
            }
            else if (duplicateMapping.ContainsKey(PackageProperties))
            {
                // The mapped copy is assigned first and filled afterwards, so the setter's stamp
                // and events see the copy before its content arrives.
                myTarget.PackageProperties = (DacOriginPackageProperties)duplicateMapping[PackageProperties];
                PackageProperties.DuplicateInto(duplicateMapping[PackageProperties], duplicateMapping);
            }
            else
            {
                myTarget.PackageProperties = PackageProperties;
            }
            if (Operation == null)
            {
                myTarget.Operation = null;
            }
            else if (duplicateMapping.ContainsKey(Operation))
            {
                myTarget.Operation = (DacOriginOperation)duplicateMapping[Operation];
                Operation.DuplicateInto(duplicateMapping[Operation], duplicateMapping);
            }
            else
            {
                myTarget.Operation = Operation;
            }
            if (Server == null)
            {
                myTarget.Server = null;
            }
            else if (duplicateMapping.ContainsKey(Server))
            {
                myTarget.Server = (DacOriginServer)duplicateMapping[Server];
                Server.DuplicateInto(duplicateMapping[Server], duplicateMapping);
            }
            else
            {
                myTarget.Server = Server;
            }
            if (ExportStatistics == null)
            {
                myTarget.ExportStatistics = null;
            }
            else if (duplicateMapping.ContainsKey(ExportStatistics))
            {
                myTarget.ExportStatistics = (DacOriginExportStatistics)duplicateMapping[ExportStatistics];
                ExportStatistics.DuplicateInto(duplicateMapping[ExportStatistics], duplicateMapping);
            }
            else
            {
                myTarget.ExportStatistics = ExportStatistics;
            }
            if (Checksums == null)
            {
                myTarget.Checksums = null;
            }
            else if (duplicateMapping.ContainsKey(Checksums))
            {
                myTarget.Checksums = (DacOriginChecksums)duplicateMapping[Checksums];
                Checksums.DuplicateInto(duplicateMapping[Checksums], duplicateMapping);
            }
            else
            {
                myTarget.Checksums = Checksums;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node of this type under parentItem, carrying over only the
            // mapping's property name. DuplicateInto fills in the children later.
            var item = new DacOrigin(parentItem);
            item.XmlMapping.PropertyName = XmlMapping.PropertyName;
            return item;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Writes each child as a nested JSON object after the base class's members. The ref
            // flag records whether a member has already been written at this level, so the next
            // member gets a leading comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            if (PackageProperties == null)
            {
                // A null child is written as an explicit null only when includeNullValues is set.
                // Otherwise it is left out and the comma flag stays as it was.
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "packageProperties" : "PackageProperties");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "packageProperties" : "PackageProperties");
                // A fresh flag starts false because the child's first member is the first one
                // inside the new braces. Example: with camelCaseNames on and an earlier member,
                // the output is a comma, the quoted key packageProperties, a colon, an opening
                // brace, the child's members, a closing brace and a line break.
                bool myIncludeLeadingComma = false;
                PackageProperties.GetJson(builder, ref myIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            if (Operation == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "operation" : "Operation");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "operation" : "Operation");
                bool myIncludeLeadingComma = false;
                Operation.GetJson(builder, ref myIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            if (Server == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "server" : "Server");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "server" : "Server");
                bool myIncludeLeadingComma = false;
                Server.GetJson(builder, ref myIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            if (ExportStatistics == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "exportStatistics" : "ExportStatistics");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "exportStatistics" : "ExportStatistics");
                bool myIncludeLeadingComma = false;
                ExportStatistics.GetJson(builder, ref myIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            if (Checksums == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "checksums" : "Checksums");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "checksums" : "Checksums");
                bool myIncludeLeadingComma = false;
                Checksums.GetJson(builder, ref myIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated path to reflection info, using an ordinal search for the
            // first slash. Example: ExportStatistics/Count splits into head ExportStatistics and
            // tail Count, and the tail goes to DacOriginExportStatistics. A null input throws
            // NullReferenceException.
            int position = input.IndexOf("/", StringComparison.Ordinal);

            if(position < 0)
            {
                // A path with no slash must be one of the five property names exactly. Any other
                // name drops through to the AstNode fallback at the end.
                switch (input)
                {
                    case "PackageProperties":
                        return typeof(DacOrigin).GetProperty("PackageProperties");
                    case "Operation":
                        return typeof(DacOrigin).GetProperty("Operation");
                    case "Server":
                        return typeof(DacOrigin).GetProperty("Server");
                    case "ExportStatistics":
                        return typeof(DacOrigin).GetProperty("ExportStatistics");
                    case "Checksums":
                        return typeof(DacOrigin).GetProperty("Checksums");
                }
            }
            else
            {
                string head = input.Substring(0, position);
                string tail = input.Substring(position + 1);

                switch (head)
                {
                    case "PackageProperties":
                        // The tail may contain further slashes, which the child type's own
                        // resolver splits in turn. An empty tail, as in Server/, is passed on as
                        // well.
                        return DacOriginPackageProperties.GetReflectionInfoFromXmlParsePath(tail);
                    case "Operation":
                        return DacOriginOperation.GetReflectionInfoFromXmlParsePath(tail);
                    case "Server":
                        return DacOriginServer.GetReflectionInfoFromXmlParsePath(tail);
                    case "ExportStatistics":
                        return DacOriginExportStatistics.GetReflectionInfoFromXmlParsePath(tail);
                    case "Checksums":
                        return DacOriginChecksums.GetReflectionInfoFromXmlParsePath(tail);
                }
            }

            // Reached for every name or head that is not matched above.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Always returns an empty list.
            List<PropertyInfo> potentialParents = new List<PropertyInfo>();
                        return potentialParents;
        }

        public override bool StructureEquals(object value)
        {
            var other = value as DacOrigin;
            // Anything that is not a DacOrigin, including null, is never structurally equal.
            return other != null && StructureEquals(other);
        }

        private bool StructureEquals(DacOrigin value)
        {
            if (!base.StructureEquals(value)) return false;
            // For each child, identical references, including both null, pass. Otherwise this side
            // must be non-null and accept the other side. Example: a null Server here against a
            // set Server there returns false, while the reverse case is decided by
            // Server.StructureEquals(null).
            if (PackageProperties != value.PackageProperties)
            {
                if (PackageProperties == null || !PackageProperties.StructureEquals(value.PackageProperties)) return false;
            }
            if (Operation != value.Operation)
            {
                if (Operation == null || !Operation.StructureEquals(value.Operation)) return false;
            }
            if (Server != value.Server)
            {
                if (Server == null || !Server.StructureEquals(value.Server)) return false;
            }
            if (ExportStatistics != value.ExportStatistics)
            {
                if (ExportStatistics == null || !ExportStatistics.StructureEquals(value.ExportStatistics)) return false;
            }
            if (Checksums != value.Checksums)
            {
                if (Checksums == null || !Checksums.StructureEquals(value.Checksums)) return false;
            }
            return true;
        }

        public static new string FriendlyTypeNameStatic
        {
            get 
            { 
                // Same string that GetSchemaLocalName returns.
                return "DacOrigin";
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get 
            { 
                return FriendlyTypeNameStatic;
            }
        }

        public override string GetSchemaLocalName()
        {
            // The element name that GetBimlFragment writes for this node.
            return "DacOrigin";
        }

        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Gathers reference tuples from the base class and then from each non-null child in
            // declaration order. Repeated entries are kept.
            var returnSet = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

            returnSet.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (PackageProperties != null) returnSet.AddRange(PackageProperties.GetAllItemsReferencedByDefinedSuccessors());
            if (Operation != null) returnSet.AddRange(Operation.GetAllItemsReferencedByDefinedSuccessors());
            if (Server != null) returnSet.AddRange(Server.GetAllItemsReferencedByDefinedSuccessors());
            if (ExportStatistics != null) returnSet.AddRange(ExportStatistics.GetAllItemsReferencedByDefinedSuccessors());
            if (Checksums != null) returnSet.AddRange(Checksums.GetAllItemsReferencedByDefinedSuccessors());
            return returnSet;
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Matches children by element name in the parser's default namespace, and any other
            // element goes to the base class. Each branch builds the child under this node, copies
            // the file and tracking settings, parses the subtree in a sub-context, and only then
            // assigns the result.
            if (child.Name == XName.Get("Checksums", context.LanguageSettings.DefaultXmlNamespace))
            {
                var newItem = new DacOriginChecksums(this);
                newItem.BimlFile = context.BimlFile;
                // Normally the mapping points at the source element. With DisableXObjectRebinding,
                // it keeps whatever XObject the new item's mapping already holds, or null when
                // there is none.
                newItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (newItem.XmlMapping == null ? null : newItem.XmlMapping.GetXObject()) : child, "Checksums", context.BimlFile);
                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                var newContext = context.CreateSubContext(child, newItem);
                newItem.ParseInto(newContext);

                // Assigned through the setter, so the stamp and change events apply. A second
                // Checksums element under the same parent replaces the first child.
                Checksums = newItem;
            }
            else if (child.Name == XName.Get("ExportStatistics", context.LanguageSettings.DefaultXmlNamespace))
            {
                var newItem = new DacOriginExportStatistics(this);
                newItem.BimlFile = context.BimlFile;
                newItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (newItem.XmlMapping == null ? null : newItem.XmlMapping.GetXObject()) : child, "ExportStatistics", context.BimlFile);
                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                var newContext = context.CreateSubContext(child, newItem);
                newItem.ParseInto(newContext);

                ExportStatistics = newItem;
            }
            else if (child.Name == XName.Get("Operation", context.LanguageSettings.DefaultXmlNamespace))
            {
                var newItem = new DacOriginOperation(this);
                newItem.BimlFile = context.BimlFile;
                newItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (newItem.XmlMapping == null ? null : newItem.XmlMapping.GetXObject()) : child, "Operation", context.BimlFile);
                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                var newContext = context.CreateSubContext(child, newItem);
                newItem.ParseInto(newContext);

                Operation = newItem;
            }
            else if (child.Name == XName.Get("PackageProperties", context.LanguageSettings.DefaultXmlNamespace))
            {
                var newItem = new DacOriginPackageProperties(this);
                newItem.BimlFile = context.BimlFile;
                newItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (newItem.XmlMapping == null ? null : newItem.XmlMapping.GetXObject()) : child, "PackageProperties", context.BimlFile);
                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                var newContext = context.CreateSubContext(child, newItem);
                newItem.ParseInto(newContext);

                PackageProperties = newItem;
            }
            else if (child.Name == XName.Get("Server", context.LanguageSettings.DefaultXmlNamespace))
            {
                var newItem = new DacOriginServer(this);
                newItem.BimlFile = context.BimlFile;
                newItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (newItem.XmlMapping == null ? null : newItem.XmlMapping.GetXObject()) : child, "Server", context.BimlFile);
                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                var newContext = context.CreateSubContext(child, newItem);
                newItem.ParseInto(newContext);

                Server = newItem;
            }
            else
            {
                base.ParseChild(child, context);
            }
        }

        public new static object GetDefaultValue(string propertyName)
        {
            // Defers to AstNode for every property name.
            return AstNode.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the boxed result. A mismatched T throws InvalidCastException, and a null
            // result with a value-type T throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Writes this node as markup at the given indent. The default package namespace is declared
        /// only when asked, so nested children, which are passed false, inherit it.
        /// </summary>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the opening tag with attributes from GetBimlAttributeFragment. A node with no
            // children closes it straight away as a self-closing tag. Otherwise the children are
            // written one indent deeper and the closing tag returns to this indent.
            string schemaName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", schemaName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");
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

        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children come first, then the five children in a fixed order, whatever order
            // they had when parsed. Returns true when the base or any child wrote something.
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
            
            if (PackageProperties != null)
            {
                hasChildren = true;
                PackageProperties.GetBimlFragment(builder, indentCount, false);
            }
            if (Operation != null)
            {
                hasChildren = true;
                Operation.GetBimlFragment(builder, indentCount, false);
            }
            if (Server != null)
            {
                hasChildren = true;
                Server.GetBimlFragment(builder, indentCount, false);
            }
            if (ExportStatistics != null)
            {
                hasChildren = true;
                ExportStatistics.GetBimlFragment(builder, indentCount, false);
            }
            if (Checksums != null)
            {
                hasChildren = true;
                Checksums.GetBimlFragment(builder, indentCount, false);
            }
            return hasChildren;
        }

        public override bool HasAnyBimlChildNodes()
        {
            // Must stay in agreement with GetBimlChildFragment. GetBimlFragment uses this result
            // to choose between a self-closing tag and an open and close pair, so a mismatch would
            // give an empty pair or lose the children.
            return PackageProperties != null || Operation != null || Server != null || ExportStatistics != null || Checksums != null || base.HasAnyBimlChildNodes();
        }
    }
}
