/*
 * Keys naming an element and its parent, plus new name, schema and external-schema flag.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public enum OperationTypePropertyName
    {
        ElementName,
        ElementType,
        ParentElementName,
        ParentElementType,
        NewName,
        NewSchema,
        IsNewSchemaExternal
    }
}
