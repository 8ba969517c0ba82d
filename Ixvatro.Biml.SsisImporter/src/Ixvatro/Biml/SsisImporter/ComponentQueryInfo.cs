/*
 * Extracts a SQL query text and a database connection from a BIML data-flow component so that
 * callers can read both through two properties. The constructor tests the node against each
 * supported source, destination, OLE DB command, slowly changing dimension and lookup type. For
 * each match it copies the component's connection and passes its query or destination resource to
 * GetQuery, which turns that resource into a string.
 */
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;

namespace Ixvatro.Biml.SsisImporter;

public class ComponentQueryInfo
{
    private AstDbConnectionNode _connectionInfo;
    private string _query;

    /// <summary>
    /// Each type test is a separate if rather than else-if, so if a node matched several of them,
    /// the last matching block would win. A node that matches none leaves both fields null.
    /// </summary>
    public ComponentQueryInfo(AstTransformationNode bimlModel)
    {
        if (bimlModel is AstAdoNetSourceNode adoNetSourceNode)
        {
            _query = GetQuery(adoNetSourceNode.Query);
            _connectionInfo = adoNetSourceNode.Connection;
        }

        // A CDC source only sets the connection, so Query stays null for it.
        if (bimlModel is AstCdcSourceNode cdcSourceNode)
        {
            _connectionInfo = cdcSourceNode.Connection;
        }

        if (bimlModel is AstOdbcSourceNode odbcSourceNode)
        {
            _query = GetQuery(odbcSourceNode.Query);
            _connectionInfo = odbcSourceNode.Connection;
        }

        if (bimlModel is AstOleDbCommandNode oleDbCommandNode)
        {
            _query = GetQuery(oleDbCommandNode.Query);
            _connectionInfo = oleDbCommandNode.Connection;
        }

        if (bimlModel is AstOracleSourceNode oracleSourceNode)
        {
            _query = GetQuery(oracleSourceNode.Query);
            _connectionInfo = oracleSourceNode.Connection;
        }

        if (bimlModel is AstSlowlyChangingDimensionNode slowlyChangingDimensionNode)
        {
            _query = GetQuery(slowlyChangingDimensionNode.Query);
            _connectionInfo = slowlyChangingDimensionNode.Connection;
        }

        if (bimlModel is AstTeradataSourceNode sourceNode)
        {
            _query = GetQuery(sourceNode.Query);
            _connectionInfo = sourceNode.Connection;
        }

        // Destinations pass their Destination resource through the same GetQuery conversion that
        // sources use, so a destination table also comes back as a SELECT over that table.
        if (bimlModel is AstAdoNetDestinationNode astAdoNetDestinationNode)
        {
            _query = GetQuery(astAdoNetDestinationNode.Destination);
            _connectionInfo = astAdoNetDestinationNode.Connection;
        }

        if (bimlModel is AstOdbcDestinationNode odbcDestinationNode)
        {
            _query = GetQuery(odbcDestinationNode.Destination);
            _connectionInfo = odbcDestinationNode.Connection;
        }

        if (bimlModel is AstOracleDestinationNode oracleDestinationNode)
        {
            _query = GetQuery(oracleDestinationNode.Destination);
            _connectionInfo = oracleDestinationNode.Connection;
        }

        if (bimlModel is AstSqlServerPdwDestinationNode sqlServerPdwDestinationNode)
        {
            _query = GetQuery(sqlServerPdwDestinationNode.Destination);
            _connectionInfo = sqlServerPdwDestinationNode.Connection;
        }

        if (bimlModel is AstTeradataDestinationNode teradataDestinationNode)
        {
            _query = GetQuery(teradataDestinationNode.Destination);
            _connectionInfo = teradataDestinationNode.Connection;
        }

        if (bimlModel is AstOleDbSourceNode oleDbSourceNode)
        {
            _query = GetQuery(oleDbSourceNode.Query);
            _connectionInfo = oleDbSourceNode.Connection;
        }

        if (bimlModel is AstOleDbDestinationNode oleDbDestinationNode)
        {
            _query = GetQuery(oleDbDestinationNode.Destination);
            _connectionInfo = oleDbDestinationNode.Connection;
        }

        if (bimlModel is AstLookupNode astLookupNode)
        {
            _query = GetQuery(astLookupNode.Query);
            // The 'as' cast yields a null ConnectionInfo when the lookup's connection is not an
            // AstDbConnectionNode, instead of throwing.
            _connectionInfo = astLookupNode.Connection as AstDbConnectionNode;
        }
    }

    /// <summary>
    /// Maps each resource kind to text. For example, a table resource whose schema-qualified name
    /// is dbo.Customer gives "SELECT * FROM dbo.Customer". A null resource matches no pattern and
    /// returns null.
    /// </summary>
    private static string GetQuery(AstTaskResourceNode taskResource)
    {
        if (taskResource is AstDirectResourceNode directResourceNode) return directResourceNode.Body;

        if (taskResource is AstUnmanagedTableResourceNode unmanagedTableResourceNode) return "SELECT * FROM " + unmanagedTableResourceNode.Table;

        // A variable-backed query yields an empty string rather than null, so callers can tell it
        // apart from an unrecognised resource.
        if (taskResource is AstVariableResourceNode variableResourceNode) return "";

        if (taskResource is AstTableResourceNode tableResourceNode)
        {
            // When Table is null this branch returns nothing and execution falls through to the
            // later checks, normally ending in null.
            if (tableResourceNode.Table != null) return "SELECT * FROM " + tableResourceNode.Table.SchemaQualifiedName;
        }

        if (taskResource is AstTableFromVariableResourceNode variableTableResourceNode)
        {
            // This returns the variable's qualified name, not a SQL statement.
            return variableTableResourceNode.Variable.QualifiedName;
        }

        return null;
    }

    /// <summary>
    /// Both properties are settable, so a caller can replace the values the constructor derived.
    /// </summary>
    public AstDbConnectionNode ConnectionInfo
    {
        get => _connectionInfo;
        set => _connectionInfo = value;
    }

    public string Query
    {
        get => _query;
        set => _query = value;
    }
}
