/*
 * Asset type, creatable from the editor menu, holding an entity's name and ID strings.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Entity/EntityData")]
public class EntityData : ScriptableObject
{
    public string entityName;
    public string entityID;
}
