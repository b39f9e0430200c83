/*
 * A floating text display that a HUDOwner can hold. Nothing in the project drives it yet.
 */
using UnityEngine;

namespace CustomBlox
{
	public class TextHUD : MonoBehaviour
	{
	}
}
