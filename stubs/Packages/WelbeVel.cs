// Stand-in for the WelbeVel common library: its MonoBehaviour singleton base (WelbeVel.Common.Singleton<T>).
using UnityEngine;

namespace WelbeVel.Common
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		static Singleton()
		{
			Host.onReset += () => instance = null;
		}

		// The live instance (set in Awake or found in the scene), or null.
		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = Object.FindObjectOfType<T>();
				return instance;
			}
		}

		protected virtual void Awake()
		{
			if (instance == null)
				instance = this as T;
		}
	}
}
