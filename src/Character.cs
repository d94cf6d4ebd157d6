/*
 * Editor-created asset storing a dialogue speaker's display name and portrait sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Character", menuName = "Dialogue/New Charater")]
public class Character : ScriptableObject
{
    public string FullName;
    public Sprite Portrait;
}
