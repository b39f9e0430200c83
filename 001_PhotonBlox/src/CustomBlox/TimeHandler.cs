/*
 * Groups visual-script events whose identifier contains "[Timer]" under a timer id, and runs one
 * group when OnCountDown is called for that id, passing the remaining count as "countDown".
 */
using UnityEngine;
using System.Collections.Generic;
using brimeNix;
using DG.Tweening;

namespace CustomBlox
{
    [AddComponentMenu("")]
    public class TimeHandler : plyEventHandler
    {
        Dictionary<string, List<plyEvent>> events = new Dictionary<string, List<plyEvent>>();

        public Tween tween = null;

        public override void StateChanged()
        {
            events.Clear();
        }

        public override void AddEvent(plyEvent e)
        {
            if (e.uniqueIdent.Contains("[Timer]"))
            {
                // The id is the event's name with every "[Timer]" removed, so "[Timer]Boss" and
                // "Boss[Timer]" both map to "Boss".
                var id = e.name.Replace("[Timer]", string.Empty);
                if (!events.ContainsKey(id))
                {
                    events.Add(id, new List<plyEvent>());
                }
                events[id].Add(e);
            }
        }

        public override void CheckEvents()
        {
            enabled = events.Count > 0;
        }

        public void OnCountDown(string id, int countDown)
        {
            // An id that no event registered, or that StateChanged cleared, runs nothing.
            List<plyEvent> list;
            if (events.TryGetValue(id, out list))
            {
                RunEvents(list, new plyEventArg("countDown", countDown));
            }
        }
    }
}
