using RenlaTo.Core.Interfaces;
using System;
using System.Net;
using System.Security;
using System.Threading.Tasks;

namespace RenlaTo.Core.Utilities.CommonUtilities
{
    public static class VariableMethods
    {
        /// <summary>
        /// Returns the value of the engine variable that the code names.
        /// </summary>
        public static Task<object> EvaluateCode(string code, IAutomationEngineInstance engine)
        {
            // Only surrounding whitespace is trimmed, so " vBrowser " finds vBrowser; an unknown
            // name throws rather than giving null.
            if (!engine.Variables.TryGetValue(code.Trim(), out object value))
                throw new ArgumentException($"Variable '{code}' does not exist.");

            return Task.FromResult(value);
        }

        public static string ConvertSecureStringToString(SecureString secureString)
        {
            // Unwraps the secure text into an ordinary string.
            return new NetworkCredential(string.Empty, secureString).Password;
        }
    }
}
