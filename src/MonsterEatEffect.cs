/*
 * Plays and stops the ParticleSystem on the same GameObject, fetched once in Awake, so Show and
 * Hide need Awake to have run.
 */
using UnityEngine;

public class MonsterEatEffect : MonoBehaviour
{
    private ParticleSystem psEffect;

    private void Awake()
    {
        this.psEffect = gameObject.GetComponent<ParticleSystem>();
    }

    public void Show()
    {
        psEffect.Play();
    }

    public void Hide()
    {
        psEffect.Stop();
    }
}
