/*
 * Carries the three settings an emitter run needs: the runnable engine context, the output target
 * path and the targeted SSAS Tabular version. All three are fixed once by the constructor.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.IR
{
    using Ixvatro.Flow.FlowFramework.Engine.Kernel;

    internal class Context
    {
        public string TargetPath { get; private set; }

        public RunnableContext RunnableContext { get; private set; }

        public Ixvatro.Languages.Biml.Platform.SsasTabularVersion SsasTabularVersion { get; private set; }

        /// <summary>
        /// Arguments are stored as given, with no null or path checks.
        /// </summary>
        public Context(RunnableContext runnableContext, string targetPath, Ixvatro.Languages.Biml.Platform.SsasTabularVersion ssasTabularVersion)
        {
            this.RunnableContext = runnableContext;
            this.TargetPath = targetPath;
            this.SsasTabularVersion = ssasTabularVersion;
        }
    }
}
