/*
 * Writes selected properties of the ObjectCounts node into the XML element that its mapping points
 * to, one child element per property, each named in the 2012/02 DAC serialization namespace. Every
 * method follows the same path: fetch the mapped XML object, stop unless it is an XElement, and
 * stop unless the property's explicit-set flag is true. It then finds or creates the named child
 * and overwrites that child's text with the property value formatted under the invariant culture.
 * A newly created child is appended after the parent's existing nodes and wrapped in whitespace
 * text, which is chosen according to whether the parent uses tab spacing. The methods share only
 * the mapped element and their own flags, and none needs another to have run first.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model {
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.Globalization;
    using Ixvatro.Flow.FlowFramework.Engine;
    
    
    public partial class ObjectCounts : AstNode {
        
        /// <summary>
        /// Emits the DatabaseAuditSpecification value; this method shows in full the steps that
        /// every method below repeats with a different name, flag and property.
        /// </summary>
        private void DatabaseAuditSpecification_EmitSingletonXml() {
            // The `as` cast turns anything that is not an XElement, such as an attribute or
            // document, into null, and a null result also stays null, so in those cases the method
            // writes nothing.
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                // The name carries both the local name and the namespace, so Element(name) matches
                // only children in that namespace; a child with the same local name and no
                // namespace is not found, and a new one is added next to it.
                XName name = XName.Get("DatabaseAuditSpecification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // When the flag is false, nothing is written, and any child already present is
                // left as it is rather than removed or cleared.
                if (_isDatabaseAuditSpecificationExplicitlySet) {
                    // Element returns the first matching child, so if several already exist, only
                    // the first is updated and the rest are untouched.
                    XElement child = element.Element(name);
                    if (child == null) {
                        // The new child starts empty and is not yet attached; it gets its text
                        // only after it has been placed in the parent.
                        child = new XElement(name);
                        // The tab-or-space decision is read once from the parent and passed to
                        // both padding calls, so the leading and trailing whitespace use the same
                        // style.
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        // Example: a parent that already holds three nodes gives Count() of 3, so
                        // the leading text is a single tab placed after its last node; an empty
                        // parent gives Count() of 0, so the leading text comes from GetLeftPadding
                        // with level argument 1 instead.
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        // The trailing padding uses level argument 0 with otherwise the same
                        // arguments, and it becomes the parent's last node, after the new child.
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        // Padding is added only as a pair; if either call returns null, the child
                        // goes in with no whitespace on either side, so the parent never gets
                        // padding on just one side.
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    // Setting Value replaces all content of the child, whether text or nested
                    // elements, with a single text node, so a reused child ends up holding only
                    // the new value; the invariant culture keeps the text from depending on the
                    // machine's regional settings.
                    child.Value = DatabaseAuditSpecification.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DatabaseDdlTrigger value; because new children always go to the end of the
        /// parent, the order in which these methods first run against an element fixes the order of
        /// the new elements in the output.
        /// </summary>
        private void DatabaseDdlTrigger_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("DatabaseDdlTrigger", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDatabaseDdlTriggerExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        // Padding is computed before Add runs, so Nodes().Count() sees only the
                        // nodes that were there before this child and never counts the child
                        // itself.
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    // On a reused child this rewrite is the only change: no padding is added or
                    // moved, so the layout around an existing element stays as it was.
                    child.Value = DatabaseDdlTrigger.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DatabaseEncryptionKey value; a second run against the same element finds the
        /// child made by the first run, so it only rewrites the text and never adds a duplicate.
        /// </summary>
        private void DatabaseEncryptionKey_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("DatabaseEncryptionKey", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // The explicit-set flag, not the property value, decides whether anything is
                // written; once the flag is true, the value is emitted whatever it is.
                if (_isDatabaseEncryptionKeyExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = DatabaseEncryptionKey.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DatabaseEventNotification value into the mapped element with the shared
        /// find-or-create steps.
        /// </summary>
        private void DatabaseEventNotification_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("DatabaseEventNotification", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDatabaseEventNotificationExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        // The choice depends only on whether the parent has any node at all, so a
                        // parent whose only content is whitespace text still counts as non-empty
                        // and gets the single tab.
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    // The value is written after the insertion step, so it lands in the element
                    // that is now attached to the parent, whether that element was found or newly
                    // created.
                    child.Value = DatabaseEventNotification.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DatabaseOption value; apart from the element name described below, it follows
        /// the same steps as the other methods.
        /// </summary>
        private void DatabaseOption_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                // The XML name here is plural while the property is singular. The lookup matches
                // only "DatabaseOptions" in the package namespace, so an existing singular
                // "DatabaseOption" element is not found and a second child is appended.
                XName name = XName.Get("DatabaseOptions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDatabaseOptionExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = DatabaseOption.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DataCompressionOption value under an element name that matches the property
        /// name.
        /// </summary>
        private void DataCompressionOption_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("DataCompressionOption", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDataCompressionOptionExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = DataCompressionOption.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the Default value; the element name "Default" is still qualified by the
        /// serialization namespace, so it cannot match an unqualified Default child.
        /// </summary>
        private void Default_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("Default", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDefaultExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        // The trailing padding is requested on both branches of the leading choice
                        // above, so a parent that got a tab and a parent that got level-1 padding
                        // both end with the level-0 text.
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = Default.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DefaultConstraint value, which is a separate element from the Default value
        /// above, with its own flag and its own child.
        /// </summary>
        private void DefaultConstraint_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("DefaultConstraint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDefaultConstraintExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = DefaultConstraint.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DmlTrigger value into the mapped element.
        /// </summary>
        private void DmlTrigger_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                // Only the local name changes from method to method; each one uses the same
                // 2012/02 serialization namespace string.
                XName name = XName.Get("DmlTrigger", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDmlTriggerExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = DmlTrigger.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the DynamicColumnSource value with the shared find-or-create steps.
        /// </summary>
        private void DynamicColumnSource_EmitSingletonXml() {
            // Each method calls GetXObject again instead of sharing one lookup, so it works on
            // whatever the mapping holds at the moment it runs.
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("DynamicColumnSource", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isDynamicColumnSourceExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = DynamicColumnSource.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the Endpoint value.
        /// </summary>
        private void Endpoint_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("Endpoint", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isEndpointExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        // When both padding calls return nodes, three nodes are added: the leading
                        // padding, the child and the trailing padding, so an empty parent ends
                        // with 3 nodes and a parent with n nodes ends with n + 3.
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = Endpoint.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the ErrorMessage value; like every method here, it writes only the formatted text
        /// of the child and never sets attributes.
        /// </summary>
        private void ErrorMessage_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("ErrorMessage", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isErrorMessageExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = ErrorMessage.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the EventSession value, the first of five event-session methods here; each writes
        /// its own element and checks its own flag.
        /// </summary>
        private void EventSession_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("EventSession", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isEventSessionExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = EventSession.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the EventSessionAction value.
        /// </summary>
        private void EventSessionAction_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("EventSessionAction", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                // If this flag is false but an EventSessionAction child already exists, that child
                // keeps whatever text it had before.
                if (_isEventSessionActionExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = EventSessionAction.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the EventSessionDefinition value.
        /// </summary>
        private void EventSessionDefinition_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                // The element looked up and created here is named "EventSessionDefinitions", in
                // the plural, while the flag and the value come from the singular
                // EventSessionDefinition members; Element matches only the plural name.
                XName name = XName.Get("EventSessionDefinitions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isEventSessionDefinitionExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = EventSessionDefinition.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the EventSessionSetting value.
        /// </summary>
        private void EventSessionSetting_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("EventSessionSetting", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isEventSessionSettingExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = EventSessionSetting.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the EventSessionTarget value, the last of the event-session methods.
        /// </summary>
        private void EventSessionTarget_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("EventSessionTarget", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isEventSessionTargetExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = EventSessionTarget.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the ExtendedProcedure value.
        /// </summary>
        private void ExtendedProcedure_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("ExtendedProcedure", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isExtendedProcedureExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = ExtendedProcedure.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the ExtendedProperty value; it is a separate element from ExtendedProcedure above,
        /// with its own flag.
        /// </summary>
        private void ExtendedProperty_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("ExtendedProperty", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isExtendedPropertyExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    child.Value = ExtendedProperty.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the File value.
        /// </summary>
        private void File_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("File", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isFileExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    // File here is this class's own member, and System.IO is not imported, so the
                    // name does not refer to the file-system helper.
                    child.Value = File.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
        
        /// <summary>
        /// Emits the Filegroup value with the same steps.
        /// </summary>
        private void Filegroup_EmitSingletonXml() {
            XElement element = XmlMapping.GetXObject() as XElement;
            if (element != null) {
                XName name = XName.Get("Filegroup", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                if (_isFilegroupExplicitlySet) {
                    XElement child = element.Element(name);
                    if (child == null) {
                        child = new XElement(name);
                        bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                        XText leading = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                        XText trailing = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                        if (leading != null && trailing != null) {
                            element.Add(leading, child, trailing);
                        } else {
                            element.Add(child);
                        }
                    }
                    // As in every method here, this write happens only after the flag check, so an
                    // unset Filegroup adds no Filegroup child of its own.
                    child.Value = Filegroup.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
