/*
 * Loads entity data from a Biml metadata instance node into a wrapper object, but only when the
 * wrapper's model node equals the instance node's model. Load goes through entities, then their
 * data items, creating one wrapper entity per data item and copying its resolved property values.
 */
namespace Ixvatro.Languages.Biml.Metadata
{
    public class BimlInstanceMetadataProvider<T> : IMetadataInstanceProvider<T> where T : IMetadataModelWrapperObject
    {
        private AstMetadataInstanceNode _astMetadataInstanceNode;

        public BimlInstanceMetadataProvider(AstMetadataInstanceNode astMetadataInstanceNode)
        {
            this._astMetadataInstanceNode = astMetadataInstanceNode;
        }

        public void Load(T instance)
        {
            // If the node is null or the models differ, the instance is left unchanged.
            if (_astMetadataInstanceNode != null && instance.AstMetadataModelNode == _astMetadataInstanceNode.MetadataModel)
            {
                foreach (AstMetadataItemEntityNode entity in _astMetadataInstanceNode.Entities)
                {
                    // Entities without a model entity are skipped, since its name selects the
                    // entity type to create.
                    if (entity.MetadataModelEntity != null)
                    {
                        foreach (AstMetadataItemEntityDataNode entityItem in entity.DataItems)
                        {
                            IMetadataEntityWrapperObject item = instance.CreateEntity(entity.MetadataModelEntity.Name);
                            item.Name = entityItem.Name;

                            foreach (AstMetadataItemPropertyNode property in entityItem.Properties)
                            {
                                // Properties without a resolved model property are skipped rather
                                // than set.
                                if (property.Property != null)
                                {
                                    item.SetPropertyValue(property.Property.Name, property.Value);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
