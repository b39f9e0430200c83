/*
 * Keeps a HUD object over the object it follows (unless dontUpdatePostion is set), and shows or
 * hides it. It hides while forceHide is set, while it is farther than maxDistance from the local
 * player's actor (when hideByDistance is on), and while the component is disabled.
 */
using UnityEngine;

namespace CustomBlox
{
    public class FollowObject : MonoBehaviour
    {
        public Transform target = null;
        public Vector3 offset = Vector3.zero;
        public bool hideByDistance = true;
        public float maxDistance = 30f;
        public bool forceHide = false;
        public bool dontUpdatePostion = false;

        protected virtual void OnEnable()
        {
            if (!forceHide) Show();
        }

        protected virtual void OnDisable()
        {
            Hide();
        }

        protected virtual void LateUpdate()
        {
            if (target == null) return;

            if (!dontUpdatePostion) transform.position = target.position + offset;

            bool tooFar = hideByDistance && HUDOwner.current != null && Vector3.Distance(HUDOwner.current.transform.position, target.position) > maxDistance;
            if (forceHide || tooFar) Hide();
            else Show();
        }

        public void Show()
        {
            transform.localScale = Vector3.one;
        }

        public void Hide()
        {
            transform.localScale = Vector3.zero;
        }
    }
}
