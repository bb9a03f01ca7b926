/*
 * Tracks the castle wall's health and shows it on a slider whose fill is tinted from a gradient.
 * It reloads the active scene once health is zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CastleManager : MonoBehaviour
{
    public Gradient healthColor;
    public float castleHealth = 100;
    public GameObject healthBar;
    public GameObject healthBarFill;
    void Start()
    {
        healthBar.GetComponent<Slider>().maxValue = castleHealth;
        healthBar.GetComponent<Slider>().value = castleHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // no updates in pause
        if (Singleton<GameController>.instance.paused)
        {
            return;
        }
        if(castleHealth <= 0f)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        // The gradient is sampled at health / 100, so 50 health samples 0.5. This holds whatever
        // value castleHealth starts at.
        healthBarFill.GetComponent<Image>().color = healthColor.Evaluate(castleHealth / 100);
    }

    public void DamageCastle(float damage)
    {
        castleHealth -= damage;
        healthBar.GetComponent<Slider>().value = castleHealth;
    }
}
