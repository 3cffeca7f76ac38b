// Test helper: a new launch of the game in this process: the player reset, and the game's static fields (its
// singletons and flags) back to the values they had before the first test ran.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Hosting;

namespace Tests
{
    public static class Launch
    {
        private static Dictionary<FieldInfo, object> _firstValues;

        public static void Fresh()
        {
            Player.Reset();
            if (_firstValues != null)
            {
                foreach (KeyValuePair<FieldInfo, object> first in _firstValues)
                {
                    first.Key.SetValue(null, first.Value);
                }
                return;
            }
            _firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(GameData).Assembly.GetTypes())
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
