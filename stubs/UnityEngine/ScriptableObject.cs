// Stand-in for Unity's ScriptableObject and the Object members editor tools call: CreateInstance, DestroyImmediate of assets, Resources.Load (blank placeholders: no assets here).
using System;

namespace UnityEngine
{
	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			var o = (T)Activator.CreateInstance(typeof(T), true);
			Engine.Serialized(o, 0);
			return o;
		}
	}

	public partial class Object
	{
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
	}

	public static partial class Resources
	{
		/// <summary>A blank asset of the type asked for, named by its path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = path;
			return o;
		}
	}
}
