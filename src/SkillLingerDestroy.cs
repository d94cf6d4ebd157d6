/*
 * Destroys this object when it is disabled because its parent's hierarchy is inactive.
 */
using UnityEngine;

public class SkillLingerDestroy : MonoBehaviour
{
    void OnDisable()
    {
        if (!transform.parent.gameObject.activeInHierarchy)
            Destroy(this.gameObject);
    }
}
