// Stand-in for the .NET Framework's Microsoft.JScript assembly, which Mono does not have.
// It keeps only what AlmeVel.Converter's LcmFileConverter calls to work out a PID's scaling
// expression (VsaEngine.CreateEngine and Eval.JScriptEvaluate) and hands the evaluation to Jint.
namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        internal readonly Jint.Engine Engine = new Jint.Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}

namespace Microsoft.JScript
{
    using Microsoft.JScript.Vsa;

    public static class Eval
    {
        /// <summary>Evaluates the script text and returns its value as a .NET object.</summary>
        public static object JScriptEvaluate(object source, VsaEngine engine)
        {
            return engine.Engine.Evaluate(source.ToString()).ToObject();
        }
    }
}
