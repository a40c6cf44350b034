/*
 * Keeps one persistent instance that exposes a status bar prefab. In Awake, any later duplicate
 * destroys its own GameObject, so Link stays on the first.
 */
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{
    public static PrefabsManager Link { get; private set; }
	public GameObject StatusBar;


    void Awake()
    {
        if (PrefabsManager.Link)
            DestroyImmediate(this.gameObject);
        else
        {
            Link = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

}
