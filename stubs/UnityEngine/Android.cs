// Stand-in for Unity's Android bridge (the phone is not here). Every constructor, Call,
// CallStatic, Get/GetStatic and Set/SetStatic prints one line to standard output, e.g.
//   [Android] com.unity3d.player.UnityPlayer.currentActivity.Call SendSMSWithBody("123", "text")
// GetStatic<AndroidJavaObject>/Call<AndroidJavaObject> give an object that prints the same way;
// any other result type gives default(T).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string label;

        internal AndroidJavaObject(string label, bool quiet) { this.label = label; }
        public AndroidJavaObject(string className, params object[] args) : this(className, true)
        {
            Print("new " + className + "(" + Args(args) + ")");
        }

        internal static void Print(string line) => Console.Out.WriteLine("[Android] " + line);

        internal static string Args(object[] args) => args == null ? "" : string.Join(", ", args.Select(Arg));
        static string Arg(object a)
        {
            switch (a)
            {
                case null: return "null";
                case string s: return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
                case bool b: return b ? "true" : "false";
                case AndroidJavaObject o: return o.label;
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                case object[] arr: return "[" + string.Join(", ", arr.Select(Arg)) + "]";
                default: return a.ToString();
            }
        }

        T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject) || typeof(T) == typeof(AndroidJavaClass))
                return (T)(object)new AndroidJavaObject(label + "." + member, true);
            // Unity returns the Java value here, not default(T).
            return default;
        }

        public void Call(string methodName, params object[] args) { Print(label + ".Call " + methodName + "(" + Args(args) + ")"); Phone.Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return Result<T>(methodName + "()"); }
        public void CallStatic(string methodName, params object[] args) => Print(label + ".CallStatic " + methodName + "(" + Args(args) + ")");
        public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return Result<T>(methodName + "()"); }
        public T Get<T>(string fieldName) { Print(label + ".Get " + fieldName); return Result<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { Print(label + ".GetStatic " + fieldName); return Result<T>(fieldName); }
        public void Set<T>(string fieldName, T val) => Print(label + ".Set " + fieldName + " = " + Args(new object[] { val }));
        public void SetStatic<T>(string fieldName, T val) => Print(label + ".SetStatic " + fieldName + " = " + Args(new object[] { val }));
        /// <summary>
        /// Releases nothing here, while Unity frees the Java-side reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { Print("class " + className); }
    }
}
