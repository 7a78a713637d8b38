// Stand-in for Ninject and Ninject.Web.Common (with the MVC hand-over of Ninject.MVC), which no registry here serves.
// Only what App_Start/NinjectWebCommon calls: bindings, building types through their constructors, and MVC's resolver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingTo<T> Bind<T>();
        object TryGet(Type type);
        IEnumerable<object> GetAll(Type type);
    }

    public class BindingTo<T>
    {
        private readonly List<Func<object>> list;
        private readonly IKernel kernel;

        public BindingTo(List<Func<object>> list, IKernel kernel)
        {
            this.list = list;
            this.kernel = kernel;
        }

        public void To<TImpl>() where TImpl : T
        {
            list.Add(() => kernel.TryGet(typeof(TImpl)));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            list.Add(() => method(kernel));
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, List<Func<object>>> bindings = new Dictionary<Type, List<Func<object>>>();

        public BindingTo<T> Bind<T>()
        {
            List<Func<object>> list;
            if (!bindings.TryGetValue(typeof(T), out list))
            {
                bindings[typeof(T)] = list = new List<Func<object>>();
            }
            return new BindingTo<T>(list, this);
        }

        // A bound type gets its first binding; a concrete class is built through its largest constructor; else null.
        public object TryGet(Type type)
        {
            List<Func<object>> list;
            if (bindings.TryGetValue(type, out list))
            {
                return list[0]();
            }
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (type.IsAbstract || ctor == null)
            {
                return null;
            }
            var args = ctor.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray();
            return args.Contains(null) ? null : ctor.Invoke(args);
        }

        public IEnumerable<object> GetAll(Type type)
        {
            List<Func<object>> list;
            return bindings.TryGetValue(type, out list) ? list.Select(f => f()).ToList() : new List<object>();
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            DependencyResolver.SetResolver(kernel.TryGet, kernel.GetAll);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    // Starts every IHttpModule bound in the kernel.
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            foreach (IHttpModule module in new Bootstrapper().Kernel.GetAll(typeof(IHttpModule)))
            {
                module.Init(application);
            }
        }

        public void Dispose() { }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application) { }

        public void Dispose() { }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication application) { }

        public void Dispose() { }
    }
}
