/*
 * Shows blood at the object's position plus spawnOffset each time its Hitpoints reports a hit. The
 * first hit creates the effect and keeps its ParticleSystem. Later hits move that one system and
 * emit 25 particles.
 */
using UnityEngine;

public class BloodSplatter : MonoBehaviour
{
    public GameObject bloodEffect;
    public Vector3 spawnOffset;

    Hitpoints hp;
    ParticleSystem blood;

    void OnEnable()
    {
        hp = GetComponent<Hitpoints>();
        hp.HitEvent += new System.EventHandler<HitpointsEventArgs>(Hp_HitEvent);
    }

    private void Hp_HitEvent(object sender, HitpointsEventArgs e)
    {
        // Only the first hit instantiates, so one effect object is reused for the object's whole
        // life.
        if (!blood)
        {
            GameObject bl = Instantiate(bloodEffect, transform.position + spawnOffset, Quaternion.identity);
            blood = bl.GetComponent<ParticleSystem>();
        }
        else
        {
            blood.transform.position = transform.position + spawnOffset;
            blood.Emit(25);
        }
    }

    void OnDisable()
    {
        hp.HitEvent -= new System.EventHandler<HitpointsEventArgs>(Hp_HitEvent);
    }

    void OnDestroy()
    {
        if (blood)
        {
            // The effect is not parented to this object, so it is removed separately, five seconds
            // later, letting live particles finish.
            Destroy(blood.gameObject, 5.0f);
        }
    }
}
