using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a short effect (a copy of its prefab) at a place and removes it after LifeTime seconds.
/// </summary>
public class EffectsManager : MonoBehaviour
{
    public static EffectsManager Link;

    public enum eType
    {
        GrenadeExplosion,
        Death,
        MonsterDamage
    }

    // One prefab per eType, in the enum's order.
    public GameObject[] Effects;
    public float LifeTime = 2f;

    private List<GameObject> _shown = new List<GameObject>();
    private List<float> _timeLeft = new List<float>();

    void Awake()
    {
        Link = this;
    }

    public void SpawnEffect(eType type, Vector3 position)
    {
        GameObject prefab = Effects[(int)type];
        GameObject effect = Instantiate(prefab, position, prefab.transform.rotation);
        effect.SetActive(true);
        _shown.Add(effect);
        _timeLeft.Add(LifeTime);
    }

    void Update()
    {
        for (int i = _shown.Count - 1; i >= 0; i--)
        {
            _timeLeft[i] -= Time.deltaTime;
            if (_timeLeft[i] <= 0)
            {
                Destroy(_shown[i]);
                _shown.RemoveAt(i);
                _timeLeft.RemoveAt(i);
            }
        }
    }
}
