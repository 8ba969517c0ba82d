using System;
using System.Data;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Task
{
    public enum AzureDataLakeStoreAuthentication
    {
        UserIdentity,
        ServicePrincipal,
    }

    public partial class AstHadoopClusterInformationNode : AstNode
    {
        public AstHadoopClusterInformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Host")]
        public string Host { get; set; }

        [AstXNameBinding("Port")]
        public int Port { get; set; }

        [AstXNameBinding("User")]
        public string User { get; set; }

        [AstXNameBinding("Domain")]
        public string Domain { get; set; }

        [AstXNameBinding("Authentication")]
        public string Authentication { get; set; }

        [AstXNameBinding("EnableHTTPS")]
        public bool EnableHTTPS { get; set; }
    }
}
