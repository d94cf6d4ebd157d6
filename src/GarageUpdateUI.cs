using UnityEngine;

/// <summary>
/// Every frame, toggles the first child to show whether unspent ability or stat points exist.
/// </summary>
public class GarageUpdateUI : MonoBehaviour
{
    private GameObject PointsUI;
    // Start is called before the first frame update
    void Start()
    {
        // The first child must exist, otherwise GetChild(0) throws.
        PointsUI = this.gameObject.transform.GetChild(0).gameObject;
        PointsUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        ShowUI();
    }

    public void ShowUI()
    {
        if (SaveGame.instance.abilityPoints > 0 || SaveGame.instance.statPoints > 0)
        {
            PointsUI.SetActive(true);
        }
        else
        {
            PointsUI.SetActive(false);
        }
    }


}
