/*
 * Two ordering choices for an activity policy's execution priority. With no explicit values,
 * OldestFirst is 0 and NewestFirst is 1.
 */
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Collections;
using Ixvatro.Utility.Common;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    public enum ActivityPolicyExecutionPriorityOrder
    {
        OldestFirst,
        NewestFirst,
    }
}
