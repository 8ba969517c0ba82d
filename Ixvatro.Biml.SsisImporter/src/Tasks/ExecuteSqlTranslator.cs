/*
 * Builds a Biml Execute SQL task node from the SqlTaskData element of an SSIS executable. Every
 * attribute and child is read in the sqltask XML namespace. After the shared executable
 * translation, it resolves the connection and reads the scalar settings, the statement source and
 * the result-set type. It then adds result and parameter bindings. The connection resolved first
 * decides how each parameter's numeric data type code is read, and the emitter's own type
 * calculation is used to check that the code survives a round trip.
 */
using System.Data;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using varUtil = Ixvatro.Biml.SsisImporter.Utility;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.DataType;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
	internal static class ExecuteSqlTranslator
	{
		/// <summary>
		/// Prefixed to local names to form namespace-qualified XName strings, as in
		/// "{…}SqlTaskData".
		/// </summary>
		private const string SqlTaskNamespace = "{www.microsoft.com/sqlserver/dts/tasks/sqltask}";

		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateExecuteSqlTask(executable, parentItem, context);
		}

		public static AstExecuteSqlTaskNode TranslateExecuteSqlTask(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			var objectDataElement = varUtil.GetObjectDataElement(executable.ObjectData.Xml, out _);
			var sqlTaskDataElement = objectDataElement.Element(SqlTaskNamespace + "SqlTaskData");

			// Callers get null when the object data holds no SqlTaskData element.
			if (sqlTaskDataElement == null)
			{
				return null;
			}

			var astExecuteSqlTask = new AstExecuteSqlTaskNode(parentItem)
			{
				// Setting this to true turns off change tracking but will continually reemit the BimlScript code
				ForceDisableIncrementalChangeTracking = varUtil.ForceDisableIncrementalChangeTracking
			};

            // Translate base case first which will set custom names on the newly defined node
            var resultTask = astExecuteSqlTask;
            ExecutableTranslator.Translate(executable, resultTask, context);

            // The `as` cast leaves Connection null when the reference resolves to a node that is
            // not a database connection; the parameter loop then sets no DataType from either
            // branch.
            resultTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, varUtil.GetAttributeValue<string>(sqlTaskDataElement, SqlTaskNamespace + "Connection"), resultTask) as AstDbConnectionNode;

			// Each of these four settings falls back to the Biml node's own default value when its
			// attribute cannot supply one.
			resultTask.CodePage = varUtil.ConvertAttributeValueToBiml<long>(sqlTaskDataElement, SqlTaskNamespace + "CodePage", AstExecuteSqlTaskNode.CodePageDefaultValue);
			resultTask.BypassPrepare = varUtil.ConvertAttributeValueToBiml<bool>(sqlTaskDataElement, SqlTaskNamespace + "BypassPrepare", AstExecuteSqlTaskNode.BypassPrepareDefaultValue);
			resultTask.IsStoredProcedure = varUtil.ConvertAttributeValueToBiml<bool>(sqlTaskDataElement, SqlTaskNamespace + "IsStoredProc", AstExecuteSqlTaskNode.IsStoredProcedureDefaultValue);
			resultTask.Timeout = varUtil.ConvertAttributeValueToBiml<int>(sqlTaskDataElement, SqlTaskNamespace + "TimeOut", AstExecuteSqlTaskNode.TimeoutDefaultValue);

			// The source type defaults to "DirectInput" and, together with the source text,
			// decides which resource kind is built for SqlCommand.
			var sqlStatementSourceType = varUtil.GetAttributeValue<string>(sqlTaskDataElement, SqlTaskNamespace + "SqlStmtSourceType", "DirectInput");
			var sqlStatementSource = varUtil.GetAttributeValue<string>(sqlTaskDataElement, SqlTaskNamespace + "SqlStatementSource");

			resultTask.SqlCommand = TaskResourceTranslator.GetTaskSourceResource(context, resultTask, sqlStatementSourceType, sqlStatementSource);

			// The SSIS result type, defaulting to None, is turned into its friendly name and then
			// parsed by name into the Biml enum. The two enums must therefore share member names,
			// or Enum.Parse throws.
			resultTask.ResultSet = (ExecuteSqlResultSet)System.Enum.Parse(typeof(ExecuteSqlResultSet), varUtil.ConvertToFriendlyName<SsisExecuteSqlResultSetType>(varUtil.GetAttributeValue<SsisExecuteSqlResultSetType>(sqlTaskDataElement, SqlTaskNamespace + "ResultType", SsisExecuteSqlResultSetType.ResultSetType_None)));

			// Result bindings
			foreach (var resultBinding in sqlTaskDataElement.Elements(SqlTaskNamespace + "ResultBinding"))
			{
				resultTask.Results.Add(new AstVariableParameterMappingNode(resultTask)
				{
					ForceDisableIncrementalChangeTracking = varUtil.ForceDisableIncrementalChangeTracking,
					Name = varUtil.GetAttributeValue<string>(resultBinding, SqlTaskNamespace + "ResultName"),
					Variable = varUtil.LookupVariable(context, resultTask, varUtil.GetAttributeValue<string>(resultBinding, SqlTaskNamespace + "DtsVariableName"))
				});
			}

			// Parameter bindings
			foreach (var parameterBinding in sqlTaskDataElement.Elements(SqlTaskNamespace + "ParameterBinding"))
			{
				var newParameter = new AstExecuteSqlParameterMappingTypeNode(resultTask)
				{
					ForceDisableIncrementalChangeTracking = varUtil.ForceDisableIncrementalChangeTracking,
					Name = varUtil.GetAttributeValue<string>(parameterBinding, SqlTaskNamespace + "ParameterName"),
					Variable = varUtil.LookupVariable(context, resultTask, varUtil.GetAttributeValue<string>(parameterBinding, SqlTaskNamespace + "DtsVariableName")),
					Direction = varUtil.ConvertAttributeValueToBiml<Direction>(parameterBinding, SqlTaskNamespace + "ParameterDirection", AstExecuteSqlParameterMappingTypeNode.DirectionDefaultValue)
				};

				// The raw code is kept as an int because it is read differently per connection
				// type and is compared again below.
				var dataType = varUtil.GetAttributeValue<int>(parameterBinding, SqlTaskNamespace + "DataType", 3);

				// For OLE DB the code is cast to SsisDataType and converted. If that conversion
				// throws, the raw attribute is kept as an override instead.
				if (resultTask.Connection is AstOleDbConnectionNode)
				{
					try
					{
						newParameter.DataType = varUtil.ConvertToDbType((SsisDataType)dataType);
					}
					catch
					{
						newParameter.DataTypeCodeOverride = varUtil.GetAttributeValue<int>(parameterBinding, SqlTaskNamespace + "DataType");
					}
				}
				else if (resultTask.Connection is AstAdoNetConnectionNode)
				{
					// For ADO.NET the same attribute is read directly as a DbType, defaulting to
					// Int32.
					newParameter.DataType = varUtil.GetAttributeValue<DbType>(parameterBinding, SqlTaskNamespace + "DataType", DbType.Int32);
				}

				// ensure that datatype will be the same as was originally when Biml is translated back to an SSIS package
				if (global::Ixvatro.Biml.SsisEmitter.Translator.Tasks.ExecuteSqlTranslator.GetDataType(resultTask, newParameter) != dataType)
				{
					newParameter.DataTypeCodeOverride = dataType;
				}

				// ParameterSize is read after the type handling and stored as the parameter
				// length.
				newParameter.Length = varUtil.GetAttributeValue<int>(parameterBinding, SqlTaskNamespace + "ParameterSize");

				resultTask.Parameters.Add(newParameter);
			}

			return resultTask;
		}
	}
}
