// Stand-in for the Unity engine (UnityEngine): the Java bridge, dispatching to plain C# stand-ins for the game's Java classes.
// A class with no stand-in answers every call with nothing (default of T / null).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Java class name -> C# stand-in; its static members serve CallStatic/GetStatic, an instance serves Call/Get.
        static readonly Dictionary<string, Type> s_classes = new Dictionary<string, Type>
        {
            { Android.MainActivity.JavaClassName, typeof(Android.MainActivity) },
        };

        readonly Type m_type;
        readonly object m_target;

        public AndroidJavaObject(string className, params object[] args)
        {
            s_classes.TryGetValue(className, out m_type);
            if (m_type != null && !(this is AndroidJavaClass))
                m_target = Activator.CreateInstance(m_type, args ?? new object[0]);
        }
        internal AndroidJavaObject(object target) { m_target = target; m_type = target.GetType(); }

        public void Call(string methodName, params object[] args) { Invoke(m_target, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(m_target, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(null, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return Convert<T>(Read(null, fieldName)); }
        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }

        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;

        object Invoke(object target, string name, object[] args)
        {
            if (m_type == null) return null;
            args = args ?? new object[0];
            MethodInfo m = m_type.GetMethods(Any | (target == null ? BindingFlags.Static : BindingFlags.Instance))
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            // A method that is not found gives null here, where Unity throws.
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        object Read(object target, string name)
        {
            if (m_type == null) return null;
            BindingFlags flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            PropertyInfo p = m_type.GetProperty(name, flags);
            if (p != null) return p.GetValue(target);
            FieldInfo f = m_type.GetField(name, flags);
            return f == null ? null : f.GetValue(target);
        }

        static T Convert<T>(object value)
        {
            if (value is T t) return t;
            if (value != null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
