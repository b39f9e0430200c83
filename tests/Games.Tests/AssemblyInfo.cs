using System.Reflection;
using System.Runtime.CompilerServices;

// The engine stand-in has global state: test cases run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
	static class Host
	{
		// The engine loads every script assembly before a scene starts (plyReflectionUtil lists them once).
		[ModuleInitializer]
		internal static void LoadScriptAssemblies()
		{
			foreach (AssemblyName name in typeof(Host).Assembly.GetReferencedAssemblies()) Assembly.Load(name);
		}
	}
}
