using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Tests
{
    // Runs a test body in an assembly load context of its own, so that each test starts the game afresh:
    // the game's and the engine's statics (singletons, the player loop, PlayerPrefs) are new each time.
    public static class Isolated
    {
        class Context : AssemblyLoadContext
        {
            readonly AssemblyDependencyResolver resolver = new AssemblyDependencyResolver(typeof(Isolated).Assembly.Location);
            public Context() : base(isCollectible: true) { }
            protected override Assembly Load(AssemblyName name)
            {
                if (name.Name.StartsWith("xunit")) return null;
                string path = resolver.ResolveAssemblyToPath(name);
                return path == null ? null : LoadFromAssemblyPath(path);
            }
        }

        public static void Run(Type owner, string method)
        {
            var context = new Context();
            try
            {
                Assembly tests = context.LoadFromAssemblyPath(owner.Assembly.Location);
                tests.GetType(owner.FullName).GetMethod(method).Invoke(null, null);
            }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            finally { context.Unload(); }
        }
    }
}
