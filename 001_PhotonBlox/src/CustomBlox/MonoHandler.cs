/*
 * Collects visual-script events registered as "On Level Was Loaded" and runs them whenever Unity
 * reports a level load, passing the loaded level index as the "level" argument. The component
 * enables itself only when at least one such event was registered.
 */
using UnityEngine;
using System.Collections.Generic;
using brimeNix;

namespace CustomBlox
{
    [AddComponentMenu("")]
    public class MonoHandler : plyEventHandler
    {
        private List<plyEvent> onLoadLevelEvents = new List<plyEvent>();

        public override void StateChanged()
        {
            onLoadLevelEvents = new List<plyEvent>();
        }

        public override void AddEvent(plyEvent e)
        {
            switch (e.uniqueIdent)
            {
                // Events with any other identifier are ignored.
                case "On Level Was Loaded": onLoadLevelEvents.Add(e); break;
            }
        }

        public override void CheckEvents()
        {
            enabled = onLoadLevelEvents.Count > 0;
            onLoadLevelEvents.TrimExcess();
        }

        void OnLevelWasLoaded(int level)
        {
            RunEvents(onLoadLevelEvents, new plyEventArg("level", level));
        }
    }
}
