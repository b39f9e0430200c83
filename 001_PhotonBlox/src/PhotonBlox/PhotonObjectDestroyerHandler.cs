/*
 * Removes a networked object in one of three ways: at once, after a delay of opt_c seconds, or by
 * sinking it opt_a units down at opt_b units per second after that delay. Start must be called
 * once with the target to set up the timer and goal position. Update then runs each frame, and
 * every path ends in Destroy. The done flag stops all work after that, and it starts as true so
 * that Update does nothing before Start.
 */
using plyGame;
using System;
using cyveTra;
using brimeNix;
using UnityEngine;

namespace PhotonBlox
{
    [Serializable]
    public class PhotonObjectDestroyerHandler : ObjectDestroyerHandler
    {
        private Transform target;
        private Vector3 pos;
        private float timer;
        /// <summary>
        /// True until Start picks a method other than None, so an unstarted handler ignores Update.
        /// </summary>
        private bool done = true;

        public void Start(Transform target)
        {
            this.done = (this.method == DestroyMethod.None);
            this.target = target;
            if (this.method == DestroyMethod.Instant)
            {
                // A positive opt_c defers the destroy to Update. For example, opt_c 2 destroys the
                // object after about two seconds of frames.
                if (this.opt_c > 0f)
                {
                    this.timer = this.opt_c;
                    return;
                }
                this.done = true;
                Destroy();
                return;
            }
            else
            {
                if (this.method == DestroyMethod.Sink)
                {
                    this.pos = target.position;
                    // Abs makes the sink always go down. A target at y 5 with opt_a -1.5 gets a
                    // goal of y 3.5.
                    this.pos.y -= Mathf.Abs(this.opt_a);
                    this.timer = this.opt_c;
                    return;
                }
                // Any other method leaves done false, so Update destroys the object once the timer
                // is not positive.
                return;
            }
        }

        void Destroy()
        {
            // Only the client that owns the PhotonView destroys the object. On other clients
            // nothing happens, and done stays true, so the destroy is not tried again.
            if (target.gameObject.GetPhotonView().isMine)
                PhotonNetwork.Destroy(target.gameObject);
        }

        public void Update()
        {
            if (this.done)
            {
                return;
            }
            // Sink waits out the same opt_c delay and then moves the object instead of destroying
            // it at once.
            if (this.method == DestroyMethod.Sink)
            {
                this.UpdateSinkAndDestroy();
                return;
            }
            if (this.timer > 0f)
            {
                this.timer -= Time.deltaTime;
                return;
            }
            this.done = true;
            Destroy();
        }

        private void UpdateSinkAndDestroy()
        {
            if (this.timer > 0f)
            {
                this.timer -= Time.deltaTime;
                return;
            }
            // MoveTowards moves the object at most opt_b times deltaTime per frame and never
            // overshoots. With opt_b at zero the object stays put.
            this.target.position = Vector3.MoveTowards(this.target.position, this.pos, Time.deltaTime * this.opt_b);
            // Only the height is compared. The 0.01 tolerance ends the sink even though float
            // steps may never land exactly on the goal.
            if (Mathf.Abs(this.target.position.y - this.pos.y) < 0.01f)
            {
                this.done = true;
                Destroy();
            }
        }
    }
}
