// Stand-in for Unity engine's Java bridge: UnityEngine.AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy and AndroidJavaRunnable. A Java class name is the full name of a C# type (the
// phone's Java side lives in stubs/Android, namespace = Java package); calls go to its public
// methods, fields and properties of that name by reflection, matched by argument count and types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        private readonly Type m_Class;
        private readonly object m_Instance;

        /// <summary>Constructs an instance of the class with the given arguments.</summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = JavaBridge.FindClass(className);
            m_Instance = JavaBridge.Construct(m_Class, args ?? new object[0]);
        }

        internal AndroidJavaObject(Type javaClass, object instance)
        {
            m_Class = javaClass;
            m_Instance = instance;
        }

        /// <summary>The C# object behind this handle (null for a class handle).</summary>
        internal object Instance
        {
            get { return m_Instance; }
        }

        public void Call(string methodName, params object[] args)
        {
            JavaBridge.Invoke(m_Class, RequireInstance(methodName), methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return JavaBridge.Convert<ReturnType>(JavaBridge.Invoke(m_Class, RequireInstance(methodName), methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            JavaBridge.Invoke(m_Class, null, methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return JavaBridge.Convert<ReturnType>(JavaBridge.Invoke(m_Class, null, methodName, args));
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return JavaBridge.Convert<FieldType>(JavaBridge.GetMember(m_Class, RequireInstance(fieldName), fieldName));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return JavaBridge.Convert<FieldType>(JavaBridge.GetMember(m_Class, null, fieldName));
        }

        public void Dispose()
        {
        }

        private object RequireInstance(string member)
        {
            if (m_Instance == null)
                throw new Exception("java.lang.NullPointerException: " + m_Class.FullName + "." + member + " needs an object, not the class");
            return m_Instance;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaBridge.FindClass(className), null)
        {
        }
    }

    /// <summary>A C# object standing for a Java interface; Java calls reach its methods through Invoke.</summary>
    public class AndroidJavaProxy
    {
        private readonly string m_JavaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            m_JavaInterface = javaInterface;
        }

        /// <summary>Calls this object's method of that name (public or not) with the arguments, as Unity does for a Java call.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo method = JavaBridge.Pick(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == methodName), args);
            if (method == null)
                throw new Exception("No such proxy method: " + m_JavaInterface + "." + methodName + " with " + args.Length + " argument(s) on " + GetType().FullName);
            object result = JavaBridge.Run(() => method.Invoke(this, JavaBridge.Arguments(method.GetParameters(), args)));
            return result == null ? null : result as AndroidJavaObject ?? new AndroidJavaObject(result.GetType(), result);
        }
    }

    internal static class JavaBridge
    {
        private static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();

        public static Type FindClass(string className)
        {
            lock (classes)
            {
                Type type;
                if (!classes.TryGetValue(className, out type))
                {
                    type = AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(className, false))
                        .FirstOrDefault(t => t != null);
                    if (type == null)
                        throw new Exception("java.lang.ClassNotFoundException: " + className + " (no C# type of that full name is loaded)");
                    classes[className] = type;
                }
                return type;
            }
        }

        public static object Construct(Type type, object[] args)
        {
            ConstructorInfo ctor = Pick(type.GetConstructors(), args);
            if (ctor == null)
                throw new Exception("java.lang.NoSuchMethodError: no constructor of " + type.FullName + " takes " + args.Length + " argument(s)");
            return Run(() => ctor.Invoke(Arguments(ctor.GetParameters(), args)));
        }

        public static object Invoke(Type type, object instance, string methodName, object[] args)
        {
            args = args ?? new object[0];
            BindingFlags flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo method = Pick(type.GetMethods(flags).Where(m => m.Name == methodName), args);
            if (method == null)
                throw new Exception("java.lang.NoSuchMethodError: no " + (instance == null ? "static " : "") + "method " + type.FullName + "." + methodName + " takes " + args.Length + " argument(s) of those types");
            return Run(() => method.Invoke(instance, Arguments(method.GetParameters(), args)));
        }

        public static object GetMember(Type type, object instance, string name)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
                return field.GetValue(instance);
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null)
                return Run(() => property.GetValue(instance));
            throw new Exception("java.lang.NoSuchFieldError: no " + (instance == null ? "static " : "") + "field " + type.FullName + "." + name);
        }

        /// <summary>A value asked for as AndroidJavaObject is wrapped; numbers convert between kinds.</summary>
        public static T Convert<T>(object value)
        {
            if (value == null)
                return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            if (value is T)
                return (T)value;
            return (T)System.Convert.ChangeType(value, typeof(T));
        }

        /// <summary>The first method with as many parameters as arguments that can take them.</summary>
        public static T Pick<T>(IEnumerable<T> candidates, object[] args) where T : MethodBase
        {
            foreach (T candidate in candidates)
            {
                ParameterInfo[] parameters = candidate.GetParameters();
                if (parameters.Length != args.Length)
                    continue;
                bool fits = true;
                for (int i = 0; i < args.Length && fits; i++)
                    fits = Fits(parameters[i].ParameterType, Unwrap(args[i]));
                if (fits)
                    return candidate;
            }
            return null;
        }

        /// <summary>An AndroidJavaObject becomes its C# object; proxies and runnables pass as they are.</summary>
        public static object[] Arguments(ParameterInfo[] parameters, object[] args)
        {
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                object value = Unwrap(args[i]);
                Type target = parameters[i].ParameterType;
                if (value != null && !target.IsInstanceOfType(value))
                    value = System.Convert.ChangeType(value, target);
                values[i] = value;
            }
            return values;
        }

        public static object Run(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static object Unwrap(object arg)
        {
            AndroidJavaObject javaObject = arg as AndroidJavaObject;
            return javaObject == null ? arg : javaObject.Instance;
        }

        private static bool Fits(Type parameterType, object value)
        {
            if (value == null)
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            if (parameterType.IsInstanceOfType(value))
                return true;
            return IsNumber(value.GetType()) && IsNumber(parameterType);
        }

        private static bool IsNumber(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                    return true;
                default:
                    return false;
            }
        }
    }
}
