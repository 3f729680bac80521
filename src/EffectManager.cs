/*
 * Plays particle effects from prefabs registered by name. Awake fills the name-to-prefab table, so
 * play calls only work after it has run. PlayEffect spawns a new copy on each call and can tint
 * its start colour. PlayEffectInstance keeps one reused copy per name, then moves it and restarts
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public GameObject[] effectPrefabs;
    private Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> instances = new Dictionary<string, GameObject>();

    private void Awake()
    {
        foreach (var effectPrefab in effectPrefabs)
        {
            // Keys are the prefab object names, so if two prefabs share a name the later one in
            // the array wins.
            effects[effectPrefab.name] = effectPrefab;
        }
    }

    public void PlayEffectInstance(string effectName, Vector3 position)
    {
        if (!instances.ContainsKey(effectName))
        {
            instances[effectName] = Instantiate(effects[effectName]);
            // Stop action None keeps the cached object alive after its particles finish, so later
            // calls can move and replay it.
            instances[effectName].GetComponent<ParticleSystem>().SetStopAction(ParticleSystemStopAction.None);
        }

        instances[effectName].transform.position = position;
        instances[effectName].GetComponent<ParticleSystem>().Play();
    }

    public void PlayEffect(string effectName, Vector3 position)
    {
        try
        {
            var prefab = effects[effectName];
            var instance = Instantiate(prefab);
            instance.transform.position = position;
        }
        catch
        {
            // Any exception in the try block, including an unknown name, is replaced by this
            // message and the original exception is dropped.
            throw new System.Exception("[EffectManager] There is no effect named '" + effectName + "' in EffectManager.");
        }
    }
    public void PlayEffect(string effectName, Vector3 position, Color color)
    {
        try
        {
            var prefab = effects[effectName];
            var instance = Instantiate(prefab);
            instance.transform.position = position;
            ParticleSystem.MainModule main = instance.GetComponent<ParticleSystem>().main;
            main.startColor = color;
        }
        catch
        {
            throw new System.Exception("[EffectManager] There is no effect named '" + effectName + "' in EffectManager.");
        }
    }
}
