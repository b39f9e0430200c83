// Stand-in for plyGame's CharacterControllerBase (outside library, small working replacement): stores move requests; selecting a target tells the object by messages.
using UnityEngine;

namespace plyGame
{
	public class CharacterControllerBase : MonoBehaviour
	{
		public bool hint_DoNotMove;
		public Vector3 moveTarget;
		public Targetable target;

		public void RequestMoveTo(Vector3 position, bool run)
		{
			moveTarget = position;
		}

		// A null object, or one that is not Targetable, clears the target.
		public void SelectTarget(GameObject go)
		{
			if (target != null)
			{
				gameObject.SendMessage("OnTargetCleared", target, SendMessageOptions.DontRequireReceiver);
			}
			target = go == null ? null : go.GetComponent<Targetable>();
			if (target != null)
			{
				gameObject.SendMessage("OnTargetSelected", target, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
