/*
 * Holds six optional string values (Identity, Start, End, ProductName, ProductVersion,
 * ProductSchema) on a tree node and keeps them in step with a mapped XML element and with BIML and
 * JSON text. Values reach the node in four ways: through ParseChild while reading, through
 * CopyFrom, MergeFrom and DuplicateInto when nodes are copied, or directly through the setters.
 * Each setter honours the node's read-only state, raises change notifications and records whether
 * the value was explicitly set. The per-property emit methods, reached through EmitXmlForAction or
 * EmitXmlForProperty, check that flag before they create or update a child element, and a null
 * value removes the element together with its leading whitespace. Parsing matches child names in
 * the parser context's default namespace, while emitting, merging and BIML output use one fixed
 * serialization namespace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Xml;
namespace Ixvatro.Biml.DacpacEmitter.Model
{
        /// <summary>
        /// Every one of the six properties has the same shape: a backing field, an explicit-set
        /// flag and an assignment counter, all private to the instance. All of them start null or
        /// false and are set only through the property setters.
        /// </summary>
        public class DacOriginOperation:AstNode
        {
            /// <summary>
            /// Backing value for Identity. While it is null, Identity_EmitSingletonXml removes any
            /// Identity element, and both BIML and JSON output leave the property out.
            /// </summary>
            private string _identity;
            /// <summary>
            /// Turns true whenever a setter call actually changes the value, including a change
            /// from a string to null; nothing shown ever resets it. Identity_EmitSingletonXml
            /// writes or updates the element only while this is true.
            /// </summary>
            private bool _isIdentityExplicitlySet;
            
            /// <summary>
            /// Gets or sets the Identity property.
            /// </summary>
            [AstXNameBinding("Identity", PropertyRole.Unspecified, SchemaType.Element, false)]
            public string Identity
            {
                get
                { 
                    return _identity;
                }
            
                set
                {
                    // When the node is read-only and the global override is off, the assignment is
                    // dropped without an exception. Callers such as CopyFrom, MergeFrom and
                    // DuplicateInto therefore see no error when a value fails to change.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                    {
                        
                        // Counts every accepted assignment, even one that repeats the current
                        // value; assignments rejected by the read-only guard are not counted.
                        _countSetIdentity++;
                        
                        // With change infrastructure switched off globally, the value is stored
                        // without any event. The explicit-set flag still follows the same
                        // changed-value rule, so a later XML emit behaves the same as in the
                        // notifying path.
                        if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            // String != compares contents ordinally, so assigning an equal string
                            // held in a different instance does not count as a change and does not
                            // set the flag.
                            if (_identity != value)
                            {
                                _isIdentityExplicitlySet = true;
                            }
                            _identity = value;
                        }
                        else
                        {
                            // Notifications fire only on a real change. If the field already holds
                            // "a", setting "a" again raises nothing and leaves the flag as it was;
                            // setting "b" runs the whole block.
                            if (_identity != value)
                            {
                                // The old value is captured before it is overwritten, so the
                                // change event can report both the old and the new value.
                                string _Identity_oldValue = _identity;
                                _identity = value;
                                // The flag is set before either notification, so any handler
                                // reached from them already sees Identity as explicitly set.
                                _isIdentityExplicitlySet = true;
                                // The framework change event carries the property name, the old
                                // value and the new value. It is raised before the optional
                                // notification target is told.
                                VulcanOnPropertyChanged("Identity", _Identity_oldValue, _identity);
                                // The notification target is optional; when there is none, only
                                // the framework event above is raised.
                                if (PropertyChangeNotificationTarget != null)
                                {
                                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Identity"));
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Per-instance tally of accepted Identity assignments, updated by the setter before
            /// its change check.
            /// </summary>
            private int _countSetIdentity = 0;
        

                
            /// <summary>
            /// Backing value for Start. Its setter follows the same read-only guard, ordinal change
            /// test and notification order as Identity.
            /// </summary>
            private string _start;
            /// <summary>
            /// Explicit-set flag for Start, turned on by any changing assignment and consulted by
            /// Start_EmitSingletonXml in the same way as the Identity flag.
            /// </summary>
            private bool _isStartExplicitlySet;
            
            /// <summary>
            /// Gets or sets the Start property.
            /// </summary>
            [AstXNameBinding("Start", PropertyRole.Unspecified, SchemaType.Element, false)]
            public string Start
            {
                get
                { 
                    return _start;
                }
            
                set
                {
                    // Read-only nodes silently ignore Start assignments unless the global override
                    // is on.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                    {
                        
                        _countSetStart++;
                        
                        if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            // With notifications disabled, the flag still turns on only when the
                            // new Start value differs from the stored one.
                            if (_start != value)
                            {
                                _isStartExplicitlySet = true;
                            }
                            _start = value;
                        }
                        else
                        {
                            if (_start != value)
                            {
                                string _Start_oldValue = _start;
                                // Order matters here: store the value, mark it explicit, then
                                // notify, so listeners observe the final state.
                                _start = value;
                                _isStartExplicitlySet = true;
                                VulcanOnPropertyChanged("Start", _Start_oldValue, _start);
                                if (PropertyChangeNotificationTarget != null)
                                {
                                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Start"));
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Counts accepted Start assignments, including repeats of the current value.
            /// </summary>
            private int _countSetStart = 0;
        

                
            /// <summary>
            /// Backing value for End; null means no End element and no End output in BIML or JSON.
            /// </summary>
            private string _end;
            /// <summary>
            /// Explicit-set flag for End, read by End_EmitSingletonXml before it writes anything.
            /// </summary>
            private bool _isEndExplicitlySet;
            
            /// <summary>
            /// Gets or sets the End property.
            /// </summary>
            [AstXNameBinding("End", PropertyRole.Unspecified, SchemaType.Element, false)]
            public string End
            {
                get
                { 
                    return _end;
                }
            
                set
                {
                    // Same read-only guard as the other setters: a rejected assignment changes
                    // nothing and raises nothing.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                    {
                        
                        _countSetEnd++;
                        
                        if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            if (_end != value)
                            {
                                _isEndExplicitlySet = true;
                            }
                            _end = value;
                        }
                        else
                        {
                            if (_end != value)
                            {
                                // Old value kept so the change event can report the transition;
                                // nothing fires when the value is unchanged.
                                string _End_oldValue = _end;
                                _end = value;
                                _isEndExplicitlySet = true;
                                VulcanOnPropertyChanged("End", _End_oldValue, _end);
                                if (PropertyChangeNotificationTarget != null)
                                {
                                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("End"));
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Counts accepted End assignments.
            /// </summary>
            private int _countSetEnd = 0;
        

                
            /// <summary>
            /// Backing value for ProductName; an empty string differs from null and is treated as
            /// present content.
            /// </summary>
            private string _productName;
            /// <summary>
            /// Explicit-set flag for ProductName, consulted by ProductName_EmitSingletonXml.
            /// </summary>
            private bool _isProductNameExplicitlySet;
            
            /// <summary>
            /// Gets or sets the ProductName property.
            /// </summary>
            [AstXNameBinding("ProductName", PropertyRole.Unspecified, SchemaType.Element, false)]
            public string ProductName
            {
                get
                { 
                    return _productName;
                }
            
                set
                {
                    // Assignments to a read-only node are dropped unless the global override is
                    // set.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                    {
                        
                        _countSetProductName++;
                        
                        if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            if (_productName != value)
                            {
                                _isProductNameExplicitlySet = true;
                            }
                            _productName = value;
                        }
                        else
                        {
                            if (_productName != value)
                            {
                                // Only a real change reaches this point, so repeated identical
                                // assignments produce no notifications.
                                string _ProductName_oldValue = _productName;
                                _productName = value;
                                _isProductNameExplicitlySet = true;
                                VulcanOnPropertyChanged("ProductName", _ProductName_oldValue, _productName);
                                if (PropertyChangeNotificationTarget != null)
                                {
                                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProductName"));
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Counts accepted ProductName assignments.
            /// </summary>
            private int _countSetProductName = 0;
        

                
            /// <summary>
            /// Backing value for ProductVersion, held as plain text with no parsing or validation.
            /// </summary>
            private string _productVersion;
            /// <summary>
            /// Explicit-set flag for ProductVersion, consulted by ProductVersion_EmitSingletonXml.
            /// </summary>
            private bool _isProductVersionExplicitlySet;
            
            /// <summary>
            /// Gets or sets the ProductVersion property.
            /// </summary>
            [AstXNameBinding("ProductVersion", PropertyRole.Unspecified, SchemaType.Element, false)]
            public string ProductVersion
            {
                get
                { 
                    return _productVersion;
                }
            
                set
                {
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                    {
                        
                        // Counted before the change test, so setting the same ProductVersion twice
                        // adds two to the tally.
                        _countSetProductVersion++;
                        
                        if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            if (_productVersion != value)
                            {
                                _isProductVersionExplicitlySet = true;
                            }
                            _productVersion = value;
                        }
                        else
                        {
                            if (_productVersion != value)
                            {
                                string _ProductVersion_oldValue = _productVersion;
                                _productVersion = value;
                                _isProductVersionExplicitlySet = true;
                                // The framework event comes first, then the optional target, as in
                                // every other setter.
                                VulcanOnPropertyChanged("ProductVersion", _ProductVersion_oldValue, _productVersion);
                                if (PropertyChangeNotificationTarget != null)
                                {
                                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProductVersion"));
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Counts accepted ProductVersion assignments.
            /// </summary>
            private int _countSetProductVersion = 0;
        

                
            /// <summary>
            /// Backing value for ProductSchema, held as plain text.
            /// </summary>
            private string _productSchema;
            /// <summary>
            /// Explicit-set flag for ProductSchema, consulted by ProductSchema_EmitSingletonXml.
            /// </summary>
            private bool _isProductSchemaExplicitlySet;
            
            /// <summary>
            /// Gets or sets the ProductSchema property.
            /// </summary>
            [AstXNameBinding("ProductSchema", PropertyRole.Unspecified, SchemaType.Element, false)]
            public string ProductSchema
            {
                get
                { 
                    return _productSchema;
                }
            
                set
                {
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                    {
                        
                        _countSetProductSchema++;
                        
                        // With notifications disabled, ProductSchema is stored silently, but the
                        // flag is still set on a real change.
                        if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            if (_productSchema != value)
                            {
                                _isProductSchemaExplicitlySet = true;
                            }
                            _productSchema = value;
                        }
                        else
                        {
                            if (_productSchema != value)
                            {
                                // The old value is captured so the event can carry both the old
                                // and the new ProductSchema.
                                string _ProductSchema_oldValue = _productSchema;
                                _productSchema = value;
                                _isProductSchemaExplicitlySet = true;
                                VulcanOnPropertyChanged("ProductSchema", _ProductSchema_oldValue, _productSchema);
                                if (PropertyChangeNotificationTarget != null)
                                {
                                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProductSchema"));
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Counts accepted ProductSchema assignments.
            /// </summary>
            private int _countSetProductSchema = 0;
        

                
            #region AST Construction
            
            /// <summary>
            /// The parent goes to the base node, and then InitializeAstNode runs. That method has
            /// an empty body, so a new node has all six values null and all flags false.
            /// </summary>
            public DacOriginOperation(IFrameworkItem parentItem) : base(parentItem)
            {
                InitializeAstNode();
            }            
            #endregion
            
            #region Support for AST Node action logic
            
            /// <summary>
            /// Returns the value of the object's property by name.
            /// </summary>
            /// <param name="propertyName"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override object GetPropertyValue(string propertyName)
            {
               // Names are matched exactly and case-sensitively, so "identity" is not found here.
               // Any name other than the six falls through to the base lookup.
               if (propertyName == "Identity") {return Identity;}
               if (propertyName == "Start") {return Start;}
               if (propertyName == "End") {return End;}
               if (propertyName == "ProductName") {return ProductName;}
               if (propertyName == "ProductVersion") {return ProductVersion;}
               if (propertyName == "ProductSchema") {return ProductSchema;}
                return base.GetPropertyValue(propertyName);
            }
                    

                    
            /// <summary>
            /// Copies structural/immutable state from the AST node specified into this instance of the AST node.
            /// </summary>
            /// <param name="frameworkItem"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
            {
                // Base state is copied first. The six values follow only when the source is this
                // type; any other source copies just the base state, without an error.
                base.CopyFrom(frameworkItem, unboundReferences);
                
                DacOriginOperation typedFrameworkItem = frameworkItem as DacOriginOperation;
                if (typedFrameworkItem != null)
                {
                    // Each copy goes through a setter, so a read-only target ignores it. A changed
                    // value raises notifications and sets that property's explicit flag.
                    Identity = typedFrameworkItem.Identity;
                    Start = typedFrameworkItem.Start;
                    End = typedFrameworkItem.End;
                    ProductName = typedFrameworkItem.ProductName;
                    ProductVersion = typedFrameworkItem.ProductVersion;
                    ProductSchema = typedFrameworkItem.ProductSchema;
                }            
            }
                    

                    
            /// <summary>
            /// Merges state from the AST node specified into this instance of the AST node.
            /// </summary>
            /// <param name="frameworkItem"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
            {
                // Base merge first. The six values are merged only when the source is this type;
                // otherwise only the base part is merged.
                base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
                
                DacOriginOperation typedFrameworkItem = frameworkItem as DacOriginOperation;

                if (typedFrameworkItem != null)
                {
                    // The mapped XML of this node may be absent. In that case every annotation
                    // step below is skipped and only the values are copied.
                    XElement xObj = XmlMapping.GetXObject() as XElement;

                    // Identity
                    System.Xml.Linq.XName _Identity_xName = System.Xml.Linq.XName.Get("Identity", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    
                    if (xObj != null)
                    {
                        // The lookup uses the fixed serialization namespace. An element parsed
                        // under a different default namespace is not found, so it keeps its
                        // previous annotation.
                        System.Xml.Linq.XElement _Identity_xElem = xObj.Element(_Identity_xName);
                        if (_Identity_xElem != null)
                        {
                            // Any node annotation already on the element is replaced by this node,
                            // so tracing back from the element leads to the merge target rather
                            // than to the source.
                            _Identity_xElem.RemoveAnnotations(typeof(IFrameworkItem));
                            _Identity_xElem.AddAnnotation(this);
                        }
                    }
                    
                    // The value is copied after re-annotation, through the setter: it is dropped
                    // on a read-only node and raises notifications if it changes.
                    Identity = typedFrameworkItem.Identity;

                    // Start
                    System.Xml.Linq.XName _Start_xName = System.Xml.Linq.XName.Get("Start", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    
                    if (xObj != null)
                    {
                        // Same re-annotation for a Start element, when one exists under the fixed
                        // namespace.
                        System.Xml.Linq.XElement _Start_xElem = xObj.Element(_Start_xName);
                        if (_Start_xElem != null)
                        {
                            _Start_xElem.RemoveAnnotations(typeof(IFrameworkItem));
                            _Start_xElem.AddAnnotation(this);
                        }
                    }
                    
                    // Start is copied through its setter after the annotation swap.
                    Start = typedFrameworkItem.Start;

                    // End
                    System.Xml.Linq.XName _End_xName = System.Xml.Linq.XName.Get("End", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    
                    if (xObj != null)
                    {
                        System.Xml.Linq.XElement _End_xElem = xObj.Element(_End_xName);
                        if (_End_xElem != null)
                        {
                            _End_xElem.RemoveAnnotations(typeof(IFrameworkItem));
                            _End_xElem.AddAnnotation(this);
                        }
                    }
                    
                    // End is copied after its element, if present, is re-pointed at this node.
                    End = typedFrameworkItem.End;

                    // ProductName
                    System.Xml.Linq.XName _ProductName_xName = System.Xml.Linq.XName.Get("ProductName", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    
                    if (xObj != null)
                    {
                        System.Xml.Linq.XElement _ProductName_xElem = xObj.Element(_ProductName_xName);
                        if (_ProductName_xElem != null)
                        {
                            _ProductName_xElem.RemoveAnnotations(typeof(IFrameworkItem));
                            _ProductName_xElem.AddAnnotation(this);
                        }
                    }
                    
                    // ProductName follows the same annotate-then-assign order.
                    ProductName = typedFrameworkItem.ProductName;

                    // ProductVersion
                    System.Xml.Linq.XName _ProductVersion_xName = System.Xml.Linq.XName.Get("ProductVersion", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    
                    if (xObj != null)
                    {
                        System.Xml.Linq.XElement _ProductVersion_xElem = xObj.Element(_ProductVersion_xName);
                        if (_ProductVersion_xElem != null)
                        {
                            _ProductVersion_xElem.RemoveAnnotations(typeof(IFrameworkItem));
                            _ProductVersion_xElem.AddAnnotation(this);
                        }
                    }
                    
                    // ProductVersion follows the same annotate-then-assign order.
                    ProductVersion = typedFrameworkItem.ProductVersion;

                    // ProductSchema
                    System.Xml.Linq.XName _ProductSchema_xName = System.Xml.Linq.XName.Get("ProductSchema", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    
                    if (xObj != null)
                    {
                        System.Xml.Linq.XElement _ProductSchema_xElem = xObj.Element(_ProductSchema_xName);
                        if (_ProductSchema_xElem != null)
                        {
                            _ProductSchema_xElem.RemoveAnnotations(typeof(IFrameworkItem));
                            _ProductSchema_xElem.AddAnnotation(this);
                        }
                    }
                    
                    // ProductSchema is the last value merged. The per-property order changes only
                    // the order in which notifications fire.
                    ProductSchema = typedFrameworkItem.ProductSchema;
                    
                }            
            }
                    

                    
            /// <summary>
            /// Runs XML emitter on value specified by action and transforms XObjects for language specific generation as needed.
            /// </summary>
            /// <param name="action"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void EmitXmlForAction(AstEnginePropertyAction action)
            {
                // Base emit runs first, then the emitter for the named property. The tests are
                // separate ifs, but at most one name can match, and an unknown name is handled by
                // the base alone.
                base.EmitXmlForAction(action);
                
               if (action.PropertyName == "Identity")
               {
                    Identity_EmitSingletonXml();
               }
               if (action.PropertyName == "Start")
               {
                    Start_EmitSingletonXml();
               }
               if (action.PropertyName == "End")
               {
                    End_EmitSingletonXml();
               }
               if (action.PropertyName == "ProductName")
               {
                    ProductName_EmitSingletonXml();
               }
               if (action.PropertyName == "ProductVersion")
               {
                    ProductVersion_EmitSingletonXml();
               }
               if (action.PropertyName == "ProductSchema")
               {
                    ProductSchema_EmitSingletonXml();
               }
            }
                    

                    
            /// <summary>
            /// Runs XML emitter on property specified by xml parse path and transforms XObjects for language specific generation as needed.
            /// </summary>
            /// <param name="propertyName"></param>
            /// <param name="index"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void EmitXmlForProperty(string propertyName, int index)
            {
                // The index goes to the base but is not used for these six properties, since each
                // holds a single value.
                base.EmitXmlForProperty(propertyName, index);
                
               if (propertyName == "Identity")
               {
                    Identity_EmitSingletonXml();
               }
               if (propertyName == "Start")
               {
                    Start_EmitSingletonXml();
               }
               if (propertyName == "End")
               {
                    End_EmitSingletonXml();
               }
               if (propertyName == "ProductName")
               {
                    ProductName_EmitSingletonXml();
               }
               if (propertyName == "ProductVersion")
               {
                    ProductVersion_EmitSingletonXml();
               }
               if (propertyName == "ProductSchema")
               {
                    ProductSchema_EmitSingletonXml();
               }
            }
                

                
        /// <summary>
        /// Emits all XObjects for this singleton property based on the current internal property value.
        /// </summary>
        private void Identity_EmitSingletonXml()
        {
            // Works on the XElement currently mapped to this node; when there is none, neither
            // branch below runs and nothing is emitted.
            System.Xml.Linq.XElement xObj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            
            // A null Identity means the element should not exist, so any existing element is
            // removed.
            if (xObj != null && Identity == null)
            {
                System.Xml.Linq.XElement oldxObj = xObj.Element(System.Xml.Linq.XName.Get("Identity", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (oldxObj != null)
                {
                    // Walks backward over the run of text nodes just before the element, which
                    // holds its indentation, removing each one until a non-text node or the start
                    // of the parent. The previous node is read before Remove because a removed
                    // node no longer has siblings.
                    System.Xml.Linq.XText _prevNode = oldxObj.PreviousNode as System.Xml.Linq.XText;
                    while (_prevNode != null)
                    {
                        System.Xml.Linq.XText _tmpNode = _prevNode.PreviousNode as System.Xml.Linq.XText;
                        _prevNode.Remove();
                        _prevNode = _tmpNode;
                    }
                
                      // The element itself is removed only after its leading padding, so no
                      // dangling whitespace is left in front of the next sibling.
                      oldxObj.Remove();
                      // If no child elements remain and only whitespace is left, all nodes are
                      // cleared. The parent's content is then empty instead of holding stray
                      // indentation.
                      if(!xObj.HasElements && xObj.Value.IsNullOrWhiteSpace())
                      {
                         xObj.RemoveNodes();
                      }
                }
                
                // Returning here keeps the add branch from running for a null value.
                return;
            }
            
               if (xObj != null && Identity != null)
               {
                    
                    
                System.Xml.Linq.XName xEleMonik = System.Xml.Linq.XName.Get("Identity", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                
                    // A non-null value that was never explicitly set is not written, and an
                    // existing element is left untouched.
                    if (_isIdentityExplicitlySet)
                    {
                        // An existing element is reused, so its position and surrounding
                        // whitespace stay as they are and only its text is replaced.
                        System.Xml.Linq.XElement eleToAdd = xObj.Element(xEleMonik);
                        
                        if (eleToAdd == null)
                        {
                            eleToAdd = new System.Xml.Linq.XElement(xEleMonik);
                            
                            bool dynTabSpacing = XmlEmitter.UsesTabSpacing(xObj);
                            // A parent that already has nodes gets a single tab before the new
                            // element, added after its last node. An empty parent gets both
                            // paddings from the emitter helper, at depth 1 before the child and
                            // depth 0 before the parent's closing tag.
                            System.Xml.Linq.XText leftPad = (xObj.Nodes().Count() > 0) ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(xObj, 1, true, dynTabSpacing);
                            System.Xml.Linq.XText rightPad = XmlEmitter.GetLeftPadding(xObj, 0, true, dynTabSpacing);
                            
                            // If either padding is unavailable, the element is appended with no
                            // whitespace at all rather than with only one side padded.
                            if (leftPad != null && rightPad != null)
                            {
                                xObj.Add(leftPad, eleToAdd, rightPad);
                            }
                            else
                            {
                                xObj.Add(eleToAdd);
                            }
                        }
                        
                        // Setting Value replaces the element's whole content with one text node
                        // holding the current Identity.
                        eleToAdd.Value = Identity == null ? string.Empty : Identity.ToString();
                    }
                }
            }
                
        /// <summary>
        /// Emits all XObjects for this singleton property based on the current internal property value.
        /// </summary>
        private void Start_EmitSingletonXml()
        {
            // Same shape as Identity_EmitSingletonXml: with no mapped element, nothing happens.
            System.Xml.Linq.XElement xObj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            
            if (xObj != null && Start == null)
            {
                System.Xml.Linq.XElement oldxObj = xObj.Element(System.Xml.Linq.XName.Get("Start", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (oldxObj != null)
                {
                    // Removes the indentation text nodes in front of the Start element, walking
                    // backward until a non-text sibling is reached.
                    System.Xml.Linq.XText _prevNode = oldxObj.PreviousNode as System.Xml.Linq.XText;
                    while (_prevNode != null)
                    {
                        System.Xml.Linq.XText _tmpNode = _prevNode.PreviousNode as System.Xml.Linq.XText;
                        _prevNode.Remove();
                        _prevNode = _tmpNode;
                    }
                
                      oldxObj.Remove();
                      if(!xObj.HasElements && xObj.Value.IsNullOrWhiteSpace())
                      {
                         xObj.RemoveNodes();
                      }
                }
                
                return;
            }
            
               if (xObj != null && Start != null)
               {
                    
                    
                System.Xml.Linq.XName xEleMonik = System.Xml.Linq.XName.Get("Start", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                
                    // Start is written only after a changing assignment has marked it explicit.
                    if (_isStartExplicitlySet)
                    {
                        System.Xml.Linq.XElement eleToAdd = xObj.Element(xEleMonik);
                        
                        if (eleToAdd == null)
                        {
                            eleToAdd = new System.Xml.Linq.XElement(xEleMonik);
                            
                            bool dynTabSpacing = XmlEmitter.UsesTabSpacing(xObj);
                            // Tab-only left padding when the parent already has content; otherwise
                            // both paddings come from the emitter helper.
                            System.Xml.Linq.XText leftPad = (xObj.Nodes().Count() > 0) ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(xObj, 1, true, dynTabSpacing);
                            System.Xml.Linq.XText rightPad = XmlEmitter.GetLeftPadding(xObj, 0, true, dynTabSpacing);
                            
                            if (leftPad != null && rightPad != null)
                            {
                                xObj.Add(leftPad, eleToAdd, rightPad);
                            }
                            else
                            {
                                xObj.Add(eleToAdd);
                            }
                        }
                        
                        // Start's text replaces whatever content the element held.
                        eleToAdd.Value = Start == null ? string.Empty : Start.ToString();
                    }
                }
            }
                
        /// <summary>
        /// Emits all XObjects for this singleton property based on the current internal property value.
        /// </summary>
        private void End_EmitSingletonXml()
        {
            // End emitter: removes the End element when End is null and creates or updates it when
            // End is explicit.
            System.Xml.Linq.XElement xObj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            
            if (xObj != null && End == null)
            {
                System.Xml.Linq.XElement oldxObj = xObj.Element(System.Xml.Linq.XName.Get("End", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (oldxObj != null)
                {
                    System.Xml.Linq.XText _prevNode = oldxObj.PreviousNode as System.Xml.Linq.XText;
                    while (_prevNode != null)
                    {
                        System.Xml.Linq.XText _tmpNode = _prevNode.PreviousNode as System.Xml.Linq.XText;
                        _prevNode.Remove();
                        _prevNode = _tmpNode;
                    }
                
                      oldxObj.Remove();
                      // A parent left with only whitespace after End is removed has its nodes
                      // cleared.
                      if(!xObj.HasElements && xObj.Value.IsNullOrWhiteSpace())
                      {
                         xObj.RemoveNodes();
                      }
                }
                
                return;
            }
            
               if (xObj != null && End != null)
               {
                    
                    
                System.Xml.Linq.XName xEleMonik = System.Xml.Linq.XName.Get("End", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                
                    // An End value that is not explicitly set leaves the XML as it is.
                    if (_isEndExplicitlySet)
                    {
                        System.Xml.Linq.XElement eleToAdd = xObj.Element(xEleMonik);
                        
                        if (eleToAdd == null)
                        {
                            eleToAdd = new System.Xml.Linq.XElement(xEleMonik);
                            
                            bool dynTabSpacing = XmlEmitter.UsesTabSpacing(xObj);
                            System.Xml.Linq.XText leftPad = (xObj.Nodes().Count() > 0) ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(xObj, 1, true, dynTabSpacing);
                            System.Xml.Linq.XText rightPad = XmlEmitter.GetLeftPadding(xObj, 0, true, dynTabSpacing);
                            
                            if (leftPad != null && rightPad != null)
                            {
                                xObj.Add(leftPad, eleToAdd, rightPad);
                            }
                            else
                            {
                                xObj.Add(eleToAdd);
                            }
                        }
                        
                        // End's text replaces the element's content.
                        eleToAdd.Value = End == null ? string.Empty : End.ToString();
                    }
                }
            }
                
        /// <summary>
        /// Emits all XObjects for this singleton property based on the current internal property value.
        /// </summary>
        private void ProductName_EmitSingletonXml()
        {
            // ProductName emitter, with the same remove-or-write rules as the other five.
            System.Xml.Linq.XElement xObj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            
            if (xObj != null && ProductName == null)
            {
                System.Xml.Linq.XElement oldxObj = xObj.Element(System.Xml.Linq.XName.Get("ProductName", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (oldxObj != null)
                {
                    System.Xml.Linq.XText _prevNode = oldxObj.PreviousNode as System.Xml.Linq.XText;
                    while (_prevNode != null)
                    {
                        System.Xml.Linq.XText _tmpNode = _prevNode.PreviousNode as System.Xml.Linq.XText;
                        _prevNode.Remove();
                        _prevNode = _tmpNode;
                    }
                
                      // The ProductName element is removed after the text nodes before it.
                      oldxObj.Remove();
                      if(!xObj.HasElements && xObj.Value.IsNullOrWhiteSpace())
                      {
                         xObj.RemoveNodes();
                      }
                }
                
                return;
            }
            
               if (xObj != null && ProductName != null)
               {
                    
                    
                System.Xml.Linq.XName xEleMonik = System.Xml.Linq.XName.Get("ProductName", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                
                    // Only explicit ProductName values are written to the XML.
                    if (_isProductNameExplicitlySet)
                    {
                        System.Xml.Linq.XElement eleToAdd = xObj.Element(xEleMonik);
                        
                        if (eleToAdd == null)
                        {
                            eleToAdd = new System.Xml.Linq.XElement(xEleMonik);
                            
                            bool dynTabSpacing = XmlEmitter.UsesTabSpacing(xObj);
                            System.Xml.Linq.XText leftPad = (xObj.Nodes().Count() > 0) ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(xObj, 1, true, dynTabSpacing);
                            System.Xml.Linq.XText rightPad = XmlEmitter.GetLeftPadding(xObj, 0, true, dynTabSpacing);
                            
                            if (leftPad != null && rightPad != null)
                            {
                                xObj.Add(leftPad, eleToAdd, rightPad);
                            }
                            else
                            {
                                xObj.Add(eleToAdd);
                            }
                        }
                        
                        // The ProductName text replaces the element's content.
                        eleToAdd.Value = ProductName == null ? string.Empty : ProductName.ToString();
                    }
                }
            }
                
        /// <summary>
        /// Emits all XObjects for this singleton property based on the current internal property value.
        /// </summary>
        private void ProductVersion_EmitSingletonXml()
        {
            // ProductVersion emitter, with the same remove-or-write rules.
            System.Xml.Linq.XElement xObj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            
            if (xObj != null && ProductVersion == null)
            {
                System.Xml.Linq.XElement oldxObj = xObj.Element(System.Xml.Linq.XName.Get("ProductVersion", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (oldxObj != null)
                {
                    System.Xml.Linq.XText _prevNode = oldxObj.PreviousNode as System.Xml.Linq.XText;
                    while (_prevNode != null)
                    {
                        System.Xml.Linq.XText _tmpNode = _prevNode.PreviousNode as System.Xml.Linq.XText;
                        _prevNode.Remove();
                        _prevNode = _tmpNode;
                    }
                
                      oldxObj.Remove();
                      if(!xObj.HasElements && xObj.Value.IsNullOrWhiteSpace())
                      {
                         xObj.RemoveNodes();
                      }
                }
                
                return;
            }
            
               if (xObj != null && ProductVersion != null)
               {
                    
                    
                System.Xml.Linq.XName xEleMonik = System.Xml.Linq.XName.Get("ProductVersion", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                
                    // Only explicit ProductVersion values are written.
                    if (_isProductVersionExplicitlySet)
                    {
                        System.Xml.Linq.XElement eleToAdd = xObj.Element(xEleMonik);
                        
                        if (eleToAdd == null)
                        {
                            eleToAdd = new System.Xml.Linq.XElement(xEleMonik);
                            
                            bool dynTabSpacing = XmlEmitter.UsesTabSpacing(xObj);
                            System.Xml.Linq.XText leftPad = (xObj.Nodes().Count() > 0) ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(xObj, 1, true, dynTabSpacing);
                            System.Xml.Linq.XText rightPad = XmlEmitter.GetLeftPadding(xObj, 0, true, dynTabSpacing);
                            
                            if (leftPad != null && rightPad != null)
                            {
                                xObj.Add(leftPad, eleToAdd, rightPad);
                            }
                            else
                            {
                                xObj.Add(eleToAdd);
                            }
                        }
                        
                        // The ProductVersion text replaces the element's content.
                        eleToAdd.Value = ProductVersion == null ? string.Empty : ProductVersion.ToString();
                    }
                }
            }
                
        /// <summary>
        /// Emits all XObjects for this singleton property based on the current internal property value.
        /// </summary>
        private void ProductSchema_EmitSingletonXml()
        {
            // ProductSchema emitter, with the same remove-or-write rules.
            System.Xml.Linq.XElement xObj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            
            if (xObj != null && ProductSchema == null)
            {
                System.Xml.Linq.XElement oldxObj = xObj.Element(System.Xml.Linq.XName.Get("ProductSchema", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                if (oldxObj != null)
                {
                    System.Xml.Linq.XText _prevNode = oldxObj.PreviousNode as System.Xml.Linq.XText;
                    while (_prevNode != null)
                    {
                        System.Xml.Linq.XText _tmpNode = _prevNode.PreviousNode as System.Xml.Linq.XText;
                        _prevNode.Remove();
                        _prevNode = _tmpNode;
                    }
                
                      oldxObj.Remove();
                      if(!xObj.HasElements && xObj.Value.IsNullOrWhiteSpace())
                      {
                         xObj.RemoveNodes();
                      }
                }
                
                return;
            }
            
               if (xObj != null && ProductSchema != null)
               {
                    
                    
                System.Xml.Linq.XName xEleMonik = System.Xml.Linq.XName.Get("ProductSchema", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                
                    // Only explicit ProductSchema values are written.
                    if (_isProductSchemaExplicitlySet)
                    {
                        System.Xml.Linq.XElement eleToAdd = xObj.Element(xEleMonik);
                        
                        if (eleToAdd == null)
                        {
                            eleToAdd = new System.Xml.Linq.XElement(xEleMonik);
                            
                            bool dynTabSpacing = XmlEmitter.UsesTabSpacing(xObj);
                            System.Xml.Linq.XText leftPad = (xObj.Nodes().Count() > 0) ? new System.Xml.Linq.XText("\t") : XmlEmitter.GetLeftPadding(xObj, 1, true, dynTabSpacing);
                            System.Xml.Linq.XText rightPad = XmlEmitter.GetLeftPadding(xObj, 0, true, dynTabSpacing);
                            
                            if (leftPad != null && rightPad != null)
                            {
                                xObj.Add(leftPad, eleToAdd, rightPad);
                            }
                            else
                            {
                                xObj.Add(eleToAdd);
                            }
                        }
                        
                        // The ProductSchema text replaces the element's content.
                        eleToAdd.Value = ProductSchema == null ? string.Empty : ProductSchema.ToString();
                    }
                }
            }
                
            /// <summary>
            /// Does any necessary initialization/construction of AST Node.
            /// </summary>
            private void InitializeAstNode()
            {
            }     
            
            /// <summary>
            /// Gets the name of the Xml element associated with this object.
            /// </summary>
            public override string GetSchemaLocalName()
            {
                // "Operation" is returned only when both hold: the parent is a DacOrigin and the
                // node sits in the Operation mapping slot. The same node under another parent or
                // slot takes the base name.
                if (ParentItem is DacOrigin && XmlMapping.PropertyName == "Operation")
                {
                    return "Operation";
                }
                
                return base.GetSchemaLocalName();
            }
            
            #endregion          
            #region Binding action logic
            
            /// <summary>
            /// Returns the scope boundaries for the item to be used by the binder engine.
            /// </summary>
            public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
            {
                // The node's own scope boundary is its only one, returned in a new list on each
                // call.
                return new List<IScopeBoundary>() { ScopeBoundary };
            }            
            #endregion 
            #region Duplication
                      
            /// <summary>
            /// Duplicates the current AST node.
            /// </summary>
            public override IFrameworkItem Duplicate()
            {
                // Every Duplicate overload funnels into the two-argument form: the parent defaults
                // to the current parent, and the mapping defaults to a new empty dictionary.
                return Duplicate(ParentItem);
            }
                    

                    
            /// <summary>
            /// Duplicates the current AST node.
            /// </summary>
            /// <param name="duplicateMapping"></param>
            public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
            {
                return Duplicate(ParentItem, duplicateMapping);
            }
                    

                    
            /// <summary>
            /// Duplicates the current AST node.
            /// </summary>
            /// <param name="parentItem"></param>
            public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
            {
                return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
            }
                    

                    
            /// <summary>
            /// Duplicates the current AST node.
            /// </summary>
            /// <param name="parentItem"></param>
            /// <param name="duplicateMapping"></param>
            public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
            {
                // Fills duplicateMapping with source-to-copy entries, which must include this
                // node. If no entry for this node is added, the indexer below throws
                // KeyNotFoundException.
                Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
                // Structure and values are copied into the mapped copy before that copy is
                // returned.
                DuplicateInto(duplicateMapping[this], duplicateMapping);
                return duplicateMapping[this];
            }
                    

                    
            /// <summary>
            /// Duplicates the properties of the AST node into the target AST node instance.
            /// </summary>
            /// <param name="targetItem"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
            {
                // Base duplication runs before the type check, so a null or mismatched target
                // throws ArgumentException only after the base step has run.
                base.DuplicateInto(targetItem, duplicateMapping);
                // IsAssignableFrom also accepts subclasses of this type as targets.
                if (targetItem == null || !typeof(DacOriginOperation).IsAssignableFrom(targetItem.GetType()))
                {
                    throw new System.ArgumentException("Provided target node is not of the correct type.");
                }
                DacOriginOperation specificTarget = (DacOriginOperation)targetItem;
                
            // Values are assigned through the target's setters, so a read-only target keeps its
            // own values, and a changed value marks the target's property explicit.
            specificTarget.Identity = Identity;
            specificTarget.Start = Start;
            specificTarget.End = End;
            specificTarget.ProductName = ProductName;
            specificTarget.ProductVersion = ProductVersion;
            specificTarget.ProductSchema = ProductSchema;
            }
                
            /// <summary>
            /// Builds an empty node under the given parent that keeps only the mapping's property
            /// name. GetSchemaLocalName therefore resolves the same way on the husk, while all six
            /// values stay null.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
            {
                return new DacOriginOperation(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName }};
            }

            #endregion        
            #region Serialization

            /// <summary>
            /// Serializes this class to a JSON representation.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void GetJson(StringBuilder builder,
                                         ref bool includeLeadingComma,
                                         bool includeGuid,
                                         bool includeScopedName,
                                         bool camelCaseNames,
                                         bool includeObjectType,
                                         bool includeDefaultValues,
                                         bool includeNullValues,
                                         bool includeEmptyCollections)
            {
                // Base members are written first. includeLeadingComma is shared by ref, so
                // whatever was written last decides whether the next field needs a leading comma.
                base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                
        // Null values are skipped unless includeNullValues is set; includeDefaultValues plays no
        // part here. Example with camelCase on, the flag false on entry, Identity "A", Start null
        // and End "B": writes "identity": "A", sets the flag, skips Start, then writes ,"end":
        // "B".
        if (Identity != null || includeNullValues)
        {
             // Non-null text goes through JsonEscape inside double quotes, while null is written
             // as the bare literal null.
             builder.AppendFormat("{0}\"{1}\": {2}",
                                  includeLeadingComma ? "," : string.Empty,
                                  camelCaseNames ? "identity" : "Identity",
                                  Identity == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Identity.ToString()) + "\"");
             // After any field is written, every later field gets a comma in front.
             includeLeadingComma = true;
        }

        if (Start != null || includeNullValues)
        {
             // Start uses the same skip, escape and comma rules as Identity.
             builder.AppendFormat("{0}\"{1}\": {2}",
                                  includeLeadingComma ? "," : string.Empty,
                                  camelCaseNames ? "start" : "Start",
                                  Start == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Start.ToString()) + "\"");
             includeLeadingComma = true;
        }

        if (End != null || includeNullValues)
        {
             // End uses the same skip, escape and comma rules.
             builder.AppendFormat("{0}\"{1}\": {2}",
                                  includeLeadingComma ? "," : string.Empty,
                                  camelCaseNames ? "end" : "End",
                                  End == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(End.ToString()) + "\"");
             includeLeadingComma = true;
        }

        if (ProductName != null || includeNullValues)
        {
             // ProductName uses the same skip, escape and comma rules.
             builder.AppendFormat("{0}\"{1}\": {2}",
                                  includeLeadingComma ? "," : string.Empty,
                                  camelCaseNames ? "productName" : "ProductName",
                                  ProductName == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(ProductName.ToString()) + "\"");
             includeLeadingComma = true;
        }

        if (ProductVersion != null || includeNullValues)
        {
             // ProductVersion uses the same skip, escape and comma rules.
             builder.AppendFormat("{0}\"{1}\": {2}",
                                  includeLeadingComma ? "," : string.Empty,
                                  camelCaseNames ? "productVersion" : "ProductVersion",
                                  ProductVersion == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(ProductVersion.ToString()) + "\"");
             includeLeadingComma = true;
        }

        if (ProductSchema != null || includeNullValues)
        {
             // ProductSchema is written last; an empty string is written as "" because it is not
             // null.
             builder.AppendFormat("{0}\"{1}\": {2}",
                                  includeLeadingComma ? "," : string.Empty,
                                  camelCaseNames ? "productSchema" : "ProductSchema",
                                  ProductSchema == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(ProductSchema.ToString()) + "\"");
             includeLeadingComma = true;
        }
            }

            #endregion 
            #region XmlParsePath helpers

            /// <summary>
            /// Given an XmlParsePath path, determines the runtime system reflection information for the path.
            /// </summary>
            /// <param name="input"></param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
            {
                //For each property check right up front if it directly matches
                if (input.IndexOf("/", StringComparison.Ordinal) < 0)
                {
                   // Reached only for paths without a slash; a null input throws
                   // NullReferenceException at the IndexOf test first. Exact, case-sensitive names
                   // map to the public property through reflection.
                   if (input == "Identity") {return typeof(DacOriginOperation).GetProperty("Identity"); }
                   if (input == "Start") {return typeof(DacOriginOperation).GetProperty("Start"); }
                   if (input == "End") {return typeof(DacOriginOperation).GetProperty("End"); }
                   if (input == "ProductName") {return typeof(DacOriginOperation).GetProperty("ProductName"); }
                   if (input == "ProductVersion") {return typeof(DacOriginOperation).GetProperty("ProductVersion"); }
                   if (input == "ProductSchema") {return typeof(DacOriginOperation).GetProperty("ProductSchema"); }
                }

                // Paths that contain a slash, and single names that are not one of the six, are
                // resolved by AstNode's static resolver.
                return AstNode.GetReflectionInfoFromXmlParsePath(input);
            }
                    

            /// <summary>
            /// Get the parent properties of the current object type using system reflection.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
            {
                // Returns a new, empty list on every call, because this type declares no parent
                // properties.
                List<PropertyInfo> props = new List<PropertyInfo>();
                return props;
            }
            #endregion
            
            #region Structure Equality Virtuals
            
            /// <summary>
            /// Null, or an object of another type, compares unequal. Otherwise the typed overload
            /// checks base structure and then the six values.
            /// </summary>
            public override bool StructureEquals(object value)
            {
                DacOriginOperation assigned = value as DacOriginOperation;
                return assigned != null && this.StructureEquals(assigned);
            }
            
            /// <summary>
            /// Stops at the first difference: base structure first, then each value in declaration
            /// order.
            /// </summary>
            private bool StructureEquals(DacOriginOperation value)
            {
                if (!base.StructureEquals(value))
                {
                    return false;
                }
                
                    // Ordinal string comparison: two nulls are equal, but null and an empty string
                    // are not.
                    if (this.Identity != value.Identity) {return false;}

                    if (this.Start != value.Start) {return false;}

                    if (this.End != value.End) {return false;}

                    if (this.ProductName != value.ProductName) {return false;}

                    if (this.ProductVersion != value.ProductVersion) {return false;}

                    if (this.ProductSchema != value.ProductSchema) {return false;}
                return true;
            }
            #endregion
            
            #region Support for XSD advertizedElementName            
            /// <summary>
            /// The friendly type name of the instance.
            /// </summary>
            public static string FriendlyTypeNameStatic { get { return "DacOriginOperation"; } }
            
            /// <summary>
            /// The friendly type name of the instance.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            [Browsable(false)]
            public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
            #endregion
            
            #region ParseChild support
            
            protected override void ParseChild(XElement child, ParserContext context)
            {
                 
               // Child elements are matched in the language's default XML namespace from the
               // parser context. This is not necessarily the fixed package namespace
               // used when emitting. Each match returns at once, so the order of these tests does
               // not matter. Anything unmatched falls through to the base parser.
               if (child.Name == System.Xml.Linq.XName.Get("End", context.LanguageSettings.DefaultXmlNamespace))
               {
                   // child.Value joins all descendant text, so an empty element yields an empty
                   // string rather than null. That still counts as present for emit, BIML and
                   // JSON.
                   this.End = child.Value;
                   // The node annotation lets the element be traced back to this node, and the
                   // string annotation records which property it holds. MergeFrom later swaps only
                   // the node annotation.
                   child.AddAnnotation(this);
                   child.AddAnnotation("End");
                   return;
               }
         
               if (child.Name == System.Xml.Linq.XName.Get("Identity", context.LanguageSettings.DefaultXmlNamespace))
               {
                   // Identity is assigned through its setter, so a read-only node keeps its old
                   // value even though the element is still annotated.
                   this.Identity = child.Value;
                   child.AddAnnotation(this);
                   child.AddAnnotation("Identity");
                   return;
               }
         
               if (child.Name == System.Xml.Linq.XName.Get("ProductName", context.LanguageSettings.DefaultXmlNamespace))
               {
                   // ProductName is parsed the same way: text value, then node and name
                   // annotations.
                   this.ProductName = child.Value;
                   child.AddAnnotation(this);
                   child.AddAnnotation("ProductName");
                   return;
               }
         
               if (child.Name == System.Xml.Linq.XName.Get("ProductSchema", context.LanguageSettings.DefaultXmlNamespace))
               {
                   // ProductSchema is parsed the same way.
                   this.ProductSchema = child.Value;
                   child.AddAnnotation(this);
                   child.AddAnnotation("ProductSchema");
                   return;
               }
         
               if (child.Name == System.Xml.Linq.XName.Get("ProductVersion", context.LanguageSettings.DefaultXmlNamespace))
               {
                   // ProductVersion is parsed the same way.
                   this.ProductVersion = child.Value;
                   child.AddAnnotation(this);
                   child.AddAnnotation("ProductVersion");
                   return;
               }
         
               if (child.Name == System.Xml.Linq.XName.Get("Start", context.LanguageSettings.DefaultXmlNamespace))
               {
                   // Start is parsed the same way.
                   this.Start = child.Value;
                   child.AddAnnotation(this);
                   child.AddAnnotation("Start");
                   return;
               }
                 
                base.ParseChild(child, context);
            }
            #endregion
            #region Generated default values
            
            /// <summary>
            /// All six defaults are null, matching the initial field values, so a property that was
            /// never set equals its default.
            /// </summary>
            public static string IdentityDefaultValue
            {
                get
                {
                   return null;
                }
            }
                    
            public static string StartDefaultValue
            {
                get
                {
                   return null;
                }
            }
                    
            public static string EndDefaultValue
            {
                get
                {
                   return null;
                }
            }
                    
            public static string ProductNameDefaultValue
            {
                get
                {
                   return null;
                }
            }
                    
            public static string ProductVersionDefaultValue
            {
                get
                {
                   return null;
                }
            }
                    
            public static string ProductSchemaDefaultValue
            {
                get
                {
                   return null;
                }
            }
                    
        /// <summary>
        /// Case-sensitive dispatch by name; unknown names go to AstNode's default lookup.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
          if (propertyName == "Identity")
          {
                    return DacOriginOperation.IdentityDefaultValue;
          }
          if (propertyName == "Start")
          {
                    return DacOriginOperation.StartDefaultValue;
          }
          if (propertyName == "End")
          {
                    return DacOriginOperation.EndDefaultValue;
          }
          if (propertyName == "ProductName")
          {
                    return DacOriginOperation.ProductNameDefaultValue;
          }
          if (propertyName == "ProductVersion")
          {
                    return DacOriginOperation.ProductVersionDefaultValue;
          }
          if (propertyName == "ProductSchema")
          {
                    return DacOriginOperation.ProductSchemaDefaultValue;
          }
          return AstNode.GetDefaultValue(propertyName);
        }
            
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast works for string, but because every local default is null, asking for a
            // non-nullable value type here throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
            #endregion
            #region Source emit support
            #region BIML emit support
            public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
            {
                // The element name comes from GetSchemaLocalName, so it depends on the parent and
                // the mapping slot.
                string elemName = GetSchemaLocalName();
                builder.Append(indentCount, "<{0}", elemName);
                GetBimlAttributeFragment(builder);
                // The xmlns attribute, carrying the fixed serialization namespace, is added only
                // when includeDefaultNamespace is true.
                const string defaultNamespaceXmlAttribute = " xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"";
                if (includeDefaultNamespace) builder.Append(defaultNamespaceXmlAttribute);
                // With no child content the element self-closes. For example, a node whose six
                // values are null and whose base reports no children becomes a single self-closing
                // tag.
                if (!HasAnyBimlChildNodes())
                {                
                    builder.AppendLine(" />");
                    return;
                }
                builder.AppendLine(">");

                // Children go one indent level deeper, and the closing tag returns to indentCount.
                GetBimlChildFragment(builder, indentCount + 1);
                    builder.AppendLine(indentCount, "</{0}>", elemName);
            }            

            public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
            {
                // Base children are written before the six value elements.
                var baseEmitted = base.GetBimlChildFragment(builder, indentCount);
                // This flag starts true and is not changed afterwards, so the method returns true
                // whatever the base reported.
                bool childProperyElementEmitted = true;
            
                // Only non-null values are written, and an empty string still produces an empty
                // element; the text passes through EscapeXmlText.
                if (Identity != null) {builder.Append(indentCount, "<Identity>{0}</Identity>", UnencodedXml.EscapeXmlText(Identity == null ? string.Empty : Identity.ToString()));}
                    
                if (Start != null) {builder.Append(indentCount, "<Start>{0}</Start>", UnencodedXml.EscapeXmlText(Start == null ? string.Empty : Start.ToString()));}
                    
                if (End != null) {builder.Append(indentCount, "<End>{0}</End>", UnencodedXml.EscapeXmlText(End == null ? string.Empty : End.ToString()));}
                    
                if (ProductName != null) {builder.Append(indentCount, "<ProductName>{0}</ProductName>", UnencodedXml.EscapeXmlText(ProductName == null ? string.Empty : ProductName.ToString()));}
                    
                if (ProductVersion != null) {builder.Append(indentCount, "<ProductVersion>{0}</ProductVersion>", UnencodedXml.EscapeXmlText(ProductVersion == null ? string.Empty : ProductVersion.ToString()));}
                    
                if (ProductSchema != null) {builder.Append(indentCount, "<ProductSchema>{0}</ProductSchema>", UnencodedXml.EscapeXmlText(ProductSchema == null ? string.Empty : ProductSchema.ToString()));}
                return childProperyElementEmitted || baseEmitted;           
            }     
            
            public override bool HasAnyBimlChildNodes()
            {
                // Uses the same null tests as GetBimlChildFragment, so GetBimlFragment's choice
                // between opening and self-closing matches what would be written; an empty string
                // counts as content.
                return Identity != null 
                || Start != null 
                || End != null 
                || ProductName != null 
                || ProductVersion != null 
                || ProductSchema != null 
                || base.HasAnyBimlChildNodes();
            }                    
            #endregion
            #endregion
        }
}
