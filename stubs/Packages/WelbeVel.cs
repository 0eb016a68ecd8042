// Stand-in for the WelbeVel common library: its MonoBehaviour singleton base (WelbeVel.Common.Singleton<T>).
using UnityEngine;

namespace WelbeVel.Common
{
	/// <summary>A MonoBehaviour singleton: Instance is the live one, set in Awake or found in the scene.</summary>
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		static Singleton()
		{
			Host.onReset += () => instance = null;
		}

		/// <summary>The live instance, or null when there is none.</summary>
		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = Object.FindObjectOfType<T>();
				return instance;
			}
		}

		/// <summary>Becomes the instance unless another live one already is.</summary>
		protected virtual void Awake()
		{
			if (instance == null)
				instance = this as T;
		}
	}
}
