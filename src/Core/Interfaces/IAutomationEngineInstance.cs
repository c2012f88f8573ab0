using System.Collections.Generic;

namespace RenlaTo.Core.Interfaces
{
    public interface IAutomationEngineInstance
    {
        /// <summary>
        /// The engine's variables by name; VariableMethods.EvaluateCode reads them.
        /// </summary>
        Dictionary<string, object> Variables { get; }
    }
}
