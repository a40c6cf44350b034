/*
 * A component with no members; it adds nothing beyond MonoBehaviour.
 */
using UnityEngine;

public class MI_UIElements : MonoBehaviour
{
}
