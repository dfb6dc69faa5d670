// Stand-in for the UnityScript runtime that the decompiled scripts call: Boo.Lang, Boo.Lang.Runtime and UnityScript.Lang.
using System;
using System.Globalization;

namespace Boo.Lang
{
	/// <summary>Only here so that the scripts' `using Boo.Lang;` resolves; they call nothing in it.</summary>
	public static class Builtins { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + with a string operand: concatenation.</summary>
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture); }
		public static string op_Addition(object lhs, string rhs) { return Convert.ToString(lhs, CultureInfo.InvariantCulture) + rhs; }
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a) { return a.Length; }
	}
}
