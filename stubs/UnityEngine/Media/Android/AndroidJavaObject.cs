// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass (outside code, not rebuilt): calls
// into Java classes, answered here by the plug-in stand-ins registered with AndroidPlugins (stubs/Android).
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidPlugins.Invoke(m_ClassName, methodName, args);
        }

        /// <summary>
        /// Calls a static Java method and converts its answer to T; default(T) when the stand-in
        /// gives none.
        /// </summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object result = AndroidPlugins.Invoke(m_ClassName, methodName, args);
            if (result == null) return default(ReturnType);
            if (result is ReturnType typed) return typed;
            return (ReturnType)Convert.ChangeType(result, typeof(ReturnType), CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
