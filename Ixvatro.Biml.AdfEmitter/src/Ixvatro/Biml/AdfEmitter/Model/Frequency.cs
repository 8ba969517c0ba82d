/*
 * Seven time units for a frequency setting. Week is listed last, so its implicit value is 6, not 3
 * after Day.
 */
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Collections;
using Ixvatro.Utility.Common;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    public enum Frequency
    {
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Second,
        Week,
    }
}
