// Stand-in for the UnityScript runtime: only the members that the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        private List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(int length)
        {
            items.AddRange(new object[length]);
        }

        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index)
                {
                    items.Add(null);
                }
                items[index] = value;
            }
        }

        /// <summary>
        /// An empty element joins as "".
        /// </summary>
        public string join(string separator)
        {
            return string.Join(separator, items);
        }

        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public Array Sort()
        {
            items.Sort();
            return this;
        }

        public Array Reverse()
        {
            items.Reverse();
            return this;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
