/*
 * Copies the state of another framework item onto this ObjectCounts node by overriding the
 * framework's CopyFrom hook. The base class copy runs first and gets the unbound references
 * collection. Then, if the source is also an ObjectCounts, each of its per-object-type properties
 * is assigned onto this instance, one at a time. A source of any other type gets only the
 * base-level copy, and this node's own properties keep their current values. The source is only
 * read here, and the method returns nothing.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
	public partial class ObjectCounts : AstNode
	{
		/// <summary>
		/// Marking the member Advanced hides it from the default member lists of editors that honor
		/// this attribute. It can still be called and overridden as usual.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// The base copy runs before the type check, so the shared node state is copied
			// whatever the concrete type of the source. The unboundReferences collection is used
			// only by this call and not by the assignments below.
			base.CopyFrom(frameworkItem, unboundReferences);

			// The pattern match fails for a null reference or for an item of another type, so the
			// whole assignment block is skipped. When it succeeds, item is the same source object,
			// typed as ObjectCounts.
			if (frameworkItem is ObjectCounts item)
			{
				// Each line replaces this node's value with the source's value as is, with no
				// merging, summing or conversion. For example, if the source's Aggregate is 3 and
				// this node's is 5, this node ends with 3. Any side effects come only from the
				// property setters themselves.
				this.Aggregate = item.Aggregate;
				this.ApplicationRole = item.ApplicationRole;
				this.Assembly = item.Assembly;
				this.AssemblyFile = item.AssemblyFile;
				this.AssemblySource = item.AssemblySource;
				this.AsymmetricKey = item.AsymmetricKey;
				this.AuditAction = item.AuditAction;
				this.AuditActionGroup = item.AuditActionGroup;
				this.AuditActionSpecification = item.AuditActionSpecification;
				this.BrokerPriority = item.BrokerPriority;
				this.BuiltInServerRole = item.BuiltInServerRole;
				this.BuiltInType = item.BuiltInType;
				this.Certificate = item.Certificate;
				this.CheckConstraint = item.CheckConstraint;
				this.ClrFunctionImplementation = item.ClrFunctionImplementation;
				this.ClrFunctionOrderedColumnSpecification = item.ClrFunctionOrderedColumnSpecification;
				this.ClrMethod = item.ClrMethod;
				this.ClrMethodParameter = item.ClrMethodParameter;
				this.ClrProperty = item.ClrProperty;
				this.ColumnSet = item.ColumnSet;
				this.ColumnStoreIndex = item.ColumnStoreIndex;
				this.ComputedColumn = item.ComputedColumn;
				this.Contract = item.Contract;
				this.Credential = item.Credential;
				this.CryptographicProvider = item.CryptographicProvider;
				this.DatabaseAuditSpecification = item.DatabaseAuditSpecification;
				this.DatabaseDdlTrigger = item.DatabaseDdlTrigger;
				this.DatabaseEncryptionKey = item.DatabaseEncryptionKey;
				this.DatabaseEventNotification = item.DatabaseEventNotification;
				this.DatabaseOption = item.DatabaseOption;
				this.DataCompressionOption = item.DataCompressionOption;
				this.Default = item.Default;
				this.DefaultConstraint = item.DefaultConstraint;
				this.DmlTrigger = item.DmlTrigger;
				this.DynamicColumnSource = item.DynamicColumnSource;
				this.Endpoint = item.Endpoint;
				this.ErrorMessage = item.ErrorMessage;
				this.EventSession = item.EventSession;
				this.EventSessionAction = item.EventSessionAction;
				this.EventSessionDefinition = item.EventSessionDefinition;
				this.EventSessionSetting = item.EventSessionSetting;
				this.EventSessionTarget = item.EventSessionTarget;
				this.ExtendedProcedure = item.ExtendedProcedure;
				this.ExtendedProperty = item.ExtendedProperty;
				this.File = item.File;
				this.Filegroup = item.Filegroup;
				this.FileTable = item.FileTable;
				this.ForeignKeyConstraint = item.ForeignKeyConstraint;
				this.FullTextCatalog = item.FullTextCatalog;
				this.FullTextIndex = item.FullTextIndex;
				this.FullTextStopList = item.FullTextStopList;
				this.Index = item.Index;
				this.InlineTableValuedFunction = item.InlineTableValuedFunction;
				this.LinkedServer = item.LinkedServer;
				this.LinkedServerLogin = item.LinkedServerLogin;
				this.Login = item.Login;
				this.MasterKey = item.MasterKey;
				this.MessageType = item.MessageType;
				this.MultiStatementTableValuedFunction = item.MultiStatementTableValuedFunction;
				// The assignments do not depend on each other, so their order changes nothing
				// unless a setter reads another property of this node.
				this.PartitionFunction = item.PartitionFunction;
				this.PartitionScheme = item.PartitionScheme;
				this.PartitionValue = item.PartitionValue;
				this.PrimaryKeyConstraint = item.PrimaryKeyConstraint;
				this.Procedure = item.Procedure;
				this.Queue = item.Queue;
				this.QueueEventNotification = item.QueueEventNotification;
				this.RemoteServiceBinding = item.RemoteServiceBinding;
				this.ResourceGovernor = item.ResourceGovernor;
				this.ResourcePool = item.ResourcePool;
				this.Role = item.Role;
				this.RoleMembership = item.RoleMembership;
				this.Route = item.Route;
				this.Rule = item.Rule;
				this.ScalarFunction = item.ScalarFunction;
				this.Schema = item.Schema;
				this.Script = item.Script;
				this.ScriptFunctionImplementation = item.ScriptFunctionImplementation;
				this.SearchProperty = item.SearchProperty;
				this.SearchPropertyList = item.SearchPropertyList;
				this.Sequence = item.Sequence;
				this.ServerAudit = item.ServerAudit;
				this.ServerAuditSpecification = item.ServerAuditSpecification;
				this.ServerDdlTrigger = item.ServerDdlTrigger;
				this.ServerEventNotification = item.ServerEventNotification;
				this.ServerOption = item.ServerOption;
				this.ServerRoleMembership = item.ServerRoleMembership;
				this.Service = item.Service;
				this.Signature = item.Signature;
				this.SignatureEncryptionMechanism = item.SignatureEncryptionMechanism;
				this.SimpleColumn = item.SimpleColumn;
				this.SoapMethodSpecification = item.SoapMethodSpecification;
				this.SpatialIndex = item.SpatialIndex;
				this.Statistic = item.Statistic;
				this.SubroutineParameter = item.SubroutineParameter;
				this.SymmetricKey = item.SymmetricKey;
				this.SymmetricKeyEncryptionPassword = item.SymmetricKeyEncryptionPassword;
				this.Synonym = item.Synonym;
				// Table and the TableType-prefixed properties below it are separate members, and
				// each one is copied on its own line.
				this.Table = item.Table;
				this.TableType = item.TableType;
				this.TableTypeCheckConstraint = item.TableTypeCheckConstraint;
				this.TableTypeComputedColumn = item.TableTypeComputedColumn;
				this.TableTypeDefaultConstraint = item.TableTypeDefaultConstraint;
				this.TableTypeIndexedColumnSpecification = item.TableTypeIndexedColumnSpecification;
				this.TableTypePrimaryKeyConstraint = item.TableTypePrimaryKeyConstraint;
				this.TableTypeSimpleColumn = item.TableTypeSimpleColumn;
				this.TableTypeUniqueConstraint = item.TableTypeUniqueConstraint;
				this.UniqueConstraint = item.UniqueConstraint;
				this.User = item.User;
				this.UserDefinedDataType = item.UserDefinedDataType;
				this.UserDefinedServerRole = item.UserDefinedServerRole;
				this.UserDefinedType = item.UserDefinedType;
				this.View = item.View;
				this.WorkloadGroup = item.WorkloadGroup;
				this.XmlIndex = item.XmlIndex;
				this.XmlSchemaCollection = item.XmlSchemaCollection;
				// PermissionStatement is assigned after the alphabetical run rather than inside
				// it. A property added to ObjectCounts is copied by this method only if it gets
				// its own line in this block.
				this.PermissionStatement = item.PermissionStatement;
			}
		}
	}
}
