using System.Linq;

namespace cyveTra {
	public delegate void BasicCallback();

	//delegate just to use in the infopanels every time something changes
	// also used for most "events" from UI
	public delegate void GeneralCallback(object sender, object[] args);

	public delegate object ResultCallback(object sender, object[] args);

}
