/*
 * Asset holding the achievement list. Array position serves as each achievement's ID.
 */
using UnityEngine;

[CreateAssetMenu]
public class Dat_Achievements : ScriptableObject {

    public Achievement[] lesAchievements;

}
