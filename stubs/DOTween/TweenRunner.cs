// Stand-in for DOTween's hidden updater (outside library, small working replacement): advances every live tween by Time.deltaTime each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		readonly List<Tween> tweens = new List<Tween>();

		internal static List<Tween> Tweens
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("[DOTween]");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<TweenRunner>();
				}
				return instance.tweens;
			}
		}

		internal static void Add(Tween t)
		{
			Tweens.Add(t);
		}

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.active && t.parent == null)
				{
					t.Goto(t.position + Time.deltaTime);
				}
			}
			tweens.RemoveAll(t => !t.active || t.parent != null);
		}
	}
}
