// Stand-in for Unity's Java bridge on Android (AndroidJavaClass, AndroidJavaObject): there is no
// Java here, so each construction, call and static read is recorded and printed, and a call that
// asks for a bridge object gets a new one.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (GetType() == typeof(AndroidJavaObject)) Driver.Record("java new " + className);
        }

        AndroidJavaObject(string className, int answered) { this.className = className; }

        protected static T Answer<T>(string line, string className)
        {
            Driver.Record(line);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className, 0) : default;
        }

        static string Args(object[] args) => "(" + string.Join(", ", System.Array.ConvertAll(args, a => a is AndroidJavaObject j ? j.className : a)) + ")";

        public void Call(string methodName, params object[] args) => Driver.Record("java " + className + "." + methodName + Args(args));

        public T Call<T>(string methodName, params object[] args) => Answer<T>("java " + className + "." + methodName + Args(args), className);

        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>("java " + className + "." + methodName + Args(args), className);

        /// <summary>
        /// A static field reads as its qualified name, or as a new bridge object.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            string name = className + "." + fieldName;
            Driver.Record("java read " + name);
            return typeof(T) == typeof(string) ? (T)(object)name : typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name, 0) : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
