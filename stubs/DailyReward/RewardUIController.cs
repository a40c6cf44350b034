// Stand-in for the daily reward package's RewardUIController (its panel); no member is called.
using UnityEngine;

public class RewardUIController : MonoBehaviour
{
}
