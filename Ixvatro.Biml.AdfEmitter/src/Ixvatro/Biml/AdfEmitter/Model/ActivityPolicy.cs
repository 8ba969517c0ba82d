/*
 * Holds the retry, timeout, concurrency and secure-input/output settings of an activity policy as
 * a node in the Biml object tree, and turns them into Biml XML attributes and JSON. The
 * constructor sets the defaults directly on the fields. After that, every change goes through
 * property setters that check read-only state, count assignments, mark values as explicitly set
 * and raise change notifications. Both serializers write a property only when its value differs
 * from its default, unless JSON output is asked to include defaults. Duplication asks the symbol
 * table for a target node and then copies values through the public setters, so the target runs
 * its own read-only and notification logic.
 */
namespace Ixvatro.Biml.AdfEmitter.Model {
    
    
    /// <summary>
    /// Activity Policy
    /// </summary>
    public class ActivityPolicy : AstNode {
        
        /// <summary>
        /// Backing value for Concurrency. It gets 1 from InitializeAstNode, not from a field
        /// initializer, so before that call it would still be 0.
        /// </summary>
        private int _concurrency;
        
        /// <summary>
        /// Becomes true the first time a setter call actually changes the stored value. The
        /// constructor defaults leave it false. Setting the original value back later does not
        /// clear it.
        /// </summary>
        private bool _isConcurrencyExplicitlySet;
        
        /// <summary>
        /// Counts every setter call that gets past the read-only gate, whether or not the value
        /// changes. For example, assigning 1 twice to a fresh node makes this 2 while the
        /// explicit-set flag stays false.
        /// </summary>
        private int _countSetConcurrency;
        
        /// <summary>
        /// Enum backing value. The serializers treat it as default by checking whether its
        /// underlying integer is zero, not by comparing it with OldestFirst.
        /// </summary>
        private ActivityPolicyExecutionPriorityOrder _executionPriorityOrder;
        
        private bool _isExecutionPriorityOrderExplicitlySet;
        
        private int _countSetExecutionPriorityOrder;
        
        /// <summary>
        /// Starts at -1. Both serializers leave it out while it stays -1, so a policy that never
        /// sets Retry writes no retry value at all.
        /// </summary>
        private int _retry;
        
        private bool _isRetryExplicitlySet;
        
        private int _countSetRetry;
        
        /// <summary>
        /// Integer number of seconds, starting at 20. No range is enforced, so zero or negative
        /// values are stored and serialized as given.
        /// </summary>
        private int _retryIntervalInSeconds;
        
        private bool _isRetryIntervalInSecondsExplicitlySet;
        
        private int _countSetRetryIntervalInSeconds;
        
        /// <summary>
        /// String duration, starting at "00:00:00". It can be set to null, and the JSON and Biml
        /// writers handle null differently.
        /// </summary>
        private string _timeout;
        
        private bool _isTimeoutExplicitlySet;
        
        private int _countSetTimeout;
        
        /// <summary>
        /// Same layout as _timeout. The setter compares strings by value, so assigning a new string
        /// instance with the same text counts as no change.
        /// </summary>
        private string _delay;
        
        private bool _isDelayExplicitlySet;
        
        private int _countSetDelay;
        
        /// <summary>
        /// Starts at 1 and is compared against 1 when deciding whether to serialize.
        /// </summary>
        private int _longRetry;
        
        private bool _isLongRetryExplicitlySet;
        
        private int _countSetLongRetry;
        
        /// <summary>
        /// String duration that defaults to "00:00:00", with the same null handling as Timeout and
        /// Delay.
        /// </summary>
        private string _longRetryInterval;
        
        private bool _isLongRetryIntervalExplicitlySet;
        
        private int _countSetLongRetryInterval;
        
        /// <summary>
        /// False by default. Serializers write it only when it is true, or for JSON when defaults
        /// are requested.
        /// </summary>
        private bool _secureInput;
        
        private bool _isSecureInputExplicitlySet;
        
        private int _countSetSecureInput;
        
        /// <summary>
        /// False by default. Its Biml attribute is written as "SecureOutput", matching the binding
        /// attribute and the parse-path lookup, while its camel-cased JSON name is "secureOutput".
        /// </summary>
        private bool _secureOutput;
        
        private bool _isSecureOutputExplicitlySet;
        
        private int _countSetSecureOutput;

        /// <summary>
        /// Default constructor for the ActivityPolicy class.
        /// </summary>
        /// <param name="parentItem">Property used to bind the two models based on an owner &lt;> owned relationship.</param>
        public ActivityPolicy(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem) {
            // Writes the defaults straight into the backing fields, bypassing the setters. A new
            // node therefore raises no change events, has all set-counts at zero and has every
            // explicit-set flag false.
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// Concurrency
        /// </summary>
        /// <remarks>
        /// Default value = 1
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("concurrency", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public int Concurrency {
            get {
                return this._concurrency;
            }
            set {
                // When the node is read-only and the static override is off, the assignment is
                // dropped silently: no exception, no count and no flag.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    // The count goes up before any comparison, so same-value assignments are
                    // counted too.
                    this._countSetConcurrency++;
                    // With the change-event infrastructure switched off globally, the value is
                    // stored without raising any notification.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // The flag depends only on an actual difference, even though the field
                        // below is written unconditionally.
                        if ((this._concurrency != value)) {
                            this._isConcurrencyExplicitlySet = true;
                        }
                        this._concurrency = value;
                    }
                    else {
                        // With notifications on, an assignment of the current value is a complete
                        // no-op past the counter: no write, no flag, no event.
                        if ((this._concurrency != value)) {
                            int originalValue = this._concurrency;
                            // The field is updated before the change callback runs, so a handler
                            // that reads Concurrency sees the new value, while the old one arrives
                            // as originalValue.
                            this._concurrency = value;
                            this._isConcurrencyExplicitlySet = true;
                            // The property name passed here must match the public property name
                            // exactly, because GetPropertyValue and other name-based lookups use
                            // the same strings.
                            this.VulcanOnPropertyChanged("Concurrency", originalValue, this._concurrency);
                            // The singleton notification target is optional. When it is null, only
                            // the callback above runs.
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Concurrency"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Execution Priority Order
        /// </summary>
        /// <remarks>
        /// Default value = OldestFirst
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("executionPriorityOrder", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public ActivityPolicyExecutionPriorityOrder ExecutionPriorityOrder {
            get {
                return this._executionPriorityOrder;
            }
            set {
                // ExecutionPriorityOrder follows the same gate, counting and notification order as
                // Concurrency. Enum values compare by their underlying integer.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetExecutionPriorityOrder++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // Assigning an undefined enum value is not rejected. It is stored and
                        // later written as its numeric text by ToString.
                        if ((this._executionPriorityOrder != value)) {
                            this._isExecutionPriorityOrderExplicitlySet = true;
                        }
                        this._executionPriorityOrder = value;
                    }
                    else {
                        if ((this._executionPriorityOrder != value)) {
                            ActivityPolicyExecutionPriorityOrder originalValue = this._executionPriorityOrder;
                            this._executionPriorityOrder = value;
                            this._isExecutionPriorityOrderExplicitlySet = true;
                            this.VulcanOnPropertyChanged("ExecutionPriorityOrder", originalValue, this._executionPriorityOrder);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ExecutionPriorityOrder"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Retry
        /// </summary>
        /// <remarks>
        /// Default value = -1
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("retry", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public int Retry {
            get {
                return this._retry;
            }
            set {
                // Retry accepts any integer, including the default -1. Assigning -1 to a fresh
                // node increments the count but leaves the explicit-set flag false.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetRetry++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._retry != value)) {
                            this._isRetryExplicitlySet = true;
                        }
                        this._retry = value;
                    }
                    else {
                        // In the notifying branch, old and new values go to
                        // VulcanOnPropertyChanged as boxed integers.
                        if ((this._retry != value)) {
                            int originalValue = this._retry;
                            this._retry = value;
                            this._isRetryExplicitlySet = true;
                            this.VulcanOnPropertyChanged("Retry", originalValue, this._retry);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Retry"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Retry Interval In Seconds
        /// </summary>
        /// <remarks>
        /// Default value = 20
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("retryIntervalInSeconds", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public int RetryIntervalInSeconds {
            get {
                return this._retryIntervalInSeconds;
            }
            set {
                // RetryIntervalInSeconds uses the shared setter pattern. A change from 20 to 30,
                // for example, raises the event with original 20 and new 30.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetRetryIntervalInSeconds++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._retryIntervalInSeconds != value)) {
                            this._isRetryIntervalInSecondsExplicitlySet = true;
                        }
                        this._retryIntervalInSeconds = value;
                    }
                    else {
                        if ((this._retryIntervalInSeconds != value)) {
                            int originalValue = this._retryIntervalInSeconds;
                            this._retryIntervalInSeconds = value;
                            this._isRetryIntervalInSecondsExplicitlySet = true;
                            this.VulcanOnPropertyChanged("RetryIntervalInSeconds", originalValue, this._retryIntervalInSeconds);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("RetryIntervalInSeconds"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Timeout
        /// </summary>
        /// <remarks>
        /// Default value = "00:00:00"
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("timeout", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public string Timeout {
            get {
                return this._timeout;
            }
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetTimeout++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // String inequality in C# compares contents, so "00:00:00" assigned over
                        // the default is not a change. Null against "00:00:00" is a change.
                        if ((this._timeout != value)) {
                            this._isTimeoutExplicitlySet = true;
                        }
                        this._timeout = value;
                    }
                    else {
                        // Setting Timeout to null from the default takes this branch and raises an
                        // event whose new value is null.
                        if ((this._timeout != value)) {
                            string originalValue = this._timeout;
                            this._timeout = value;
                            this._isTimeoutExplicitlySet = true;
                            this.VulcanOnPropertyChanged("Timeout", originalValue, this._timeout);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Timeout"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Delay
        /// </summary>
        /// <remarks>
        /// Default value = "00:00:00"
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("delay", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public string Delay {
            get {
                return this._delay;
            }
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetDelay++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // Delay keeps the same rules as Timeout: value comparison, null allowed
                        // and no format check on the duration text.
                        if ((this._delay != value)) {
                            this._isDelayExplicitlySet = true;
                        }
                        this._delay = value;
                    }
                    else {
                        // Only a differing string raises a notification here. The text itself is
                        // stored as given, without parsing.
                        if ((this._delay != value)) {
                            string originalValue = this._delay;
                            this._delay = value;
                            this._isDelayExplicitlySet = true;
                            this.VulcanOnPropertyChanged("Delay", originalValue, this._delay);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Delay"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Long Retry
        /// </summary>
        /// <remarks>
        /// Default value = 1
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("longRetry", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public int LongRetry {
            get {
                return this._longRetry;
            }
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetLongRetry++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // LongRetry is compared to the stored integer. A first assignment of 1
                        // counts but does not mark the property as explicitly set.
                        if ((this._longRetry != value)) {
                            this._isLongRetryExplicitlySet = true;
                        }
                        this._longRetry = value;
                    }
                    else {
                        if ((this._longRetry != value)) {
                            int originalValue = this._longRetry;
                            this._longRetry = value;
                            this._isLongRetryExplicitlySet = true;
                            this.VulcanOnPropertyChanged("LongRetry", originalValue, this._longRetry);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LongRetry"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Long Retry Interval
        /// </summary>
        /// <remarks>
        /// Default value = "00:00:00"
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("longRetryInterval", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public string LongRetryInterval {
            get {
                return this._longRetryInterval;
            }
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetLongRetryInterval++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // LongRetryInterval uses the same value-based string comparison as the
                        // other duration properties.
                        if ((this._longRetryInterval != value)) {
                            this._isLongRetryIntervalExplicitlySet = true;
                        }
                        this._longRetryInterval = value;
                    }
                    else {
                        if ((this._longRetryInterval != value)) {
                            string originalValue = this._longRetryInterval;
                            this._longRetryInterval = value;
                            this._isLongRetryIntervalExplicitlySet = true;
                            this.VulcanOnPropertyChanged("LongRetryInterval", originalValue, this._longRetryInterval);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LongRetryInterval"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Secure Input
        /// </summary>
        /// <remarks>
        /// Default value = false
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("secureInput", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public bool SecureInput {
            get {
                return this._secureInput;
            }
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetSecureInput++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // For the boolean properties, the only non-default value is true, so the
                        // first assignment of true is the only way to set the explicit flag from a
                        // fresh node.
                        if ((this._secureInput != value)) {
                            this._isSecureInputExplicitlySet = true;
                        }
                        this._secureInput = value;
                    }
                    else {
                        // Toggling true and back to false raises two events, yet the explicit-set
                        // flag stays true afterwards.
                        if ((this._secureInput != value)) {
                            bool originalValue = this._secureInput;
                            this._secureInput = value;
                            this._isSecureInputExplicitlySet = true;
                            this.VulcanOnPropertyChanged("SecureInput", originalValue, this._secureInput);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SecureInput"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Secure Output
        /// </summary>
        /// <remarks>
        /// Default value = false
        /// </remarks>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("SecureOutput", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.None, false)]
        public bool SecureOutput {
            get {
                return this._secureOutput;
            }
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)) {
                    this._countSetSecureOutput++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // SecureOutput shares the setter structure. Only its serialized XML name
                        // differs in casing from the other properties.
                        if ((this._secureOutput != value)) {
                            this._isSecureOutputExplicitlySet = true;
                        }
                        this._secureOutput = value;
                    }
                    else {
                        // Change detection here is a plain boolean comparison, so repeated
                        // assignments of the same value raise no events.
                        if ((this._secureOutput != value)) {
                            bool originalValue = this._secureOutput;
                            this._secureOutput = value;
                            this._isSecureOutputExplicitlySet = true;
                            this.VulcanOnPropertyChanged("SecureOutput", originalValue, this._secureOutput);
                            if ((PropertyChangeNotificationTarget != null)) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SecureOutput"));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Retrieves the value associated with a specific property.
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve the value from.</param>
        /// <returns>The value associated with the specified property.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Name matching is exact and case-sensitive, so "concurrency" does not match here and
            // is passed to the base lookup. Value-type results come back boxed.
            if ((propertyName == "Concurrency")) {
                return this.Concurrency;
            }
            if ((propertyName == "ExecutionPriorityOrder")) {
                return this.ExecutionPriorityOrder;
            }
            if ((propertyName == "Retry")) {
                return this.Retry;
            }
            if ((propertyName == "RetryIntervalInSeconds")) {
                return this.RetryIntervalInSeconds;
            }
            if ((propertyName == "Timeout")) {
                return this.Timeout;
            }
            if ((propertyName == "Delay")) {
                return this.Delay;
            }
            if ((propertyName == "LongRetry")) {
                return this.LongRetry;
            }
            if ((propertyName == "LongRetryInterval")) {
                return this.LongRetryInterval;
            }
            if ((propertyName == "SecureInput")) {
                return this.SecureInput;
            }
            if ((propertyName == "SecureOutput")) {
                return this.SecureOutput;
            }
            // Names not handled by this class, including inherited properties, are resolved by the
            // base implementation.
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// Copies information from the passed in framework item into the current item.
        /// </summary>
        /// <param name="frameworkItem">Framework item containing the information.</param>
        /// <param name="unboundReferences">Return list of references in the source structure that must be bound after the copy.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences) {
            // Copying is not supported on this node, so every call throws regardless of its
            // arguments. Duplicate and DuplicateInto are the routes that work for producing a
            // copy.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        /// <summary>
        /// Merges information from the passed in framework item into the current item.
        /// </summary>
        /// <param name="frameworkItem">Framework item containing the information.</param>
        /// <param name="unboundReferences">Return list of references in the source structure that must be bound after the copy.</param>
        /// <param name="mergeBoundXObjects">Boolean indicating whether this merge is a combining of two definitions into one or two references into a single definition.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // Merging likewise throws on every call. Callers that merge model trees must not reach
            // this node type.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        /// <summary>
        /// Sets default values for the object.
        /// </summary>
        private void InitializeAstNode() {
            // These values must stay in step with the *DefaultValue properties and with the
            // literals the serializers compare against. Otherwise defaults would start appearing
            // in the Biml and JSON output.
            this._concurrency = 1;
            this._executionPriorityOrder = ActivityPolicyExecutionPriorityOrder.OldestFirst;
            this._retry = -1;
            this._retryIntervalInSeconds = 20;
            // Convert.ToString on a string returns that same string, so this simply stores
            // "00:00:00".
            this._timeout = global::System.Convert.ToString("00:00:00");
            this._delay = global::System.Convert.ToString("00:00:00");
            this._longRetry = 1;
            this._longRetryInterval = global::System.Convert.ToString("00:00:00");
        }
        
        /// <summary>
        /// Retrieves the local name for this XML element.
        /// </summary>
        /// <returns>Local name for this XML element.</returns>
        public override string GetSchemaLocalName() {
            // The element name depends on how the node is mapped into its parent. Under the
            // "Policy" property it is written as "policy"; any other mapping uses the base naming.
            if ((this.XmlMapping.PropertyName == "Policy")) {
                return "policy";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Retrieves the object's scope for the purposes of binding by node.
        /// </summary>
        /// <returns>The object's scope boundaries.</returns>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries() {
            // A new list is built on each call. It always holds exactly one entry, the inherited
            // ScopeBoundary, so callers may change it without affecting the node.
            System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> tempList = new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>();
            tempList.Add(ScopeBoundary);
            return tempList;
        }
        
        /// <summary>
        /// Duplicates an object.
        /// </summary>
        /// <returns>New IFrameworkItem.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate() {
            // Duplicates under the same parent as the source node, with a fresh mapping supplied
            // by the parent-taking overload.
            return this.Duplicate(this.ParentItem);
        }
        
        /// <summary>
        /// Duplicates an object.
        /// </summary>
        /// <param name="duplicateMapping">Mapping of object duplicates to their corresponding source objects.</param>
        /// <returns>New IFrameworkItem.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // Keeps the caller's mapping so that related nodes duplicated in the same operation
            // can share one source-to-duplicate dictionary.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// Duplicates an object.
        /// </summary>
        /// <param name="parentItem">Parent item where the Duplicate is being placed.</param>
        /// <returns>New IFrameworkItem.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            // Starts a fresh empty mapping. Nodes duplicated through this call therefore do not
            // resolve against duplicates made in earlier operations.
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        
        /// <summary>
        /// Duplicates an object.
        /// </summary>
        /// <param name="parentItem">Parent item where the Duplicate is being placed.</param>
        /// <param name="duplicateMapping">Mapping of object duplicates to their corresponding source objects.</param>
        /// <returns>New IFrameworkItem.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // This call is expected to add an entry for this node to duplicateMapping. The two
            // indexer reads below throw KeyNotFoundException if it is missing.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Values are copied after the target exists, so a target that is already in the
            // mapping is filled in place rather than replaced.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// Duplicates an object into a target object.
        /// </summary>
        /// <param name="targetItem">A concrete type matching the Duplicate type that the data will be copied into.</param>
        /// <param name="duplicateMapping">Mapping of object duplicates to their corresponding source objects.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // The base copy runs before the type check. With a wrong target type, base state may
            // already have been copied when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || typeof(ActivityPolicy).IsAssignableFrom(targetItem.GetType()) == false)) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ActivityPolicy temp = ((ActivityPolicy)(targetItem));
            // Values are copied through the public setters, so a read-only target silently ignores
            // them unless the override is on. Copying a default value onto a fresh target
            // increments its set-count without marking the property explicit.
            temp.Concurrency = this.Concurrency;
            temp.ExecutionPriorityOrder = this.ExecutionPriorityOrder;
            temp.Retry = this.Retry;
            temp.RetryIntervalInSeconds = this.RetryIntervalInSeconds;
            // String properties are copied by reference. Strings are immutable, so the two nodes
            // can share the instance safely.
            temp.Timeout = this.Timeout;
            temp.Delay = this.Delay;
            temp.LongRetry = this.LongRetry;
            temp.LongRetryInterval = this.LongRetryInterval;
            temp.SecureInput = this.SecureInput;
            temp.SecureOutput = this.SecureOutput;
        }
        
        /// <summary>
        /// Replicates the object without the children.
        /// </summary>
        /// <param name="parentItem">Parent item where the Duplicate is being placed.</param>
        /// <returns>New IFrameworkItem.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            // The husk is a new node with constructor defaults and no copied property values. Only
            // the XML mapping names are carried over, which keeps GetSchemaLocalName giving the
            // same element name as the source.
            return new ActivityPolicy(parentItem) {
                    XmlMapping = {
                        PropertyName = this.XmlMapping.PropertyName, 
                        XmlElementName = this.XmlMapping.XmlElementName}};
        }
        
        /// <summary>
        /// Get the JSON for the current object.
        /// </summary>
        /// <param name="builder">Stringbuilder to receive the message.</param>
        /// <param name="overrideProperties">Generated objects requiring special textual handling as they append to the JSON builder.</param>
        /// <param name="includeLeadingComma">Determines if there should be a comma at the start of the JSON fragment.</param>
        /// <param name="includeGuid">Determines if the Guid should be included.</param>
        /// <param name="includeScopedName">Determines if the ScopedName should be included.</param>
        /// <param name="camelCaseNames">Used to indicate whether generated JSON should have output with all camel cased property names.</param>
        /// <param name="includeObjectType">Determines if the schema_type_name should be included.</param>
        /// <param name="includeDefaultValues">Specifies whether default property values should be included in the output.</param>
        /// <param name="includeNullValues">Specifies whether properties without values should be included in the output.</param>
        /// <param name="includeEmptyCollections">Specifies whether AST properties that are collections should be included in the output if they have no records.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // The base writes its own fields first and may set includeLeadingComma. Because the
            // flag is passed by ref, the comma logic stays correct across both parts of the
            // fragment.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Values equal to the defaults are skipped unless includeDefaultValues is set. For
            // example, Concurrency 4 and Retry 3, with everything else default and no leading
            // comma, produce "concurrency": 4,"retry": 3 when camelCaseNames is true.
            if (((this.Concurrency != 1) 
                        || includeDefaultValues)) {
                // The invariant culture keeps integer text free of locale grouping, so the number
                // is valid JSON in any locale.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "concurrency" : "Concurrency"), this.Concurrency.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                // After the first emitted field, every later field must be preceded by a comma.
                // The ref flag carries that state through all the conditions that follow.
                includeLeadingComma = true;
            }
            // The enum is skipped when its underlying integer is zero, and is otherwise written as
            // its name inside escaped quotes.
            if (((int)(this.ExecutionPriorityOrder) != 0 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "executionPriorityOrder" : "ExecutionPriorityOrder"), ("\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.ExecutionPriorityOrder.ToString()) + "\""));
                includeLeadingComma = true;
            }
            // Retry is compared with -1, so its default is left out and 0 is written explicitly.
            if (((this.Retry != -1) 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "retry" : "Retry"), this.Retry.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            if (((this.RetryIntervalInSeconds != 20) 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "retryIntervalInSeconds" : "RetryIntervalInSeconds"), this.RetryIntervalInSeconds.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // A null Timeout differs from "00:00:00", so it is always written, and it appears as a
            // bare JSON null rather than a quoted string.
            if (((this.Timeout != "00:00:00") 
                        || includeDefaultValues)) {
                // Non-null text goes through JsonEscape before being quoted, so quotes or
                // backslashes in a hand-typed duration cannot break the JSON.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "timeout" : "Timeout"), ((this.Timeout == null) ? "null" : ("\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Timeout.ToString()) + "\"")));
                includeLeadingComma = true;
            }
            // Delay follows the Timeout rules: skipped when equal to "00:00:00", null written as
            // JSON null, text escaped and quoted.
            if (((this.Delay != "00:00:00") 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "delay" : "Delay"), ((this.Delay == null) ? "null" : ("\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Delay.ToString()) + "\"")));
                includeLeadingComma = true;
            }
            // LongRetry shares Concurrency's default of 1 but is checked on its own.
            if (((this.LongRetry != 1) 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "longRetry" : "LongRetry"), this.LongRetry.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // LongRetryInterval is emitted under the same null and escaping rules as the other
            // duration strings.
            if (((this.LongRetryInterval != "00:00:00") 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "longRetryInterval" : "LongRetryInterval"), ((this.LongRetryInterval == null) ? "null" : ("\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.LongRetryInterval.ToString()) + "\"")));
                includeLeadingComma = true;
            }
            // Booleans are written only when true, or when defaults are requested.
            // Boolean.ToString gives "True" or "False", so lower-casing is needed to produce JSON
            // true and false.
            if ((this.SecureInput 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "secureInput" : "SecureInput"), this.SecureInput.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // The camel-cased JSON key here is "secureOutput", even though the Biml attribute for
            // the same value is written "SecureOutput".
            if ((this.SecureOutput 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "secureOutput" : "SecureOutput"), this.SecureOutput.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
        }
        
        /// <summary>
        /// Retrieves attributes based on Xml parsing string.
        /// </summary>
        /// <param name="input">Xml-style parsing string.</param>
        /// <returns>Custom attributes for the node.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            int xmlParseDelimiterIndex;
            // A null input throws NullReferenceException here. An input containing "/" is treated
            // as a deeper path and passed to the base lookup without checking names in this class.
            xmlParseDelimiterIndex = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((xmlParseDelimiterIndex < 0)) {
                // Matching uses the XML attribute names with exact case. "retry" returns the Retry
                // PropertyInfo; "Retry" or "policy/retry" go to the base lookup instead.
                if ((input == "concurrency")) {
                    return typeof(ActivityPolicy).GetProperty("Concurrency");
                }
                if ((input == "executionPriorityOrder")) {
                    return typeof(ActivityPolicy).GetProperty("ExecutionPriorityOrder");
                }
                if ((input == "retry")) {
                    return typeof(ActivityPolicy).GetProperty("Retry");
                }
                if ((input == "retryIntervalInSeconds")) {
                    return typeof(ActivityPolicy).GetProperty("RetryIntervalInSeconds");
                }
                if ((input == "timeout")) {
                    return typeof(ActivityPolicy).GetProperty("Timeout");
                }
                if ((input == "delay")) {
                    return typeof(ActivityPolicy).GetProperty("Delay");
                }
                if ((input == "longRetry")) {
                    return typeof(ActivityPolicy).GetProperty("LongRetry");
                }
                if ((input == "longRetryInterval")) {
                    return typeof(ActivityPolicy).GetProperty("LongRetryInterval");
                }
                if ((input == "secureInput")) {
                    return typeof(ActivityPolicy).GetProperty("SecureInput");
                }
                // This name is compared with a capital S, matching the XML name used for
                // SecureOutput elsewhere in this class. The input "secureOutput" falls through to
                // the base.
                if ((input == "SecureOutput")) {
                    return typeof(ActivityPolicy).GetProperty("SecureOutput");
                }
            }
            // Unmatched names are resolved against AstNode's own attributes, so inherited XML
            // attributes still resolve through this type.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// Gets the properties that could be parents of this node.
        /// </summary>
        /// <returns>PropertyInfo collection of potetntial parents.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public new static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            // This node declares no parent properties of its own, so the result is always an empty
            // list. The new modifier hides the base static method rather than overriding it.
            System.Collections.Generic.List<System.Reflection.PropertyInfo> propertyInfoList = new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
            return propertyInfoList;
        }
        
        /// <summary>
        /// Indicates whether the current object is structurally equal to another object.
        /// </summary>
        /// <param name="value">Object to compare with this object.</param>
        /// <returns>Returns true if the objects are structurally equal.</returns>
        public override bool StructureEquals(object value) {
            // A non-ActivityPolicy argument, including null, makes the result false without
            // reaching the typed comparison.
            ActivityPolicy objectToCompare = (value as ActivityPolicy);
            return ((objectToCompare != null) 
                        && this.StructureEquals(objectToCompare));
        }
        
        private bool StructureEquals(ActivityPolicy value) {
            // The base structure is compared first, and the first difference ends the check.
            // Fields are compared in declaration order, stopping at the first mismatch.
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            if ((this.Concurrency != value.Concurrency)) {
                return false;
            }
            if ((this.ExecutionPriorityOrder != value.ExecutionPriorityOrder)) {
                return false;
            }
            if ((this.Retry != value.Retry)) {
                return false;
            }
            if ((this.RetryIntervalInSeconds != value.RetryIntervalInSeconds)) {
                return false;
            }
            // String inequality is value-based, so two nodes whose Timeout is null in both compare
            // equal, and so do two separate "00:00:00" instances.
            if ((this.Timeout != value.Timeout)) {
                return false;
            }
            if ((this.Delay != value.Delay)) {
                return false;
            }
            if ((this.LongRetry != value.LongRetry)) {
                return false;
            }
            if ((this.LongRetryInterval != value.LongRetryInterval)) {
                return false;
            }
            if ((this.SecureInput != value.SecureInput)) {
                return false;
            }
            if ((this.SecureOutput != value.SecureOutput)) {
                return false;
            }
            // Only the ten policy values and the base structure count. Set-counts and explicit-set
            // flags are ignored, so a fresh node and a node set back to defaults are structurally
            // equal.
            return true;
        }
        
        /// <summary>
        /// Returns the name of the object type.
        /// </summary>
        /// <returns>Object's friendly type name.</returns>
        public static new string FriendlyTypeNameStatic {
            get {
                // The static name is hidden per type with new. FriendlyTypeName below forwards to
                // it so that instance and static lookups agree.
                return "ActivityPolicy";
            }
        }
        
        /// <summary>
        /// Returns the name of the object type.
        /// </summary>
        /// <returns>Object's friendly type name.</returns>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return ActivityPolicy.FriendlyTypeNameStatic;
            }
        }
        
        /// <summary>
        /// Returns the default value for the Concurrency property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the Concurrency property.</returns>
        public static int ConcurrencyDefaultValue {
            get {
                // These static defaults repeat the literals in InitializeAstNode and in both
                // serializers. All four places must change together.
                return 1;
            }
        }
        
        /// <summary>
        /// Returns the default value for the ExecutionPriorityOrder property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the ExecutionPriorityOrder property.</returns>
        public static ActivityPolicyExecutionPriorityOrder ExecutionPriorityOrderDefaultValue {
            get {
                // Must stay the same value that InitializeAstNode assigns.
                return ActivityPolicyExecutionPriorityOrder.OldestFirst;
            }
        }
        
        /// <summary>
        /// Returns the default value for the Retry property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the Retry property.</returns>
        public static int RetryDefaultValue {
            get {
                // The default -1 is also the sentinel that keeps retry out of both serializers.
                return -1;
            }
        }
        
        /// <summary>
        /// Returns the default value for the RetryIntervalInSeconds property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the RetryIntervalInSeconds property.</returns>
        public static int RetryIntervalInSecondsDefaultValue {
            get {
                return 20;
            }
        }
        
        /// <summary>
        /// Returns the default value for the Timeout property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the Timeout property.</returns>
        public static string TimeoutDefaultValue {
            get {
                // A fresh call returns the same string text each time, so callers may compare it
                // by value with Timeout.
                return global::System.Convert.ToString("00:00:00");
            }
        }
        
        /// <summary>
        /// Returns the default value for the Delay property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the Delay property.</returns>
        public static string DelayDefaultValue {
            get {
                return global::System.Convert.ToString("00:00:00");
            }
        }
        
        /// <summary>
        /// Returns the default value for the LongRetry property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the LongRetry property.</returns>
        public static int LongRetryDefaultValue {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// Returns the default value for the LongRetryInterval property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the LongRetryInterval property.</returns>
        public static string LongRetryIntervalDefaultValue {
            get {
                return global::System.Convert.ToString("00:00:00");
            }
        }
        
        /// <summary>
        /// Returns the default value for the SecureInput property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the SecureInput property.</returns>
        public static bool SecureInputDefaultValue {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Returns the default value for the SecureOutput property of the ActivityPolicy class.
        /// </summary>
        /// <returns>Default value of the SecureOutput property.</returns>
        public static bool SecureOutputDefaultValue {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Retrieves the default value of a specific property.
        /// </summary>
        /// <param name="propertyName">Property name to get the default value for.</param>
        /// <returns>The default value for the specified property.</returns>
        public static object GetDefaultValue(string propertyName) {
            // Names are matched case-sensitively against the property names, not the XML names.
            // Results are boxed, so an int default comes back as a boxed Int32.
            if ((propertyName == "Concurrency")) {
                return ActivityPolicy.ConcurrencyDefaultValue;
            }
            if ((propertyName == "ExecutionPriorityOrder")) {
                return ActivityPolicy.ExecutionPriorityOrderDefaultValue;
            }
            if ((propertyName == "Retry")) {
                return ActivityPolicy.RetryDefaultValue;
            }
            if ((propertyName == "RetryIntervalInSeconds")) {
                return ActivityPolicy.RetryIntervalInSecondsDefaultValue;
            }
            if ((propertyName == "Timeout")) {
                return ActivityPolicy.TimeoutDefaultValue;
            }
            if ((propertyName == "Delay")) {
                return ActivityPolicy.DelayDefaultValue;
            }
            if ((propertyName == "LongRetry")) {
                return ActivityPolicy.LongRetryDefaultValue;
            }
            if ((propertyName == "LongRetryInterval")) {
                return ActivityPolicy.LongRetryIntervalDefaultValue;
            }
            if ((propertyName == "SecureInput")) {
                return ActivityPolicy.SecureInputDefaultValue;
            }
            if ((propertyName == "SecureOutput")) {
                return ActivityPolicy.SecureOutputDefaultValue;
            }
            // Unknown names go to AstNode's static default lookup, which covers inherited
            // properties.
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Retrieves the default value of a specific property.
        /// </summary>
        /// <typeparam name="T">Type of the value being retrieved.</typeparam>
        /// <param name="propertyName">Property name to get the default value for.</param>
        /// <returns>The default value for the specified property.</returns>
        public static T GetDefaultValue<T>(string propertyName) {
            // The cast unboxes, which requires the exact type. GetDefaultValue<int>("Retry")
            // returns -1, while GetDefaultValue<long>("Retry") throws InvalidCastException because
            // a boxed int cannot be unboxed as long.
            return ((T)(ActivityPolicy.GetDefaultValue(propertyName)));
        }
        
        /// <summary>
        /// Builds a fragment of Biml.
        /// </summary>
        /// <param name="builder">Stringbuilder to receive the fragment.</param>
        /// <param name="indentCount">Specifies the number of characters used for indenting the fragment.</param>
        /// <param name="includeDefaultNamespace">Determines if the default namespace should be included.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // The element name comes from the XML mapping, so the same node can be written as
            // "policy" or under a base-chosen name, and the closing tag below reuses it.
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            // Attributes are appended right after the opening tag name and before any namespace
            // declaration.
            this.GetBimlAttributeFragment(builder);
            // The namespace attribute is added only when requested, usually for a fragment written
            // without a surrounding Biml root.
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // A node with no child nodes is closed in place. For example, Retry 3 with all else
            // default under the "Policy" mapping produces <policy retry="3" />.
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
            }
            else {
                builder.AppendLine(">");
                // Children are indented one level deeper, and the closing tag is written at this
                // node's indent so the nesting lines up.
                this.GetBimlChildFragment(builder, (indentCount + 1));
                builder.AppendLine(indentCount, "</{0}>", elementName);
            }
        }
        
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder) {
            // Base attributes are written first, and each attribute string starts with its own
            // space, so no separator logic is needed between them.
            base.GetBimlAttributeFragment(builder);
            // Unlike GetJson, there is no way to force defaults into the Biml output. A value
            // equal to its default never appears as an attribute.
            if ((this.Concurrency != 1)) {
                // Even numeric text goes through the XML attribute escaper, keeping every
                // attribute on one escaping path.
                builder.Append(" concurrency=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.Concurrency.ToString(global::System.Globalization.CultureInfo.InvariantCulture)));
            }
            // As in GetJson, the enum is written by name only when its underlying integer is
            // non-zero.
            if (((int)(this.ExecutionPriorityOrder) != 0)) {
                builder.Append(" executionPriorityOrder=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.ExecutionPriorityOrder.ToString()));
            }
            if ((this.Retry != -1)) {
                builder.Append(" retry=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.Retry.ToString(global::System.Globalization.CultureInfo.InvariantCulture)));
            }
            if ((this.RetryIntervalInSeconds != 20)) {
                builder.Append(" retryIntervalInSeconds=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.RetryIntervalInSeconds.ToString(global::System.Globalization.CultureInfo.InvariantCulture)));
            }
            // A null Timeout differs from the default, so it is written as an empty attribute,
            // timeout="", because null is replaced by an empty string before escaping.
            if ((this.Timeout != "00:00:00")) {
                // Escaping protects the attribute from quotes or angle brackets in the duration
                // text.
                builder.Append(" timeout=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((this.Timeout == null) ? string.Empty : this.Timeout.ToString()));
            }
            if ((this.Delay != "00:00:00")) {
                // Delay follows the same rule: a null value produces delay="", and any other
                // non-default text is escaped.
                builder.Append(" delay=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((this.Delay == null) ? string.Empty : this.Delay.ToString()));
            }
            if ((this.LongRetry != 1)) {
                builder.Append(" longRetry=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.LongRetry.ToString(global::System.Globalization.CultureInfo.InvariantCulture)));
            }
            if ((this.LongRetryInterval != "00:00:00")) {
                // LongRetryInterval is written under the same rule as the other duration strings,
                // so a null value still produces an attribute with an empty value.
                builder.Append(" longRetryInterval=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((this.LongRetryInterval == null) ? string.Empty : this.LongRetryInterval.ToString()));
            }
            // Booleans appear only when true, as the lower-cased literal "true". False is the
            // default and is never written, so no escaping is applied.
            if (this.SecureInput) {
                builder.Append(" secureInput=\"{0}\"", this.SecureInput.ToString().ToLowerInvariant());
            }
            if (this.SecureOutput) {
                // This attribute is written with a capital S, matching the name accepted by the
                // parse-path lookup and the binding attribute on SecureOutput.
                builder.Append(" SecureOutput=\"{0}\"", this.SecureOutput.ToString().ToLowerInvariant());
            }
        }
    }
}
