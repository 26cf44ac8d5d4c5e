// A plain stand-in for the Unity engine, which is not here: the scene objects and components the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// Switching enabled calls OnEnable or OnDisable, as Unity does.
	/// </summary>
	public class Behaviour : Component
	{
		private bool Enabled = true;

		public bool enabled
		{
			get { return Enabled; }
			set
			{
				if (Enabled != value)
				{
					Enabled = value;
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator Routine)
		{
			Engine.StartCoroutine(Routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class GameObject
	{
		public string name;
		public Transform transform = new Transform();
		private List<Component> Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Components.Add(transform);
		}

		/// <summary>
		/// Starts the new component as a scene's object starts: Awake, then OnEnable.
		/// </summary>
		public Component AddComponent(Type ComponentType)
		{
			Component C = (Component)Activator.CreateInstance(ComponentType);
			C.gameObject = this;
			Components.Add(C);
			if (C is Behaviour B)
			{
				Engine.Start(B);
			}
			return C;
		}

		public Component GetComponent(Type ComponentType)
		{
			return Components.Find(ComponentType.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}
	}
}
