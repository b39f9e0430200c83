/*
 * Holds a friend's name, online flag and current room, set from within the assembly. It derives
 * whether the friend is in a room and formats a short status line.
 */
using UnityEngine;


public class FriendInfo
{
  public string Name { get; protected internal set; }

    public bool IsOnline { get; protected internal set; }

    public string Room { get; protected internal set; }

    /// <summary>
    /// Being in a room needs both the online flag and a non-empty room name. A stale room name on
    /// an offline friend therefore still reads as not in a room.
    /// </summary>
    public bool IsInRoom { get { return IsOnline && !string.IsNullOrEmpty(this.Room); } }

    /// <summary>Provides a formatted string, mainly used for debug purposes.</summary>
    /// <returns>A string providing Name, Online and Room (if any) for the friend.</returns>
    public override string ToString()
    {
        // An offline friend prints "offline", an online one with a room prints "playing", and an
        // online one without a room prints "on master".
        return string.Format("{0}\t is: {1}", this.Name, (!this.IsOnline)?"offline":(this.IsInRoom)?"playing":"on master");
    }
}
