using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Runs a test body on a fresh load of the game, the host and these tests, so that every static
	// of the scripts and the stand-ins starts anew, as in a new start of the program.
	public static class Fresh
	{
		private class GameContext : AssemblyLoadContext
		{
			public GameContext() : base(isCollectible: true) { }

			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				bool ours = name.Name == "Game" || name.Name == "Example" || name.Name == "Tests";
				return ours ? LoadFromAssemblyPath(path) : null;
			}
		}

		public static void Run(Action body)
		{
			GameContext context = new GameContext();
			try
			{
				Assembly tests = context.LoadFromAssemblyName(typeof(Fresh).Assembly.GetName());
				MethodInfo method = tests.GetType(body.Method.DeclaringType.FullName)
					.GetMethod(body.Method.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				method.Invoke(null, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			finally
			{
				context.Unload();
			}
		}
	}
}
