// Stand-in for Photon PUN's GizmoType (utility of the client library, not rebuilt): the shapes GizmoTypeDrawer draws.
namespace ExitGames.Client.GUI {
	public enum GizmoType {
		Cube,
		Sphere,
		WireCube,
		WireSphere
	}
}
