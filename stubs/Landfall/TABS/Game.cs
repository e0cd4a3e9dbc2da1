// Stand-in for the game's own Landfall.TABS types (Totally Accurate Battle Simulator is not here and is not rebuilt):
// only the members that the mod (src/) and the example call, written from those calls. They hold the game's data
// and none of its logic.
using System.Collections.Generic;
using UnityEngine;

namespace Landfall.TABS
{
    public class DatabaseEntity
    {
        public string Name;
        public System.Guid GUID;
        public Sprite Icon;
    }

    public class UnitBlueprint : ScriptableObject
    {
        public DatabaseEntity Entity;
        public GameObject UnitBase;
        public GameObject RightWeapon;
        public GameObject LeftWeapon;
        public GameObject[] objectsToSpawnAsChildren;
        public GameObject[] m_props;
        public object[] m_propData;
        public UnitBlueprint[] Riders;
        public float forceCost;
        public float health;
        public float minSizeRandom;
        public float maxSizeRandom;
        public float balanceMultiplier;
        public float balanceForceMultiplier;
        public float movementSpeedMuiltiplier;
        public float targetingPriorityMultiplier;
        public bool holdinigWithTwoHands;
        public bool walkBackwardsWhenInRange;
        public bool excludeFromWinCondition;
        public string vocalRef;
        public string deathRef;
    }

    public class Faction
    {
        public DatabaseEntity Entity;
        public List<UnitBlueprint> Units = new List<UnitBlueprint>();
    }

    public class Weapon : MonoBehaviour
    {
        public float maxRange;
        public float internalCooldown;
        public AttackEffect[] attackEffects = new AttackEffect[0];
    }

    // The game calls DoEffect on each of a weapon's attackEffects when the weapon hits.
    public abstract class AttackEffect : MonoBehaviour
    {
        public abstract void DoEffect(Transform target);
    }

    public class Unit : MonoBehaviour
    {
        public UnitData data = new UnitData();
    }

    public class UnitData
    {
        public GameObject head;
    }

    public class KillAfterSeconds : MonoBehaviour
    {
    }
}
