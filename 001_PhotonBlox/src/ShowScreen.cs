/*
 * Opens screenID at Start, hiding other screens when hideOthers is set.
 */
using UnityEngine;

public class ShowScreen : MonoBehaviour
{
    public int screenIdx;

    public string screenID = "Start";

    public bool hideOthers = true;

    void Start()
    {
        UIScreen.Show(screenID, hideOthers);
    }
}
