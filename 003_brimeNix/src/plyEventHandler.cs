using System.Collections.Generic;
using UnityEngine;

namespace brimeNix
{
	// A component that runs the plyBlox events of one kind when something happens. The plyBlox
	// on its GameObject adds it and hands it its events: StateChanged, AddEvent for each, CheckEvents.
	public class plyEventHandler : MonoBehaviour
	{
		public virtual void StateChanged()
		{
		}

		public virtual void AddEvent(plyEvent e)
		{
		}

		public virtual void CheckEvents()
		{
		}

		public void RunEvents(List<plyEvent> events, params plyEventArg[] args)
		{
			for (int i = 0; i < events.Count; i++) events[i].Run(args);
		}
	}
}
