/*
 * Holds private Type fields, each initialized by a typeof expression naming a type from the Biml
 * language, validator, lowerer, dataflow, and SSIS, ADF and SSAS emitter namespaces. The class has
 * no members that read them, so creating an instance only runs those initializers.
 */
using System;
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Biml.DataflowEngine.DataflowGraphs;
using Ixvatro.Biml.Extensions;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.Validator;
using Ixvatro.Biml.AdfEmitter;
using Ixvatro.Biml.SsasEmitter;
using Ixvatro.Biml.SsasTabularEmitter;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.SsisGrammar;

namespace Ixvatro.Biml.Engine
{
    public class BimlEngineReferencer
    {
        private Type type1 = typeof(AstRootNode);
        private Type type2 = typeof(SsisTranslatorPhase);
        private Type type3 = typeof(AstValidator);
        private Type type4 = typeof(BimlCoreLowererPhase);
        private Type type5 = typeof(MasterDataflowGraph);
        private Type type7 = typeof(AstNodeExtensions);
        private Type type8 = typeof(BimlResourcesRoot);
        private Type type9 = typeof(Expression);
        private Type type10 = typeof(AdfEmitterPhase);
        private Type type11 = typeof(SsasEmitterPhase);
        private Type type12 = typeof(SsasTabularEmitterPhase);
        
    }
}
