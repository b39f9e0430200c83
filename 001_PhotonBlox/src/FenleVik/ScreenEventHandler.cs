/*
 * Relays the Screen system's show, hide and hide-all notifications to visual-script events.
 * Listeners are attached while the component is enabled and removed when it is disabled, so
 * CheckEvents turning the component off also stops relaying. Registered events are sorted into
 * three lists by identifier, and each Screen notification runs one list with the screen's id,
 * object and persistence flag plus any show parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using brimeNix;

namespace FenleVik
{
    [AddComponentMenu("")]
    public class ScreenEventHandler : plyEventHandler
    {
        private List<plyEvent> showEvents = new List<plyEvent>();
        private List<plyEvent> hideEvents = new List<plyEvent>();
        private List<plyEvent> hideAllEvents = new List<plyEvent>();

        private plyGame.CharacterControllerBase controller;

        void OnEnable()
        {
            Screen.onScreenShow.AddListener(OnScreenShow);
            Screen.onScreenHide.AddListener(OnScreenHide);
            Screen.onHideAll.AddListener(OnHideAll);
        }

        void OnDisable()
        {
            Screen.onScreenShow.RemoveListener(OnScreenShow);
            Screen.onScreenHide.RemoveListener(OnScreenHide);
            Screen.onHideAll.RemoveListener(OnHideAll);
        }

        void OnScreenShow(Screen screen, object[] parameters)
        {
            plyEventArg[] evArg = null;

            // Arguments are laid out as screenName, screenObject, isPersistent, then param1 to
            // paramN; e.g. two parameters give a five-element array with param1 at index 3 and
            // param2 at index 4.
            if (parameters != null)
            {
				evArg = new plyEventArg[parameters.Length + 3];

                evArg[0] = new plyEventArg("screenName", screen.id);
                evArg[1] = new plyEventArg("screenObject", screen.gameObject);
                evArg[2] = new plyEventArg("isPersistent", screen.isPersistent);
				for (int i = 0, imax = parameters.Length; i < imax; ++i)
                {
					evArg[i + 3] = new plyEventArg("param" + (i+1), parameters[i]);
				}
            }
            else
            {
				// Without parameters only the three fixed arguments are passed.
				evArg = new plyEventArg[3];
                evArg[0] = new plyEventArg("screenName", screen.id);
                evArg[1] = new plyEventArg("screenObject", screen.gameObject);
                evArg[2] = new plyEventArg("isPersistent", screen.isPersistent);
            }

            RunEvents(showEvents, evArg);
        }

        void OnScreenHide(Screen screen)
        {
			// Hide events receive only the screen id, not the object or persistence flag.
			RunEvents(hideEvents, new plyEventArg("screenName", screen.id));
		}

        void OnHideAll()
        {
			RunEvents(hideAllEvents);
		}

		public override void StateChanged()
		{
            showEvents = new List<plyEvent>();
            hideEvents = new List<plyEvent>();
            hideAllEvents = new List<plyEvent>();
		}

		public override void AddEvent(plyEvent e)
		{
			switch (e.uniqueIdent)
			{
                case "On Show Screen":      showEvents.Add(e);      break;
                case "On Hide Screen":      hideEvents.Add(e);      break;
                case "On Hide All Screens": hideAllEvents.Add(e);   break;
			}
		}

		public override void CheckEvents()
		{
			// The handler stays enabled if any one list has an event; otherwise Unity calls
			// OnDisable, which unsubscribes it from Screen.
			enabled = showEvents.Count > 0 || hideEvents.Count > 0 || hideAllEvents.Count > 0;
			showEvents.TrimExcess();
			hideEvents.TrimExcess();
			hideAllEvents.TrimExcess();
		}
    }
}
