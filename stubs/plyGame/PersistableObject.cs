// Stand-in for plyGame's persistence component (outside library, small working replacement): whether an object's destroyed state is saved.
using UnityEngine;

namespace plyGame
{
	public class PersistableObject : MonoBehaviour
	{
		public bool persistDestroyedState = true;
	}
}
