using System;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Principal
{
    public enum PrincipalType
    {
        User,
        Group,
        AzureUPN,
    }

    /// <summary>A user or group (or a list of them) and the permissions granted to it.</summary>
    public class AstPrincipalNode : AstNamedNode
    {
        public AstPrincipalNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("PrincipalType")]
        public PrincipalType PrincipalType { get; set; }

        [AstXNameBinding("Member")]
        public VulcanCollection<AstPrincipalMemberNode> Members { get; private set; }

        [AstXNameBinding("Permission")]
        public VulcanCollection<AstPermissionNode> Permissions { get; private set; }

        /// <summary>The texts of the annotations of one type, one per line; null when there are none.</summary>
        public string CombineAnnotations(AnnotationType annotationType)
        {
            var texts = Annotations.Where(i => i.AnnotationType == annotationType).Select(i => i.Text).ToList();
            return texts.Count == 0 ? null : string.Join(Environment.NewLine, texts);
        }
    }

    /// <summary>A member of a principal: an account name (DOMAIN/name) or an identity, with its SID when known.</summary>
    public class AstPrincipalMemberNode : AstNode
    {
        public AstPrincipalMemberNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("MemberId")]
        public string MemberId { get; set; }

        [AstXNameBinding("Type")]
        public PrincipalType Type { get; set; }
    }

    /// <summary>The base of the permissions a principal holds.</summary>
    public abstract class AstPermissionNode : AstNode
    {
        protected AstPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}
