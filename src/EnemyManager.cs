using UnityEngine;

public class EnemyManager : Singleton<EnemyManager>
{
    public GameObject[] enemyPrefab;
    /// <summary>
    /// Spawn weights are in percent and should sum to 100, with one entry per prefab in order.
    /// </summary>
    public float[] enemyPercentages = new float[] { 35, 20, 20, 10, 15 };
    public int maxEnemies = 10;
    public Sprite[] enemyStatusEffects;
    public Material[] enemyStatusEffectMaterials;
    public GameObject particleStatusEffect;
    public GameObject enemyUIPrefab;
    public float timeTillNextSpawn = 5f;
    public float nextSpawnTime = 5f;
    private void SpawnEnemy()
    {
        if(GameObject.FindGameObjectsWithTag("Enemy").Length >= maxEnemies)
        {
            Debug.Log("Max enemies reached");
            return;
        }
        int enemyNumber = 0;
        // The integer Range(0, 100) gives 0 to 99. With these weights 0 to 34 picks the first type
        // and 35 to 54 the second; if the weights total under 100, the fallback is index 0.
        float percentageNumber = Random.Range(0, 100);
        float addedPercentages = 0;
        // check the percentage range for each enemy type
        for (int i = 0; i < enemyPercentages.Length; i++)
        {
            addedPercentages += enemyPercentages[i];
            if (addedPercentages > percentageNumber)
            {
                enemyNumber = i;
                break;
            }
        }
        // spawn enemy
        Vector2 spawnPosition = new Vector2(Random.Range(-5f, 5f), 5f + Random.Range(-0.5f, 0.5f));
        Instantiate(enemyPrefab[enemyNumber], spawnPosition, transform.rotation);
    }
    void Start()
    {
        SpawnEnemy();// spawn first enemy
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<GameController>.instance.paused)
        {
            return;
        }
        timeTillNextSpawn -= Time.deltaTime;
        // After each spawn the countdown is reset to the full interval, so any overshoot is
        // dropped.
        if(timeTillNextSpawn <= 0)
        {
            timeTillNextSpawn = nextSpawnTime;
            SpawnEnemy();
        }
    }
}
