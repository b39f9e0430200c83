// Stand-in for plyGame's Targetable (outside library, small working replacement): marks an object that can be selected as a target.
using UnityEngine;

namespace plyGame
{
	public class Targetable : MonoBehaviour
	{
	}
}
