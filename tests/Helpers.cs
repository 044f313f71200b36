using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from an empty engine with the example's scene builders, and checks no error was logged.</summary>
public abstract class GameTest : IDisposable {

	protected GameTest() {
		Host.Reset();
		Host.Output = null;
		Program.Register();
	}

	public void Dispose() {
		Assert.True(Host.Errors == 0, string.Join("\n", Host.Lines.FindAll(l => l.StartsWith("Error"))));
	}

	protected static GameObject At(string path) { return Program.Find(path); }
	protected static void Send(string path, string message, object arg = null) { At(path).SendMessage(message, arg); }
	protected static T Get<T>(string path) where T : class { return At(path).GetComponent<T>(); }
}
