// Stand-in for the NRTE library, which no registry serves.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace NRTE
{
    public static class ClassFinder
    {
        public static int FindAllDescendants(Type type, out List<Type> descendants)
        {
            descendants = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in assembly.GetTypes())
                    if (t.IsSubclassOf(type))
                        descendants.Add(t);
            return descendants.Count;
        }

        public static object InstantiateClass(Type type)
        {
            return Activator.CreateInstance(type);
        }
    }

    public static class ClassUtilities
    {
        public static string DividedByWords(string name)
        {
            StringBuilder words = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                    words.Append(' ');
                words.Append(name[i]);
            }
            return words.ToString();
        }
    }
}
