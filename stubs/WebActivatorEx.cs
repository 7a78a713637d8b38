// Stand-in for WebActivatorEx, which no registry here serves: runs the methods that the application's assemblies name
// in PreApplicationStartMethod before Application_Start, and those in ApplicationShutdownMethod when it shuts down.
using System;
using System.Linq;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    public abstract class BaseActivationMethodAttribute : Attribute
    {
        private readonly Type type;
        private readonly string methodName;

        protected BaseActivationMethodAttribute(Type type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public void InvokeMethod()
        {
            type.GetMethod(methodName).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : BaseActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : BaseActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            InvokeAll<PreApplicationStartMethodAttribute>();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => InvokeAll<ApplicationShutdownMethodAttribute>();
        }

        private static void InvokeAll<T>() where T : BaseActivationMethodAttribute
        {
            foreach (var assembly in BuildManager.GetReferencedAssemblies().Cast<System.Reflection.Assembly>())
            {
                foreach (T attribute in assembly.GetCustomAttributes(typeof(T), false))
                {
                    attribute.InvokeMethod();
                }
            }
        }
    }
}
