/*
 * When the cage's Death fires, every active Hostage below it escapes. DeathEvent is raised before
 * the cage is destroyed, so the hostages are still children and can be found.
 */
using UnityEngine;

public class HostageCage : MonoBehaviour
{
    private Death deathComponent;

    // Use this for initialization
    void OnEnable()
    {
        deathComponent = GetComponent<Death>();
        deathComponent.DeathEvent += FreeHostages;
    }

    public void FreeHostages(object obj, DeathEventArgs args)
    {
        Hostage[] hostages = GetComponentsInChildren<Hostage>();
        foreach(Hostage h in hostages)
        {
            h.Escape();
        }
    }

    public void OnDisable()
    {
        deathComponent.DeathEvent -= FreeHostages;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
