using System.Collections.Generic;
using UnityEngine;

public class PFImpactHandler : MonoBehaviour
{
    // singleton instance
    public static PFImpactHandler instance;

    // Inspector assigned
    public PhysicsMaterial2D defaultMaterial;
    public ImpactCell[] materialSettings;

    // Runtime variables
    private const int MAX_AUDIOSOURCES = 5;
    private Dictionary<CellKey, CellValue> cellMap;
    private AudioSource[] audioSources;

    public void Awake()
    {
        if (PFImpactHandler.instance == null)
        {
            PFImpactHandler.instance = this;
            GameObject.DontDestroyOnLoad(this);
        }
        else
        {
            if (PFImpactHandler.instance != this)
            {
                GameObject.Destroy(this);
            }
        }
    }

    public void Start()
    {
        // Create a dictionary based of a serializable struct
        cellMap = new Dictionary<CellKey, CellValue>(materialSettings.Length);
        // Loop through setting struct, populating the dictionary
        foreach (ImpactCell e in materialSettings)
        {
            if (e.Material1 == null || e.Material2 == null)
                continue;
            CellKey key = new CellKey(e.Material1, e.Material2);
            CellValue value = new CellValue();
            value.damageModifier = e.damageModifier;
            value.impactEffectPrefabs = e.impactEffects;
            value.impactSounds = e.impactSounds;
            cellMap[key] = value;
        }
        // throw away array by the GC
        this.materialSettings = null;
        // Allocate some space for the audio sources for later
        audioSources = new AudioSource[MAX_AUDIOSOURCES];
    }

    /// <summary>
    /// Immediately handles any impactEffect-related operations for us
    /// </summary>
    public void handleImpactEffects(Collision2D collision)
    {
        var cell = getImpactProperties(collision.contacts[0].otherCollider.sharedMaterial, collision.collider.sharedMaterial);
        // Figure out the materials of the object that was just hit
        if (cell == null)
            return;
        Vector2 collisionPoint = collision.contacts[0].point;
        // Instantiate all impact, if applicable
        if (!PFGameHandler.instance.powersaveMode)
        {
            for (int i = 0; i < cell.impactEffectPrefabs.Length; ++i)
            {
                // Materials are different, let's load an impact prefab
                PFImpactEffect effect = cell.getImpactEffect(i);
                // Setup position
                effect.transform.position = collisionPoint + effect.offset * collision.contacts[0].normal;
                // Rotate it to face the normal
                var rot = Quaternion.FromToRotation(effect.transform.forward, collision.contacts[0].normal);
                effect.transform.rotation = rot * effect.transform.rotation;
                // Trigger the prefab's particle system
                var ps = effect.GetComponent<ParticleSystem>();
                if (!ps)
                    continue;
                if (PFGameHandler.instance.isInArena() && ps)
                {
                    var psc_main = ps.collision;
                    psc_main.lifetimeLoss = 100f;
                }
                var emission = ps.emission;
                ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[emission.burstCount];
                emission.GetBursts(bursts);
                int num = Random.Range((int)bursts[0].minCount, bursts[0].maxCount + 1);
                ps.startRotation = Mathf.Deg2Rad * Vector2.Angle(new Vector2(-1f, 0f), effect.transform.forward);
                ps.Emit(num);
            }
        }
        // Play impact sound, if applicable
        if (cell.impactSounds != null && cell.impactSounds.Length > 0)
        {
            int index = Random.Range(0, cell.impactSounds.Length);
            AudioClip impactSound = cell.impactSounds[index];
            // get and play audio from handler
            AudioSource audioHandler = getAudioSource();
            audioHandler.gameObject.transform.position = collisionPoint;
            audioHandler.PlayOneShot(impactSound);
        }
    }

    private AudioSource getAudioSource()
    {
        // Loop through our saved audio sources to find one that isn't busy
        for (int i = 0; i < audioSources.Length; ++i)
        {
            if (audioSources[i] == null)
            {
                // Found a blank spot, let's create and cache it
                GameObject go = new GameObject();
                audioSources[i] = go.AddComponent<AudioSource>();
                audioSources[i].spatialBlend = 0.7f;
                return audioSources[i];
            }
            if (!audioSources[i].isPlaying)
            {
                // Yay, found one that's free!
                return audioSources[i];
            }
        }
        // Nothing was free, grab one at random
        return audioSources[Random.Range(0, MAX_AUDIOSOURCES)];
    }

    /// <summary>
    /// Gets impact particle prefab based off of two materials
    /// </summary>
    /// <param name="mat1"></param>
    /// <param name="mat2"></param>
    /// <returns></returns>
    private CellValue getImpactProperties(PhysicsMaterial2D mat1, PhysicsMaterial2D mat2)
    {
        CellKey key = new CellKey(mat1, mat2);
        CellValue output;
        cellMap.TryGetValue(key, out output);
        if (output == null)
        {
            // Value was not found, fallback to our default material
            key = new CellKey(mat1, this.defaultMaterial);
            cellMap.TryGetValue(key, out output);
        }
        return output;
    }
}

// Utility structures
[System.Serializable]
public class ImpactCell
{
    // Inspector assigned
    public PhysicsMaterial2D Material1, Material2;
    public float damageModifier;
    public PFImpactEffect[] impactEffects;
    public AudioClip[] impactSounds;
}

// Key for dictionary object
internal class CellKey
{
    public PhysicsMaterial2D Material1, Material2;

    public CellKey(PhysicsMaterial2D mat1, PhysicsMaterial2D mat2)
    {
        this.Material1 = mat1;
        this.Material2 = mat2;
    }

    public override bool Equals(object obj)
    {
        var item = obj as CellKey;

        if (item == null)
        {
            return false;
        }

        bool eq = Material1 == null ? item.Material1 == null : Material1.Equals(item.Material1);
        eq &= Material2 == null ? item.Material2 == null : Material2.Equals(item.Material2);
        return eq;

    }

    public override int GetHashCode()
    {
        int hashcode = 17;
        hashcode = hashcode * 29 + (Material1 == null ? 0 : Material1.GetHashCode());
        hashcode = hashcode * 29 + (Material2 == null ? 0 : Material2.GetHashCode());
        return hashcode;
    }
}

internal class CellValue
{
    public float damageModifier;//future use
    public PFImpactEffect[] impactEffectPrefabs;
    public PFImpactEffect[] spawnedEffects;// Lazy-initialized prefabs
    public AudioClip[] impactSounds;

    public PFImpactEffect getImpactEffect(int index)
    {
        if (index >= impactEffectPrefabs.Length)
            return null;
        // Lazy load the spawned effects
        if (spawnedEffects == null)
            spawnedEffects = new PFImpactEffect[impactEffectPrefabs.Length];
        if (spawnedEffects[index] == null)
            spawnedEffects[index] = GameObject.Instantiate(impactEffectPrefabs[index]);
        return spawnedEffects[index];
    }
}
