/*
 * Holds a source AST node, one of its properties found by reflection, and a target GUID string.
 */
using System.Reflection;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.AdfEmitter.Converters
{
    public class BindingObject
    {
        public AstNode sourceObject { get; set; }
        public PropertyInfo sourceProperty { get; set; }
        public string targetGuid { get; set; }
    }
}
