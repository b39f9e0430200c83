// Stand-in for the Unity engine's Behaviour (host program, not rebuilt): enabled, with OnEnable/OnDisable on toggle.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && go != null && go.activeInHierarchy && !destroyed)
				{
					StandIn.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}
}
