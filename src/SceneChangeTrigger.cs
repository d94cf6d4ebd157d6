using UnityEngine;
using UnityEngine.SceneManagement;

public class BarrelExplodeFX : MonoBehaviour
{
    public GameObject Barrel;
    public GameObject Explosion;

    void Start()
    {
       
        Barrel.SetActive(true);
        Explosion.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerBullet") && Barrel.activeSelf)
        {
            // Only the barrel mesh is hidden; this object stays alive so the coroutine can run.
            Barrel.SetActive(false);
            StartCoroutine(ExplosionEffect());
        }

    }

    System.Collections.IEnumerator ExplosionEffect()
    {
        Explosion.SetActive(true);
        AkSoundEngine.PostEvent("BarrelEx", gameObject);
        // Stats are counted and the object destroyed only after the two-second wait, so the
        // explosion and its sound finish first.
        yield return new WaitForSeconds(2);

        JsonStatsManager.instance.AddBarrel();
        Explosion.SetActive(false);
        Destroy(gameObject);
    }

}

public class DestroyDialogue : MonoBehaviour
{
    void Start()
    {

        if(SaveGame.instance.dial5)
        {
            Destroy(gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

public class DestroyDialogueStart : MonoBehaviour
{

    public Collider Dia1;
    public Collider Dia2;
    public Collider Dia3;

    public NewDialogueBehavior DiaScript;

    // Start is called before the first frame update
    void Start()
    {


        if (SaveGame.instance.dial1)
        {
           
            DiaScript.DialogueChar = 5;
            Destroy(Dia1);
        }


        // Checked after dial1, so when both flags are set DialogueChar ends as 101.
        if (SaveGame.instance.dial5)
        {
            DiaScript.DialogueChar = 101;
            Destroy(Dia2);
        }

        // The third trigger is enabled only once level index 24 is done and dial2 is not yet set.
        if (!SaveGame.instance.dial2 && SaveGame.instance.levelsDone[24] == true)
        {
            Dia3.enabled = true;

        }
        else
        { Dia3.enabled = false; }
    }

   
}

public class Detach : MonoBehaviour
{
    void Start()
    {
        // Remove the GameObject from its parent
        gameObject.transform.parent = null; 
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
