/*
 * Forwards validation items to an MSBuild task's build engine as error, warning or message events.
 * TraceAll hands each item on the reporter to Trace in order. Trace picks the event kind from the
 * item's severity and clamps line and offset values at or below zero to 0.
 */
namespace Ixvatro.Biml.Engine.MSBuild
{
	using Microsoft.Build.Framework;

	using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Validation;

	// the purpose of this class is refactoring is to map our ValidationReporter ValidationItems to the Error and Warning events
	// of the framework, so that build errors will show up as errors and warning in Visual Studio
	public class MSBuildErrorTracer : IValidatorTracer
	{
		public MSBuildErrorTracer(ITask task)
		{
			MSBuildTask = task;
		}

		public ITask MSBuildTask { get; private set; }

		/// <summary>
		/// While this is false, Trace drops Debug items instead of logging them at low importance.
		/// </summary>
		private bool showDebug = false;

		public void TraceAll(ValidationReporter validationReporter)
		{
			foreach (ValidationItem item in validationReporter.ValidationItems)
			{
				Trace(item);
			}
		}

		public void Trace(ValidationItem item)
		{
			switch (item.Severity)
			{
				// Fail and Error both become build errors. Their text uses ToString(false), while
				// Information uses ToString(true), and Debug and other severities use the
				// parameterless ToString.
				case Severity.Fail:
				case Severity.Error:
					MSBuildTask.BuildEngine.LogErrorEvent(
						new BuildErrorEventArgs(
							string.Empty,
							string.Empty,
							item.FileName,
							item.Line <= 0 ? 0 : item.Line,
							item.Offset <= 0 ? 0 : item.Offset,
							0,
							0,
							item.ToString(false),
							string.Empty,
							item.PhaseName)
						);
					break;

				case Severity.Warning:
					MSBuildTask.BuildEngine.LogWarningEvent(
						new BuildWarningEventArgs(
							string.Empty,
							string.Empty,
							item.FileName,
							item.Line <= 0 ? 0 : item.Line,
							item.Offset <= 0 ? 0 : item.Offset,
							0,
							0,
							item.ToString(false),
							string.Empty,
							item.PhaseName)
						);
					break;

				case Severity.Information:
					MSBuildTask.BuildEngine.LogMessageEvent(new BuildMessageEventArgs(item.ToString(true), string.Empty, item.PhaseName, MessageImportance.Normal));
					break;

				case Severity.Debug:
					if (!showDebug)
					{
						break;
					}

					MSBuildTask.BuildEngine.LogMessageEvent(new BuildMessageEventArgs(item.ToString(), string.Empty, item.PhaseName, MessageImportance.Low));
					break;

				// Any severity not listed above is logged as a normal-importance message rather
				// than dropped.
				default:
					MSBuildTask.BuildEngine.LogMessageEvent(new BuildMessageEventArgs(item.ToString(), string.Empty, item.PhaseName, MessageImportance.Normal));
					break;
			}
		}
	}
}
