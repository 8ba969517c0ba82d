/*
 * Carries the settings for one emission run: the runnable context, the output path, the target ADF
 * version, and flags for ARM template output and BimlFlex. The constructor also picks the embedded
 * resource set that matches the version.
 */
using System;
using System.Reflection;
using System.Resources;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Languages.Biml.Platform;

namespace Ixvatro.Biml.AdfEmitter.IR
{
    class Context
    {
        /// <summary>
        /// Has a public setter, but changing it later does not re-select VersionResource.
        /// </summary>
        public AdfVersion AdfVersion { get; set; }
        public ResourceManager VersionResource { get; private set; }
        public string TargetPath { get; private set; }
        public RunnableContext RunnableContext { get; private set; }
        public bool EmitArmTemplate { get; private set; }
        public DataFactoryManager DataFactoryManager { get; set; }
        public bool EnableBimlFlex { get; set; }

        public Context(RunnableContext runnableContext, string targetPath, AdfVersion adfVersion, bool emitArmTemplate, bool enableBimlFlex)
        {
            RunnableContext = runnableContext;
            TargetPath = targetPath;
            AdfVersion = adfVersion;
            EmitArmTemplate = emitArmTemplate;
            EnableBimlFlex = enableBimlFlex;

            // Native and Fabric each load resources from their own base name in this assembly; any
            // other value throws, so VersionResource is never null after construction.
            switch (adfVersion)
            {
                case AdfVersion.Native:
                    VersionResource = new ResourceManager("Ixvatro.Biml.AdfEmitter.Content.AdfNative",
                        Assembly.GetExecutingAssembly());
                    break;
                case AdfVersion.Fabric:
                    VersionResource = new ResourceManager("Ixvatro.Biml.AdfEmitter.Content.AdfFabric",
                        Assembly.GetExecutingAssembly());
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(adfVersion));
            }
        }
    }
}
