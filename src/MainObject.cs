/*
 * A base MonoBehaviour with helpers that read or replace one axis of the transform's position or
 * yaw in world or local space, and that list the other colliders overlapping a box around a
 * transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainObject : MonoBehaviour
{
    public MainObject() { }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A coordSystem equal to WorldCoordinate.World writes the world position, and any other value
    /// writes localPosition. The other two axes are copied from their current values, so only X
    /// changes.
    /// </summary>
    public void setPosX(float posX, int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            transform.position = new Vector3(posX, transform.position.y, transform.position.z);
        }
        else
        {
            transform.localPosition = new Vector3(posX, transform.localPosition.y, transform.localPosition.z);
        }
    }

    public void setPosY(float posY, int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            transform.position = new Vector3(transform.position.x, posY, transform.position.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, posY, transform.localPosition.z);
        }
    }

    public void setPosZ(float posZ, int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, posZ);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, posZ);
        }
    }

    /// <summary>
    /// Uses the same space rule as the setters: any value other than World reads localPosition.
    /// </summary>
    public float getPosX(int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            return transform.position.x;
        }
        else
        {
            return transform.localPosition.x;
        }
    }

    public float getPosY(int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            return transform.position.y;
        }
        else
        {
            return transform.localPosition.y;
        }
    }

    public float getPosZ(int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            return transform.position.z;
        }
        else
        {
            return transform.localPosition.z;
        }
    }

    /// <summary>
    /// Rebuilds the rotation from the Euler angles Unity currently reports, with Y replaced; X and
    /// Z are re-read, not kept from earlier calls.
    /// </summary>
    public void SetRotY(float rotY, int coordSystem = WorldCoordinate.World)
    {
        if (coordSystem == WorldCoordinate.World)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, rotY, transform.eulerAngles.z);
        }
        else
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, rotY, transform.localEulerAngles.z);
        }
    }

    /// <summary>
    /// radius is passed as the box's half extents, so (1,1,1) checks an axis-aligned 2×2×2 box
    /// centered on thisTransform.position. Returns null when nothing overlaps, but an empty list
    /// when the only hits belong to thisTransform itself.
    /// </summary>
    public List<Transform> GetObjectHitObjects(Transform thisTransform, Vector3 radius)
    {
        Collider[] hitColliders = Physics.OverlapBox(thisTransform.position, radius);

        if (hitColliders.Length == 0) { return null; }

        List<Transform> objectHit = new List<Transform>(hitColliders.Length);

        foreach (Collider item in hitColliders)
        {
            // Only a collider on thisTransform itself is skipped; colliders on its children are
            // kept, and an object with several colliders appears once for each collider.
            if (item.gameObject.transform != thisTransform)
            {
                objectHit.Add(item.transform);
            }
        }
        return objectHit;
    }
}
