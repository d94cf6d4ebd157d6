using UnityEngine;
using TMPro;

public class AttSpeedSoftCap : MonoBehaviour
{
    public float Stacks;
    public TextMeshProUGUI StackText;
    public float CostMultiplier;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Adds one stack per call and shows the count as plain text.
    /// </summary>
    public void ScaleBuff()
    {
        Stacks++;
        StackText.text = (Stacks + "");
    }
}
