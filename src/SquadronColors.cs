/*
 * Gives every ship renderer a random material from skins at Start, and again each time a countdown
 * runs out. The countdown is the particle system's constant start lifetime plus its start delay,
 * so 3 + 1 repaints the ships every 4 seconds.
 */
using UnityEngine;

public class SquadronColors : MonoBehaviour
{

    int skinIndex;
    public Material[] skins;
    public Renderer[] ships;
    public ParticleSystem system;
    float timer;
    float internalTimer;

    // Start is called before the first frame update
    void Start()
    {
        timer = system.main.startLifetime.constant + system.main.startDelay.constant;
        internalTimer = timer;
        RandomShipColors();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            RandomShipColors();
        }
    }

    void RandomShipColors()
    {

        foreach (Renderer s in ships)
        {
            skinIndex = Random.Range(0, skins.Length);
            s.material = skins[skinIndex];
        }
        timer = internalTimer;
    }
}
