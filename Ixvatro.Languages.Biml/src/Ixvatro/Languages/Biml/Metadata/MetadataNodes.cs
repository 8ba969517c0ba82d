/*
 * Defines metadata models (entities with named, typed properties) and metadata instances whose
 * data items give values for those properties, plus interfaces for loading an instance into
 * wrapper objects. An instance names its model, each instance entity names an entity of that
 * model, and each item property names a property of that entity. Two BindReference overrides scope
 * these names by prefixing them with the parent reference's scoped name. An entity's name
 * therefore resolves only once its instance's model is bound, and a property's name only once its
 * entity is bound.
 */
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Metadata
{
    public interface IAstMetadataModelNode : IReferenceableItem
    {
    }

    /// <summary>Reads the data of a metadata instance into a wrapper object of its model.</summary>
    public interface IMetadataInstanceProvider<T>
    {
        /// <summary>
        /// Takes the instance whose data is read; T is left open so any instance type can be
        /// loaded.
        /// </summary>
        void Load(T instance);
    }

    public interface IMetadataModelWrapperObject
    {
        IAstMetadataModelNode AstMetadataModelNode { get; }

        /// <summary>
        /// Creates the wrapper entity for a model entity chosen by name.
        /// </summary>
        IMetadataEntityWrapperObject CreateEntity(string entityName);
    }

    public interface IMetadataEntityWrapperObject
    {
        string Name { get; set; }

        /// <summary>
        /// Values arrive as object, so property type is not enforced by this interface.
        /// </summary>
        void SetPropertyValue(string propertyName, object value);
    }

    /// <summary>&lt;MetadataModel Name=""&gt;&lt;Entities&gt;&lt;Entity Name=""&gt;&lt;Properties&gt;&lt;Property Name="" DataType="" /&gt;...</summary>
    public class AstMetadataModelNode : AstNamedNode, IAstMetadataModelNode
    {
        public AstMetadataModelNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Entity")]
        public VulcanCollection<AstMetadataModelEntityNode> Entities { get; private set; }
    }

    [AstXNameBinding("Entity")]
    public class AstMetadataModelEntityNode : AstNamedNode
    {
        public AstMetadataModelEntityNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstMetadataModelPropertyNode> Properties { get; private set; }
    }

    [AstXNameBinding("Property")]
    public class AstMetadataModelPropertyNode : AstNamedNode
    {
        public AstMetadataModelPropertyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The data type is kept as text and is not checked against any list here.
        /// </summary>
        [AstXNameBinding("DataType")]
        public string DataType { get; set; }
    }

    /// <summary>
    /// &lt;MetadataInstance Name="" MetadataModelName=""&gt;&lt;Entities&gt;&lt;Entity MetadataModelEntityName=""&gt;&lt;DataItems&gt;&lt;DataItem Name=""&gt;&lt;Properties&gt;&lt;Property PropertyName="" Value="" /&gt;...
    /// Entity and property names are looked up in the instance's model.
    /// </summary>
    public class AstMetadataInstanceNode : AstNamedNode
    {
        public AstMetadataInstanceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Bound from the model's name in the MetadataModelName attribute.
        /// </summary>
        [AstXNameBinding("MetadataModelName")]
        public AstMetadataModelNode MetadataModel { get; set; }

        [AstXNameBinding("Entity")]
        public VulcanCollection<AstMetadataItemEntityNode> Entities { get; private set; }
    }

    [AstXNameBinding("Entity")]
    public class AstMetadataItemEntityNode : AstNode
    {
        public AstMetadataItemEntityNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("MetadataModelEntityName")]
        public AstMetadataModelEntityNode MetadataModelEntity { get; set; }

        [AstXNameBinding("DataItem")]
        public VulcanCollection<AstMetadataItemEntityDataNode> DataItems { get; private set; }

        /// <summary>
        /// Looks up the nearest enclosing instance's model and prefixes the referenced name with
        /// it: a model with ScopedName "M" and value "E" is looked up as "M.E". Returns false
        /// without calling the base when there is no enclosing instance or its model is not yet
        /// bound.
        /// </summary>
        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            var model = this.FirstParent<AstMetadataInstanceNode>()?.MetadataModel;
            return model != null && base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, model.ScopedName + "." + value, index, disableXObjectRebinding);
        }
    }

    [AstXNameBinding("DataItem")]
    public class AstMetadataItemEntityDataNode : AstNamedNode
    {
        public AstMetadataItemEntityDataNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstMetadataItemPropertyNode> Properties { get; private set; }
    }

    [AstXNameBinding("Property")]
    public class AstMetadataItemPropertyNode : AstNode
    {
        public AstMetadataItemPropertyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("PropertyName")]
        public AstMetadataModelPropertyNode Property { get; set; }

        /// <summary>
        /// Values are stored as text whatever DataType the model property declares.
        /// </summary>
        [AstXNameBinding("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Prefixes the referenced name with the enclosing entity's model entity: a model entity
        /// with ScopedName "M.E" and value "P" becomes "M.E.P". Returns false without calling the
        /// base when there is no enclosing entity or its model entity is not bound.
        /// </summary>
        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            var entity = this.FirstParent<AstMetadataItemEntityNode>()?.MetadataModelEntity;
            return entity != null && base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, entity.ScopedName + "." + value, index, disableXObjectRebinding);
        }
    }
}
