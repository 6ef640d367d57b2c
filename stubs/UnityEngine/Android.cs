// Stand-in for the Unity engine's Android bridge. A Java class is reached as the stand-in C# class
// whose full name is the Java class name, and its methods are called by name; a proxy is called
// back by Java through Invoke, which runs the proxy's own C# method of that name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly Type m_Class;
        readonly object m_Instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = JavaClass(className);
            if (!(this is AndroidJavaClass)) m_Instance = Activator.CreateInstance(m_Class, args);
        }

        static Type JavaClass(string className)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        object Run(object target, string methodName, object[] args)
        {
            MethodInfo m = m_Class.GetMethods().FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length && x.IsStatic == (target == null));
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void Call(string methodName, params object[] args) { Run(m_Instance, methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Run(null, methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual object Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethods().FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("No such proxy method: " + javaInterface + "." + methodName);
            return m.Invoke(this, args);
        }
    }
}
