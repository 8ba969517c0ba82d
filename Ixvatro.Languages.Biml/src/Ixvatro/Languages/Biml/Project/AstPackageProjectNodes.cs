/*
 * Models a package project as a syntax node bound to the PackageProject element: it holds the
 * project's protection level, its parameters, and the connections and packages it includes. Each
 * package comes in through a reference node whose PackageName attribute binds to the package node
 * itself.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Project
{
    [AstXNameBinding("PackageProject")]
    public partial class AstPackageProjectNode : AstProjectBaseNode
    {
        public AstPackageProjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Serves both as the initializer of ProtectionLevel and as a named constant, so a node
        /// built in code starts with sensitive values encrypted by user key until the property is
        /// set.
        /// </summary>
        public const ProtectionLevel ProtectionLevelDefaultValue = ProtectionLevel.EncryptSensitiveWithUserKey;
        [AstXNameBinding("ProtectionLevel")]
        public ProtectionLevel ProtectionLevel { get; set; } = ProtectionLevelDefaultValue;

        [AstXNameBinding("Parameter")]
        public VulcanCollection<AstParameterNode> Parameters { get; private set; }

        [AstXNameBinding("Connection")]
        public VulcanCollection<AstConnectionReferenceNode> Connections { get; private set; }

        [AstXNameBinding("Package")]
        public VulcanCollection<AstPackageReferenceNode> Packages { get; private set; }
    }

    [AstXNameBinding("Package")]
    public partial class AstPackageReferenceNode : AstNode
    {
        public AstPackageReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("PackageName")]
        public AstPackageNode Package { get; set; }
    }
}
