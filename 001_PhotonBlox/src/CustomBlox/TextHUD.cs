/*
 * A floating text display that a HUDOwner can hold in its textHUD field; it has no behaviour of
 * its own.
 */
using UnityEngine;

namespace CustomBlox
{
    public class TextHUD : MonoBehaviour
    {
    }
}
