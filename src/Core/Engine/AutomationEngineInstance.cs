using RenlaTo.Core.Interfaces;
using System.Collections.Generic;

namespace RenlaTo.Core.Engine
{
    public class AutomationEngineInstance : IAutomationEngineInstance
    {
        /// <summary>
        /// Named values the actions read; keys match exactly and case-sensitively.
        /// </summary>
        public Dictionary<string, object> Variables { get; } = new Dictionary<string, object>();
    }
}
