using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds small scenes on the stand-in; the scene is unloaded after each test.
/// </summary>
[Collection("Scene")]
public abstract class Scene : IDisposable
{
	protected static T Add<T>(string Name) where T : Component
	{
		return (T)new GameObject(Name).AddComponent(typeof(T));
	}

	protected static void AssertAt(Vector3 Expected, Vector3 Actual)
	{
		Assert.Equal(Expected.x, Actual.x, 3);
		Assert.Equal(Expected.y, Actual.y, 3);
		Assert.Equal(Expected.z, Actual.z, 3);
	}

	public void Dispose()
	{
		Engine.UnloadScene();
	}
}
