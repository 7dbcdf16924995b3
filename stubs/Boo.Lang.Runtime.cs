// Stand-in for the Boo runtime: only the members that the scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// String concatenation of a string and any value; null joins as "".
        /// </summary>
        public static string op_Addition(string left, object right)
        {
            return left + right;
        }

        public static int UnboxInt32(object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
