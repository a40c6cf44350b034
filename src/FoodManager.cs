using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Food on the field: the cemetery's food inside its zone and the remains runners drop.
/// </summary>
public class FoodManager : MonoBehaviour
{
    public static FoodManager Link;

    // Prefab: tagged "Food", a trigger collider and the Food component.
    public GameObject FoodPrefab;

    // A cemetery zone is filled up to this many pieces, each worth CemeteryFoodDNA.
    public int CemeteryFoodCount = 3;
    public int CemeteryFoodDNA = 10;

    // Seconds before uneaten remains rot away.
    public float RemainsLifeTime = 30f;

    private List<Food> _food = new List<Food>();

    void Awake()
    {
        Link = this;
    }

    /// <summary>
    /// Fills the zone up to CemeteryFoodCount pieces, at random points inside its radius.
    /// </summary>
    public void SpawnCemeteryFood(TrapDebuffDamage trap)
    {
        // ColliderRadius is the collider's radius plus one unit (WorldObjectSpawner.GetObjectRadius).
        float radius = (trap.ColliderRadius.x - 1f) * 0.8f;
        while (trap.FoodInZone.Count < CemeteryFoodCount)
        {
            float angle = Random.Range(0f, 6.2831855f);
            float distance = Random.Range(0f, radius);
            Vector3 position = trap.transform.position + new Vector3(Mathf.Cos(angle) * distance, 0, Mathf.Sin(angle) * distance);

            Food food = SpawnFood(position, CemeteryFoodDNA, 0);
            food.Zone = trap;
            trap.FoodInZone.Add(food);
        }
    }

    /// <summary>
    /// Remains worth dna; with rot they disappear after RemainsLifeTime if nobody eats them.
    /// </summary>
    public void SpawnMonsterRemains(Vector3 position, int dna, bool rot)
    {
        SpawnFood(position, dna, rot ? RemainsLifeTime : 0);
    }

    /// <summary>
    /// Removes every piece of food (a new round).
    /// </summary>
    public void ClearFood()
    {
        while (_food.Count > 0)
        {
            _food[0].Remove();
        }
    }

    internal void OnFoodRemoved(Food food)
    {
        _food.Remove(food);
    }

    Food SpawnFood(Vector3 position, int dna, float lifeTime)
    {
        GameObject go = Instantiate(FoodPrefab, position, FoodPrefab.transform.rotation);
        go.SetActive(true);
        Food food = go.GetComponent<Food>();
        food.RewardDNA = dna;
        food.LifeTime = lifeTime;
        _food.Add(food);
        return food;
    }
}
