/*
 * Builds a Biml property expression under the given parent, copying the SSIS expression's Value as
 * the expression text and its Name as the external property it targets.
 */
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class PropertyExpressionTranslator
    {
        public static AstPropertyExpressionNode Translate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, PropertyExpression propertyExpression, IEnumerable<AstPropertyNode> knownProperties)
        {
            AstPropertyExpressionNode astPropertyExpression = new AstPropertyExpressionNode(parentItem);
            astPropertyExpression.Expression = propertyExpression.Value;
            astPropertyExpression.ExternalProperty = propertyExpression.Name;
            return astPropertyExpression;
        }
    }

}
