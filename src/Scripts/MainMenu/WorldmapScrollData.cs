/*
 * Remembers the world map's horizontal scroll position by saving it on disable and restoring it on
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldmapScrollData : MonoBehaviour
{
    private const string saveIdentifier = "worldmapXPos";

    public float xPosAtFirstTimeStartup;
    void OnDisable()
    {
        PFSaveData.instance.saveValue<float>(saveIdentifier, this.transform.localPosition.x);
    }

    void Start()
    {
        var xPos = PFSaveData.instance.getValue<float>(saveIdentifier);

        // A saved 0 counts as no save, so an exact position of 0 is replaced by the first-startup
        // default.
        if (xPos == 0)
        {
            xPos = xPosAtFirstTimeStartup;
        }

        this.transform.localPosition = new Vector3(xPos, this.transform.localPosition.y, this.transform.localPosition.z);
    }
}
