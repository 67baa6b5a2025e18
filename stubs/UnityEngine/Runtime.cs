// Stand-in for the UnityScript/Boo scripting runtime (Boo.Lang.ICallable, Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang), written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static float UnboxSingle(object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}

namespace UnityScript.Lang
{
    // The JavaScript-style growable array of UnityScript.
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array(params object[] items) { this.items.AddRange(items); }
        public int length => items.Count;
        public object this[int index] { get => items[index]; set => items[index] = value; }
        public int Push(object value) { items.Add(value); return items.Count; }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public static explicit operator Array(System.Array a)
        {
            var r = new Array();
            foreach (var o in a) r.items.Add(o);
            return r;
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
