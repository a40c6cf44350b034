/*
 * Deactivates the GameObject carrying this component when its public method is called.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour
{
    public void disableObject()
    {
        gameObject.SetActive(false);
    }
}
