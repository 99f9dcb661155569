using System;
using Xunit;

namespace Winshoes.Tests
{
    /// <summary>
    /// Test qui ne tourne que sur le .NET Framework de Windows : sous Mono il est signalé comme sauté,
    /// avec la raison (WPF ou une fonction de Windows que Mono n'a pas).
    /// </summary>
    public sealed class WindowsFactAttribute : FactAttribute
    {
        public WindowsFactAttribute(string raison)
        {
            if (Type.GetType("Mono.Runtime") != null)
                Skip = raison;
        }
    }
}
