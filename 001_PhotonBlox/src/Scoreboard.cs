/*
 * Builds a Photon room scoreboard in which each faction's content container holds one row per
 * player whose Faction property matches, padded with placeholder rows whose names contain the
 * EMPTY marker. Rows come from static pools shared by all Scoreboard instances, and GetItem draws
 * on these pools before it instantiates itemPrefab. Start sets up placeholders and faction headers
 * after a frame. Every Photon join, leave or property callback reruns UpdateContent, which fills
 * rows from player properties and counts players without a faction as spectators.
 */
using FenleVik;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// Scoreboard update Photon content and scores.
/// </summary>
[RequireComponent(typeof(FenleVik.Screen))]
public class Scoreboard : MonoBehaviour {
		/// <summary>
		/// Any row whose name contains this marker is treated as a placeholder, and every
		/// UpdateContent hides it and recolours it.
		/// </summary>
		const string EMPTY = "-Empty-";

		public Text	spectatorsText;
		public string	spectatorsFormat = "{0} Spectators";
		public GameObject itemPrefab;
		/// <summary>
		/// SetupFaction creates this many placeholder rows per faction, and RemoveItem caps the
		/// empty pool at this size.
		/// </summary>
		[Range(0,32)]
		public int	minimunItems = 4;
		public Color defaultItemColor = Color.grey;

		/// <summary>
		/// The pools are static, so every Scoreboard instance shares them. Rows in empty may be
		/// renamed and handed out as player rows.
		/// </summary>
		static List<GameObject>	empty = new List<GameObject>();

		static List<GameObject>	used = new List<GameObject>();
		static List<GameObject>	unUsed = new List<GameObject>();


		/// <summary>
		/// One team column. propertyName is the room property that holds the score, content is the
		/// parent of its rows, and SetupFaction resolves faction from factionName.
		/// </summary>
		[System.Serializable]
		public class FactionData
		{
				public Text scoreText;
				public Text	nameText;
				public string factionName = "Faction Name";
				public string propertyName = "Faction Score Prop";
				public int	factionIdx;
				public int propertyIdx;
				public RectTransform content;
				public plyGame.ActorFaction faction;
		}

		public FactionData	singleFaction;
		public int	factionColorIdx;

		public FactionData[] factions;

		/// <summary>
		/// When this is false, every player goes into singleFaction.content and no player is
		/// counted as a spectator.
		/// </summary>
		public bool	useFactions = true;
		public string factionColorProperty = "teamColor";

		void Awake () 
		{
			// Rows of a scoreboard that was destroyed, as on a scene reload, leave the shared pools.
			empty.RemoveAll (x => x == null);
			used.RemoveAll (x => x == null);
			unUsed.RemoveAll (x => x == null);
		}

		/// <summary>
		/// Unity runs OnEnable before Start, so the first UpdateContent runs before the
		/// placeholders and headers exist; this coroutine creates them at the end of the frame.
		/// </summary>
		IEnumerator Start ()
		{
			yield return new WaitForEndOfFrame ();

			for (int i = 0, imax = factions.Length; i < imax; ++i) 
			{
					SetupFaction (factions [i]);
			}
		}

		void OnEnable ()
		{
			//trigger get content when scoreboard become active
				UpdateContent ();
		}

		/// <summary>
		/// Get a scoreboard item from parent named name creating it if needed
		/// </summary>
		GameObject GetItem (string name, Transform parent)
		{
				// Lookup order is an existing child of parent with that name, then a placeholder
				// from empty, then a recycled unUsed row, and finally a new prefab instance.
				GameObject go = null;
				// An empty name falls back to Player plus the local player's ID.
				if (string.IsNullOrEmpty (name)) {
						name = "Player" + PhotonNetwork.player.ID;
				}

		if (parent.childCount > 0) 
				{
						var c = parent.FindChild (name);
						if (c != null) 
						{
								go = c.gameObject;
								return go;
						}
				}

				// A name containing EMPTY never takes a placeholder. A taken placeholder is
				// renamed and moved under parent; it is already in used.
				if (empty.Count > 0 && !name.Contains (EMPTY)) {
						go = empty [0];
						empty.RemoveAt (0);
						go.name = name;
						go.transform.SetParent (parent, false);
						return go;
				}

				if (unUsed.Count > 0) 
				{
						go = unUsed [0];
						go.name = name;
						go.transform.SetParent (parent, false);
						go.SetActive (true);
						used.Add (go);
						unUsed.RemoveAt (0);
						return go;
				}

		// A new row starts with its Content group transparent and the default background colour.
		// UpdateContent sets alpha to 1 for player rows.
		go = GameObject.Instantiate (itemPrefab);
		go.transform.SetParent (parent, false);

				go.transform.localScale = Vector3.one;
				go.transform.Find ("Content").GetComponent<CanvasGroup> ().alpha = 0;

		// set default color
		go.transform.GetComponent<Image> ().color = defaultItemColor;
		go.name = name;

				if (name.Contains (EMPTY)) {
						empty.Add (go);
				}

				used.Add (go);
				return go;
		}

		/// <summary>
		/// Remove a item. If we reached minimunItems add the go on empty pool.
		/// </summary>
		void RemoveItem (GameObject go)
		{
				// While the empty pool is below minimunItems, the row is renamed EMPTY plus its
				// parent's child count and stays active; for example, a row under a container with
				// 5 children becomes -Empty-5. Otherwise the row is renamed None, moved from used
				// to unUsed and deactivated.
				if (empty.Count < minimunItems) {
						go.name = EMPTY + go.transform.parent.childCount;
						go.SetActive (true);
						empty.Add (go);
						return;
				}

				go.name = "None";
				used.Remove (go);
				unUsed.Add (go);
				go.SetActive (false);
		}

		/// <summary>
		/// Clean all active content
		/// </summary>
		void RemoveAll ()
		{
				for (int i = 0, imax = used.Count; i < imax; ++i)
						RemoveItem (used [i]);
		}

		/// <summary>
		/// Creates placeholders named -Empty-0, -Empty-1 and so on under content. It then resolves
		/// the faction by ID, sets the header's screen name and colour, and resets the score text
		/// to 0.
		/// </summary>
		void SetupFaction (FactionData data)
		{
			//fill empty content space with empty items
			for (int j = 0, jmax = minimunItems; j < jmax; ++j) {
					GetItem (EMPTY + j, data.content);
			}

			if (data.factionName != "None") {
					data.faction = plyGame.ActorFactionManager.Instance.GetRuntimeByIdent (data.factionName, plyGame.plyGameObjectIdentifyingType.ID);
					
					if (data.nameText != null) {
							data.nameText.text = data.faction.def.screenName;

							if (!string.IsNullOrEmpty (factionColorProperty) && factionColorProperty != "None") {
									data.nameText.color = (Color)data.faction.GetFactionVarValue (factionColorProperty, data.faction);
							}
					}
			}

			if (data.scoreText != null) {
					data.scoreText.text = "0";
			}
		}

		void OnJoinedRoom ()
		{
			UpdateContent ();
		}

		void OnPhotonPlayerConnected (PhotonPlayer player)
		{
				UpdateContent ();
		}

		void OnPhotonPlayerDisconnected (PhotonPlayer player)
		{
				UpdateContent ();
		}

		/// <summary>
		/// Only factions whose propertyName is among the changed keys get new score text. After
		/// that, all player rows are refreshed.
		/// </summary>
		void OnPhotonCustomRoomPropertiesChanged (ExitGames.Client.Photon.Hashtable propertiesThatChanged)
		{
				Debug.Log ("OnPhotonCustomRoomPropertiesChanged " + propertiesThatChanged.ToStringFull ());
				//if factions scores has change		
				for (int i = 0, imax = factions.Length; i < imax; ++i) {
						var data = factions [i];

						if (propertiesThatChanged.ContainsKey (data.propertyName)) {
								if (data.scoreText != null) {

										data.scoreText.text = propertiesThatChanged [data.propertyName].ToString ();
								}
						}
				}

				UpdateContent ();
		}

		//for  others players info
		void OnPhotonPlayerPropertiesChanged (object[] playerAndUpdatedProps)
		{
				UpdateContent ();
		}

		/// <summary>
		/// Update scoreboard players information.
		/// </summary>
		public void UpdateContent ()
		{
				//cont number of spectators
				
				int spectators = 0;
				// The rows filled in this update; any other player row is removed below.
				var rows = new List<Transform> ();

				for (int i = 0, imax = PhotonNetwork.playerList.Length; i < imax; ++i) {
						var player = PhotonNetwork.playerList [i];

						//player has a faction or no faction
						if (PhotonPlayerProps.HasProperty (player, "Faction") || !useFactions) {
								Transform parent = null;
								//player with faction
								if (useFactions) {
										var f = plyGame.ActorFactionManager.Instance.GetRuntimeByIdent (PhotonPlayerProps.GetProperty (player, "Faction") as string, plyGame.plyGameObjectIdentifyingType.ID);
										for (int j = 0, jmax = factions.Length; j < jmax; ++j) {
												var data = factions [j];
												// Placement matches by prefix. For example,
												// factionName Red matches the Faction values Red and
												// RedTeam, and parent ends up as the row from the
												// last matching faction.
												if ((PhotonPlayerProps.GetProperty (player, "Faction") as string).StartsWith (data.factionName)) {
														parent = GetItem (string.IsNullOrEmpty (player.name) ? "Player" + player.ID : player.name, data.content).transform;
												}

										}
										// A faction value that matches no column gets no row.
										if (parent == null) {
												continue;
										}
										if (f != null && !string.IsNullOrEmpty (factionColorProperty)) {
												parent.GetComponent<Image> ().color = (Color)f.GetFactionVarValue (factionColorProperty, f);
										}
								}
								else {
										//without faction
										parent = GetItem (string.IsNullOrEmpty (player.name) ? "Player" + player.ID : player.name, singleFaction.content).transform;
								}

								rows.Add (parent);

								//player content look  
							//Content can contain name, level and a childStat with all others scores
								parent.Find ("Content").GetComponent<CanvasGroup> ().alpha = 1;

								if (parent.Find ("Content/Name") != null) {
										var n = player.name;
										if (string.IsNullOrEmpty (n)) {
                                                n = "Unamed Player " + player.ID;
										}
										parent.Find ("Content/Name").GetComponent<Text> ().text = n;
								}

								// Rank is an index into the xp levels table, so Rank 2 shows
								// levels[2].statusTitle. A non-int rank, a missing table or an
								// out-of-range index blanks the text, and an unauthenticated
								// session shows Not Authenticated.
								if (PhotonPlayerProps.HasProperty (player, "Rank") && parent.Find ("Content/Rank") != null) 
								{
										if (BrainCloudWrapper.GetBC ().IsAuthenticated ()) {
												var rankValue = PhotonPlayerProps.GetProperty (player, "Rank");
												var levels = LoadSaveBlox_BrainCloud.LoadSave.xpLevels;
												if (rankValue is int && levels != null) {
														int rank = (int)rankValue;
														if (rank >= 0 && rank < levels.Length) {
																parent.Find ("Content/Rank").GetComponent<Text> ().text = levels [rank].statusTitle;
														} else {
																parent.Find ("Content/Rank").GetComponent<Text> ().text = string.Empty;
														}
												} else {
														parent.Find ("Content/Rank").GetComponent<Text> ().text = string.Empty;
												}
										} else {
												parent.Find ("Content/Rank").GetComponent<Text> ().text = "Not Authenticated";
										}
								}

								// Each child of Content/Stats is named after a player property.
								// Its Text shows that property's value, or 0 when the player lacks
								// it.
								var stats = parent.Find ("Content/Stats");
								for (int j = 0, jmax = stats.childCount; j < jmax; ++j) {
										var stat = stats.GetChild (j);
										if (PhotonPlayerProps.HasProperty (player, stat.name)) {      
												stat.GetComponent<Text> ().text = PhotonPlayerProps.GetProperty (player, stat.name) + string.Empty;
										} else {
												stat.GetComponent<Text> ().text = "0";
										}
								}

						} else {
								spectators++;
						}
				}

				if (spectatorsText != null) {
						spectatorsText.text = string.Format (spectatorsFormat, spectators);
				}

				// A player row that this update did not fill belongs to a player who left or changed
				// faction, and is removed. Every child whose name still contains EMPTY is made
				// transparent and given the default colour, so placeholders keep their layout space
				// without showing. Without factions, singleFaction's rows are cleaned up as well.
				var columns = new List<FactionData> (factions);
				if (!useFactions) {
						columns.Add (singleFaction);
				}
				for (int i = 0, imax = columns.Count; i < imax; ++i) {
						var f = columns [i];

						//we should keep minimun items setted up and invisible on scoreboard
						for (int j = 0, jmax = f.content.childCount; j < jmax; ++j) {
								var go = f.content.GetChild (j);

								if (!go.name.Contains (EMPTY) && go.gameObject.activeSelf && !rows.Contains (go)) {
										RemoveItem (go.gameObject);
								}

								if (go.name.Contains (EMPTY)) {
										go.Find ("Content").GetComponent<CanvasGroup> ().alpha = 0;
					// set default color
					go.GetComponent<Image> ().color = defaultItemColor;
								}
						}
				}

		} //end update content
}
