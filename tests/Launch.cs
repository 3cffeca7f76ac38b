// Test helper: a new launch of the game in this process: the player reset, the game's static fields (its
// singletons and flags) back to the values they had before the first test ran, and no billing or share answer set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Hosting;

namespace Tests
{
    public static class Launch
    {
        private static Dictionary<FieldInfo, object> _firstValues;

        /// <summary>The billing and share stand-ins, whose answers a test may set: they go back to unpaid and failed.</summary>
        private static readonly Type[] Answering = { typeof(Unibiller), typeof(SocialShare) };

        public static void Fresh()
        {
            Player.Reset();
            foreach (Type type in Answering)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                {
                    (field.GetValue(null) as System.Collections.IDictionary)?.Clear();
                    (field.GetValue(null) as System.Collections.IList)?.Clear();
                }
            }
            if (_firstValues != null)
            {
                foreach (KeyValuePair<FieldInfo, object> first in _firstValues)
                {
                    first.Key.SetValue(null, first.Value);
                }
                return;
            }
            _firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(GameData).Assembly.GetTypes().Concat(Answering))
            {
                if (!type.ContainsGenericParameters)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly)
                        {
                            _firstValues[field] = field.GetValue(null);
                        }
                    }
                }
            }
        }
    }
}
