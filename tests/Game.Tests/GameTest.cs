using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts on an empty stand-in engine with its own saved-prefs file.</summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

		protected GameTest()
		{
			Host.Reset(prefs);
			GameCenterBinding.Reset();
		}

		/// <summary>No test passes over an exception that a script logged.</summary>
		public void Dispose()
		{
			File.Delete(prefs);
			Assert.DoesNotContain(Host.Log, line => Regex.IsMatch(line, @"^[\w.]+Exception\b"));
		}

		/// <summary>Builds one scene object with the given scripts, its fields set by the caller before Awake.</summary>
		protected static GameObject Make(string name, Action<GameObject> setup)
		{
			GameObject go = null;
			Host.Build(() => { go = new GameObject(name); setup(go); });
			return go;
		}
	}
}
