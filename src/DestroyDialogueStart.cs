/*
 * Sets up dialogue triggers from save flags at start. The dial1 and dial5 flags each set
 * DiaScript.DialogueChar and destroy one collider, and dial5 overrides dial1's value. Dia3 is
 * enabled only when dial2 is unset and levelsDone entry 24 is true.
 */
using UnityEngine;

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


        if (SaveGame.instance.dial5)
        {
            DiaScript.DialogueChar = 101;
            Destroy(Dia2);
        }

        if (!SaveGame.instance.dial2 && SaveGame.instance.levelsDone[24] == true)
        {
            Dia3.enabled = true;

        }
        else
        { Dia3.enabled = false; }
    }

   
}
