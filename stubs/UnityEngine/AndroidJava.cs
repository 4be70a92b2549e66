// Stand-in for Unity's bridge to the Android Java side (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy): a Java class name resolves to the C# stand-in class of the same full name in
// this library, and calls go by reflection. AndroidJavaProxy.Invoke is how the Java side calls back.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal Type m_class;
        internal object m_object;

        public AndroidJavaObject(string _className, params object[] _args)
        {
            m_class = FindClass(_className);
            object[] args = Unwrap(_args);
            ConstructorInfo ctor = (ConstructorInfo)Select(m_class.GetConstructors(), _className, args);
            m_object = ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal AndroidJavaObject(Type _class, object _object)
        {
            m_class = _class;
            m_object = _object;
        }

        internal static Type FindClass(string _className)
        {
            Type t = typeof(AndroidJavaObject).Assembly.GetType(_className);
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + _className);
            return t;
        }

        private static object[] Unwrap(object[] _args)
        {
            object[] res = (object[])_args.Clone();
            for (int i = 0; i < res.Length; i++)
                if (res[i] is AndroidJavaObject o) res[i] = o.m_object;
            return res;
        }

        private static MethodBase Select(MethodBase[] _candidates, string _name, object[] _args)
        {
            foreach (MethodBase m in _candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if ((m is ConstructorInfo || m.Name == _name) && ps.Length == _args.Length)
                {
                    bool fits = true;
                    for (int i = 0; i < ps.Length; i++)
                        fits &= _args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(_args[i]);
                    if (fits) return m;
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: " + _name);
        }

        internal static object Invoke(Type _class, object _target, string _methodName, object[] _args)
        {
            object[] args = Unwrap(_args);
            BindingFlags flags = BindingFlags.Public | (_target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodBase m = Select(_class.GetMethods(flags), _methodName, args);
            return m.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static T Wrap<T>(object _value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return _value == null ? default(T) : (T)(object)new AndroidJavaObject(_value.GetType(), _value);
            return (T)_value;
        }

        public void Call(string _methodName, params object[] _args) { Invoke(m_class, m_object, _methodName, _args); }

        public T CallStatic<T>(string _methodName, params object[] _args) { return Wrap<T>(Invoke(m_class, null, _methodName, _args)); }

        public T GetStatic<T>(string _fieldName) { return Wrap<T>(m_class.GetField(_fieldName).GetValue(null)); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string _className) : base(FindClass(_className), null) { }
    }

    /// <summary>A C# object standing for a Java interface; the Java side calls its methods through Invoke.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string _javaInterface) { javaInterface = _javaInterface; }

        public virtual AndroidJavaObject Invoke(string _methodName, object[] _args)
        {
            AndroidJavaObject.Invoke(GetType(), this, _methodName, _args);
            return null;
        }

        /// <summary>
        /// A call from the Java side: as in Unity, an exception thrown by the C# handler is logged
        /// and does not reach the Java code.
        /// </summary>
        internal void CallFromJava(string _methodName, params object[] _args)
        {
            try
            {
                Invoke(_methodName, _args);
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
