/*
 * Asset holding a list of enemy carts, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new enemyRefs", menuName = "enemyRefs")]
public class TESTEnemyReferences : ScriptableObject
{
    public Cart[] enemies;
}
